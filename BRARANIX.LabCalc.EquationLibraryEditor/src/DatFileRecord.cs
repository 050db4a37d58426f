/*
 * Wraps the path of an existing file with a .dat extension, checked once when the record is built.
 * Records are equal when their paths match ignoring case, and the hash uses the same
 * case-insensitive comparer. So a HashSet of records keeps one entry per path, however the path is
 * cased.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.IO;

    using BRARANIX.LabCalc.Environment.Localizaton;

    public class DatFileRecord : IEquatable<DatFileRecord>
    {
        /// <summary>
        /// Throws ArgumentException with a localised message if the file does not exist at that
        /// moment or its extension is not .dat in any casing; for example data.DAT passes and
        /// data.txt fails.
        /// </summary>
        public DatFileRecord(String fullPath)
        {
            if (File.Exists(fullPath) == false || Path.GetExtension(fullPath).Equals(".dat", StringComparison.OrdinalIgnoreCase) == false)
            {
                throw new ArgumentException(String.Format(Strings.File0IsNotValidDatFile, fullPath));
            }

            this.FullPath = fullPath;
        }

        public String FileName
        {
            get
            {
                // Returns an empty string for a blank path instead of asking Path for a name.
                if (String.IsNullOrWhiteSpace(this.FullPath))
                {
                    return String.Empty;
                }

                return Path.GetFileName(this.FullPath);
            }
        }

        public String FullPath { get; private set; }

        /// <summary>
        /// Compares the full paths as given, so a relative path and an absolute path to one file
        /// are not equal.
        /// </summary>
        public Boolean Equals(DatFileRecord record)
        {
            if (record == null)
            {
                return false;
            }

            if (this.FullPath.Equals(record.FullPath, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public override Int32 GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullPath);
        }
    }
}
