/*
 * Supplies an IUnitProvider for tests that needs no unit database. The constructor ignores its
 * argument, and no initialization log entries are reported. Each lookup returns an empty string
 * and fills its out parameter with a fixed directive or an empty array.
 */
using BRARANIX.LabCalc.Environment.Logging;
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
    class StubUnitProvider : IUnitProvider
    {
        public StubUnitProvider(string udb)
        { }

        public IEnumerable<Tuple<LogMessageType, string>> InitializationLog => new Tuple<LogMessageType, string>[0];

        public string UDB => "File=UnitProvider.StubUnitProvider";

        public string GetDirective(string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective)
        {
            // Any unit pair gets a directive built from the fixed values 0.0 and 1.0.
            unitPairDirective = new UnitConversionDirective(0.0, 1.0, sourceUnit, targetUnit);
            return string.Empty;
        }

        public string ContainsUnits(string startUnit, string[] units, out int[] failedIndices)
        {
            // An empty array means no unit index is ever reported as failed.
            failedIndices = new int[0];
            return string.Empty;
        }

        public string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits)
        {
            groupedUnits = new Tuple<string, string[]>[0];
            return string.Empty;
        }
    }
}
