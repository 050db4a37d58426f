#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Node kinds in the mapping tree.
    /// </summary>
    public enum MappingTreeListNodeType
    {
        /// <summary>
        /// Undefined value.
        /// </summary>
        Undefined,

        /// <summary>
        /// Storage root.
        /// </summary>
        Storage,

        /// <summary>
        /// Section.
        /// </summary>
        Section,

        /// <summary>
        /// Channel.
        /// </summary>
        Channel,

        /// <summary>
        /// Patterned channel.
        /// </summary>
        PatternedChannel,

        /// <summary>
        /// Permuted channel (can be scalar or patterned as before).
        /// </summary>
        PermutedChannel,

        /// <summary>
        /// Mapping.
        /// </summary>
        Mapping
    }

    /// <summary>
    /// Which nodes the mapping tree shows.
    /// </summary>
    public enum MappingTreeListFilter
    {
        All,
        Input,
        Export,
        Mappings
    }
}
