/*
 * Builds and caches a dependency graph over an equation library's XML tree, recording which
 * channels read which other channels and which referenced paths could not be found.
 * BuildDependencies walks the sections under the library root. It parses section expressions,
 * patterned channel names and condition values or expressions through one shared
 * DependencyCreator, and AddDependency turns each parse's used-channel lists into edges. A second
 * pass tries to tie unresolved paths to patterned channels by regex. The query methods rebuild
 * lazily, and ClearDependencies is what marks the cache stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Storage;
using Irony.Parsing;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
    internal class DependenciesManager
    {
        /// <summary>
        /// Library root tag: either the tag returned for the empty path when it is itself an "elf"
        /// tag, or its "elf" child.
        /// </summary>
        private XmlTag libraryRoot;
        private readonly EquationLibrary library;
        /// <summary>
        /// Backing field for the lazily created Dependency property; one instance is reused for
        /// every parse.
        /// </summary>
        private DependencyCreator creator;

        /// <summary>
        /// Forward edges: each tag maps to the existing tags its expressions read. A tag is never
        /// added to its own set.
        /// </summary>
        internal Dictionary<XmlTag, HashSet<XmlTag>> ChannelDependencies = new Dictionary<XmlTag, HashSet<XmlTag>>();
        /// <summary>
        /// Unresolved references: each tag maps to the path strings it used that library.GetXMLTag
        /// could not find.
        /// </summary>
        internal Dictionary<XmlTag, HashSet<string>> LostChannelDependencies = new Dictionary<XmlTag, HashSet<string>>();
        /// <summary>
        /// Reverse edges: each tag maps to the tags that read it. Section entries are keyed by the
        /// section's FirstFeedBack(), and patterned channels matched by regex are added here too.
        /// </summary>
        internal Dictionary<XmlTag, HashSet<XmlTag>> ChannalUsing = new Dictionary<XmlTag, HashSet<XmlTag>>();

        /// <summary>
        /// Starts true so the first query builds the graph; only ClearDependencies sets it back to
        /// true.
        /// </summary>
        private bool needChanges = true;

        /// <summary>
        /// Build dependendencies class using EQLibrary
        /// </summary>
        /// <param name="el"></param>
        public DependenciesManager(EquationLibrary el)
        {
            // The empty path asks the library for its top tag. The root is accepted directly if it
            // is "elf", otherwise its "elf" child is searched, and a missing root or child throws.
            library = el;
            var temp = el.GetXMLTag(string.Empty);
            if (temp == null)
            {
                throw new ArgumentOutOfRangeException("rootOrEL == null");
            }
            if (temp.TagName == "elf")
            {
                libraryRoot = temp;
                return;
            }

            libraryRoot = temp.GetChildByTagName("elf");

            if (libraryRoot == null)
            {
                throw new ArgumentOutOfRangeException("Cannot find EL ");
            }
        }

        private DependencyCreator Dependency
        {
            get
            {
                // Created on first use, so parsing state lives in a single creator whose
                // UsedChannels and UsedPatternChannels are overwritten by each Parse call.
                if (creator == null)
                {
                    creator = new DependencyCreator();
                }
                return creator;
            }
        }

        /// <summary>
        /// Replace text fragment in textLine with newText using Tokens and dependency
        /// </summary>
        /// <param name="textLine"></param>
        /// <param name="oldText"></param>
        /// <param name="oldTokens"></param>
        /// <param name="newText"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool ReplaceText(string textLine, string oldText,
                                                        ParseTree oldTokens,
                                                        string newText,
                                                        out string result)
        {
            // result is preset so the caller receives the unchanged line when oldText does not
            // occur and the creator is never called.
            result = textLine;
            if (!textLine.Contains(oldText))
            {
                return false;
            }
            if (Dependency.ReplaceText(textLine, oldText, oldTokens, newText, out result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parse text
        /// </summary>
        /// <param name="textLine"></param>
        /// <returns></returns>
        public ParseTree ParserParse(string textLine)
        {
            return Dependency.ParserParse(textLine);
        }

        /// <summary>
        /// Rebuilds if stale, then returns a copy of the unresolved paths recorded for the tag; a
        /// null or unknown tag yields an empty list.
        /// </summary>
        public List<string> LostChannels(XmlTag parrent)

        {
            BuildDependencies();
            if (parrent != null && LostChannelDependencies != null && LostChannelDependencies.ContainsKey(parrent))
            {
                return LostChannelDependencies[parrent].ToList();

            }
            return new List<string>();
        }

        /// <summary>
        /// Returns a copy of the existing tags that parrent reads, after a lazy rebuild; a null or
        /// unknown tag gives an empty list.
        /// </summary>
        public List<XmlTag> DependentChannels(XmlTag parrent)
        {
            BuildDependencies();
            if (parrent != null && ChannelDependencies != null && ChannelDependencies.ContainsKey(parrent))
            {
                return ChannelDependencies[parrent].ToList();
            }
            return new List<XmlTag>();
        }

        /// <summary>
        /// Returns a copy of the tags that read parrent (the reverse of DependentChannels), after a
        /// lazy rebuild.
        /// </summary>
        public List<XmlTag> UseInChannals(XmlTag parrent)
        {
            BuildDependencies();
            if (parrent != null && ChannalUsing != null && ChannalUsing.ContainsKey(parrent))
            {
                return ChannalUsing[parrent].ToList();
            }
            return new List<XmlTag>();
        }

        /// <summary>
        /// Returns true if Library was changed before Depedancies Creation
        /// </summary>
        /// <returns></returns>
        public bool NeedChanges()
        {
            return needChanges;
        }

        /// <summary>
        /// Replaces the three maps with new instances, so lists already handed out by the query
        /// methods are unaffected. Marks the graph stale so the next query or BuildDependencies
        /// call rebuilds it.
        /// </summary>
        public void ClearDependencies()
        {
            needChanges = true;
            ChannelDependencies = new Dictionary<XmlTag, HashSet<XmlTag>>();
            LostChannelDependencies = new Dictionary<XmlTag, HashSet<string>>();
            ChannalUsing = new Dictionary<XmlTag, HashSet<XmlTag>>();
        }

        /// <summary>
        /// current config
        /// </summary>
        public void BuildDependencies()
        {
            // Returns at once when nothing is stale; after a build, library edits are not seen
            // until ClearDependencies is called.
            if (!NeedChanges()) return;

            string strError = string.Empty;
            ClearDependencies();
            // Cleared first and then marked current, so a rebuild starts from empty maps and a
            // nested query during the build would not start another rebuild.
            needChanges = false;

            foreach (var xmlTag in libraryRoot.Children())
            {
                if (xmlTag.TagName == "sect")
                {
                    // The "scv" attribute of a section is parsed and its edges are recorded with
                    // the section tag itself as the reader.
                    string sectionChannelProperty = xmlTag["scv"];
                    if (!string.IsNullOrWhiteSpace(sectionChannelProperty))
                    {
                        // Each Parse replaces the creator's used lists, so they must be read
                        // before the next Parse call.
                        Dependency.Parse(sectionChannelProperty, true, out strError);
                        if (Dependency.UsedChannels.Count > 0 || Dependency.UsedPatternChannels.Count > 0)
                        {
                            AddDependency(xmlTag, Dependency.UsedChannels);
                            AddDependency(xmlTag, Dependency.UsedPatternChannels);
                        }
                    }
                    foreach (var channel in xmlTag.Children())
                    {
                        if (channel.TagName == "ch")
                        {
                            // A "{" marks a patterned channel name; it is parsed as
                            // "section:channel" so its placeholders come back as pattern channels.
                            if (channel.Name.Contains("{"))
                            {
                                // use patterns 
                                Dependency.Parse(xmlTag.Name + ":" + channel.Name, true, out strError);
                                // Pattern edges are added even when parsing reported an error; the
                                // full set is added only on success. Adding the patterns twice is
                                // harmless because the targets are hash sets.
                                if (Dependency.UsedPatternChannels.Count > 0)
                                {
                                    AddDependency(channel, Dependency.UsedPatternChannels);
                                }
                                if (string.IsNullOrEmpty(strError))
                                {
                                    if (Dependency.UsedChannels.Count > 0 || Dependency.UsedPatternChannels.Count > 0)
                                    {
                                        AddDependency(channel, Dependency.UsedChannels);
                                        AddDependency(channel, Dependency.UsedPatternChannels);
                                    }
                                    //using explicit channels 
                                    AddExplicitChannelsDependencies(xmlTag, channel);
                                }
                            }
                            foreach (var cond in channel.Children())
                            {
                                if (cond.TagName == "cond")
                                {
                                    WalkByCondition(channel, cond);
                                }
                            }
                        }
                    }
                }
            }

            // Second pass over unresolved paths: the referencing channel is registered as a user
            // of the path's parent (after FirstFeedBack). Then, if the path still does not
            // resolve, the first patterned sibling whose regex matches the path's last name is
            // recorded instead.
            foreach (var LCDependency in LostChannelDependencies)
            {
                XmlTag channel = LCDependency.Key;
                foreach (var parentsPath in LCDependency.Value)
                {
                    var manager = new UriHandler(parentsPath);
                    var parentKey = manager.ParentUri;
                    var parent = library.GetXMLTag(parentKey);
                    if (parent != null)
                    {
                        // parent is replaced by its FirstFeedBack() result, and the pattern search
                        // below walks that tag's children and uses its Name.
                        parent = parent.FirstFeedBack();
                        HashSet<XmlTag> set = null;
                        if (ChannalUsing.ContainsKey(parent))
                        {
                            set = ChannalUsing[parent];
                        }
                        else
                        {
                            set = new HashSet<XmlTag>();
                            ChannalUsing[parent] = set;
                        }
                        set.Add(channel);
                    }

                    //try to resolve 
                    XmlTag lostchannel = library.GetXMLTag(parentsPath);
                    if (lostchannel == null && parent != null)
                    {
                        //can be matched by pattern ?
                        foreach (var child in parent.Children())
                        {
                            if (child.Name.Contains("{") || child.Name.Contains("{"))
                            {
                                try
                                {
                                    // A child whose regex cannot be built, or is null because its
                                    // name or pattern list is empty, throws here; the empty catch
                                    // then skips just that child.
                                    if (RegExFromPatternedChannelName(child.Name,
                                        Dependency.GetUsedPatternChannels(parent.Name + ":" + child.Name))
                                        .IsMatch(manager.Name))
                                    {

                                        // The first matching patterned channel wins; break stops
                                        // the search so at most one is linked per lost path.
                                        lostchannel = library.GetXMLTag(child.Uri.CurrentUri);
                                        ResolveDependency(lostchannel, channel);
                                        break;
                                    }
                                }

                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get all conditions in to channel 
        /// </summary>
        /// <param name="channel"></param>
        public string GetChannelConditions(XmlTag channel, List<XmlTag> conditions)
        {
            // Depth-first collection of every descendant of channel, of any tag name, into
            // conditions. A tag already in the list is not visited again. An exception stops the
            // walk and its message is returned, leaving the list partly filled; an empty string
            // means success.
            string error = string.Empty;
            try
            {
                if (channel.Children() != null && channel.Children().Count() > 0)
                {
                    foreach (var child in channel.Children())
                    {
                        if (!conditions.Contains(child))
                        {
                            conditions.Add(child);
                            GetChannelConditions(child, conditions);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Walking by chanel and seeking all conditions
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="condition"></param>
        private void WalkByCondition(XmlTag channel, XmlTag condition)
        {
            string strError = string.Empty;

            // The element text is parsed with the flag true and the "Exp" attribute with the flag
            // false. Edges from both are credited to the owning channel, not to the condition, and
            // only when parsing reports no error.
            if (!string.IsNullOrWhiteSpace(condition.Value))
            {
                Dependency.Parse(condition.Value, true, out strError);
                if (string.IsNullOrEmpty(strError))
                {
                    if (Dependency.UsedChannels.Count > 0 || Dependency.UsedPatternChannels.Count > 0)
                    {
                        AddDependency(channel, Dependency.UsedChannels);
                        AddDependency(channel, Dependency.UsedPatternChannels);
                    }
                }
            }
            var expAttribute = condition["Exp"];
            if (!string.IsNullOrWhiteSpace(expAttribute))
            {
                Dependency.Parse(expAttribute, false, out strError);
                if (string.IsNullOrEmpty(strError))
                {
                    if (Dependency.UsedChannels.Count > 0 || Dependency.UsedPatternChannels.Count > 0)
                    {
                        AddDependency(channel, Dependency.UsedChannels);
                        AddDependency(channel, Dependency.UsedPatternChannels);
                    }
                }
            }
            var linkTo = condition["link"];
            // "link" names another element under the same channel. Every descendant whose Name
            // equals it, ignoring case, is added by its Uri string, and the edge is recorded on
            // the condition tag itself. For example, link "Low" with a matching descendant gives
            // one path in conds.
            if (!string.IsNullOrEmpty(linkTo))
            {
                List<XmlTag> allCond = new List<XmlTag>();
                GetChannelConditions(channel, allCond);
                List<string> conds = new List<string>();
                foreach (var it in allCond)
                {
                    if (string.Compare(it.Name, linkTo, true) == 0)
                    {
                        conds.Add((string)it.Uri);
                    }
                }
                AddDependency(condition, conds);
            }

            // Recurses into every child regardless of tag name, so nested elements also contribute
            // to the same channel.
            foreach (var child in condition.Children())
            {
                WalkByCondition(channel, child);
            }
        }

        /// <summary>
        /// Records edges for each path one tag reads. Example: channel A reading "S1:B", where S1
        /// is a section and B exists, gives ChannelDependencies[A] ∋ B and ChannalUsing[B] ∋ A. A
        /// is also added under S1's FirstFeedBack(). If B did not exist, "S1:B" would be added to
        /// LostChannelDependencies[A] instead.
        /// </summary>
        private void AddDependency(XmlTag channel, List<string> usedChannels)
        {
            if (usedChannels == null || usedChannels.Count == 0)
            {
                return;
            }
            foreach (var channelPath in usedChannels)
            {
                var ph = UriELHandler.Create(channelPath);
                var parentKey = ph.ParentUri;
                var parent = library.GetXMLTag(parentKey);
                // Only a parent whose ELType is Section is credited; any other parent type is
                // skipped here.
                if (parent != null && parent.ELType == EquationEntity.Section)
                {
                    parent = parent.FirstFeedBack();
                    HashSet<XmlTag> set = null;
                    if (ChannalUsing.ContainsKey(parent))
                    {
                        set = ChannalUsing[parent];
                    }
                    else
                    {
                        set = new HashSet<XmlTag>();
                        ChannalUsing[parent] = set;
                    }
                    set.Add(channel);
                }

                XmlTag dependentChannnel = library.GetXMLTag(channelPath);
                if (dependentChannnel == null)
                {
                    HashSet<string> set = null;
                    if (!LostChannelDependencies.ContainsKey(channel))
                    {
                        set = new HashSet<string>();
                        LostChannelDependencies[channel] = set;
                    }
                    else
                    {
                        set = LostChannelDependencies[channel];
                    }
                    set.Add(channelPath);
                    // Unresolved paths skip the forward and reverse edges; the second pass of
                    // BuildDependencies handles them.
                    continue;
                }

                // Self-references are dropped, so a channel reading itself never appears in its
                // own dependency sets.
                if (!ReferenceEquals(dependentChannnel, channel))
                {
                    HashSet<XmlTag> set = null;
                    // set of channls this is depended of 
                    if (ChannelDependencies.ContainsKey(channel))
                    {
                        set = ChannelDependencies[channel];
                    }
                    else
                    {
                        set = new HashSet<XmlTag>();
                        ChannelDependencies[channel] = set;
                    }
                    set.Add(dependentChannnel);

                    // set of all channel in depended
                    if (ChannalUsing.ContainsKey(dependentChannnel))
                    {
                        set = ChannalUsing[dependentChannnel];
                    }
                    else
                    {
                        set = new HashSet<XmlTag>();
                        ChannalUsing[dependentChannnel] = set;
                    }
                    set.Add(channel);
                }
            }
        }

        /// <summary>
        /// Using channel indentification patterns when used explicit naming without channels, 
        /// simulating get dependancy from patterns
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="chan"></param>
        private void AddExplicitChannelsDependencies(XmlTag sec, XmlTag chan)
        {
            try
            {
                // Builds the regex from the patterned name and the pattern list of the most recent
                // Parse, so this must follow the parse of this very channel's name.
                var sectionChannelMatcher = RegExFromPatternedChannelName(chan.Name, Dependency.UsedPatternChannels);
                foreach (var channel in sec.Children())
                {
                    // Only channels whose names contain no "{" are tested, so a patterned channel
                    // never matches itself.
                    if (!channel.Name.Contains("{") ||
                     !channel.Name.Contains("{"))
                    {
                        //not a changeable channel
                        if (sectionChannelMatcher.IsMatch(channel.Name))
                        {
                            // The matching concrete channel is registered as used by the patterned
                            // channel chan.
                            ResolveDependency(channel, chan);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds child to ChannalUsing[parent], creating the set on first use; duplicates collapse
        /// in the hash set.
        /// </summary>
        private void ResolveDependency(XmlTag parent, XmlTag child)
        {
            HashSet<XmlTag> set = null;
            if (ChannalUsing.ContainsKey(parent))
            {
                set = ChannalUsing[parent];
            }
            else
            {
                set = new HashSet<XmlTag>();
                ChannalUsing[parent] = set;
            }
            set.Add(child);
        }

        /// <summary>
        /// Turns a patterned channel name into an anchored, case-insensitive regex. Each
        /// placeholder "{Parent:Name}" that resolves to a tag is swapped for one or more characters
        /// other than braces, whitespace or dots. Example: "T{S:N}.Avg" with pattern "S:N"
        /// resolving to tag N under S becomes "^T[^{}\s.]+\.Avg$", which matches "T3.Avg". Empty
        /// names or a null pattern list return null.
        /// </summary>
        private Regex RegExFromPatternedChannelName(string channelName, IEnumerable<string> patternChannels)
        {
            try
            {
                if (string.IsNullOrEmpty(channelName))
                {
                    return null;
                }
                if (patternChannels == null)
                {
                    return null;
                }
                string str1 = channelName;
                foreach (string patternChannel in patternChannels)
                {
                    var tag = library.GetXMLTag(patternChannel);
                    if (tag != null)
                    {
                        // The placeholder is rebuilt from the resolved tag's parent and own names,
                        // so a pattern path that does not resolve leaves its braces in the text.
                        str1 = str1.Replace("{" + tag.Parent.Name + ":" + tag.Name + "}", "[^{}\\s.]+"); //replacing pattern channel names w/ wildcards 
                    }
                    
                }

                // Only dots are escaped; other regex metacharacters in channel names stay active.
                str1 = str1.Replace(".", "\\."); //need to add slashes to periods 
                str1 = "^" + str1 + "$";

                return new Regex(str1, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                // Any failure while building the regex is rethrown wrapped with the localized
                // message, keeping the original as the inner exception.
                throw new Exception(Strings.FailedRexExGeneration, ex);
            }
        }
    }
}
