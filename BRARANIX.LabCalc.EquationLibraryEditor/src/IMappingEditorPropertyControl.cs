#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;

    /// <summary>
    /// the interface to be implemented by various node property editor controls
    /// to call them with a nodemodel.
    /// </summary>
    public interface IMappingEditorPropertyControl
    {
        /// <summary>
        /// Shows the node properties.
        /// </summary>
        void ShowNodeProperties(MappingFileModel model, MappingTreeListNode node);
    }
}
