using System;
using System.Globalization;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest
{
    using LabCalc.Environment.Localizaton;

    /// <summary>
    /// Defines structure of a unit model.
    /// </summary>
    internal class UnitModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitModel"/> class.
        /// </summary>
        /// <param name="args">The values for all parameters of the unit.</param>
        public UnitModel(string[] args)
        {
            // A null array is rejected here so the length check below never dereferences null; the
            // parameter name is passed as the message text, not as the parameter name.
            if (args == null)
            {
                throw new ArgumentException("args");
            }

            // Extra fields beyond eight are accepted and ignored; fewer than eight would make the
            // fixed indices below throw IndexOutOfRangeException.
            if (args.Length < 8)
            {
                throw new ArgumentException(string.Format(Strings.InvalidNumberOfArguments0InParameterArgsSouldBe8, args.Length), "args");
            }

            // Column order follows the file header: user unit, multiplier, offset, base SI unit,
            // unit type, metric unit, English unit, comments.
            UserUnit = args[0];
            BaseUnitSI = args[3];

            try
            {
                Multiplier = Convert.ToDouble(args[1], CultureInfo.InvariantCulture);
            }
            catch
            {
                // Any parse failure, including null or empty text, becomes an ArgumentException
                // naming the base unit and the user unit.
                throw new ArgumentException(string.Format(
                        Strings.CannotGetValueForTheMultiplierPropertyForTheUnit01,
                        BaseUnitSI,
                        UserUnit));
            }

            try
            {
                Offset = Convert.ToDouble(args[2], CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new ArgumentException(string.Format(
                        Strings.CannotGetValueForTheOffsetPropertyForTheUnit01,
                        BaseUnitSI,
                        UserUnit));
            }

            UnitType = args[4];
            MetricUnit = args[5];
            EnglishUnit = args[6];
            Comments = args[7];
        }

        /// <summary>
        /// Gets the user unit.
        /// </summary>
        public string UserUnit { get; }

        /// <summary>
        /// Gets the multiplier.
        /// </summary>
        public double Multiplier { get; }
        
        /// <summary>
        /// Gets the offset.
        /// </summary>
        public double Offset { get; }
        
        /// <summary>
        /// Gets the base unit SI.
        /// </summary>
        public string BaseUnitSI { get; }
        
        /// <summary>
        /// Gets the unit type.
        /// </summary>
        public string UnitType { get; }
        
        /// <summary>
        /// Gets the metric unit.
        /// </summary>
        public string MetricUnit { get; }
        
        /// <summary>
        /// Gets the English unit.
        /// </summary>
        public string EnglishUnit { get; }
        
        /// <summary>
        /// Gets the comments on the unit.
        /// </summary>
        public string Comments { get; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality is defined only by the hash code, so two different units whose hashes
            // collide compare as equal.
            var unit = obj as UnitModel;
            if (unit == null)
            {
                return false;
            }

            // The hash covers only UserUnit and BaseUnitSI, so entries differing in multiplier or
            // offset still count as duplicates.
            if (GetHashCode() != unit.GetHashCode())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Comparison is case-sensitive here, while lookups elsewhere ignore case, so "KG" and
            // "kg" are distinct entries yet one shadows the other in searches.
            return (17 * 23 + UserUnit.GetHashCode()) * 23 + BaseUnitSI.GetHashCode();
        }
    }
}
