namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Defines the different pages that can be loaded in the application.
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// One value per page the main window can show.
        /// </summary>
        Home,
        Properties,
        DatImporter,
        GenericCalculator,
        AsciiExporter,
        DatExporter,
        BrowseCalculation
    }
}
