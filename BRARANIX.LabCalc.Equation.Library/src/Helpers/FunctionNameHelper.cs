/*
 * Computes the shortest trailing form of a dot-separated function name and can widen it one
 * segment at a time. The constructor splits the name and starts the short name at the last
 * segment, keeping an index to the first segment in use. EnlargeName moves that index left, and
 * the two Get methods list every form from the current short name up to the full name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Equation.Library.Helpers
{
    class FunctionNameHelper
    {
        private string[] parts;
        private string shortName;
        private string fullFunctionName;
        private int index = -1;
        private readonly int shortestNameSize = 1;

        public FunctionNameHelper(string fullFunctionName, string dll)
        {
            this.FullFunctionName = fullFunctionName;
            this.Dll = dll;
            this.parts = fullFunctionName.Split('.');
            // index marks the first segment the short name uses; for "A.B.Sqrt" it is 2, so the
            // short name starts as "Sqrt".
            this.index = this.parts.Length - this.shortestNameSize;
            var result = this.parts.Last();
            for (var i = 2; i <= this.shortestNameSize; i++)
            {
                result = $"{this.parts[this.parts.Length - i]}.{result.ToString()}";
            }
            this.shortName = this.index >= 0 ? result.ToString() : string.Empty; 
        }

        public string FullFunctionName
        {
            get
            {
                return this.fullFunctionName;
            }
            private set
            {
                // Setting the full name also derives its namespace, so "A.B.Sqrt" gives "A.B".
                this.fullFunctionName = value;
                this.FunctionNamespace = this.RemoveLastNamespaceItem(value);
            }
        }
        public string FunctionNamespace { get; private set; }
        public string Dll { get; }
        public string ShortName { get { return this.shortName; } }

        /// <summary>
        /// Prepends the next segment on the left and returns true, or returns false once the short
        /// name is the full name: "Sqrt" becomes "B.Sqrt", then "A.B.Sqrt", and after that calls
        /// return false.
        /// </summary>
        public bool EnlargeName()
        {
            if (this.index <= 0)
            {
                return false;
            }

            this.index--;
            this.shortName = $"{this.parts[index]}.{this.shortName}";
            return true;
        }

        /// <summary>
        /// Lists the current short name, then each longer form up to the full name, without
        /// changing state; at index 1 of "A.B.Sqrt" it gives "B.Sqrt", "A.B.Sqrt".
        /// </summary>
        public List<string> GetAllUniqueNames()
        {
            var result = new List<string>() { this.shortName };

            if (this.index == 0)
            {
                return result;
            }

            var shortenedName = this.shortName;
            for (var i = this.index - 1; i >= 0; i--)
            {
                shortenedName = $"{this.parts[i]}.{shortenedName}";
                result.Add(shortenedName);
            }

            return result;
        }
    
        /// <summary>
        /// The same forms with their last segment removed, so the example above yields "B" and
        /// "A.B".
        /// </summary>
        public List<string> GetAllUniqueNamespaces()
        {
            var result = new List<string>();
            this.GetAllUniqueNames().ForEach(n => result.Add(this.RemoveLastNamespaceItem(n)));
            return result;
        }

        /// <summary>
        /// Joins every segment except the last, with a dot after each kept segment but the final
        /// one; a name without dots gives an empty string.
        /// </summary>
        private string RemoveLastNamespaceItem(string path)
        {
            var parts = path.Split('.');
            var sb = new StringBuilder();

            var secondToLastPostion = parts.Length - 2;
            for (var i = 0; i < parts.Length - 1; i++)
            {
                sb.Append(parts[i]);
                if (i < secondToLastPostion)
                {
                    sb.Append('.');
                }
            }

            return sb.ToString();
        }
    }
}
