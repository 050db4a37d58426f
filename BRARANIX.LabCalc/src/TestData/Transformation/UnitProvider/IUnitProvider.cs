namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
    using System;
    using System.Collections.Generic;
    using BRARANIX.LabCalc.Environment.Logging;

    /// <summary>
    /// Gives the unit conversion directives of a unit database. Methods that return a string return
    /// an empty one on success and the error text otherwise.
    /// </summary>
    public interface IUnitProvider
    {
        IEnumerable<Tuple<LogMessageType, string>> InitializationLog { get; }

        string UDB { get; }

        string GetDirective(string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective);

        string ContainsUnits(string startUnit, string[] units, out int[] failedIndices);

        string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits);
    }
}
