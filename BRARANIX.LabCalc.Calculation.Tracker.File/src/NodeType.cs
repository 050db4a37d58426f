namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    /// <summary>
    /// The types of objects in a tracker file
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// undefined object type
        /// </summary>
        Undefined = 1,

        /// <summary>
        /// A tracker file, the root node
        /// </summary>
        File = 2,
        /// <summary>
        /// A section node
        /// </summary>
        Section = 3,
        /// <summary>
        /// A context node
        /// </summary>
        Context = 4,
        /// <summary>
        /// A stack frame node
        /// </summary>
        Frame = 5,
        /// <summary>
        /// A standard tagged message
        /// </summary>
        StandardTaggedMessage = 6,
        /// <summary>
        /// A user tagged message
        /// </summary>
        UserTaggedMessage = 7,

        /// <summary>
        /// Dump of a channel by index
        /// </summary>
        DumpedChannel = 8,

        /// <summary>
        /// A generic dependency node
        /// </summary>
        Dependency = 9
    }
}
