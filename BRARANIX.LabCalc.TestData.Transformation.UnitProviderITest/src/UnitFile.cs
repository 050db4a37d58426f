namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    using Environment.Localizaton;
    using Microsoft.VisualBasic.FileIO;

    /// <summary>
    /// Defines a unit file after it is getting loaded and parsed.
    /// </summary>
    internal class UnitFile
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="UnitFile"/> class from being created.
        /// </summary>
        private UnitFile()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitFile" /> class.
        /// </summary>
        /// <param name="path">The path to file.</param>
        /// <param name="units">The unit conversion directives.</param>
        private UnitFile(string path, UnitModel[] units)
        {
            Path = path;
            Units = units;
        }

        /// <summary>
        /// Gets the path to unit conversion database file.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Gets the unit conversion directives.
        /// </summary>
        public UnitModel[] Units { get; }

        /// <summary>
        /// Factories a file object of unit conversion directives.
        /// </summary>
        /// <param name="udb">Absolute path to unit conversion directives database.</param>
        /// <param name="unitFile">The file object.</param>
        /// <returns>
        /// <c>String.Empty</c> if operation completed successfully, the explanation of the failure otherwise.
        /// </returns>
        public static string Factory(string udb, out UnitFile unitFile)
        {
            string errorMessage = string.Empty;
            unitFile = null;

            string udbFilePath = null;
            if (!string.IsNullOrWhiteSpace(udb))
            {
                string preprocessedUdbPath = udb;
                if (preprocessedUdbPath.StartsWith("\""))
                {
                    preprocessedUdbPath = preprocessedUdbPath.Substring(1);
                }

                if (preprocessedUdbPath.EndsWith("\""))
                {
                    // LastIndexOf finds the trailing quote just confirmed by EndsWith, so only
                    // that final character is removed.
                    preprocessedUdbPath =
                        preprocessedUdbPath.Substring(0, preprocessedUdbPath.LastIndexOf('"'));
                }

                udbFilePath = preprocessedUdbPath;
                if (string.IsNullOrWhiteSpace(udbFilePath))
                {
                    return string.Format(Strings.InvalidFilePath0, udbFilePath);
                }

                if (!File.Exists(udbFilePath))
                {
                    return string.Format(Strings.FileWasNotFound_, udbFilePath);
                }
            }

            // A blank udb leaves udbFilePath null, and the read below then throws and is reported
            // as an unreadable file.
            try
            {
                if (CheckFileForBinary(udbFilePath))
                {
                    errorMessage = string.Format(Strings.TheFile0IsBinary, udbFilePath);
                    return errorMessage;
                }
            }
            catch
            {
                errorMessage = string.Format(Strings.CouldNotReadFile0, udbFilePath);
                return errorMessage;
            }

            var unitDirectives = new HashSet<UnitModel>();
            using (TextFieldParser parser = new TextFieldParser(udbFilePath, Encoding.Default))
            {
                // Lines starting with "#" are skipped, and fields are split on tabs; quoted fields
                // may contain tabs.
                parser.CommentTokens = new[] { UnitFileConstants.UnitFileCommentsDelimeter };
                parser.SetDelimiters(new[] { UnitFileConstants.UnitFileDelimeter });
                parser.HasFieldsEnclosedInQuotes = true;

                // reading first line for file header
                var headerFields = parser.ReadLine();
                // ReadLine returns the raw header line before field splitting, so it must match
                // the eight tab-separated column names exactly, ignoring case.
                if (!headerFields.Equals(
                    "User Unit\tMultiplier\tOffset\tBase(SI) Unit\tUnit Type\tMetric Unit\tEnglish Unit\tComments",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    errorMessage = string.Format(Strings.UnitFileHaveInvalidHeader, udbFilePath);
                    return errorMessage;
                }

                // file has valid header
                while (!parser.EndOfData)
                {
                    // A row with fewer than eight fields or a bad number throws out of Factory
                    // instead of returning a message; the caller catches it.
                    UnitModel unitDirective = new UnitModel(parser.ReadFields());

                    // The first duplicate stops loading, and no partial unit list is returned.
                    if (unitDirectives.Contains(unitDirective))
                    {
                        errorMessage = string.Format(
                            Strings.UnitFile0ContainsDuplicateUnitConversionDirective12,
                            udbFilePath,
                            unitDirective.BaseUnitSI,
                            unitDirective.UserUnit);
                        return errorMessage;
                    }

                    unitDirectives.Add(unitDirective);
                }
            }

            var units = new UnitModel[unitDirectives.Count];
            // HashSet enumeration order is not guaranteed, so the Units array order need not match
            // the file order.
            unitDirectives.CopyTo(units);
            unitFile = new UnitFile(udbFilePath, units);
            return errorMessage;
        }

        /// <summary>
        /// Checks if the text file is an actual Excel file.
        /// </summary>
        /// <remarks>
        /// udb files are actual Excel files.
        /// </remarks>
        /// <param name="pathToFile">The path to udb file.</param>
        /// <returns><c>true</c> if udb is an actual Excel file, <c>false</c> otherwise.</returns>
        public static bool CheckFileForBinary(string pathToFile)
        {
            bool isBinary = false;

            // If there are more zeros in a row than Excel headers have,
            // it's an Excel file.
            string[] subStrings = File.ReadAllText(pathToFile).Split(
                new[] { "\0\0\0\0" }, StringSplitOptions.RemoveEmptyEntries);

            // The whole file is read as text and split on runs of four NULs; more than five
            // non-empty pieces classes it as binary, so a text file with few NUL runs passes.
            if (subStrings.Length > 5)
            {
                isBinary = true;
            }

            return isBinary;
        }
    }
}
