/*
 * Holds one row of a calculation-set builder: a channel's section and name, its export data type,
 * unit and pattern permutation type, flags for calculating and exporting, and the storage entity
 * it came from. Two rows are equal when their Section and Name match, whatever their other
 * properties hold. So two rows for the same channel with different flags or units count as the
 * same item.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;

    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.TestData.DataModel;

    public class CalcSetBuilderModel
    {
        /// <summary>
        /// Calculate and Export are not set here and start false; only the descriptive fields and
        /// the read-only Tag come from the caller.
        /// </summary>
        public CalcSetBuilderModel(String name, DataType exportDt, String exportUnit, String section, PatternPermutationType permutationType, EquationStorageEntity tag)
        {
            this.Name = name;
            this.ExportDataType = exportDt;
            this.ExportUnit = exportUnit;
            this.Section = section;
            this.PatternPermutationType = permutationType;
            this.Tag = tag;
        }

        public String Section
        {
            get;
            set;
        }

        public String Name
        {
            get;
            set;
        }

        public Boolean Calculate
        {
            get;
            set;
        }

        public Boolean Export
        {
            get;
            set;
        }

        public DataType ExportDataType
        {
            get;
            set;
        }

        public String ExportUnit
        {
            get;
            set;
        }

        public PatternPermutationType PatternPermutationType
        {
            get;
            set;
        }

        /// <summary>
        /// Tag is fixed at construction and takes no part in equality or hashing.
        /// </summary>
        public EquationStorageEntity Tag { get; }

        /// <summary>
        /// Checks the type first, then Section, then Name, each with ordinal case-sensitive string
        /// comparison; flags, export settings and Tag are ignored.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            CalcSetBuilderModel cmp = obj as CalcSetBuilderModel;
            if (cmp == null)
            {
                return false;
            }

            if (this.Section.Equals(cmp.Section) == false)
            {
                return false;
            }

            if (this.Name.Equals(cmp.Name) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The hash comes from Section and Name, so rows that compare equal hash the same
        /// and collapse together in a hash set or dictionary key.
        /// </summary>
        public override Int32 GetHashCode()
        {
            unchecked
            {
                // Multiplying Section's hash by the prime 397 before the XOR stops swapped Section
                // and Name values from giving the same hash. The unchecked block lets the product
                // wrap around instead of throwing, even in a checked build.
                return ((this.Section?.GetHashCode() ?? 0) * 397) ^ (this.Name?.GetHashCode() ?? 0);
            }
        }
    }
}
