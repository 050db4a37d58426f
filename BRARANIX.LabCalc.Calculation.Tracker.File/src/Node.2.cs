/*
 * Defines the payload of the tracker tree. Every node carries a file, section, context and frame
 * header whatever its type, plus flags and offsets that the tree readers and MergeInto use to
 * decide which file each frame's bytes are read from.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    /// <summary>
    /// Frame IDs read from a file are cast to this enum, so the last four values also classify
    /// frames.
    /// </summary>
    public enum NodeType
    {
        RootNode =  0,
        File = 9025,
        Section =5540,
        Context = 9026,  
        UserTaggedMessage =  9027,
        StandardTaggedMessage = 9028,
        DumpedChannel = 9029,
        Dependency = 9030,
    }
    public class Node
    {
        public String Name { get; set; }

        public Boolean IsChanged { get; set; }

        public NodeType Type { get; set; }

        public FileHeader Fileheader { get; set; }

        public SectionHeader Sectionheader { get; set; }

        public ContextHeader Contextheader { get; set; }

        public FrameHeader Frameheader { get; set; }

        public bool IsMoved { get; set; }

        public bool IsMerged { get; set; }

        /// <summary>
        /// ReadRootTreeFromFile attaches each frame it reads to the node that has this flag set.
        /// </summary>
        public bool IsCurrent { get; set; }

        /// <summary>
        /// Used as a write cursor on the root node: each TrackerFile write method seeks here and
        /// stores the position reached after writing.
        /// </summary>
        public long CurrentPositionTrackerFile { get; set; }

        public long AbsoluteOffset { get; set; }

        /// <summary>
        /// Absolute offset of the section or context in the tracker file it was read from.
        /// </summary>
        public long OriginalFileNameAbsoluteOffset { get; set; }

        /// <summary>
        /// Path of the file that holds a moved context's or frame's bytes; an empty string means
        /// the owning section's file.
        /// </summary>
        public string MovedFromSection { get; set; }
        public Node()
        {
            Fileheader = new FileHeader();
            Sectionheader = new SectionHeader();
            Contextheader = new ContextHeader();
            Frameheader = new FrameHeader();
            MovedFromSection = string.Empty;
            Type = NodeType.RootNode;
            // The parameterless constructor names the node after its type, giving "RootNode".
            Name = Type.ToString();
        }
        public Node(String name, NodeType type)
        {
            Fileheader = new FileHeader();
            Sectionheader = new SectionHeader();
            Contextheader = new ContextHeader();
            Frameheader = new FrameHeader();
            MovedFromSection = string.Empty;
            this.Name = name;
            this.Type = type;
        }
    }
}
