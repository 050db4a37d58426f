#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public enum EditorState
    {
        Normal,
        SelectionChannels
    }

    public enum MessageTypes
    {
        Info,
        Warning,
        Error
    }

    public enum IconSelector
    {
        Info,
        Error,
        Warning,
        Question,
        Suggestion
    }

    public enum TypesOfExpression
    {
        Equation,
        LogicalExpression
    }

    /// <summary>
    /// Kinds of files the editor can open.
    /// </summary>
    public enum OpenFileType
    {
        /// <summary>
        /// The Equation Library.
        /// </summary>
        EquationLibrary,

        /// <summary>
        /// The CalcSet with XML.
        /// </summary>
        CalcSetXml,

        /// <summary>
        /// The CalcSet with no XML and build version > 4.0.0.
        /// </summary>
        CalcSetDll,

        /// <summary>
        /// The Collection file.
        /// </summary>
        Collection,

        /// <summary>
        /// Indicate the type of file is an EL
        /// </summary>
        ProtectedEquationLibrary
    }

    /// <summary>
    /// The values are added to a node index: -1 moves up and 1 moves down.
    /// </summary>
    public enum NodeMoveDirection
    {
        Up = -1,
        Down = 1
    }

    /// <summary>
    /// The numeric values are used as image indices; InvalidStatus must stay at 0.
    /// </summary>
    public enum TreeViewIconTypes
    {
        /// <summary>
        /// The invalid status. Should be the zero.
        /// </summary>
        InvalidStatus = 0,

        /// <summary>
        /// The single file storage.
        /// </summary>
        SingleFileStorage = 1,

        /// <summary>
        /// The multiple file storage.
        /// </summary>
        MultipleFileStorage = 2,

        /// <summary>
        /// The section.
        /// </summary>
        Section = 3,

        /// <summary>
        /// The section with SCV.
        /// </summary>
        SectionWithScv = 4,

        /// <summary>
        /// The parent channel.
        /// </summary>
        Channel = 5,

        /// <summary>
        /// The leaf channel.
        /// </summary>
        LeafChannel = 6,

        /// <summary>
        /// The scalar condition.
        /// </summary>
        ScalarCondition = 7,

        /// <summary>
        /// The vector condition.
        /// </summary>
        VectorCondition = 8,

        /// <summary>
        /// The equation of condition.
        /// </summary>
        EquationOfCondition = 9,

        /// <summary>
        /// The equation of condition linked.
        /// </summary>
        EquationOfConditionLinked = 10,

        /// <summary>
        /// The condition linked.
        /// </summary>
        ConditionLinked = 11,

        /// <summary>
        /// The vector condition linked.
        /// </summary>
        VectorConditionLinked = 12,

        /// <summary>
        /// The multiple selection.
        /// </summary>
        MultipleSelection = 13,

        /// <summary>
        /// The magnifier.
        /// </summary>
        Magnifier = 14,

        /// <summary>
        /// mapping text icon
        /// </summary>
        Mapping = 15,

        /// <summary>
        /// The permuted channel
        /// </summary>
        PermutedChannel = 16,

        /// <summary>
        /// The line
        /// </summary>
        Line = 17,

        /// <summary>
        /// The warning
        /// </summary>
        Warning = 18,
    }

    public enum TagOperations
    {
        Filter,
        Rename,
        Delete,
    }
}
