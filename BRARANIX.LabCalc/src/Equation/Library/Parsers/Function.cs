/*
 * Describes one function found in a math library: its name, namespace, assembly, return type,
 * arguments and kind. It also links functions that duplicate each other. Marking a function as a
 * duplicate of another records it in the other's Duplications list and changes its FunctionType.
 * That in turn changes equality, because equality and hashing are based on the descriptive fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARANIX.LabCalc.Equation.Library.DataModel;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Equality compares name, namespace, return type, type and arguments; the hash uses name and
    /// namespace, so equal functions hash alike whatever their Uri.
    /// </summary>
    public class Function : IEquatable<Function>
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Function(string name, string assembly, string assemblyPath, string nameSpace, string uri, FunctionType functionType, string returnType, IList<Argument> arguments = null, bool isBin = false)
        {
            this.Duplications = new List<Function>();
            this.Name = name;
            this.Assembly = assembly;
            this.AssemblyPath = assemblyPath;
            this.Namespace = nameSpace;
            this.Uri = uri;
            this.FunctionType = functionType;
            this.ReturnType = returnType;
            // A missing argument list becomes an empty list, so Equals can call SequenceEqual
            // without a null check.
            this.Arguments = arguments ?? new List<Argument>();
            this.IsBin = isBin;
            // Starts as an empty array and is replaced only through SetShortNamespaces.
            this.ShortNamespaces = new string[0];
        }

        #endregion Constructors


        #region Property

        public Function IsDuplicatOf
        {
            get
            {
                return _isDuplicatOf;
            }
            set
            {
                // Remove before Add keeps this function in the original's Duplications only once
                // when the same original is set again. Setting FunctionType to Duplicat makes this
                // function unequal to one with the same name but another kind, while its hash
                // stays the same.
                if (Duplications != null && value != null)
                {
                    value.Duplications.Remove(this);
                    value.Duplications.Add(this);
                    this.FunctionType = FunctionType.Duplicat;
                }
                this._isDuplicatOf = value;
            }
        }
        private Function _isDuplicatOf;

        public List<Function> Duplications { get; protected set; }

        public string Name { get; protected set; }

        public string Assembly { get; protected set; }

        public string AssemblyPath { get; protected set; }

        public string Namespace { get; protected set; }

        public string[] ShortNamespaces { get; private set; }

        public string Uri { get; protected set; }

        public FunctionType FunctionType { get; protected set; }

        public string ReturnType { get; protected set; }

        public IList<Argument> Arguments { get; protected set; }

        public bool IsBin { get; private set; }
        #endregion Property


        #region SetMethods

        /// <summary>
        /// For <see cref="EquationChannelInitializer"/>
        /// </summary>
        public string SetShortNamespaces(string[] shortNameSpaces)
        {
            // A null array returns a message and keeps the current value.
            if (shortNameSpaces == null)
            {
                return "Demo error SetShortNamespaces(null)";
            }
            this.ShortNamespaces = shortNameSpaces;
            return string.Empty;
        }

        #endregion SetMethods


        #region Equality

        public bool Equals(Function other)
        {
            if (other == null)
            {
                return false;
            }
            // Names and namespaces compare ordinally, so case matters; Arguments are compared item
            // by item, in order, with their own Equals.
            return string.Equals(this.Name, other.Name, StringComparison.Ordinal)
                && string.Equals(this.Namespace, other.Namespace, StringComparison.Ordinal)
                && this.ReturnType == other.ReturnType
                && this.FunctionType == other.FunctionType
                && this.Arguments.SequenceEqual<Argument>(other.Arguments);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Function;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }

        public static bool Equals(Function x, Function y)
        {
            // ReferenceEquals is true for the same instance and also for two nulls.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return x.Equals(y);
        }
        #endregion Equality

        #region Service Overridings

        public override int GetHashCode()
        {
            // A null name or namespace hashes as an empty string.
            return (this.Name ?? string.Empty).GetHashCode() ^ (this.Namespace ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return $"Function {this.Name} {this.AssemblyPath}";
        }
        #endregion Service Overridings
    }
}
