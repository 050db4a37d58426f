/*
 * Mutable record of one history layer with author, revision, version and time, all kept as plain
 * strings. Each property's Display attribute supplies a caption from the localized Strings
 * resources.
 */
using System.ComponentModel.DataAnnotations;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class HistoryLayerModel
    {
        [Display(Name = "HistoryLayerModelAuthorCaption", ResourceType = typeof(Strings))]
        public string Author { get; set; }

        [Display(Name = "HistoryLayerModelRevisionCaption", ResourceType = typeof(Strings))]
        public string Revision { get; set; }

        [Display(Name = "HistoryLayerModelVersionCaption", ResourceType = typeof(Strings))]
        public string Version { get; set; }

        [Display(Name = "HistoryLayerModelTimeCaption", ResourceType = typeof(Strings))]
        public string Time { get; set; }
    }
}
