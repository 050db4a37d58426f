namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy
{
    using System;
    using System.Collections.Generic;
    using Environment.Localizaton;
    using Transformation.UnitProvider;
    using BRARANIX.LabCalc.Environment.Logging;
    /// <summary>
    /// Defines all properties and methods that an assembly describing a unit provider to the system must contain.
    /// </summary>
    public class UnitProvider : IUnitProvider
    {
        /// <summary>
        /// Constructor that takes the unit database name.
        /// </summary>
        /// <param name="udb">The name of the unit database.</param>
        public UnitProvider(string udb)
        {

        }

        /// <summary>
        /// A collection of log messages that occurred during the initialization phase.
        /// </summary>
        public IEnumerable<Tuple<LogMessageType, string>> InitializationLog => new[] {new Tuple<LogMessageType, string>(LogMessageType.Info,Strings.UnitProviderDummy_Info) };

        /// <summary>
        /// The name of the current unit database.
        /// </summary>
        public string UDB => "";

        /// <summary>
        /// Gets the transformation directive between source and target units.
        /// </summary>
        /// <param name="sourceUnit">The source unit.</param>
        /// <param name="targetUnit">The target unit.</param>
        /// <param name="unitPairDirective">The unit pair directive.</param>
        /// <returns>A <see cref="string"/> containing any error message that arose during the opration.</returns>
        public string GetDirective(string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective)
        {
            // Every unit pair gets the same directive, with no offset and a factor of one, so
            // values pass through unchanged even when the source and target units differ or are
            // unknown.
            unitPairDirective = new UnitConversionDirective(0,1,sourceUnit,targetUnit);
            // An empty string means no error, so callers never see this provider fail.
            return string.Empty;
        }

        /// <summary>
        /// Checks whether the collection of units is contained in the startUnit parameter.
        /// </summary>
        /// <param name="startUnit">The staring unit.</param>
        /// <param name="units">The units to check.</param>
        /// <param name="failedIndices">The failed index.</param>
        /// <returns>A <see cref="string"/> containing any error message that arose during the opration.</returns>
        public string ContainsUnits(string startUnit, string[] units, out int[] failedIndices)
        {
            // An empty array reports that no unit failed, whatever the start unit or units are,
            // including a null or empty units array.
            failedIndices=new int[0];
            // An empty message means success, just as in GetDirective.
            return string.Empty;
        }

        /// <summary>
        /// Gets the units in a tuple that can be chosen as conversion targets.
        /// </summary>
        /// <param name="startUnit">The starting unit.</param>
        /// <param name="groupedUnits">Gets the grouped units.</param>
        /// <returns>A <see cref="string"/> containing any error message that arose during the opration.</returns>
        public string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits)
        {
            // No groups are offered, so any selection list built from this provider is empty; the
            // array is empty rather than null.
            groupedUnits = new Tuple<string,string[]>[0];
            // Success is reported even though no units were listed.
            return string.Empty;
        }
    }
}
