/*
 * Pairs each general icon kind with an icon file name held in a Description attribute, which comes
 * from System.ComponentModel, so code must read the attribute to get the file name.
 */
using System.ComponentModel;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Enumeration that identify which button type should be used
    /// </summary>
    public enum GeneralIconType
    {
        /// <summary>
        /// NotFound is the first member, value zero, so it is the enum's default.
        /// </summary>
        [Description("NotFound.ico")]
        NotFound,

        [Description("ButtonHome.ico")]
        ButtonHome,

        [Description("ButtonNew.ico")]
        ButtonNew,

        [Description("ButtonAbout.ico")]
        ButtonAbout,

        [Description("ButtonErase.ico")]
        ButtonErase,

        /// <summary>
        /// From here on, the file names differ from the member names.
        /// </summary>
        [Description("FileContent_Ok.ico")]
        Display,

        [Description("Properties_Ok.ico")]
        Properties,

        [Description("ApplicationIcon.ico")]
        Application,

        [Description("BrowseCalculation_Ok.ico")]
        BrowseCalculation,

        [Description("ArrowLevelUp.ico")]
        ArrowLevelUp,

        [Description("ButtonHelp.ico")]
        ButtonHelp
    }
}
