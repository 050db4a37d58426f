/*
 * Represents one context of a tracker section and reads or appends its frames through the
 * section's TrackerFile. Each Add overload encodes its values as frame arguments, attaches a new
 * frame node under the tree node flagged IsCurrent, and updates that node's frame count. For
 * message and dump frames with a result other than Ok, it also raises the node's result byte. It
 * then writes the frame header to the parent section's temp file and moves the section's write
 * offset forward. The four list properties load lazily: on first read they create an empty list
 * and fill it by walking this context's frames in the tracker file, keeping only frames of the
 * matching NodeType.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    // Summary:
    //     Defines the base class for an object that represents a context in a tracker
    //     section, including parent section, URI, and context result.
    public class TrackerContext
    {
        private string fileName;
        /// <summary>
        /// These lists stay null until the matching property is first read. Null is what marks "not
        /// loaded yet", so each list is loaded at most once per instance.
        /// </summary>
        private IList<Tuple<string, string, ContextResult>> userTaggedMessages;
        private IList<Tuple<MessageTag, string, ContextResult>> standardTaggedMessages;
        private IList<Tuple<Channel, int, int, string, ContextResult, bool>> dumpedChannels;
        private IList<Tuple<string, TrackerContext>> childrenContexts;

        // Summary:
        //     Initializes a new instance of the TrackerContext class with the
        //     specified parent section, URI, and context result.
        //
        // Parameters:
        //   parentSection:
        //     The parent section in which this context is descendant.
        //
        //   trackerContextType:
        //     The process state of the context.
        //
        //   contextUri:
        //     A uniform resource identifier (URI) that describes the location of the context.
        //
        //   trackerContextResult:
        //     The system strategy that this context is responsible to apply to its parent
        //     section.
        internal TrackerContext(TrackerSection parentSection, ContextType trackerContextType, string contextUri,
                                                                                ContextResult trackerContextResult)
        {
            // Every tree lookup and file access in this class goes through Section.TrackerFile, so
            // the parent section must be connected to a loaded tracker file.
            this.Section = parentSection;
            this.ContextType = trackerContextType;
            this.ContextUri = contextUri;
            this.TrackerContextResult = trackerContextResult;
            fileName = string.Empty;
            userTaggedMessages = null;
            standardTaggedMessages = null;
            dumpedChannels = null;
            childrenContexts = null;
        }
        // Summary:
        //     The parent section in which this context is descendant.
        public TrackerSection Section { get; }

        // Summary:
        //     The system strategy that this context is responsible to apply to its parent
        //     section.
        public ContextResult TrackerContextResult { get; }

        // Summary:
        //     The process state of the context.
        public ContextType ContextType { get; set;}

        // Summary:
        //     A uniform resource identifier (URI) that describes the location of the context.
        public string ContextUri { get; }

        public IList<Tuple<string, TrackerContext>> ChildrenContexts
        {
            get
            {
                // The field is assigned before GetFullContextChildren runs because that method
                // adds straight into it. The error string it returns is ignored, and since the
                // field is then non-null, later reads return the cached list without loading
                // again.
                if(childrenContexts==null)
                {
                    childrenContexts = new List<Tuple<string, TrackerContext>>();
                    GetFullContextChildren(NodeType.Dependency);
                }
                return childrenContexts;
            }
            set
            {
            }
        }

        public IList<Tuple<MessageTag, string, ContextResult>> StandardTaggedMessages
        {
            get
            {
                // Uses the same lazy load as ChildrenContexts, keeping only StandardTaggedMessage
                // frames.
                if (standardTaggedMessages == null)
                {
                    standardTaggedMessages = new List<Tuple<MessageTag, string, ContextResult>>();
                    GetFullContextChildren(NodeType.StandardTaggedMessage);
                }
                return standardTaggedMessages;
            }
            set
            {
            }
        }

        public IList<Tuple<string, string, ContextResult>> UserTaggedMessages
        {
            get
            {
                // Uses the same lazy load, keeping only UserTaggedMessage frames.
                if (userTaggedMessages == null)
                {
                    userTaggedMessages = new List<Tuple<string, string, ContextResult>>();
                    GetFullContextChildren(NodeType.UserTaggedMessage);
                }
                return userTaggedMessages;
            }
            set
            {
            }
        }
        public IList<Tuple<Channel, int, int, string, ContextResult, bool>> DumpedChannels
        {
            get
            {
                // Uses the same lazy load, keeping only DumpedChannel frames.
                if (dumpedChannels == null)
                {
                    dumpedChannels = new List<Tuple<Channel, int, int, string, ContextResult, bool>>();
                    GetFullContextChildren(NodeType.DumpedChannel);
                }
                return dumpedChannels;
            }
            set
            {
            }
        }

        // Summary:
        //     Converts the tracker context to the System.String equivalent
        //
        // Returns:
        //     System.String that represents the tracker context.
        public override string ToString()
        {
            // The type comes first even though it is format argument 1; type X with URI u gives
            // "TrackerContext X u".
            return string.Format("TrackerContext {1} {0}", ContextUri, this.ContextType.ToString());
        }

        // Summary:
        //     Adds a dependency to another context, with the specified dependency.
        //
        // Parameters:
        //   dependencyExpression:
        //     The dependency expression.
        //
        //   result:
        //     The dependency strategy that this context is responsible to announce to the
        //     dependent custom child context.
        //
        //   transactionId:
        //     tracking transaction Id
        //
        // Returns:
        //     System.String error summary if any like type, file access or permissions problems.
        public string Add(string dependencyExpression, ContextResult result, long transactionId, params string[] childrenUris)
        {
            string childId = string.Empty;
            string errorSummery = string.Empty;
            try
            {
                // The frame is attached to whichever tree node has IsCurrent set, found by a
                // search from the file root, not to a node looked up by ContextUri. If the search
                // yields no node, the next dereference throws and the catch turns it into the
                // returned message.
                TreeNode<Node> currentNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.IsCurrent);

                // The child id is filled only when exactly one child URI is passed; null, zero or
                // several URIs store an empty string.
                if ((childrenUris != null) && (childrenUris.Length == 1))
                {
                    childId = childrenUris[0];
                }

                Node node = new Node("Frame",NodeType.Dependency);
                FrameHeader frame = new FrameHeader();
                List<byte[]> args = new List<byte[]>();
                // There are three UTF-8 arguments, in this order: the current node's context URI,
                // the dependency expression, and the child id.
                args.Add(System.Text.Encoding.UTF8.GetBytes(currentNode.Data.Contextheader.UriName));
                args.Add(System.Text.Encoding.UTF8.GetBytes(dependencyExpression));
                args.Add(System.Text.Encoding.UTF8.GetBytes(childId));
                // Because frame is an out argument, the FrameHeader created above is replaced by
                // the one CreateFrameHeader produces, which presumably sets FrameResult from
                // result.
                Section.TrackerFile.CreateFrameHeader(args, result, transactionId, out frame);
                // add frame id for later object serialization
                frame.FrameID = (UInt16)NodeType.Dependency;
                // The node gets its Frameheader replaced as well; the typed Node constructor had
                // already created an empty one.
                node.Frameheader = frame;
                currentNode.AddChild(node);
                // The frame count is recomputed from the number of children rather than
                // incremented. Unlike the message and dump overloads, a dependency never changes
                // the context result byte.
                currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                // write frame header to section temp file and update ParentSections offset index
                string SectionTmpFileName = currentNode.Parent.Data.Sectionheader.SectionTempFileName;
                // The section's stored offset is where this frame header is written. The value
                // returned by the write becomes the new offset, so the next frame from any context
                // in the section starts there.
                long lastOffset = currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset;
                // This is set before serialization, so the in-tree frame keeps the temp-file
                // position it was written to; GetContextChildren later reads frames back from that
                // position.
                frame.OffsetInSectionTempfile = lastOffset;
                byte[] frameHeader = Section.TrackerFile.FrameHeaderToByte(frame);
                long writtenlength = Section.TrackerFile.WriteTrackerFrameHeaderToSectionTmp(SectionTmpFileName, lastOffset, frameHeader);
                currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset = writtenlength;
            }
            catch (Exception e)
            {
                // Any failure, from the tree lookup to the file write, comes back as the exception
                // message instead of being thrown, and an empty string means success. Steps
                // finished before the failure, such as AddChild, stay in place.
                errorSummery = e.Message;
            }

            return errorSummery;
        }

        // Summary:
        //     Adds a standard tagged message in the context parent section.
        //
        // Parameters:
        //   messageTag:
        //     The standard message tag.
        //
        //   message:
        //     The user message.
        //
        //   result:
        //     The status strategy that this message is responsible to announce to the test
        //     environment.
        //
        //   transactionId:
        //     tracking transaction Id
        //
        // Returns:
        //     System.String error summary if any like type, file access or permissions problems.
        public string Add(MessageTag messageTag, string message, ContextResult result, long transactionId)
        {
            string errorSummery = string.Empty;
            try
            {
                TreeNode<Node> currentNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.IsCurrent);
                Node node = new Node("Frame", NodeType.StandardTaggedMessage);
                FrameHeader frame = new FrameHeader();
                List<byte[]> args = new List<byte[]>();
                // There are three UTF-8 arguments: the enum name of the tag, the message text, and
                // the enum name of the result.
                args.Add(System.Text.Encoding.UTF8.GetBytes(messageTag.ToString()));
                args.Add(System.Text.Encoding.UTF8.GetBytes(message));
                args.Add(System.Text.Encoding.UTF8.GetBytes(result.ToString()));
                // serialize frame
                Section.TrackerFile.CreateFrameHeader(args, result, transactionId, out frame);
                // add frame id for later object serialization
                frame.FrameID = (UInt16)NodeType.StandardTaggedMessage;
                node.Frameheader = frame;
                currentNode.AddChild(node);
                // Only a non-Ok result can change the context result. Math.Max keeps the larger
                // byte: a stored 1 and a frame result of 2 give 2, and a later frame of 1 leaves
                // 2.
                if (result != ContextResult.Ok)
                {
                    currentNode.Data.Contextheader.ContextResult = Math.Max(currentNode.Data.Contextheader.ContextResult, node.Frameheader.FrameResult);
                }
                // The count is kept equal to the number of children after each append.
                currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                // write frame header to section temp file and update ParentSections offset index
                string SectionTmpFileName = currentNode.Parent.Data.Sectionheader.SectionTempFileName;
                long lastOffset = currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset;
                frame.OffsetInSectionTempfile = lastOffset;
                byte[] frameHeader = Section.TrackerFile.FrameHeaderToByte(frame);
                long writtenlength = Section.TrackerFile.WriteTrackerFrameHeaderToSectionTmp(SectionTmpFileName, lastOffset, frameHeader);
                currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset = writtenlength;
            }
            catch (Exception e)
            {
                errorSummery = e.Message;
            }

            return errorSummery;
        }

        // Summary:
        //     Adds a user tagged message in the context.
        //
        // Parameters:
        //   messageTag:
        //     The user message tag.
        //
        //   message:
        //     The user message.
        //
        //   result:
        //     The status strategy that this message is responsible to announce to the test
        //     environment.
        //
        //   transactionId:
        //     tracking transaction Id
        //
        // Returns:
        //     System.String error summary if any like type, file access or permissions problems.
        public string Add(string messageTag, string message, ContextResult result, long transactionId)
        {
            string errorSummery = string.Empty;
            try
            {
                TreeNode<Node> currentNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.IsCurrent);
                Node node = new Node("Frame",NodeType.UserTaggedMessage);
                FrameHeader frame = new FrameHeader();
                List<byte[]> args = new List<byte[]>();
                // This follows the same flow as the standard-tag overload, except the tag is a
                // free string stored as given.
                args.Add(System.Text.Encoding.UTF8.GetBytes(messageTag));
                args.Add(System.Text.Encoding.UTF8.GetBytes(message));
                args.Add(System.Text.Encoding.UTF8.GetBytes(result.ToString()));
                // serialize frame
                Section.TrackerFile.CreateFrameHeader(args, result, transactionId, out frame);
                // add frame id for later object serialization
                frame.FrameID = (UInt16)NodeType.UserTaggedMessage;
                node.Frameheader = frame;
                currentNode.AddChild(node);
                if(result!=ContextResult.Ok)
                {
                    // The context result only grows, as in the standard-tag overload.
                    currentNode.Data.Contextheader.ContextResult = Math.Max(currentNode.Data.Contextheader.ContextResult, node.Frameheader.FrameResult);
                }
                currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;
                
                // write frame header to section temp file and update ParentSections offset index
                string SectionTmpFileName = currentNode.Parent.Data.Sectionheader.SectionTempFileName;
                long lastOffset = currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset;
                frame.OffsetInSectionTempfile = lastOffset;
                byte[] frameHeader = Section.TrackerFile.FrameHeaderToByte(frame);
                long writtenlength = Section.TrackerFile.WriteTrackerFrameHeaderToSectionTmp(SectionTmpFileName, lastOffset, frameHeader);
                currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset = writtenlength;
            }
            catch (Exception e)
            {
                errorSummery = e.Message;
            }

            return errorSummery;
        }

        // Summary:
        //     Adds a channel dump with all calculation neighbors in context result mandate
        //
        // Parameters:
        //   channel:
        //     The dumped channel.
        //
        // Returns:
        //      System.String error summary if any like type, file access or permissions issues.
        public string Add(Channel channel, int startIndex, int length, string userMessage, ContextResult result, long transactionId)
        {
            bool errorDuringDump = false;
            
            // A normal dump stores startIndex and length as the range and clears the faulty flag.
            return AddDump(channel, startIndex, length, userMessage, result, errorDuringDump, transactionId);
        }
        public string AddError(Channel channel, int faultyIndex, int neighbors, string userMessage, ContextResult result, long transactionId)
        {
            // The faulty index and neighbor count go into the same two slots as a normal dump's
            // start index and length, told apart only by the faulty flag.
            bool errorDuringDump = true;

            return AddDump(channel, faultyIndex, neighbors, userMessage, result, errorDuringDump, transactionId);
        }

        public IList<long> Delete(IList<long> frameIDs, out IList<string> errors)
        {
            errors = new List<string>();
            return new List<long>();
        }

        public string ListFrames(NodeType frameType, out IList<long> frameIDs)
        {
            frameIDs = new List<long>();
            return string.Empty;
        }

        private string ClearChildren(NodeType type)
        {
            string message = string.Empty;
            // The section node is the first node whose Sectionheader.Apptype equals this section's
            // type. The context is then searched by URI under it; both tests are safe on any node
            // because every Node has all four headers.
            TreeNode<Node> sectionNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == Section.SectionType);
            var ContextNode = sectionNode.FindTreeNode(p => p.Data.Contextheader.UriName == ContextUri);
            if (ContextNode == null)
            {
                return message = "Not found context";
            }
            var children = ContextNode.Children;
            // Every child of the given type is removed from the tree only; frames already written
            // to the section temp file are not touched.
            var enumerator = children.GetEnumerator();
            while(enumerator.MoveNext())
            {
                TreeNode<Node> childTrackerNode = enumerator.Current;
                if (childTrackerNode.Data.Type == type)
                {
                    children.Remove(childTrackerNode);
                    ContextNode.Data.Contextheader.NumberofFrames = children.Count;
                    // Removing a child invalidates the enumerator, so a new one restarts from the
                    // first child. Earlier children are checked again but no longer match, and the
                    // loop ends once a full pass finds no match.
                    enumerator = children.GetEnumerator();
                }
            }
            return message;
        }

        private string GetContextChildren(NodeType type)
        {
            string errorsummery = string.Empty;
            try
            {
                // This also records this section's type on the shared TrackerFile before any frame
                // is read.
                TreeNode<Node> sectionNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == Section.SectionType);
                Section.TrackerFile.CurrentSectionAppType = Section.SectionType;
                var contextNode = sectionNode.FindTreeNode(p => p.Data.Contextheader.UriName == ContextUri);

                if (contextNode == null)
                {
                    return errorsummery = "Context not found ";
                }

                // The matching cached list field must already exist, since only the property
                // getters create it; otherwise the Add throws and the catch returns the message.
                foreach (var frame in contextNode.Children)
                {
                    // Each child's frame is read back from the section temp file at the offset
                    // stored when it was added.
                    string SectionTmpFileName = contextNode.Parent.Data.Sectionheader.SectionTempFileName;
                    long fileOffset = frame.Data.Frameheader.OffsetInSectionTempfile;
                    byte[] buf = Section.TrackerFile.ReadFrameFromSectionTempFile(SectionTmpFileName, fileOffset);
                    // errorsummery is overwritten for every frame, so without an exception only
                    // the last frame's parse message is returned. A null frame makes the FrameID
                    // read throw, which the catch reports.
                    var frm =  Section.TrackerFile.ByteToFrameHeader(buf, out errorsummery);

                    // FrameID holds the NodeType written by the Add methods, so casting it back
                    // tells which list the frame belongs to.
                    NodeType frameType = (NodeType)frm.FrameID;
                    if (type == frameType)
                    {
                        switch (frameType)
                        {
                            case NodeType.UserTaggedMessage:
                                Tuple<string, string, ContextResult> userMsg;
                                Section.TrackerFile.FrameHeaderToUserMessage(frm, out userMsg);
                                userTaggedMessages.Add(userMsg);
                                break;
                            case NodeType.StandardTaggedMessage:
                                Tuple<MessageTag, string, ContextResult> standardMsg;
                                Section.TrackerFile.FrameHeaderToStandartMessage(frm, out standardMsg);
                                standardTaggedMessages.Add(standardMsg);
                                break;
                            case NodeType.DumpedChannel:
                                Tuple<Channel, int, int, string, ContextResult, bool> channel=null;
                                Section.TrackerFile.FrameHeaderToDumpChannel(frm,out channel);
                                dumpedChannels.Add(channel);
                                break;
                            case NodeType.Dependency:
                                Tuple<string, TrackerContext> context = null;
                                Section.TrackerFile.FrameHeaderToChildrenContext(frm, out context);
                                childrenContexts.Add(context);
                                break;
                            // Here continue and break act the same, since nothing follows the
                            // switch inside the loop.
                            default:
                                continue;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                errorsummery = e.Message;
            }
            return errorsummery;
        }

        private string GetFullContextChildren(NodeType type)
        {
            string errorsummery = string.Empty;
            string message = string.Empty;
            try
            {
                TreeNode<Node> sectionNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.Sectionheader.Apptype == Section.SectionType);
                Section.TrackerFile.CurrentSectionAppType = Section.SectionType;

                var contextNode = sectionNode.FindTreeNode(p => p.Data.Contextheader.UriName == ContextUri);

                if (contextNode == null)
                {
                    // When the context is missing, the caller's freshly created list stays empty.
                    return errorsummery = "Context not found ";
                }
                // The context's block is read from the tracker file at the node's original
                // absolute offset. The message from this read is not checked and is overwritten by
                // the frame reads that follow.
                byte[] buf = Section.TrackerFile.ReadContextHeaderFromFile(sectionNode.Data.Sectionheader, contextNode.Data.OriginalFileNameAbsoluteOffset, out message);
                // Frames lie right after the context header, so the walk starts at HeaderLenght
                // and steps by each frame's FrameLenght. A 40-byte header followed by frames of
                // 120 and 80 bytes puts the frames at 40 and 160. The position is cast to int for
                // each read.
                long currentPosition = contextNode.Data.Contextheader.HeaderLenght;
                // NumberofFrames bounds the walk, so every frame is visited whatever its type, and
                // frames of other types are only stepped over.
                for (int i = 0; i < contextNode.Data.Contextheader.NumberofFrames; i++)
                {
                    byte[] buffer = Section.TrackerFile.ReadFrameFromContext( buf, (int)currentPosition, out message);
                    // A null buffer is logged and leaves currentPosition unchanged for the next
                    // iteration.
                    if (buffer==null)
                    { 
                        string cntxUri = ContextUri.Substring(0, Math.Min(ContextUri.Length, 255));
                        // Split() with no arguments splits on whitespace and always gives at least
                        // one element, so the log shows the URI, cut to 255 characters, up to its
                        // first whitespace.
                        string[] u=cntxUri.Split();
                        if(u.Length>0)
                        {
                            cntxUri = u[0];
                        }

                        string msg = "Cannot read property of the context " + cntxUri +" Error = " +message;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.Technical, LogLevel.Error, msg);
                    }
                    else
                    {
                        FrameHeader frm = Section.TrackerFile.ByteToFrameHeader(buffer, out message);
                        // A frame that fails to parse is logged the same way, with the URI cut to
                        // 255 characters but not trimmed at whitespace, and the position again
                        // stays where it was.
                        if (frm == null)
                        {
                            string cntxUri = ContextUri.Substring(0, Math.Min(ContextUri.Length, 255));
                            string msg = "Cannot read property of the context " + cntxUri + " Error = " + message;
                            Core.Instance.Logger.WriteLogMessage(LogMessageType.Technical, LogLevel.Error, msg);
                        }
                        else
                        {
                            // The position moves forward before the type test, so frames of other
                            // types are still stepped over correctly.
                            currentPosition = currentPosition + frm.FrameLenght;
                            var frameType = (NodeType)frm.FrameID;
                            if (type == frameType)
                            {
                                // A conversion error in one frame is logged, and the walk goes on
                                // with the next frame.
                                try
                                {
                                    // No default case is needed, because frameType already equals
                                    // the requested type and any type other than these four is
                                    // simply not added.
                                    switch (frameType)
                                    {
                                        case NodeType.UserTaggedMessage:
                                            Tuple<string, string, ContextResult> userMsg;
                                            Section.TrackerFile.FrameHeaderToUserMessage(frm, out userMsg);
                                            userTaggedMessages.Add(userMsg);
                                            break;
                                        case NodeType.StandardTaggedMessage:
                                            Tuple<MessageTag, string, ContextResult> standardMsg;
                                            Section.TrackerFile.FrameHeaderToStandartMessage(frm, out standardMsg);
                                            standardTaggedMessages.Add(standardMsg);
                                            break;
                                        case NodeType.DumpedChannel:
                                            Tuple<Channel, int, int, string, ContextResult, bool> channel = null;
                                            Section.TrackerFile.FrameHeaderToDumpChannel(frm, out channel);
                                            dumpedChannels.Add(channel);
                                            break;
                                        case NodeType.Dependency:
                                            Tuple<string, TrackerContext> context = null;
                                            Section.TrackerFile.FrameHeaderToChildrenContext(frm, out context);
                                            childrenContexts.Add(context);
                                            break;
                                } 
                            }
                                catch (Exception e)
                                {
                                    string cntxUri_ = ContextUri.Substring(0, Math.Min(ContextUri.Length, 255));
                                    string msg = "Cannot  create frame " + type.ToString() + " of the context " + cntxUri_ + " Error = " + e.Message;
                                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Technical, LogLevel.Error, msg);
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                // Errors outside the per-frame handling, such as a failed section lookup or header
                // read, end the walk and are returned. Frames added before the error stay in the
                // list.
                errorsummery = e.Message;
            }
            return errorsummery;
        }

        private string AddDump(Channel channel, int startIndex, int length, string userMessage, ContextResult result, bool faulty, long transactionId)
        {
            string errorSummery = string.Empty;
            try
            {
                // As in the other Add overloads, the frame goes under the node flagged IsCurrent.
                TreeNode<Node> currentNode = Section.TrackerFile.FileNodeRoot.FindTreeNode(p => p.Data.IsCurrent);
                Node node = new Node("Frame",NodeType.DumpedChannel);
                FrameHeader frame = new FrameHeader();
                // The channel is serialized together with the same range and faulty flag that are
                // also stored as separate arguments below.
                byte[] ch = Section.TrackerFile.ChannelHeaderToByte(channel, startIndex, length, faulty);
                // There are six arguments, in this order: channel header bytes; start index and
                // length as 4-byte BitConverter values in machine byte order; user message and
                // result name in UTF-8; and the faulty flag as one BitConverter byte.
                List<byte[]> args = new List<byte[]>();
                args.Add(ch);
                args.Add(BitConverter.GetBytes(startIndex));
                args.Add(BitConverter.GetBytes(length));
                args.Add(System.Text.Encoding.UTF8.GetBytes(userMessage));
                args.Add(System.Text.Encoding.UTF8.GetBytes(result.ToString()));
                args.Add(BitConverter.GetBytes(faulty));

                // serialize frame
                Section.TrackerFile.CreateFrameHeader(args, result, transactionId, out frame);
                // add frame id for later object serialization
                frame.FrameID = (UInt16)NodeType.DumpedChannel;
                // Faulty is also kept on the in-memory frame header, alongside the serialized
                // argument.
                frame.Faulty = faulty;
                node.Frameheader =frame;

                currentNode.AddChild(node);
                if (result != ContextResult.Ok)
                {
                    // The context result only grows: Math.Max keeps the larger of the stored byte
                    // and this frame's result.
                    currentNode.Data.Contextheader.ContextResult = Math.Max(currentNode.Data.Contextheader.ContextResult, node.Frameheader.FrameResult);
                }
                currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                // write frame header to section temp file and update ParentSections offset index
                string SectionTmpFileName = currentNode.Parent.Data.Sectionheader.SectionTempFileName;
                long lastOffset = currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset;
                frame.OffsetInSectionTempfile = lastOffset;
                byte[] frameHeader = Section.TrackerFile.FrameHeaderToByte(frame);
                long writtenlength = Section.TrackerFile.WriteTrackerFrameHeaderToSectionTmp(SectionTmpFileName, lastOffset, frameHeader);
                // The value returned by the write becomes the section's next write offset, as in
                // the other Add methods.
                currentNode.Parent.Data.Sectionheader.SectionTempFileNameOffset = writtenlength;
                
            }
            catch (Exception e)
            {
                errorSummery = e.Message;
            }

            return errorSummery;
        }
    }
}
