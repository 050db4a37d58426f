/*
 * Manages one application section of a tracker file by keeping an in-memory list of contexts and
 * mirroring new ones into the file's node tree, under the section node whose header application
 * type equals SectionType. The section result and context count are read on demand from that tree
 * node's header, so both need TrackerFile.FileNodeRoot to hold such a node. Creating a context
 * first checks for a duplicate URI, then adds it to both the list and the tree and marks its node
 * as current; deleting removes it from the list. Top-level contexts and index slices are worked
 * out from the list on each call.
 */
using System;
using System.Collections.Generic;
using static System.Diagnostics.Debug;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class TrackerSection
    {
        private string tempFileInfo;
        /// <summary>
        /// Every context created through this section, in creation order; indexes used by
        /// GetContextSlice are positions in this list.
        /// </summary>
        private IList<TrackerContext> allRawContexts;

        long sectionPosition;

        #region Constructors

        /// <summary>
        /// Both constructors start with an empty context list; the result and context count given
        /// here do not reach the getters, which read the file tree instead.
        /// </summary>
        internal TrackerSection(TrackerFile trackerFile, ApplicationType appType, long sessionSeed, string tempFileInfo, long position)
        {
            TrackerFile = trackerFile;
            SectionType = appType;
            Seed = sessionSeed;
            ContextSize = 0;
            SectionResult = ContextResult.Ok;
            this.tempFileInfo = tempFileInfo;
            sectionPosition = position;
            ContextSize = 0;

            allRawContexts = new List<TrackerContext>();
        }

        internal TrackerSection(TrackerFile trackerFile, ApplicationType appType, long sessionSeed, ContextResult sectionResult, string tempFileInfo, long position)
        {
            TrackerFile = trackerFile;
            Seed = sessionSeed;
            SectionType = appType;
            SectionResult = sectionResult;
            ContextSize = 0;
            this.tempFileInfo = tempFileInfo;
            this.sectionPosition = position;

            allRawContexts = new List<TrackerContext>();
        }

        #endregion

        #region Public members

        public TrackerFile TrackerFile
        {
            get;
        }

        public ContextResult SectionResult
        {
            get
            {
                // Looks up the section's tree node by matching Apptype on every read and casts its
                // header byte to ContextResult, so the value follows the file header rather than
                // anything held in this object.
                return (ContextResult)TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == SectionType).Data.Sectionheader.SectionResult;
            }
            private set { }
        }

        public ApplicationType SectionType { get; internal set; }

        public long Seed { get; set; }

        public bool CanAppend { get; internal set; }

        public int ContextSize
        {
            get
            {
                // Read from the section header on every call; CreateContext keeps it equal to the
                // section node's child count.
                return TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == SectionType).Data.Sectionheader.NumberofContext;
            }
            private set { }
        }

        public IList<TrackerContext> TopLevelContexts
        {
            get
            {
                // A context counts as top level when no context in the list names it, by
                // ContextUri, as a non-null child; e.g. with A holding child B and the list [A,
                // B], only A is returned. The check compares every context against every child
                // entry, so cost grows with the square of the list size.
                IList<TrackerContext> topLevelContexts = new List<TrackerContext>();
                using (IEnumerator<TrackerContext> iter = allRawContexts.GetEnumerator())
                {
                    iter.Reset();
                    while (iter.MoveNext())
                    {
                        bool isTopLevel = true;
                        TrackerContext current = iter.Current;
                        foreach (TrackerContext child in allRawContexts)
                        {
                            foreach (Tuple<string, TrackerContext> trackerContext in child.ChildrenContexts)
                            {
                                if (trackerContext.Item2 != null && trackerContext.Item2.ContextUri == current.ContextUri)
                                    isTopLevel = false;
                            }
                        }

                        if (isTopLevel)
                            topLevelContexts.Add(current);
                    }
                }
                return topLevelContexts;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Fills rawContextCollection with the contexts whose list positions fall in the inclusive
        /// range beginIndex..endIndex; e.g. 1..2 over four contexts yields the second and third.
        /// Positions come from IndexOf, so the same reference listed twice is judged by its first
        /// position. An out-of-range or reversed range gives an empty collection, and the returned
        /// string is empty.
        /// </summary>
        public string GetContextSlice(int beginIndex, int endIndex, out IList<TrackerContext> rawContextCollection)
        {

            rawContextCollection = new List<TrackerContext>();
            using (IEnumerator<TrackerContext> iter = allRawContexts.GetEnumerator())
            {
                iter.Reset();
                while (iter.MoveNext())
                {
                    TrackerContext current = iter.Current;
                    int itrackerContextIndex = allRawContexts.IndexOf(current);
                    if (itrackerContextIndex >= beginIndex && itrackerContextIndex <= endIndex)
                        rawContextCollection.Add(current);
                }
            }
            return String.Empty;
        }

        public string CreateContext(ContextType contextType, string contextUri, ContextResult initialContextResult, long contextTransactionId, out TrackerContext newContext)
        {

            newContext = null;
            string result = String.Empty;

            // URIs are compared with ordinal string equality, so URIs that differ only in case are
            // different contexts.
            foreach (TrackerContext context in allRawContexts)
            {
                if (context.ContextUri == (string)contextUri)
                {
                    //if it already exists then set newcontext to it and return.
                    newContext = context;
                    result = "There is already such a context with the same Uri " + contextUri;

                    // On a duplicate, only this section's context nodes are updated, so the
                    // matching node becomes current and its siblings do not.
                    if (TrackerFile.FileNodeRoot != null)
                    foreach (TreeNode<Node> iter in TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == SectionType).Children)
                    {
                        if (iter.Data.Contextheader.UriName == (string)contextUri)
                        {
                            iter.Data.IsCurrent = true;
                        }
                        else
                        {
                            iter.Data.IsCurrent = false;
                        }
                    }
                    return result;
                }
            }

            // The context joins the in-memory list even when the file has no node tree; the tree
            // update below runs only when a root exists.
            newContext = new TrackerContext(this, contextType, contextUri, initialContextResult);
            allRawContexts.Add(newContext);

            //Add the context to the file
            if (TrackerFile.FileNodeRoot != null)
            {
                Node node = new Node(contextUri.ToString(), NodeType.Context);
                node.Contextheader.Contexttype = contextType;
                node.Contextheader.UriName = (string)contextUri;
                node.Contextheader.UriLenght = contextUri.Length;
                node.Contextheader.ContextTID = contextTransactionId;
                node.Contextheader.ContextResult = (byte)initialContextResult;
                node.Contextheader.NumberofFrames = 0;
                node.Contextheader.ContextLenght = 0;


                TreeNode<Node> iter = TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == SectionType);
                // Clears the current flag on the context nodes of every section, not just this
                // one, so only the new node ends up current across the file.
                foreach (TreeNode<Node> first in TrackerFile.FileNodeRoot.Children)
                    foreach (TreeNode<Node> second in first.Children)
                    {
                        second.Data.IsCurrent = false;
                    }

                node.IsCurrent = true; //new context

                iter.AddChild(node);

                // The header count is set from the child count, so a section node with 2 contexts
                // reads 3 after the add. The offsets array and 0L are passed to Helpers.Add and
                // the result is stored back as the new context's offset entry.
                iter.Data.Sectionheader.NumberofContext = iter.Children.Count;
                iter.Data.Sectionheader.ContextsOffsets = Helpers.Add<long>(iter.Data.Sectionheader.ContextsOffsets, 0L);
            }

            return result;
        }

        public string DeleteContext(TrackerContext context)
        {
            string result = String.Empty;

            try
            {
                if (context == null)
                    result = "Context is null";
                else
                {
                    // The context's message, child and channel collections are emptied only when
                    // the file is not open; either way the context leaves the in-memory list, and
                    // the section's tree node and header count are not changed here.
                    if (TrackerFile.IsOpened == false)
                    {
                        context.StandardTaggedMessages.Clear();
                        context.UserTaggedMessages.Clear();
                        context.ChildrenContexts.Clear();
                        context.DumpedChannels.Clear();
                    }

                    allRawContexts.Remove(context);
                }
                return result;
            }
            catch (Exception e)
            {
                // Any exception comes back as its message string instead of being rethrown,
                // matching the string-result convention of the other methods.
                return result = e.Message;
            }
        }

        public IList<string> LookupContexts(IList<string> urisToLookup, out IList<TrackerContext> foundContexts)
        {
            foundContexts = new List<TrackerContext>();
            return new List<string>();
        }

        #endregion

        #region Overrides
        public override String ToString()
        {
            // The count shown comes from the section header through ContextSize, not from the
            // in-memory list.
            return string.Format("TrackerSection ({0}) contexts={1}", this.SectionType.ToString(), this.ContextSize.ToString());
        }
        #endregion
    }
}
