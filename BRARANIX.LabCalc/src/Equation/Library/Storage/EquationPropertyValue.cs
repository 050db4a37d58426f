using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    /// <summary>
    /// Serves as interface between <see cref="IEquationAccessor"/> functions.
    /// </summary>
    public class EquationPropertyValue
    {
        #region Constructors

        public EquationPropertyValue() { }

        public EquationPropertyValue(string name, bool isArray, DataType dataType, object value)
        {
            this.Name = name;
            // The isArray argument is ignored; IsArray comes from whether the value is a .NET
            // Array.
            this.IsArray = false;
            if (value != null && value is Array)
            {
                this.IsArray = true;
            }
            this.DataType = dataType;
            this.Value = value;
        }
        #endregion Constructors


        #region Property

        /// <summary>
        /// Name of property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// True if <see cref="Value"/>  is an array
        /// </summary>
        public bool IsArray { get; set; }

        /// <summary>
        /// Desired DataType To<see cref="Value"/> 
        /// </summary>
        public DataType DataType { get; }

        /// <summary>
        /// Value of given property
        /// </summary>
        public object Value { get; set;}
        #endregion Property


        #region Public Methods

        /// <summary>
        /// Empty if good
        /// </summary>
        public string AssertState()
        {
            return string.Empty;
        }

        /// <summary>
        /// <see cref="Object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            var sValue = string.Empty;
            try
            {
                if (this.Value is Array)
                {
                    // Elements are joined with commas, e.g. new[] {1, 2} gives "1,2".
                    sValue = string.Join(",", (this.Value as Array).Cast<object>());
                }
                else
                {
                    // A null Value throws here; the catch leaves the value text empty.
                    sValue = this.Value.ToString();
                }
            }
            catch (Exception)
            {
            }
            return string.Format("{0} ({1}) {2}", Name, DataType, sValue);
        }
        #endregion Public Methods
    }
}
