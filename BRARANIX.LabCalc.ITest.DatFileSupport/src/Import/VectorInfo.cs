namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    using System;
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// Holds data common to a set of CSDatMapping class instances in the same Slice section of a dat file
    /// </summary>
    public class VectorInfo
    {
        #region Private variables

        /// <summary>
        /// Holds the vector name
        /// </summary>
        private string nameValue;

        /// <summary>
        /// Holds the section name
        /// </summary>
        private string sectionNameValue;

        /// <summary>
        /// Holds the vector unit
        /// </summary>
        private string unitValue;

        /// <summary>
        /// Holds the column id
        /// </summary>
        private int columnIdValue;

        /// <summary>
        /// Holds the data type
        /// </summary>
        private DataType dataTypeValue;

        /// <summary>
        /// The label used for the channel's Customer Name in the dat file
        /// </summary>
        private string customerName;

        /// <summary>
        /// The label used for the channel's Module Name in the dat file
        /// </summary>
        private string moduleName;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VectorInfo"/> class
        /// </summary>
        /// <param name="name">specifies name of the vector</param>
        /// <param name="unit">specifies unit of the vector</param>
        /// <param name="id">specifies id of the vector</param>
        /// <param name="customerName">The customer name.</param>
        /// <param name="moduleName">Name of the module.</param>
        public VectorInfo(
            string name,
            string unit,
            int id, string customerName, string moduleName)
        {
            this.nameValue = name;
            this.unitValue = unit;
            this.columnIdValue = id;
            this.customerName = customerName;
            this.moduleName = moduleName;
            // A new vector starts with an empty section and Integer data type until the setters
            // change them.
            this.sectionNameValue = string.Empty;
            this.dataTypeValue = DataType.Int32;
        }

        #region Public properties

        /// <summary>
        /// Gets or sets name property
        /// </summary>
        public string Name
        {
            get { return nameValue; }
            set { this.nameValue = value; }
        }

        /// <summary>
        /// Gets or sets section Name property
        /// </summary>
        public string SectionName
        {
            get { return sectionNameValue; }
            set { this.sectionNameValue = value; }
        }

        /// <summary>
        /// Gets or sets unit property
        /// </summary>
        public string Unit
        {
            get { return unitValue; }
            set { this.unitValue = value; }
        }

        /// <summary>
        /// Gets Customer Name that a data frame's channel is called in the dat file
        /// </summary>
        public string CustomerName
        {
            get { return customerName; }
        }

        /// <summary>
        /// Gets Module Name that a data frame's channel is called in the dat file
        /// </summary>
        public string ModuleName
        {
            get { return moduleName; }
        }

        /// <summary>
        /// Gets or sets dataType property
        /// </summary>
        public DataType DatType
        {
            get { return dataTypeValue; }
            set { this.dataTypeValue = value; }
        }

        /// <summary>
        /// Gets column Id property
        /// </summary>
        public int ColumnId
        {
            get { return columnIdValue; }
        }
        #endregion

        /// <summary>
        /// Two VectorInfos compare equal if they share the same nameValue and sectionNameValue
        /// </summary>
        /// <param name="obj">target object to compare</param>
        /// <returns>true / false</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a VectorInfo, including null, compares unequal instead of
            // throwing.
            try
            {
                VectorInfo tempObj = null;
                try
                {
                    tempObj = (VectorInfo)obj;
                }
                catch (Exception)
                {
                    return false;
                }

                // Only name and section count for equality; unit, column id, customer and module
                // names are ignored.
                return
                    String.Equals(nameValue, tempObj.nameValue, StringComparison.OrdinalIgnoreCase) &&
                    String.Equals(sectionNameValue, tempObj.sectionNameValue, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Function which finds the name of the vector (Name, CustomerName, ModuleName)
        /// </summary>
        /// <param name="name">The vector name to check for</param>
        /// <returns>An indication of whether the name is one of the ways that teh vector can be described</returns>
        public bool FindName(string name)
        {
            // Matches the vector name, customer name or module name, all ignoring case; an empty
            // customer or module name never matches.
            return string.Equals(nameValue, name, StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(customerName) && string.Equals(customerName, name, StringComparison.OrdinalIgnoreCase))
                || (!string.IsNullOrEmpty(moduleName) && string.Equals(moduleName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the hashcode for this occurance of the <see cref="VectorInfo"/> class
        /// </summary>
        /// <returns>hashcode for this occurance</returns>
        public override int GetHashCode()
        {
            // The hash uses name and section ignoring case, the same fields that equality uses.
            // A null name or section hashes as zero.
            return (((17 * 23) + (nameValue == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(nameValue))) * 23) +
                (sectionNameValue == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(sectionNameValue));
        }
    }
}
