/*
 * Represents one node of a parsed equation-library XML tree, holding its attributes, description,
 * cached Uri and children, and lets several storage trees be layered on top of each other.
 * PathStorage links storages, same-named sections and same-named channels into doubly linked
 * chains, where _patched points to the matching node in a later-bound layer and _feedBack to the
 * one in the layer below. Children() reads through these chains to give a merged view in which the
 * newest layer's channel wins, while ChildrenReal() returns only the node's own list. Adding,
 * removing, renaming and dirty marking keep the chains consistent, and the Uri is rebuilt lazily
 * from the parent chain after a name or parent change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRARANIX.LabCalc;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Unit.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Integration.Tests")]

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
    internal class XmlTag
    {
        /// <summary>
        /// _feedBack links to the same-named node in the layer below and _patched to the one in the
        /// layer above; both stay null for a node that exists in only one layer.
        /// </summary>
        private XmlTag _feedBack = null;
        private XmlTag _patched = null;
        private XmlTag _parent = null;
        private string _name = string.Empty;

        // Base parse data

        public string TagName = string.Empty;
        public string Value = string.Empty;
        public string Decription = string.Empty;
        /// <summary>
        /// Attribute keys are matched case-insensitively, so "Exp" and "exp" name the same entry.
        /// </summary>
        public Dictionary<string, string> attr = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public bool DirtyFlag;
        private List<XmlTag> _children = new List<XmlTag>();

        /// <summary>
        /// Non-empty hash tags that was readed from XML decription in tag
        /// </summary>
        public string[] HashTagsReadFromDecription = null;

        // constructors

        public XmlTag()
        {
        }

        /// <summary>
        /// Sets the depth directly; the Parent setter later overwrites it with the parent's depth
        /// plus one.
        /// </summary>
        public XmlTag(string tagName, int depth)
        {
            TagName = tagName;
            _depth = depth;
        }

        //Property

        public XmlTag Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                // Throws when the node is linked to another layer, so linked nodes keep their
                // place in the tree.
                if (_patched != null || _feedBack != null)
                {
                    throw new Exception($"Node {Uri} after the patch can not be moved to another location {value.Uri}.");
                }
                if (value != null)
                {
                    // Depth follows the new parent, e.g. a parent at depth 2 gives this node depth
                    // 3; a null parent keeps the old depth.
                    _depth = value._depth + 1;
                }

                _parent = value;
                // Clearing the cached Uri here and in every descendant makes the next Uri read
                // rebuild the path from the new parent.
                _uri = null;
                DestroyUri(this);
            }
        }

        /// <summary> 
        /// If tag name
        /// </summary> 
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                _uri = null;
                // The name is mirrored into the name attribute so that the property and the
                // attribute stay equal.
                attr["name"] = _name;
                DestroyUri(this);
                if(_feedBack != null)
                {
                    // The rename is passed down the feedback chain, which through the same setter
                    // renames every lower layer. Nodes in later layers, reached through _patched,
                    // are not renamed.
                    _feedBack.Name = value;
                }
            }
        }

        /// <summary>
        /// Clears the cached Uri of every descendant of the given tag, but not of the tag itself,
        /// walking only the own child lists.
        /// </summary>
        internal void DestroyUri(XmlTag parent)
        {
            foreach(XmlTag ch in parent._children)
            {
                ch._uri = null;
                DestroyUri(ch);
            }
        }

        /// <summary>
        /// Uri property for this Xml tag
        /// </summary>
        public UriELHandler Uri
        {
            get
            {
                // The cache is filled on first read and cleared by the Name and Parent setters.
                if (_uri != null)
                {
                    return _uri;
                }
                // An unnamed or parentless tag gets a Uri built from an empty string.
                if (string.IsNullOrWhiteSpace(Name) || Parent == null)
                {
                    _uri = new UriELHandler(string.Empty);
                    return _uri;
                }

                // Otherwise the path is the parent's Uri extended by this name, so reading it
                // resolves and caches the Uri of every ancestor as well.
                _uri = Parent.Uri.AddChild(Name);
                return _uri;
            }
        }

        /// <summary>
        /// EL tag type related to this Uri property
        /// </summary>
        public EquationEntity ELType
        {
            get
            {
                return Uri.ELType;
            }
        }

        /// <summary>
        /// XML tag type related to Uri property
        /// </summary>
        public ELtagsInXML XmlTagType
        {
            get
            {
                return Uri.EntityType;
            }
        }


        /// <summary>
        /// Depth of enbedded
        /// </summary> 
        public int _depth = 0;

        UriELHandler _uri = null;

        // Syrvice methods

        public bool IsComment()
        {
            // A tag without a tag name is treated as a comment node.
            return string.IsNullOrWhiteSpace(TagName);
        }


        /// <summary>  
        /// Check vector and not vector conditions in channel.
        /// </summary>
        /// <param name="children">Children of channel</param>
        /// <param name="except">Condition that is not taken into account.</param>
        /// <param name="canAddVector">Vector condition can be added.</param>
        /// <param name="canAddScalar">Scalar condition can be added.</param>
        public static void CheckVectorCondition(IEnumerable<XmlTag> children, XmlTag except, out bool canAddVector, out bool canAddScalar)
        {
            // A vector condition may be added only when no other scalar condition exists, and a
            // scalar one only when no other vector condition exists. For example, one other
            // condition with Exp x(i)>0 gives canAddVector true and canAddScalar false.
            canAddVector = false;
            canAddScalar = false;

            bool vectorExists = false;
            bool scalarNotExists = false;

            // After the call, vectorExists is true when a vector condition was found and
            // scalarNotExists is true when a scalar one was found.
            CheckVectorConditions(children, except, ref vectorExists, ref scalarNotExists);

            // Add Vector/Else         
            canAddVector = !scalarNotExists;
            // Add Scalar/
            canAddScalar = !vectorExists;
        }

        /// <summary>
        /// This method, for exist channel, check posible changing existing condition.
        /// The empty, default and else conditions can be changed always. 
        /// </summary>
        /// <param name="children">Children of channel</param>
        /// <param name="except">Condition that is not taken into account.</param>
        /// <param name="text">New text of condition.</param>
        /// <returns>True if the condition can be changed.</returns>
        public static bool PossibilityChangingConditions(IEnumerable<XmlTag> children, XmlTag except, string text)
        {
            // Blank text and the default or else expressions are accepted without looking at the
            // other conditions.
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }
            if (text.Equals(Constants.EL.ExpressionDefault, StringComparison.OrdinalIgnoreCase)
                || text.Equals(Constants.EL.ExpressionElse, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            bool vectorExists = false;
            bool scalarExists = false;

            // The two locals receive canAddVector and canAddScalar, not existence flags.
            CheckVectorCondition(children, except, out vectorExists, out scalarExists);

            // The if expression is compared case-sensitively and is accepted when either kind
            // could still be added.
            if (text.Equals(Constants.EL.ExpressionIf))
            {
                return (vectorExists || scalarExists);
            }

            // Text containing (i) or (I) counts as a vector condition and needs canAddVector; any
            // other text counts as scalar and needs canAddScalar. For example, x(i)>1 is refused
            // when another condition of the channel is scalar.
            if (text.Contains("(i)") || text.Contains("(I)"))
            {
                return vectorExists;
            }

            return scalarExists;
        }

        private static void CheckVectorConditions(IEnumerable<XmlTag> condCollection, XmlTag except, ref bool existsVector, ref bool existsScalar)
        {         
            // A null collection leaves both flags unchanged.
            if(condCollection == null)
            {
                return;
            }

            foreach (XmlTag curChieldCondition in condCollection)
            {
                if (except == curChieldCondition)
                {
                    continue;
                }
                // Only cond tags are classified; the excluded tag, blank expressions and the
                // default and else expressions are skipped.
                if (curChieldCondition.XmlTagType != ELtagsInXML.cond)
                {
                    continue;
                }
                string conditionText = curChieldCondition["Exp"];
                if (string.IsNullOrWhiteSpace(conditionText))
                {
                    continue;
                }
                if (conditionText.Equals(Constants.EL.ExpressionDefault, StringComparison.OrdinalIgnoreCase)
                            || conditionText.Equals(Constants.EL.ExpressionElse, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // An expression containing (i) or (I) is a vector condition; any other counts as
                // scalar.
                if (conditionText.Contains("(i)") || conditionText.Contains("(I)"))
                {
                    existsVector = true;
                }
                else
                {
                    existsScalar = true;
                }

                // Scanning stops early once both kinds are seen, since neither flag can change
                // after that.
                if (existsVector && existsScalar)
                {
                    return;
                }
            }        
        }

        // Public methods -----------------------------------
        public IEnumerable<XmlTag> ChildrenReal()
        {
            // Returns only this node's own children, without looking at other layers.
            return _children;
        }

        // Children() on list of children in tree
        public IEnumerable<XmlTag> Children()
        {
            // The merged view is produced lazily by the iterator, so it reflects the chains at the
            // time of enumeration. The underlying lists must not change while it is being read,
            // which is why GetChildByName and PathStorage copy it with ToArray first.
            if (ELType == EquationEntity.Storage)
            {
                // A storage lists its own sections first. It then walks up through the later
                // layers and lists each named section that has no feedback link, that is, one that
                // exists only in that layer. Sections linked by PathStorage are already
                // represented by their lowest copy.
                foreach (XmlTag real in _children)
                {
                    yield return real;
                }
                XmlTag curNode = _patched;
                while (curNode != null)
                {
                    foreach (XmlTag ch in curNode._children)
                    {
                        if (string.IsNullOrWhiteSpace(ch.Name))
                        {
                            continue;
                        }
                        if (ch._feedBack == null)
                        {
                            yield return ch;
                        }
                    }
                    curNode = curNode._patched;
                }
            }
            else
            if (ELType == EquationEntity.Section)
            {
                // A section returns, for each own channel, the newest version at the end of its
                // _patched chain, followed by channels that first appear in later layers of the
                // section. For example, with c in the base and c and d in a later layer, the
                // result is the later c, then d.
                foreach (XmlTag child in _children)
                {
                    XmlTag realInPath = child.LastPatched();
                    yield return realInPath;
                }

                XmlTag curNode = _patched;
                while (curNode != null)
                {
                    foreach (XmlTag ch in curNode._children)
                    {
                        if (ch._feedBack == null)
                        {
                            XmlTag lastInPath = ch.LastPatched();
                            yield return lastInPath;
                        }
                    }
                    curNode = curNode._patched;
                }
            }
            else
            {
                // Channels and conditions take their children from the newest linked version of
                // themselves, so a channel's conditions come from the layer that overrides it.
                XmlTag beginEnd = LastPatched();

                foreach (XmlTag real in beginEnd._children)
                {
                    yield return real;
                }
            }
        }

        public int ChildrenCount()
        {
            // Counts the merged view, so it enumerates every linked layer.
            return Children().Count();
        }

        public string this[string key]
        {
            get
            {
                // A missing attribute reads as an empty string, never null.
                if (attr.ContainsKey(key))
                {
                    return attr[key];
                }
                return string.Empty;
            }
        }

        public override string ToString()
        {
            // Calls ChildrenCount, so formatting a node walks its merged children.
            return $"{_depth} {TagName} name='{Name}'   attr=({attr.Count}) children=({ChildrenCount()})";
        }

        public void ChildrenAdd(XmlTag chield)
        {
            // Setting Parent first fixes depth and Uri, and throws if the child is already linked
            // to another layer.
            chield.Parent = this;
            // Layer linking is needed only when this node itself belongs to a chain; otherwise the
            // child is simply appended.
            if (_patched != null || _feedBack != null)
            {
                // test name  in pathed and feedback
                if (chield.Uri.ELType == EquationEntity.Channel)
                {
                    List<XmlTag> pathToFileWithNewChild = new List<XmlTag>();

                 
                    // Collects the nodes in the layers below this one, excluding this node, by
                    // following _feedBack.
                    XmlTag test = this;
                    while (test._feedBack != null)
                    {
                        test = test._feedBack;
                        pathToFileWithNewChild.Add(test);
                    }

                    // Looks up this section by name in the base layer of the parent storage, then
                    // asks that section's merged view for the newest channel with the child's
                    // name.
                    XmlTag existSection = Parent.FirstFeedBack().GetChildByName(Name);

                    XmlTag existSameCh = existSection.GetChildByName(chield.Name);
                    if(existSameCh != null && existSameCh!= chield)
                    {
                        // Walks down from the newest existing channel. At the first one whose
                        // section lies in a layer below this node, the child is spliced directly
                        // above it and takes over that channel's former _patched neighbor.
                        XmlTag last = existSameCh;
                        while (existSameCh!= null)
                        {
                            if (pathToFileWithNewChild.Contains(existSameCh.Parent))
                            {
                                chield._patched = existSameCh._patched;
                                chield._feedBack = existSameCh;
                                if (chield._patched != null)
                                {
                                    chield._patched._feedBack = chield;
                                }

                                existSameCh._patched = chield;

                                break;
                            }
                            last = existSameCh;
                            existSameCh = existSameCh._feedBack;
                        }

                        // When no existing channel lies below, the walk ended at the lowest one,
                        // whose _feedBack is null. The child then becomes the new bottom of the
                        // chain, with that channel as its _patched.
                        if (existSameCh == null && last != null)
                        {
                            // not founded => it is last line in path
                            chield._patched = last;
                            chield._feedBack = last._feedBack;
                            last._feedBack = chield;
                            if(chield._feedBack != null)
                            {
                                chield._feedBack._patched = chield;
                            }
                        }
                    }
                }
            }
            // The child is appended to this node's own list in every case.
            _children.Add(chield);
        }

        public void ChildrenAddFirstChild(XmlTag chield)
        {            
            // Inserts at the front without setting Parent or touching layer links, so depth and
            // the cached Uri are left as they were.
            _children.Insert(0, chield);
        }
        public void ChildrenRemove(XmlTag chield)
        {
            // The message uses the cached _uri fields, which may still be null at this point.
            string info = $"There is no node {chield._uri} to delete in the {_uri}";
            // The branch is chosen by this node's type first, then by the child's type; inside a
            // channel or condition the child must be in this node's own list.
            if (Uri.ELType == EquationEntity.Channel || Uri.ELType == EquationEntity.Condition)
            {
                if(!_children.Contains(chield))
                {
                    throw new Exception(info);
                }
                _children.Remove(chield);
            }
            else
            if (Uri.ELType == EquationEntity.Section)
            {
                // In a section, the child may come from the merged view and so belong to another
                // layer's section. It is therefore removed from its actual parent and then
                // unlinked, which joins its lower and upper neighbors.
                XmlTag last = chield.Parent;
                if (!last._children.Contains(chield))
                {
                    throw new Exception(info);
                }
                last._children.Remove(chield);
                chield.RemovePathAndFeedback();
            }
            else
            if (chield.ELType == EquationEntity.Section)
            {
                // Removing a section clears it from its actual parent, unlinks it and each of its
                // channels from their chains, and empties its list; the section's copies in other
                // layers remain.
                XmlTag last = chield.Parent;
                if (!last._children.Contains(chield))
                {
                    throw new Exception(info);
                }
                last._children.Remove(chield);
                chield.RemovePathAndFeedback();

                foreach (XmlTag ch in chield._children)
                {
                    ch.RemovePathAndFeedback();
                }
                chield._children.Clear();
            }
            else
            if (chield.Uri.ELType == EquationEntity.Storage)
            {
                // A storage must be a direct child. Its sections are removed one by one through
                // the section branch of ChildrenRemove on the storage, and the storage is unlinked
                // and dropped only when none remain.
                if(chield.Parent != this)
                {
                    throw new Exception(info);
                }

                // ToArray copies the list because each removal changes it.
                foreach (XmlTag ch in chield._children.ToArray())
                {
                    chield.ChildrenRemove(ch);
                }

                if (chield._children == null || chield._children.Count == 0)
                {
                    chield.RemovePathAndFeedback();

                    if (!_children.Contains(chield))
                    {
                        throw new Exception(info);
                    }
                    _children.Remove(chield);
                }
            }
            else
            {
                throw new Exception(info);
            }
        }

        /// <summary>
        /// Like ChildrenRemove, but in the section cases it removes every layer's copy of the node,
        /// not only the given one.
        /// </summary>
        public void ChildrenRemoveOnAllLayers(XmlTag chield)
        {
            string info = $"There is no node {chield._uri} to delete in the {_uri}";
            if (Uri.ELType == EquationEntity.Channel || Uri.ELType == EquationEntity.Condition)
            {
                if (!_children.Contains(chield))
                {
                    throw new Exception(info);
                }

                _children.Remove(chield);
            }
            else
            if (Uri.ELType == EquationEntity.Section)
            {
                if (!chield.Parent._children.Contains(chield))
                {
                    throw new Exception(info);
                }

                // The chain is collected first, from its newest end down through _feedBack,
                // because RemovePathAndFeedback clears the links needed to walk it. Each copy is
                // then removed from its own section.
                List<XmlTag> bufer = new List<XmlTag>();
                XmlTag last = chield.LastPatched();
                while(last != null)
                {
                    bufer.Add(last);
                    last = last._feedBack;
                }
                foreach(XmlTag L in bufer)
                {
                    L.Parent._children.Remove(L);
                    L.RemovePathAndFeedback();
                }
            }
            else
            if (chield.ELType == EquationEntity.Section)
            {
                // Starting from the newest copy, each layer's section loses its channels' links
                // and its channel list, then is removed from its storage. The next copy is read
                // before unlinking because the unlink clears _feedBack.
                XmlTag last = chield.LastPatched();
                while (last != null)
                {
                    //Each channel
                    foreach (XmlTag ch in last._children)
                    {
                        ch.RemovePathAndFeedback();
                    }
                    last._children.Clear();
                    last.Parent._children.Remove(last);
                    XmlTag next = last._feedBack;
                    last.RemovePathAndFeedback();
                    last = next;
                }
            }
            else
            if (chield.Uri.ELType == EquationEntity.Storage)
            {
                if (chield.Parent != this)
                {
                    throw new Exception(info);
                }

                // The storage case matches ChildrenRemove and uses it for the storage's own
                // sections.
                foreach (XmlTag ch in chield._children.ToArray())
                {
                    chield.ChildrenRemove(ch);
                }

                if (chield._children == null || chield._children.Count == 0)
                {
                    chield.RemovePathAndFeedback();

                    if (!_children.Contains(chield))
                    {
                        throw new Exception(info);
                    }
                    _children.Remove(chield);
                }
            }
            else
            {
                throw new Exception(info);
            }
        }

        public XmlTag GetChildByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                name = string.Empty;
            }
            // Searches a ToArray copy of the merged view and returns the first match ignoring
            // case, so own children win over later-layer ones. A blank name matches only a child
            // whose name is empty.
            foreach (XmlTag item in Children().ToArray())
            {
                if (name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        // If nod attr[Constants.EL.PropertyNames.NameXmlName] is missing 
        public XmlTag GetChildByTagName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                name = string.Empty;
            }
            // Same search by TagName, enumerating the merged view without copying it.
            foreach (XmlTag item in Children())
            {
                if (name.Equals(item.TagName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        public void ChildrenClear()
        {
            // Each child is cleared recursively before the list is replaced; clearing a child that
            // is still linked to another layer throws in the Parent setter.
            foreach (XmlTag ch in _children)
            {
                ch.Clear();
            }
            _children = new List<XmlTag>();
        }

        // Destroy all byrds in tree.
        public void Clear()
        {
            ChildrenClear();
            // The replacement dictionary uses the default comparer, so after Clear attribute keys
            // are matched case-sensitively.
            attr = new Dictionary<string, string>();

            Parent = null;
        }

        /// <summary>
        /// Added bind for xml nod of tree. If allowOverride is true, and name present in both storage all child of one will be overwrite;
        /// otherwise the error will be return.
        /// </summary>
        /// <param name="storage">Storage to bind behind this one.</param>
        /// <param name="allowOverride">Channels with the same name may be overwritten.</param>
        /// <returns>If correct bind return string.Empty, otherwise return text of error.</returns>
        public string PathStorage(XmlTag storage, bool allowOverride, out bool IsFlat)
        {
            // IsFlat stays true only when no channel name of the added storage is already present
            // in a matching section.
            IsFlat = true;

            if (Uri.ELType != EquationEntity.Storage || storage.Uri.ELType != EquationEntity.Storage)
            {
                return $"This node {Uri} or pathed nod is not a storage {storage.Uri}";
            }

            // Without override, any such collision is reported before anything is linked, so the
            // tree is left unchanged.
            if (!allowOverride)
            {
                foreach (XmlTag section1 in storage.Children().ToArray())
                {
                    if (section1.ELType != EquationEntity.Section)
                    {
                        continue;
                    }
                    XmlTag targSection = GetChildByName(section1.Name);
                    if (targSection == null)
                    {
                        continue;
                    }
                    foreach (XmlTag channel1 in section1.Children().ToArray())
                    {
                        XmlTag targChannel = targSection.GetChildByName(channel1.Name);
                        if (targChannel != null)
                        {
                            IsFlat = false;
                            return $"Channel {targChannel.Uri} cannot be overwrited in path.";
                        }
                    }
                }
            }

            // Check chanell conflict
            foreach (XmlTag section1 in storage.Children().ToArray())
            {
                if (section1.ELType != EquationEntity.Section )
                {
                    continue;
                }
                // Sections are matched through this storage's merged view, so a section that so
                // far exists only in a later layer is also found.
                XmlTag targSection = GetChildByName(section1.Name);
                if (targSection != null)
                {
                    foreach (XmlTag channel1 in section1.Children().ToArray())
                    {
                        // The target channel comes from the section's merged view, so it is
                        // already the newest copy and the new channel is linked above it.
                        XmlTag targChannel = targSection.GetChildByName(channel1.Name);
                        if (targChannel != null)
                        {
                            IsFlat = false;
                            if (!allowOverride)
                            {
                                return $"Channel {targChannel.Uri} cannot be overwrited in path.";
                            }

                            // These internal checks can fail after earlier channels were already
                            // linked; those links are not undone.
                            if (targChannel._patched != null)
                            {
                                return $"Internal error: Incorrect Channel structure {targChannel.Uri}, link to the path already exists.";
                            }
                            if (channel1._feedBack != null)
                            {
                                return $"Internal error: Incorrect Channel structure {channel1.Uri}, link to the feedback already exists.";
                            }

                            targChannel._patched = channel1;
                            channel1._feedBack = targChannel;
                        }
                    }
                    // The new section is linked above the newest copy of the target section. A
                    // section with no match stays unlinked and is listed by the storage's
                    // Children() as a section new in that layer.
                    XmlTag secLastInPath = targSection.LastPatched();
                    secLastInPath._patched = section1;
                    section1._feedBack = secLastInPath;
                }
            }

            // The new storage always goes on top of the storage chain. For example, binding B onto
            // A where both have section S with channel c links A.S.c to B.S.c, A.S to B.S and A to
            // B, and sets IsFlat to false.
            XmlTag lastStorage = LastPatched();

            lastStorage._patched = storage;
            storage._feedBack = lastStorage;

            return string.Empty;
        }

        /// <summary>
        /// Return fisrt tag in feedback queue (The fist without patched) or itself, if it is last.
        /// </summary>
        /// <returns>The Xml Tag</returns>
        public XmlTag LastPatched()
        {
            // Follows _patched to the newest layer; a node with no link returns itself.
            XmlTag cur = this;
            while (cur._patched != null)
            {
                cur = cur._patched;
            }
            return cur;
        }

        /// <summary>
        /// Return first tag in patch queue (The first without feedback) or itself, if it is last.
        /// </summary>
        /// <returns>The Xml Tag.</returns>
        public XmlTag FirstFeedBack()
        {
            // Follows _feedBack to the base layer; a node with no link returns itself.
            XmlTag cur = this;
            while (cur._feedBack != null)
            {
                cur = cur._feedBack;
            }
            return cur;
        }

        /// <summary>
        /// Return the tag this tag is patched onto (its feedback), or null.
        /// </summary>
        /// <returns>The Xml Tag.</returns>
        public XmlTag GetFeedBackXmlTag()
        {
            return _feedBack;
        }

        public void RemovePathAndFeedback()
        {
            // Splices this node out and joins its neighbors, e.g. for a chain A, B, C, removing B
            // links A directly to C.
            if (_feedBack != null)
            {
                _feedBack._patched = _patched;
            }
            if (_patched != null)
            {
                _patched._feedBack = _feedBack;
            }
            _patched = null;
            _feedBack = null;
        }

        public void DestroyPathAndFeedback()
        {
            // Cuts both links without joining the neighbors, so for A, B, C, destroying B leaves A
            // and C as separate chains.
            if (_feedBack != null)
            {
                _feedBack._patched = null;
            }
            if (_patched != null)
            {
                _patched._feedBack = null;
            }
            _patched = null;
            _feedBack = null;
        }

        public bool PresentInManyLayers()
        {
            // A node is in several layers when a copy exists below it or above it.
            if (this != FirstFeedBack())
            {
                return true;
            }

            return this != LastPatched();
        }

        public void SetDirtyFlag()
        {
            // Marks this node and every ancestor, then does the same for the copy in the layer
            // below, so every lower layer's storage is marked too; later layers are not marked.
            DirtyFlag = true;
            XmlTag parent = Parent;
            while (parent != null)
            {
                parent.DirtyFlag = true;
                parent = parent.Parent;
            }
            if (_feedBack != null)
            {
                _feedBack.SetDirtyFlag();
            }
        }

        /// <summary>
        /// Find all namecomponents in this storage tree and rename this namecomponents in child channels.
        /// </summary>
        /// <param name="oldSectionName">Name qualifier part bevore chanell name.</param>
        /// <param name="oldChannelName">Qualifyed channel bevor rename.</param>
        /// <param name="newSectionName">New qualifier section part after renamed channel.</param>
        /// <param name="newChannelName">New channel name.</param>
        public void DeepRename(string oldSectionName, string oldChannelName, string newSectionName, string newChannelName)
        {
            // Renaming has to start at a storage and throws on any other level.
            if (ELType != EquationEntity.Storage)
            {
                throw new Exception("Incorrect level to start of Deep Renaming: " + (string)Uri);
            }
            // A blank old or new section name makes the call do nothing.
            if (string.IsNullOrWhiteSpace(oldSectionName) || string.IsNullOrWhiteSpace(newSectionName))
            {
                return;
            }
            if (oldChannelName == null)
            {
                oldChannelName = string.Empty;
            }
            if (newChannelName == null)
            {
                newChannelName = string.Empty;
            }

            // The search token is section:channel. With both channel names empty, e.g. renaming S
            // to T, the tokens are S: and T:, and ReplaceSmart then skips the right-hand boundary
            // check, so S:x becomes T:x.
            string replacedText = oldSectionName + ":" + oldChannelName;
            string newText = newSectionName + ":" + newChannelName;

            // Every layer from the base storage up is visited, using each storage's own sections.
            for (XmlTag cur = FirstFeedBack(); cur != null; cur = cur._patched)
            {
                foreach (XmlTag ch in cur.ChildrenReal())
                {
                    DeepRenamingAllProperties(ch, replacedText, newText);
                }
            }
        }

        private void DeepRenamingAllProperties(XmlTag item, string replacedText, string newText)
        {
            // A channel without a later-layer copy is not entered, so its conditions are left as
            // they are.
            if(item.ELType == EquationEntity.Channel && item._patched == null)
            {
                return;
            }
            // Section attributes are rewritten only on sections with no later-layer copy;
            // conditions reached here always have their Exp attribute and body rewritten.
            if (item.ELType != EquationEntity.Section || item._patched == null)
            {
                if (item.ELType == EquationEntity.Section)
                {
                    if (item.attr.ContainsKey("scv"))
                    {
                        item.attr["scv"] = ReplaceSmart(item["scv"], replacedText, newText);
                    }
                }

                if (item.ELType == EquationEntity.Condition)  // Replace in expretion of condition and result.
                {
                    if (item.attr.ContainsKey("Exp"))
                    {
                        item.attr["Exp"] = ReplaceSmart(item["Exp"], replacedText, newText);
                    }
                    item.Value = ReplaceSmart(item.Value, replacedText, newText);                    
                }
            }

            // Recursion follows own children only, and linked sections are still descended into.
            foreach (XmlTag ch in item.ChildrenReal())
            {
                DeepRenamingAllProperties(ch, replacedText, newText);
            }
        }

        private static bool IsGoodCharForName(string txt, int id)
        {         
            // Out-of-range positions and line feeds never count as name characters, so a match at
            // either end of the text is bounded there.
            if (id < 0 || id >= txt.Length)
            {
                return false;
            }
            if (txt[id] == '\n')
            {
                return false;
            }

            string errorDescription;
            // The character is checked after a leading a, so the channel name rule decides whether
            // it can continue a name.
            return EquationLibrary.ValidateEntityName("a" + txt[id], EquationEntity.Channel, out errorDescription);
        }

        public static string ReplaceSmart(string txt, string replacedText, string newText)
        {
            // Null or empty text returns an empty string, and whitespace-only text is returned
            // unchanged.
            if (string.IsNullOrEmpty(txt))
            {
                return string.Empty;
            }
            if (string.IsNullOrWhiteSpace(txt))
            {
                return txt;
            }
            // When the new text ends with a colon, only the left boundary is checked, so a section
            // prefix is renamed whatever follows it.
            bool suqgKeep = newText.EndsWith(":");


            int pos = 0;
            string finNew = string.Empty;
            while (pos < txt.Length)
            {
                // Matching ignores case under the current culture.
                int indF = txt.IndexOf(replacedText, pos, StringComparison.CurrentCultureIgnoreCase);
                if (indF < 0)
                {
                    break;
                }
                int indN = indF + replacedText.Length;

                // A match that touches a name character on either side is part of a longer name
                // and is copied unchanged. For example, in S:c1 the token S:c is kept when 1
                // passes the name check.
                bool g0 = IsGoodCharForName(txt, indF - 1);
                bool g1 = !suqgKeep && IsGoodCharForName(txt, indN);


                if (g0 || g1)
                {
                    string d = txt.Substring(pos, indF - pos + replacedText.Length);
                    finNew += d;
                }
                else
                {
                    string preFind = txt.Substring(pos, indF - pos);
                    finNew += preFind + newText;
                }
                // An empty replacedText would leave the position unchanged, so this throws instead
                // of looping forever.
                if(indN <= pos)
                {
                    throw new Exception("Ups!!!!");
                }

                pos = indN;
            }

            //Tail:
            string tail = txt.Substring(pos);
            // Text after the last match is appended as it was.
            finNew += tail;

            return finNew;
        }
    }
}
