/*
 * Extends BaseUriHandler for Entity-based URIs with helpers that derive names from them. AddChild
 * and CombineWithParentUri never change an existing handler; they return new handlers built from a
 * child URI. The static helpers turn a URI into a folder-safe name or into a fixed-length MD5
 * identifier.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public class UriHandler : BaseUriHandler<Entity>
    {
        #region constructors

        private UriHandler()
        {
        }

        public UriHandler(string uri) : base(uri)
        {
        }

        public static UriHandler Create(string uri)
        {
            return new UriHandler(uri);
        }

        #endregion

        #region public methods
        public UriHandler AddChild(string name)
        {
            return new UriHandler(this.GetChildUri(name));
        }
        
        public static UriHandler CombineWithParentUri(string name, string uri)
        {
            // A null, empty or whitespace parent makes the name the start of a new URI, built by
            // ConstructPart with Second, instead of a child.
            if (string.IsNullOrWhiteSpace(uri))
            {
                return UriHandler.Create(BaseUriHandler<Entity>.ConstructPart(BaseUriHandler<Entity>.Second, name));
            }
            
            var handler = new UriHandler(uri);
            return handler.AddChild(name);
        }
        
        public string BuildIndentifierForVB()
        {
            var _name = Name;
            // Substitutions are applied in the dictionary's order, each one to the output of those
            // before it.
            foreach (KeyValuePair<string, string> kp in Constants.Substitutions.SymbolDictionary)
            {
                if (_name.Contains(kp.Key))
                {
                    _name = _name.Replace(kp.Key, kp.Value);
                }
            }
            return _name;
        }
        
        public static string GetCompatibleFolderName(string uri, bool useFullUri = false, bool withHash = false)
        {
            if (string.IsNullOrEmpty(uri))
                uri = string.Empty;
            UriHandler uriHadler = new UriHandler(uri);
            string name = uriHadler.Name;
            if (useFullUri)
            {
                name = uriHadler.CurrentUri;
            }
            // Characters other than Latin letters, Cyrillic letters in the А-Я and а-я ranges,
            // digits and whitespace become "_". Plain spaces are then removed and runs of
            // underscores collapse, so "a-/b c" gives "a__bc" and then "a_bc".
            var newname = Regex.Replace(name, "[^a-zA-ZА-Яа-я0-9\\s]", "_");
            newname = newname.Replace(" ", "");
            while (newname.Contains("__"))
            {
                newname = newname.Replace("__", "_");
            }
            //Add hash URI
            if (withHash)
            {
                // The suffix is always hashed from the lower-cased full URI, even when only Name
                // was used for the text.
                newname += "." + uriHadler.CurrentUri.ToLower().GetHashCode().ToString("X2");
            }
            return newname;
        }

        public static string UriToIdentifier(string uri)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(uri);
            MD5 md5 = MD5.Create();
            // MD5 yields 16 bytes, each written as two upper-case hex digits, so the result is
            // always 32 characters long.
            return string.Join(string.Empty, md5.ComputeHash(bytes).Select(b => b.ToString("X2")));
        }
        #endregion
        
        #region overridden methods
        public override string GetEntityUri(Entity targetEntity)
        {
            // clip is the difference between the Pos values of this handler's entity type and the
            // target, and a negative difference gives an empty string. Otherwise clip trailing
            // parts are dropped: with parts a, b, c and clip 1 the result is "/a/b".
            int clip = BaseUriHandler<Entity>.Pos(this.EntityType) - BaseUriHandler<Entity>.Pos(targetEntity);
            if (clip < 0)
            {
                return String.Empty;
            }
            return "/" + string.Join("/", _uriStrParts.Take(this._uriStrParts.Length - clip));
        }
        #endregion
    }
}
