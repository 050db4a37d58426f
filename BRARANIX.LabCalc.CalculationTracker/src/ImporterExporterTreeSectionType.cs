namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The importer and exporter sections a channel of the importer/exporter trees can come from,
    /// as the application type that wrote the section: on the input side (importers) a channel's
    /// unit is its source unit, on the output side (exporters) its target unit.
    /// </summary>
    internal static class ImporterExporterTreeSectionType
    {
        public const ApplicationType InputChannelMap = ApplicationType.ImporterDAT;

        public const ApplicationType InputProperties = ApplicationType.ImporterASCII;

        public const ApplicationType ChannelListMap = ApplicationType.ImporterGeneric;

        public const ApplicationType OutputChannelMap = ApplicationType.ExporterDAT;

        public const ApplicationType OutputProperties = ApplicationType.ExporterASCII;

        public const ApplicationType DataTransferChannelMap = ApplicationType.ExporterGeneric;
    }
}
