/*
 * Describes one named and typed argument; two arguments are equal when their names and types
 * match.
 */
namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    using System;

    public class Argument : IEquatable<Argument>
    {
        public string Name
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public bool IsOptional
        {
            get;
            set;
        }

        public bool Equals(Argument other)
        {
            if (other == null)
            {
                return false;
            }

            // Both comparisons are ordinal and case-sensitive, and IsOptional is ignored, so an
            // optional and a required argument with the same name and type are equal.
            return String.Equals(this.Name, other.Name, StringComparison.Ordinal)
                && Type == other.Type;
        }
    }
}
