namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Environment.Localizaton;
    using Environment.Logging;

    using TestData.Transformation.UnitProvider;

    /// <summary>
    /// Provides unit conversion logic.
    /// </summary>
    /// <seealso cref="IUnitProvider" />
    public class UnitProvider : IUnitProvider
    {
        /// <summary>
        /// The user localized error message.
        /// </summary>
        private string initializationError;

        /// <summary>
        /// Filepath for unit conversion database provided by user on initialization.
        /// </summary>
        private string udbValue;

        /// <summary>
        /// Provides access to unit database file.
        /// </summary>
        private UnitFile unitFile;

        /// <summary>
        /// Unit provider log.
        /// </summary>
        private IEnumerable<Tuple<LogMessageType, string>> initializationLogValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitProvider"/> class.
        /// </summary>
        /// <param name="udb">The user unit conversion database file path.</param>
        public UnitProvider(string udb)
        {
            // The constructor never throws; any failure is kept in initializationError and in the
            // log, and later calls return that message.
            try
            {
                Initialize(udb);
            }
            catch (Exception ex)
            {
                var message = Strings.CouldNotInitializeUnitProviderITestSeeLog;
                initializationError = message;

                AddLogMessage(LogMessageType.UserError, message);
                AddLogMessage(LogMessageType.InfoToFile, ex.ToString());
            }
        }

        /// <summary>
        /// Gets the initialization log.
        /// </summary>
        public IEnumerable<Tuple<LogMessageType, string>> InitializationLog
        {
            get { return initializationLogValue; }
        }

        /// <summary>
        /// Gets the unit conversion database file path and name.
        /// </summary>
        public string UDB
        {
            get
            {
                return udbValue;
            }
        }

        /// <summary>
        /// For the source and target units creates the directive which when applied to a variable of the source units type returns its equivalent in the target units.
        /// </summary>
        /// <remarks>
        /// The directive is a mathemathical formula with the addition and the multiplication operators.
        /// </remarks>
        /// <param name="sourceUnit">Name of units from which to convert.</param>
        /// <param name="targetUnit">Name of units to convert to.</param>
        /// <param name="unitPairDirective">The resulted directive.</param>
        /// <returns>Succeeded - <c>string.Empty</c> or localized message with the reason of failure.</returns>
        public string GetDirective(string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective)
        {
            unitPairDirective = null;
            var errorMessage = string.Empty;

            // With both units blank, the identity directive (offset 0, gain 1) is returned even if
            // initialization failed.
            if (string.IsNullOrWhiteSpace(sourceUnit) && string.IsNullOrWhiteSpace(targetUnit))
            {
                unitPairDirective = new UnitConversionDirective(0, 1, sourceUnit, targetUnit);
                return errorMessage;
            }

            if (!string.IsNullOrWhiteSpace(initializationError))
            {
                return initializationError;
            }

            try
            {
                UnitModel sUnit = null;
                UnitModel tUnit = null;

                // No break is used, so when several entries share a name ignoring case, the last
                // one in Units wins.
                foreach (var unit in unitFile.Units)
                {
                    if (unit.UserUnit.Equals(sourceUnit, StringComparison.OrdinalIgnoreCase))
                    {
                        sUnit = unit;
                    }

                    if (unit.UserUnit.Equals(targetUnit, StringComparison.OrdinalIgnoreCase))
                    {
                        tUnit = unit;
                    }
                }

                // A blank unit needs no match; only a named unit that is missing is an error, and
                // the hex dump helps spot hidden characters.
                if (!string.IsNullOrWhiteSpace(sourceUnit) && sUnit == null)
                {
                    return string.Format(Strings.SourceUnitNotFoundInDB_0_1, sourceUnit, ToHex(sourceUnit), UDB);
                }

                if (!string.IsNullOrWhiteSpace(targetUnit) && tUnit == null)
                {
                    return string.Format(Strings.TargetUnitNotFoundInDB_0_1, targetUnit, ToHex(targetUnit), UDB);
                }

                // Handle null or unit conversion between same unit
                if (string.IsNullOrWhiteSpace(sourceUnit) || string.IsNullOrWhiteSpace(targetUnit) || sourceUnit.Equals(targetUnit, StringComparison.OrdinalIgnoreCase))
                {
                    unitPairDirective = new UnitConversionDirective(0, 1, sourceUnit, targetUnit);
                    return errorMessage;
                }

                // Handle conversion of units of dissimilar types
                if (!sUnit.UnitType.Equals(tUnit.UnitType, StringComparison.OrdinalIgnoreCase))
                {
                    // For units of different types, the directive is built without offset or gain,
                    // so its meaning rests on that constructor.
                    unitPairDirective = new UnitConversionDirective(sourceUnit, targetUnit);
                    return errorMessage;
                }

                // Both units map to the base unit as x*Multiplier+Offset, so target = source*gain
                // + offset. For example, source multiplier 1000 with offset 0, and target
                // multiplier 1 with offset 0, give gain 1000 and offset 0.
                var gain = sUnit.Multiplier / tUnit.Multiplier;
                // A zero target Multiplier gives infinite or NaN values in floating point instead
                // of an exception.
                var offset = (sUnit.Offset - tUnit.Offset) / tUnit.Multiplier;

                unitPairDirective = new UnitConversionDirective(offset, gain, sourceUnit, targetUnit);
                return errorMessage;
            }
            catch (Exception ex)
            {
                // Exceptions, such as a null unitFile or null fields, come back as an unlocalized
                // message prefixed with the method name.
                errorMessage = "UnitProvider.GetDirective(): " + ex.Message;
            }

            return errorMessage;
        }

        /// <summary>
        /// Determines whether unit conversion database contains the provided list of units, or a substring of units which can be converted from the start unit.
        /// </summary>
        /// <param name="startUnit">
        /// Units from which to start the search. If <c>null</c> - all possible units are expected.
        /// </param>
        /// <param name="units">
        /// Units to be found. If an element of the array is <c>null</c> the method considers this element as found.
        /// </param>
        /// <param name="failedIndices">
        /// Indices of the not found units in <paramref name="units" /> array.
        /// </param>
        /// <returns>
        /// Succeeded - <c>string.Empty</c> or localized message with the reason of failure.
        /// In the case <c>>subString</c> is empty message means that none of the <paramref name="units" /> was found. In the case of non-empty <c>>subString</c> the message means that none of <paramref name="units" /> were contained in the undefined subset of the units in the database. If the string is empty in the case of non-empty <c>>subString</c> - the message means that at least one of the <paramref name="units" /> was found.
        /// </returns>
        public string ContainsUnits(string startUnit, string[] units, out int[] failedIndices)
        {
            failedIndices = new int[0];

            if (!string.IsNullOrWhiteSpace(initializationError))
            {
                return initializationError;
            }

            if (unitFile == null)
            {
                return Strings.CouldNotReadUnitFileSeeLog;
            }

            if (units == null)
            {
                return string.Format(Strings.ArgumentNotDefined_, "\"string[] units\"");
            }

            IEnumerable<UnitModel> possibleUnits;
            // Only a null or empty start unit means all units; a whitespace-only start unit is
            // looked up and normally fails as not found.
            if (!string.IsNullOrEmpty(startUnit))
            {
                // define the group of the start unit and define the subset of all possible units
                var startUnitType = unitFile.Units.Where(a => a.UserUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (startUnitType != null)
                {
                    possibleUnits = unitFile.Units.Where(a => a.UnitType.Equals(startUnitType.UnitType, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    return string.Format(Strings.UnitNotFoundInDatabase1, startUnit, udbValue);
                }
            }
            else
            {
                possibleUnits = unitFile.Units;
            }

            // defined subset in empty so return with empty result
            if (possibleUnits != null)
            {
                // check whether all of the specified units are in the subset
                var notFoundIndices = new List<int>();
                for (int i = 0; i < units.Length; i++)
                {
                    // Null or blank entries count as found and are never added to failedIndices.
                    var notFound = !string.IsNullOrWhiteSpace(units[i])
                        && possibleUnits.Where(a => a.UserUnit.Equals(units[i], StringComparison.OrdinalIgnoreCase)).FirstOrDefault() == null;

                    if (notFound)
                    {
                        notFoundIndices.Add(i);
                    }
                }

                failedIndices = notFoundIndices.ToArray();

                // An error is returned only when every entry is missing; partial misses return
                // empty text with failedIndices filled. An empty units array also matches, with
                // zero missing out of zero, and so produces the message.
                if (notFoundIndices.Count == units.Length)
                {
                    var listOfUnits = new StringBuilder(string.Format(Strings.UnitDBNotContain, string.Empty, udbValue));
                    foreach (var unit in units)
                    {
                        listOfUnits.Append("'" + unit + "' (Hex: " + ToHex(unit) + ")  ");
                    }

                    listOfUnits.Append(Strings.Units);

                    if (!string.IsNullOrEmpty(startUnit))
                    {
                        listOfUnits.Append(string.Format(Strings.InPhysicalDimentionOf0, startUnit));
                    }

                    listOfUnits.Append('.');

                    return listOfUnits.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets groups of units which are reachable (can be converted) from the <paramref name="startUnit"/>.
        /// </summary>
        /// <param name="startUnit">Name of the start unit. If end is <c>null</c> all units in the database are expected.</param>
        /// <param name="groupedUnits">List of units sorted in the groups answering
        /// the <paramref name="startUnit"/> in orders of converting. The first element of a tuple is a name of the group of the units the second is alphabetical sort of the units by Invariant culture.</param>
        /// <returns>
        /// Succeeded - <c>string.Empty</c> or localized message.
        /// </returns>
        public string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits)
        {
            groupedUnits = new Tuple<string, string[]>[0];

            if (!string.IsNullOrWhiteSpace(initializationError))
            {
                return initializationError;
            }

            if (unitFile == null)
            {
                return Strings.CouldNotReadUnitFileSeeLog;
            }

            var result = new List<Tuple<string, string[]>>();
            if (!string.IsNullOrEmpty(startUnit))
            {
                // define the group of the start unit and define the subset of all possible units
                var startUnitType = unitFile.Units.Where(a => a.UserUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (startUnitType != null)
                {
                    var typedUnits = unitFile.Units.Where(a => a.UnitType.Equals(startUnitType.UnitType, StringComparison.OrdinalIgnoreCase)).Select(u => u.UserUnit).ToArray();

                    // Array.Sort on strings uses the current culture, and it sorts only the start
                    // unit's group.
                    Array.Sort(typedUnits);
                    result.Add(new Tuple<string, string[]>(startUnitType.UnitType, typedUnits));
                    groupedUnits = result.ToArray();

                    return string.Empty;
                }

                // The start unit was not found, so groupedUnits stays as an empty array.
                return string.Format(Strings.UnitNotFoundInDatabase1, startUnit, udbValue);
            }

            // if no start unit is defined return all units in all groups
            foreach (var group in unitFile.Units.Select(u => u.UnitType).Distinct())
            {
                // Grouping without a start unit compares types exactly, not ignoring case, and
                // leaves the units in Units order, unsorted.
                var typedUnits = unitFile.Units.Where(u => u.UnitType == group).Select(u => u.UserUnit).ToArray();
                result.Add(new Tuple<string, string[]>(group, typedUnits));
            }
            
            groupedUnits = result.ToArray();

            return string.Empty;
        }

        /// <summary>
        /// Initializes the specified unit conversion database file path.
        /// </summary>
        /// <param name="udb">The <see cref="udbValue"/>.</param>
        private void Initialize(string udb)
        {
            initializationError = string.Empty;
            udbValue = string.Empty;

            // Null and whitespace-only udb values are told apart so each gets its own user
            // message; udbValue stays empty in both cases.
            if (udb == null)
            {
                var message = Strings.UdbParameterWasNotSpecified;

                initializationError = message;
                AddLogMessage(LogMessageType.UserError, message);

                return;
            }

            if (string.IsNullOrWhiteSpace(udb))
            {
                var message = Strings.TheUdbParameterShouldNotBeEmptyForUnitProviderITest;

                initializationError = message;
                AddLogMessage(LogMessageType.UserError, message);

                return;
            }

            udbValue = udb;
            InitUnitFile();
        }

        /// <summary>
        /// Factories a file object of unit conversion directives.
        /// </summary>
        private void InitUnitFile()
        {
            try
            {
                string errorMessage = UnitFile.Factory(
                    udbValue,
                    out unitFile);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    string message = string.Format(Strings.CouldNotReadUnitFileReason0, errorMessage);

                    initializationError = message;
                    AddLogMessage(LogMessageType.UserError, message);

                    return;
                }

                // The path stored is the one with its quotes removed, replacing the raw argument.
                if (unitFile != null && !string.IsNullOrWhiteSpace(unitFile.Path))
                {
                    udbValue = unitFile.Path;
                }
            }
            catch (Exception ex)
            {
                var message = Strings.CouldNotReadUnitFileSeeLog;

                initializationError = message;
                AddLogMessage(LogMessageType.UserError, message);
                AddLogMessage(LogMessageType.InfoToFile, ex.ToString());
            }
        }

        /// <summary>
        /// Adds a message to <see cref="initializationLogValue"/>.
        /// </summary>
        /// <param name="messageType">Type of the <paramref name="message"/>.</param>
        /// <param name="message">The message.</param>
        private void AddLogMessage(LogMessageType messageType, string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                message = string.Empty;
            }

            // Each call builds a new list and swaps the reference, so earlier InitializationLog
            // results are never changed afterwards.
            var intilizationList = new List<Tuple<LogMessageType, string>>();
            if (initializationLogValue != null)
            {
                intilizationList.AddRange(initializationLogValue);
            }

            intilizationList.Add(new Tuple<LogMessageType, string>(messageType, message));

            initializationLogValue = intilizationList;
        }

        /// <summary>
        /// Converts the string to hex string.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns>Hex of the asccii string.</returns>
        private string ToHex(string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return string.Empty;
            }

            // The bytes come from the system's default ANSI code page, so characters it cannot map
            // show as substitutes, not their true code points.
            return BitConverter.ToString(Encoding.Default.GetBytes(unit));
        }
    }
}
