/*
 * UInt16 client kinds grouped by thousands: x000 is a family's generic kind, and x001 and x002 are
 * specific formats within that family.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public enum ApplicationType : UInt16
    {
        Undefined = 0,
        ImporterGeneric = 1000,
        ExporterGeneric = 2000,
        CalculatorGeneric = 3000,
        CacheGeneric = 4000,

        ImporterASCII = 1001,
        ImporterDAT = 1002,

        ExporterASCII = 2001,
        ExporterDAT = 2002,
    }
}
