/*
 * Holds the data for one node of the tracker file tree, tagged by NodeType as a file, section,
 * context or one of several frame kinds. Every node carries all four header objects because the
 * parameterless constructor creates them; the typed constructor chains to it and then replaces
 * only the header that matches its type. The offsets record where the element lies in the tracker
 * file, and the moved, merged, current and changed flags record its state. Because no header is
 * ever null, tree searches can test any header on any node.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class Node
    {
        public Node()
        {
            this.NodeName = string.Empty;
            this.AbsoluteOffset = 0;
            this.OriginalFileNameAbsoluteOffset = 0;
            this.Type = NodeType.Undefined;
            this.MovedFromSection = string.Empty;
            this.IsMoved = false;
            this.IsMerged = false;
            Fileheader = new FileHeader();
            Sectionheader = new SectionHeader();
            Contextheader = new ContextHeader();
            Frameheader = new FrameHeader();
        }
        /// <summary>
        /// All four headers already exist through the chained constructor. An unrecognized nodeType
        /// still yields a node, but its Type is reset to Undefined.
        /// </summary>
        public Node(string value, NodeType nodeType)
            : this()
        {
            this.NodeName = value;
            this.AbsoluteOffset = 0;
            this.IsMoved = false;
            this.IsMerged = false;
            this.OriginalFileNameAbsoluteOffset = 0;
            this.Type = nodeType;
            this.MovedFromSection = string.Empty;
            switch (nodeType)
            {
                case NodeType.File:
                    Fileheader = new FileHeader();
                    break;
                case NodeType.Section:
                    Sectionheader = new SectionHeader();
                    break;
                case NodeType.Context:
                    Contextheader = new ContextHeader();
                    break;
                // The frame, tagged-message, dumped-channel and dependency kinds all keep their
                // data in Frameheader.
                case NodeType.Frame:
                    Frameheader = new FrameHeader();
                    break;
                case NodeType.UserTaggedMessage:
                    Frameheader = new FrameHeader();
                    break;
                case NodeType.StandardTaggedMessage:
                    Frameheader = new FrameHeader();
                    break;
                case NodeType.DumpedChannel:
                    Frameheader = new FrameHeader();
                    break;
                case NodeType.Dependency:
                    Frameheader = new FrameHeader();
                    break;
                default:
                    Type = NodeType.Undefined;
                    break;

            }
        }


        public FileHeader Fileheader { get; set; }
        public SectionHeader Sectionheader { get; set; }
        public ContextHeader Contextheader { get; set; }
        public FrameHeader Frameheader { get; set; }
        public string NodeName { get; set; }
        public long AbsoluteOffset { get; set; }
        public long OriginalFileNameAbsoluteOffset { get; set; }
        public bool IsMoved { get; set; }
        public string MovedFromSection { get; set; }
        public bool IsMerged { get; set; }
        public NodeType Type { get; set; }
        /// <summary>
        /// The TrackerContext Add methods search the tree for the node with this flag set and
        /// append their new frames to it.
        /// </summary>
        public bool IsCurrent { get; set; }
        public bool IsChanged { get; set; }
        public long CurrentPositionTrackerFile { get; set; }
    }
}
