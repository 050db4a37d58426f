/*
 * UInt16 method identifiers 1 to 4; the last four members are second names for those same four
 * values.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public enum MethodIndex : UInt16
    {
        Undefined = 0x0000,
        Framework_SetContext = 0x0001,
        Message = 0x0002,
        AddDependency = 0x0003,
        DumpVector = 0x0004,
        Set_FrameContext = Framework_SetContext,
        AddMessage = Message,
        Framework_AddDependency = AddDependency,
        DumpChannelValues = DumpVector,
    }
}
