/*
 * Event data that pairs URIs from before a change with URIs from after it, together with the
 * accessor that made the change. The constructors take no URIs, one pair, or two arrays. Every
 * constructor leaves both arrays non-null, and Information prints the pairs one per line.
 */
using System;

namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    /// <summary>
    /// Provides information about changes of URI in tree
    /// </summary>
    public class ChangedURICollection : EventArgs
    {
        #region Constructors

        public ChangedURICollection(IEquationAccessor provider)
        {
            this.Provider = provider;
            this.BeforeURIs = new string[0];
            this.AfterURIs = new string[0];
        }


        public ChangedURICollection(string beforeUri, string afterUri, IEquationAccessor provider)
        {
            this.Provider = provider;

            // Null URIs become empty strings, so each array still holds exactly one entry.
            beforeUri = beforeUri ?? string.Empty;
            afterUri = afterUri ?? string.Empty;

            this.BeforeURIs = new string[1] { beforeUri };
            this.AfterURIs = new string[1] { afterUri };
        }

        /// <param name="beforeUris">URIs before changes took place</param>
        /// <param name="afterUris">URIs after changes took place</param>
        public ChangedURICollection(string[] beforeUris, string[] afterUris, IEquationAccessor provider)
        {
            this.Provider = provider;
            this.BeforeURIs = beforeUris;
            this.AfterURIs = afterUris;

            // Arrays of different lengths are accepted here; Information is where their lengths
            // are checked.
            if (this.BeforeURIs == null)
            {
                this.BeforeURIs = new string[0];
            }
            if (this.AfterURIs == null)
            {
                this.AfterURIs = new string[0];
            }
        }
        #endregion Constructors


        #region Static Fields

        /// <summary>
        /// A shared instance with no provider and no URIs.
        /// </summary>
        public static ChangedURICollection Empty = new ChangedURICollection(provider: null);
        #endregion Static Fields


        #region Property

        /// <summary>
        /// URIs before changes took place
        /// </summary>
        public string[] BeforeURIs { get; private set; }

        /// <summary>
        /// URIs after changes took place
        /// </summary>
        public string[] AfterURIs { get; private set; }

        /// <summary>
        /// Provider generated changes
        /// </summary>
        public IEquationAccessor Provider { get; private set; }

        public string Information
        {
            get
            {
                var result = "";
                // Pairs are matched by index, so unequal lengths print only the class name. With
                // before ["/a"] and after ["/b"] the text is "/a ---> /b" followed by a carriage
                // return and line feed; empty arrays give an empty string.
                if (this.BeforeURIs == null || this.AfterURIs == null
                    || this.BeforeURIs.Length != this.AfterURIs.Length)
                {
                    return "ChangedURICollection";
                }
                for (var i = 0; i < this.BeforeURIs.Length; i++)
                {
                    result += this.BeforeURIs[i] + " ---> " + this.AfterURIs[i] + "\r\n";
                }
                return result;
            }
        }
        #endregion Property
    }
}
