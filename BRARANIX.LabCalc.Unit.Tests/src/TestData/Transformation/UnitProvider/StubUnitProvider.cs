using System;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
    /// <summary>
    /// Implements the IUnitProvider interface for stub testing.
    /// </summary>
    internal class StubUnitProvider : IUnitProvider
    {
        //Class test stubs do not use connection strings
        #region Constructor
        /// <summary>
        /// Constructor for resolving the IUnitProvider intance from the text key.
        /// </summary>
        /// <param name="udb">String key or connection string</param>
        public StubUnitProvider(string udb) { }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a collection of log parameters for the Initialization configuration.
        /// </summary>
        public IEnumerable<Tuple<LogMessageType, string>> InitializationLog
        {
            // A new empty array on each read means no log entries are ever reported.
            get { return new Tuple<LogMessageType, string>[] { }; }
        }

        /// <summary>
        /// Gets the UDB key or connection string.
        /// </summary>
        public string UDB 
        { 
            // This fixed key is returned no matter what the constructor received.
            get { return "File=UnitProvider.StubUnitProvider"; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Performs a directive search between sourceUnit and targetUnit.
        /// </summary>
        /// <param name="sourceUnit">Search starting point.</param>
        /// <param name="targetUnit">Search ending point.</param>
        /// <param name="unitPairDirective">The resulting directive.</param>
        /// <returns>Error message from search.</returns>
        public string GetDirective(
            string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective)
        {
            // Every unit pair resolves, with 0 and 1 as the first two constructor arguments and
            // both units passed through unchanged.
            unitPairDirective = new UnitConversionDirective(0, 1, sourceUnit, targetUnit);
            // An empty string is returned as the error message, so callers see every lookup
            // succeed.
            return String.Empty;
        }

        /// <summary>
        /// Determines whether units contains units.
        /// </summary>
        /// <param name="startUnit">The start unit.</param>
        /// <param name="units">The units.</param>
        /// <param name="failedIndices">The failed indices.</param>
        /// <returns>Error message from check.</returns>
        public string ContainsUnits(string startUnit, string[] units, out int[] failedIndices)
        {
            // No index ever fails, whatever units are passed in.
            failedIndices = new int[] { };
            return String.Empty;
        }

        /// <summary>
        /// Gets the initial unit list.
        /// </summary>
        /// <param name="startUnit">The start unit.</param>
        /// <param name="groupedUnits">The grouped units.</param>
        /// <returns>Error message from the reaquest.</returns>
        public string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits)
        {
            // The grouped list is always empty, so code that depends on the initial unit list gets
            // no groups.
            groupedUnits = new Tuple<string, string[]>[] { };
            return String.Empty;
        }
        #endregion
    }
}
