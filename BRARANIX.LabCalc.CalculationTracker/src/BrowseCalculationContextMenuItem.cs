/*
 * Declares two enumerations: a two-value state for generated files, and the full set of items that
 * the calculation-browsing context menu can show.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    internal enum GeneratedFileState
    {
        Generated,
        InProgress
    }

    public enum BrowseCalculationContextMenuItem
    {
        ReturnToTree,
        NavigateBackward,
        NavigateForward,
        NavigateToRoot,
        ZoomIn,
        ZoomOut,
        ActualSize,
        ZoomToFit,
        ReturnToRoot,

        FollowUp,
        InSection,

        OpenInELEditor,

        Pan,

        ResetLayout
    }
}
