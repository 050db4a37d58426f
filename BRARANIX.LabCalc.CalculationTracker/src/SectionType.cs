namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The tracker file sections the pages read, named after the pages: a section is known by the
    /// application type of the program that wrote it.
    /// </summary>
    internal static class SectionType
    {
        /// <summary>
        /// The calculator's section, shown by the Generic Calculator page.
        /// </summary>
        public const ApplicationType GenericCalculator = ApplicationType.CalculatorGeneric;

        /// <summary>
        /// The iTest (.dat) importer's section, shown by the DAT importer page.
        /// </summary>
        public const ApplicationType TestingExporter = ApplicationType.ImporterDAT;

        /// <summary>
        /// The iTest (.dat) exporter's section, shown by the DAT exporter page.
        /// </summary>
        public const ApplicationType DataSection = ApplicationType.ExporterDAT;
    }
}
