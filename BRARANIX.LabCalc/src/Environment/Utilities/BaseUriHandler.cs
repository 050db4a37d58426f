/*
 * Parses entity paths made of slash-separated "[Tag]name" segments, where the tags are the members
 * of enum E and their array order gives the parent-to-child hierarchy. RecognazeEntity sets the
 * instance state together. It splits off an optional '#' fragment, stores the trimmed segments,
 * picks EntityType from the last segment's prefix, and has Normalize rebuild the segment casing
 * and CurrentUri. Parent, ancestor and child URIs, the last segment's name, indexed segment names
 * and case-insensitive equality are all derived from that state. The tag list is built once per E
 * and shared by all instances.
 */
using System;
using System.Linq;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Describes class for parsing Uri string
    /// </summary>
    /// <typeparam name="E"></typeparam>
    public class BaseUriHandler<E> : IEquatable<BaseUriHandler<E>> where E : struct
    {
        #region Privates


        #region Statics

        protected static E[] _arrayOfTags = null;
        /// <summary>
        /// The tag order of E is cached lazily; as a static member of a generic type, it is kept
        /// separately for each closed E. Positions in this array define the hierarchy used by Pos,
        /// ChildType and GetEntityUri0.
        /// </summary>
        protected static E[] ArrayOfTags
        {
            get
            {
                if (_arrayOfTags == null)
                {
                    _arrayOfTags = GetArrayOfEntities();
                }

                return _arrayOfTags;
            }
        }

        protected static E First => ArrayOfTags[0];
        protected static E Second => ArrayOfTags[1];
        protected static E Last => ArrayOfTags[ArrayOfTags.Length - 1];

        protected static E GetTag(int i)
        {
            return ArrayOfTags[i];
        }

        protected static int Count => ArrayOfTags.Length;

        /// <summary>
        /// Returns the first index holding item, or 0 when item is absent, which cannot be told
        /// apart from the First tag.
        /// </summary>
        protected static int Pos(E item)
        {
            for (int i = 0; i < ArrayOfTags.Length; i++)
            {
                if (item.Equals(ArrayOfTags[i]))
                {
                    return i;
                }
            }

            return 0;
        }

        #endregion //Statics


        #endregion //Privates

        #region Publics

        public string CurrentUri { get; protected set; }

        protected UriFragments _fragments;

        public UriFragments Fragment => _fragments;

        public E EntityType { get; protected set; }

        protected static E[] GetArrayOfEntities()
        {
            if (typeof(E) == typeof(ELtagsInXML))
            {
                return GetArrayOfELtagsInXML();
            }

            return Enum.GetValues(typeof(E)) as E[];
        }

        /// <summary>
        /// For ELtagsInXML, the enum values are followed by ten copies of the last one. Count then
        /// grows by ten while Last stays the last real value, and ChildType of that last value
        /// returns the same value, so that level can nest under itself.
        /// </summary>
        protected static E[] GetArrayOfELtagsInXML()
        {
            E[] tmpArrayCopy = Enum.GetValues(typeof(E)) as E[];

            E[] tmpArray = new E[tmpArrayCopy.Length + 10];

            for (int i = 0; i < tmpArrayCopy.Length; i++)
            {
                tmpArray[i] = tmpArrayCopy[i];
            }

            E lastRealValue = tmpArray[tmpArrayCopy.Length - 1];

            for (int i = 0; i < 10; i++)
            {
                tmpArray[i + tmpArrayCopy.Length] = lastRealValue;
            }

            return tmpArray;
        }

        #region Parsers

        /// <summary>
        /// Splits on both slash kinds and drops empty segments, so "//a\\b/" gives ["a", "b"].
        /// Segments are trimmed but keep their "[Tag]" prefixes. Null or empty input throws
        /// LabCalcException.
        /// </summary>
        public static string[] Parse(string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                throw new LabCalcException(Strings.NoValidUri_, ConsoleExitCode.NoValidUri);
            }

            string[] parts = uri.Split(new char[] { '/', '\\' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }

            return parts;
        }

        /// <summary>
        /// Unlike Parse, this returns an empty array for null or empty input and strips each
        /// segment's prefix. A segment that is only whitespace makes ExcludePrefix throw.
        /// </summary>
        public static string[] Parse2(string uri)
        {

            if (string.IsNullOrEmpty(uri))
            {
                return new string[0];
            }

            string[] parts = uri.Split(new char[] { '/', '\\' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();

                part = ExcludePrefix(part);

                parts[i] = part;
            }

            return parts;
        }

        #endregion //Parsers



        #endregion //Publics


        #region Methods

        /// <summary>
        /// Create a new instance of derived classes of UriHandler
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        protected virtual BaseUriHandler<E> GetDerivedClass(string uri)
        {
            // Derived handlers override this to create instances of their own type; the base
            // returns a plain BaseUriHandler.
            return new BaseUriHandler<E>(uri);
        }

        #region Privates


        /// <summary>
        /// Holds the path segments in normalized "[Tag]name" form, first to last, and is empty for
        /// an empty URI.
        /// </summary>
        protected string[] _uriStrParts = new string[] { };



        #endregion // Privates


        #region Constructors
        /// <summary>
        /// Hidden ctor for the class
        /// </summary>
        protected BaseUriHandler()
        { }
        /// <summary>
        /// Default ctor for the UriHandler class
        /// </summary>
        /// <param name="uri"></param>
        public BaseUriHandler(string uri)
        {
            RecognazeEntity(uri);
        }

        public static BaseUriHandler<E> Create(string uri)
        {
            return new BaseUriHandler<E>(uri);
        }

        #endregion //Constructors

        #region Operators

        public static implicit operator string(BaseUriHandler<E> d)
        {
            if (d == null)
            {
                // A null handler converts to the root "/".
                return "/";
            }

            return d.ToString();
        }

        #endregion //Operators

        public override string ToString()
        {
            // Unlike CurrentUri, this text has the fragment appended after the path.
            return "/" + string.Join("/", _uriStrParts) + _fragments.ToString();
        }

        public string ParentUri
        {
            get
            {
                if (_uriStrParts == null || _uriStrParts.Length < 1)
                {
                    throw new LabCalcException(string.Format(Strings.NoValidUriFound, CurrentUri), ConsoleExitCode.NoValidUri);
                }

                // Drops the last segment; for a one-segment URI the result is "/".
                var tmpParent = _uriStrParts.Take(_uriStrParts.Length - 1);

                return "/" + string.Join("/", tmpParent);
            }
        }

        /// <summary>
        /// Ancestor in the up entities. Example: CurrentUri ="/[LABWORKFLOW]name1/[TOOL]name2/[WAFERMAP]name3/[DIE]name4/[SITE]name5,
        /// Target entity is E.TOOL, return uri = "/[LABWORKFLOW]name1/[TOOL]name2"
        /// </summary>
        /// <param name="targetEntity"></param>
        /// <returns></returns>
        public virtual string GetEntityUri(E targetEntity)
        {
            return String.Empty;
        }

        /// <summary>
        /// Ancestor in the up entities. Example: CurrentUri ="/[LABWORKFLOW]name1/[TOOL]name2/[WAFERMAP]name3/[DIE]name4/[SITE]name5,
        /// Target entity is E.TOOL, return uri = "/[LABWORKFLOW]name1/[TOOL]name2"
        /// </summary>
        /// <param name="targetEntity"></param>
        /// <returns></returns>
        public string GetEntityUri0(E targetEntity)
        {
            // Computes the level difference between this entity and the target from their tag
            // positions. Example: EntityType at position 3 and a target at position 1 give 2, so a
            // five-segment URI keeps its first three segments. The trim relies on one segment per
            // level, and a target below the current entity gives an empty string.
            int i = Pos(EntityType) - Pos(targetEntity);

            if (i < 0)
            {
                return String.Empty;
            }

            var tmpParent = _uriStrParts.Take(_uriStrParts.Length - i);

            string res = "/" + string.Join("/", tmpParent);

            return res;
        }

        public UriHandler Parent
        {
            get { return new UriHandler(this.ParentUri); }
        }

        protected void SetEmptyUri()
        {
            // Puts all four pieces of state into their empty form with the First tag as the entity
            // type, so ToString, LastPart and ChildType still work afterwards.
            _fragments = new UriFragments(string.Empty);
            _uriStrParts = new string[] { };
            EntityType = First;
            CurrentUri = string.Empty;
        }

        public E RecognazeEntity(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                SetEmptyUri();

                return EntityType;
            }

            
            // Text after the first '#' becomes the fragment. Because of RemoveEmptyEntries, "a/b#"
            // gives no fragment, and text after a second '#' is ignored.
            string[] groups = uri.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

            if (groups.Length > 1)
            {
                _fragments = new UriFragments(groups[1]);
            }
            else
            {
                _fragments = new UriFragments(string.Empty);
            }

            _uriStrParts = Parse(groups[0]);

            return RecognazeEntity();
        }

        protected E RecognazeEntity()
        {
            // The last segment's prefix decides the entity type, compared case-insensitively. Tags
            // are tried from the end of the array down to index 1; index 0 is never tested because
            // it is already the default when nothing matches. The brackets around each tag name
            // keep one tag's prefix from matching a longer tag.
            EntityType = First;

            string tmpEntryLast = LastPart();

            for (int i = Count - 1; i > 0; i--)
            {
                E tmpItem = ArrayOfTags[i];

                if (tmpEntryLast.StartsWith(EntityPrefix(tmpItem), StringComparison.OrdinalIgnoreCase))
                {
                    EntityType = tmpItem;
                    break;
                }
            }

            // Normalize runs after the type is chosen to rebuild the segment casing and CurrentUri
            // from the newly stored parts.
            Normalize();

            return EntityType;
        }

        public string LastPart()
        {
            if (_uriStrParts == null || _uriStrParts.Length < 1)
            {
                return string.Empty;
            }

            return _uriStrParts[_uriStrParts.Length - 1];
        }

        #region Prefix

        public static string EntityPrefix(E item)
        {
            // A tag named Foo yields "[Foo]"; segments are recognized by this prefix.
            return "[" + item.ToString() + "]";
        }
        #endregion //Prefix
        public string Name
        {
            get
            {
                // On an empty handler, LastPart is empty and ExcludePrefix throws
                // LabCalcException.
                return ExcludePrefix(LastPart());
            }
            set
            {
                // Renaming keeps the entity type and the fragment: the parent URI, a rebuilt last
                // segment and the fragment are reparsed together. For a one-segment URI, ParentUri
                // is "/", and Parse drops the resulting double slash.
                string tmpUri = this.ParentUri + "/" + ConstructPart(EntityType, value) + _fragments.ToString();

                RecognazeEntity(tmpUri);
            }
        }

        public static string ConstructPart(E currentEntity, string name)
        {
            return EntityPrefix(currentEntity) + name;
        }
        /// <summary>
        /// Rewrites each segment that starts with a known tag prefix into the tag's own casing with
        /// the name trimmed, so "[foo] x" becomes "[Foo]x"; segments without a known prefix stay
        /// unchanged. The rebuilt CurrentUri carries no fragment.
        /// </summary>
        public void Normalize()
        {
            for (int i = 0; i < _uriStrParts.Length; i++)
            {
                string part = _uriStrParts[i];

                foreach (E item in ArrayOfTags)
                {
                    if (part.StartsWith(EntityPrefix(item), StringComparison.OrdinalIgnoreCase))
                    {
                        _uriStrParts[i] = ConstructPart(item, ExcludePrefix(part));
                        break;
                    }
                }

            }

            CurrentUri = "/" + string.Join("/", _uriStrParts);
        }

        public E ChildType()
        {
            // Returns the tag after EntityType in array order; the final tag has no successor, so
            // the result wraps to First.
            for (int i = 0; i < ArrayOfTags.Length - 1; i++)
            {
                if (EntityType.Equals(ArrayOfTags[i]))
                {
                    return ArrayOfTags[i+1];
                }
            }

            return First;
        }

        protected string GetChildUri(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new LabCalcException(Strings.Childs_name_can_not_be_empty, ConsoleExitCode.UnknownException);
            }

            E tmptype = ChildType();

            // On an empty handler, CurrentUri is empty, so the child becomes "/[Tag]name" directly
            // under the root.
            string tmpUri = CurrentUri + "/" + ConstructPart(tmptype, name);

            return tmpUri;
        }

        #region Static Methods

        #region Parsing

        protected static string ExcludePrefix(string part)
        {
            if (string.IsNullOrWhiteSpace(part))
            {
                throw new LabCalcException(Strings.NoValidUri_, ConsoleExitCode.NoValidUri);
            }

            // Everything after the first ']' is the name, trimmed. The check n > 1 needs at least
            // one character between index 0 and the bracket, so "[]x" and "]x" are returned
            // unchanged.
            int n = part.IndexOf(']');

            if (n > 1)
            {
                return part.Substring(n + 1).Trim();
            }

            return part;
        }

        #endregion //Parsing

        #endregion //Static Methods

        #region Comparsions

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime types must match, so a derived handler never equals a base one
            // through this overload.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            return Equals(obj as BaseUriHandler<E>);
        }

        public bool Equals(BaseUriHandler<E> other)
        {
            if (((object)other) == null)
            {
                return false;
            }

            // Comparison is by CurrentUri only, ignoring case and fragments. GetHashCode uses the
            // same comparer, so equal handlers hash alike.
            return CurrentUri.Equals(other.CurrentUri, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(CurrentUri ?? string.Empty);
        }

        public static bool operator ==(BaseUriHandler<E> p1, BaseUriHandler<E> p2)
        {
            // The casts to object make these null checks reference comparisons instead of
            // recursive calls into this operator.
            if (((object)p1 == null) && ((object)p2 == null))
            {
                return true;
            }

            if ((object)p1 == null)
            {
                return false;
            }

            if ((object)p2 == null)
            {
                return false;
            }

            return p1.Equals(p2);
        }

        public static bool operator !=(BaseUriHandler<E> p1, BaseUriHandler<E> p2)
        {
            return !(p1 == p2);
        }

        #endregion //Comparsions



        #region Indexers

        public int Length
        {
            get
            {
                return _uriStrParts.Length;
            }
        }

        public string this[int idx]
        {
            get
            {
                // Out-of-range indexes throw; valid ones return the segment name without its tag
                // prefix.
                if (idx < 0 || idx >= Length)
                {
                    throw new ArgumentOutOfRangeException("UriHandler");
                }
                return ExcludePrefix(_uriStrParts[idx]);
            }
        }

        #endregion //Indexers
        #region Properties

        public bool IsEmpty
        {
            get
            {
                if (_uriStrParts == null || _uriStrParts.Length<1)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion //Properties



        #endregion  //Methods
    }
}
