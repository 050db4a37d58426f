using BRARANIX.LabCalc.Calculation.Tracker.File;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Part of the application that does not belong to ProjectResources
    /// </summary>
    public class ProjectConstants
    {
        #region Image indexes

        /// <summary>
        /// Index of the ASCII exporter image
        /// </summary>
        public const int AsciiExporterID = 0;

        /// <summary>
        /// Index of the data importer image
        /// </summary>
        public const int DataImporterID = 1;

        /// <summary>
        /// Index of the data exporter image
        /// </summary>
        public const int DataExporterID = 2;

        /// <summary>
        /// Index of the generic calculation image
        /// </summary>
        public const int GenericCalculationID = 3;

        /// <summary>
        /// Index of the tracker file image
        /// </summary>
        public const int TrackerFileID = 4;

        /// <summary>
        /// Index of the display image
        /// </summary>
        public const int DisplayID = 5;

        /// <summary>
        /// Index of the generic calculation tree image
        /// </summary>
        public const int GenericCalculationTreeID = 6;

        /// <summary>
        /// Index of the arrow level up image
        /// </summary>
        public const int ArrowLevelUpID = 7;

        /// <summary>
        /// Index of the good section image
        /// </summary>
        public const int SectionGoodID = 8;

        /// <summary>
        /// Index of the bad section image
        /// </summary>
        public const int SectionBadID = 9;

        /// <summary>
        /// Index of the good channel image
        /// </summary>
        public const int ChannelGoodID = 10;

        /// <summary>
        /// Index of the bad channel image
        /// </summary>
        public const int ChannelBadID = 11;

        /// <summary>
        /// Index of the section warning image
        /// </summary>
        public const int SectionWarningID = 12;

        /// <summary>
        /// Index of the channel warning image
        /// </summary>
        public const int ChannelWarningID = 13;

        #endregion

        #region Icons

        /// <summary>
        /// Icon associated with the Ok status under the tracker results
        /// </summary>
        public static IDictionary<ContextType, string> OkTreeIconByContextType { get; } = new Dictionary<ContextType, string>
        {
            { ContextType.TestImportExport, "Test_Ok.ico" },
            { ContextType.SectionImportExport, "Section_Ok.ico" },
            { ContextType.ChannelImportExport, "Channel_Ok.ico" }
        };

        /// <summary>
        /// Icon associated with the Warning status under the tracker results
        /// </summary>
        public static IDictionary<ContextType, string> WarningTreeIconByContextType { get; } = new Dictionary<ContextType, string>
        {
            { ContextType.TestImportExport, "Test_Warning.ico" },
            { ContextType.SectionImportExport, "Section_Warning.ico" },
            { ContextType.ChannelImportExport, "Channel_Warning.ico" }
        };

        /// <summary>
        /// Icon associated with the Failed status under the tracker results
        /// </summary>
        public static IDictionary<ContextType, string> FailedTreeIconByContextType { get; } = new Dictionary<ContextType, string>
        {
            { ContextType.TestImportExport, "Test_Failed.ico" },
            { ContextType.SectionImportExport, "Section_Failed.ico" },
            { ContextType.ChannelImportExport, "Channel_Failed.ico" }
        };

        /// <summary>
        /// Icon associated with the Undefined status under the tracker results
        /// </summary>
        public static IDictionary<ContextType, string> UndefinedTreeIconByContextType { get; } = new Dictionary<ContextType, string>
        {
            { ContextType.TestImportExport, "Test_Undefined.ico" },
            { ContextType.SectionImportExport, "Section_Undefined.ico" },
            { ContextType.ChannelImportExport, "Channel_Undefined.ico" }
        };

        /// <summary>
        /// Icon associated with the Ok status under the General part of the application
        /// </summary>
        public static IDictionary<GeneralIconType, string> OkGeneralIconsByGeneralIconType { get; } = new Dictionary<GeneralIconType, string>
        {
            { GeneralIconType.NotFound, "NotFound.ico" },
            { GeneralIconType.ButtonErase, "ButtonErase.ico" },
            { GeneralIconType.ButtonAbout, "ButtonAbout.ico" },
            { GeneralIconType.ButtonHelp, "ButtonHelp.ico" },
            { GeneralIconType.ButtonHome, "ButtonHome.ico" },
            { GeneralIconType.ButtonNew, "ButtonNew.ico" },
            { GeneralIconType.Display, "FileContent_Ok.ico" },
            { GeneralIconType.Application, "ApplicationIcon.ico" },
            { GeneralIconType.Properties, "Properties_Ok.ico" },
            { GeneralIconType.BrowseCalculation, "BrowseCalculation_Ok.ico" },
            { GeneralIconType.ArrowLevelUp, "ArrowLevelUp.ico" }
        };

        /// <summary>
        /// Icon associated with the Failed status under the General part of the application
        /// </summary>
        public static IDictionary<GeneralIconType, string> FailedGeneralIconsByGeneralIconType { get; } = new Dictionary<GeneralIconType, string>
        {
            { GeneralIconType.NotFound, "NotFound.ico" },
            { GeneralIconType.ButtonErase, "ButtonErase.ico" },
            { GeneralIconType.ButtonAbout, "ButtonAbout.ico" },
            { GeneralIconType.ButtonHome, "ButtonHome.ico" },
            { GeneralIconType.ButtonNew, "ButtonNew.ico" },
            { GeneralIconType.Display, "FileContent_Failed.ico" },
            { GeneralIconType.Application, "ApplicationIcon.ico" },
            { GeneralIconType.Properties, "Properties_Ok.ico" },
            { GeneralIconType.BrowseCalculation, "BrowseCalculation_Failed.ico" }
        };

        /// <summary>
        /// Icon associated with the Warning status under the General part of the application
        /// </summary>
        public static IDictionary<GeneralIconType, string> WarningGeneralIconsByGeneralIconType { get; } = new Dictionary<GeneralIconType, string>
        {
            { GeneralIconType.NotFound, "NotFound.ico" },
            { GeneralIconType.ButtonErase, "ButtonErase.ico" },
            { GeneralIconType.ButtonAbout, "ButtonAbout.ico" },
            { GeneralIconType.ButtonHome, "ButtonHome.ico" },
            { GeneralIconType.ButtonNew, "ButtonNew.ico" },
            { GeneralIconType.Display, "FileContent_Warning.ico" },
            { GeneralIconType.Application, "ApplicationIcon.ico" },
            { GeneralIconType.Properties, "Properties_Ok.ico" },
            { GeneralIconType.BrowseCalculation, "BrowseCalculation_Warning.ico" }
        };

        /// <summary>
        /// Icon associated with the Undefined status under the General part of the application
        /// </summary>
        public static IDictionary<GeneralIconType, string> UndefinedGeneralIconsByGeneralIconType { get; } = new Dictionary<GeneralIconType, string>
        {
            { GeneralIconType.NotFound, "Undefined_Ok.ico" },
            { GeneralIconType.ButtonErase, "Undefined_Ok.ico" },
            { GeneralIconType.ButtonAbout, "Undefined_Ok.ico" },
            { GeneralIconType.ButtonHome, "Undefined_Ok.ico" },
            { GeneralIconType.ButtonNew, "Undefined_Ok.ico" },
            { GeneralIconType.Display, "FileContent_Undefined.ico" },
            { GeneralIconType.Application, "Undefined_Ok.ico" },
            { GeneralIconType.Properties, "Properties_Ok.ico" },
            { GeneralIconType.BrowseCalculation, "BrowseCalculation_Undefined.ico" }
        };

        /// <summary>
        /// Name associated with the page type
        /// </summary>
        public static IDictionary<PageType, string> ApplicationNamesByPageType { get; } = new Dictionary<PageType, string>
        {
            { PageType.GenericCalculator, Environment.Localizaton.Strings.CalculationTracker_PageGenericCalculator },
            { PageType.AsciiExporter, Environment.Localizaton.Strings.CalculationTracker_PageAsciiExporter },
            { PageType.DatExporter, Environment.Localizaton.Strings.CalculationTracker_PageDatExporter },
            { PageType.DatImporter, Environment.Localizaton.Strings.CalculationTracker_PageDatImporter },
            { PageType.Home, Environment.Localizaton.Strings.CalculationTracker_PageHome },
            { PageType.Properties, Environment.Localizaton.Strings.CalculationTracker_PageProperties },
            { PageType.BrowseCalculation, Environment.Localizaton.Strings.CalculationTracker_PageBrowseCalculation }
        };

        /// <summary>
        /// Application name associated with the Application type
        /// </summary>
        public static IDictionary<ApplicationType, string> ApplicationNamesByApplicationType { get; } = new Dictionary<ApplicationType, string>
        {
            { ApplicationType.CacheGeneric, Environment.Localizaton.Strings.CalculationTracker_PageCacheGeneric },
            { ApplicationType.CalculatorGeneric, Environment.Localizaton.Strings.CalculationTracker_PageGenericCalculator },
            { ApplicationType.ExporterASCII, Environment.Localizaton.Strings.CalculationTracker_PageAsciiExporter },
            { ApplicationType.ExporterDAT, Environment.Localizaton.Strings.CalculationTracker_PageDatExporter },
            { ApplicationType.ExporterGeneric, Environment.Localizaton.Strings.CalculationTracker_PageExporterGeneric },
            { ApplicationType.ImporterASCII, Environment.Localizaton.Strings.CalculationTracker_PageImporterASCII },
            { ApplicationType.ImporterDAT, Environment.Localizaton.Strings.CalculationTracker_PageDatImporter },
            { ApplicationType.ImporterGeneric, Environment.Localizaton.Strings.CalculationTracker_PageImporterGeneric },
            { ApplicationType.Undefined, Environment.Localizaton.Strings.CalculationTracker_PageUndefined }
        };

        /// <summary>
        /// Application icon to be associated with the Ok status
        /// </summary>
        public static IDictionary<ApplicationType, string> OkApplicationIconsByApplicationType { get; } = new Dictionary<ApplicationType, string>
        {
            { ApplicationType.CacheGeneric, "CacheGeneric_Ok.ico" },
            { ApplicationType.CalculatorGeneric, "CalculatorGeneric_Ok.ico" },
            { ApplicationType.ExporterASCII, "ExporterASCII_Ok.ico" },
            { ApplicationType.ExporterDAT, "ExporterDAT_Ok.ico" },
            { ApplicationType.ExporterGeneric, "ExporterGeneric_Ok.ico" },
            { ApplicationType.ImporterASCII, "ImporterASCII_Ok.ico" },
            { ApplicationType.ImporterDAT, "ImporterDAT_Ok.ico" },
            { ApplicationType.ImporterGeneric, "ImporterGeneric_Ok.ico" },
            { ApplicationType.Undefined, "Undefined_Ok.ico" }
        };

        /// <summary>
        /// Application icon to be associated with the Failed status
        /// </summary>
        public static IDictionary<ApplicationType, string> FailedApplicationIconsByApplicationType { get; } = new Dictionary<ApplicationType, string>
        {
            { ApplicationType.CacheGeneric, "CacheGeneric_Failed.ico" },
            { ApplicationType.CalculatorGeneric, "CalculatorGeneric_Failed.ico" },
            { ApplicationType.ExporterASCII, "ExporterASCII_Failed.ico" },
            { ApplicationType.ExporterDAT, "ExporterDAT_Failed.ico" },
            { ApplicationType.ExporterGeneric, "ExporterGeneric_Failed.ico" },
            { ApplicationType.ImporterASCII, "ImporterASCII_Failed.ico" },
            { ApplicationType.ImporterDAT, "ImporterDAT_Failed.ico" },
            { ApplicationType.ImporterGeneric, "ImporterGeneric_Failed.ico" },
            { ApplicationType.Undefined, "Undefined_Failed.ico" }
        };

        /// <summary>
        /// Application icon to be associated with the Warning status
        /// </summary>
        public static IDictionary<ApplicationType, string> WarningApplicationIconsByApplicationType { get; } = new Dictionary<ApplicationType, string>
        {
            { ApplicationType.CacheGeneric, "CacheGeneric_Warning.ico" },
            { ApplicationType.CalculatorGeneric, "CalculatorGeneric_Warning.ico" },
            { ApplicationType.ExporterASCII, "ExporterASCII_Warning.ico" },
            { ApplicationType.ExporterDAT, "ExporterDAT_Warning.ico" },
            { ApplicationType.ExporterGeneric, "ExporterGeneric_Warning.ico" },
            { ApplicationType.ImporterASCII, "ImporterASCII_Warning.ico" },
            { ApplicationType.ImporterDAT, "ImporterDAT_Warning.ico" },
            { ApplicationType.ImporterGeneric, "ImporterGeneric_Warning.ico" },
            { ApplicationType.Undefined, "Undefined_Warning.ico" }
        };

        /// <summary>
        /// Application icon to be associated with the Undefined status
        /// </summary>
        public static IDictionary<ApplicationType, string> UndefinedApplicationIconsByApplicationType { get; } = new Dictionary<ApplicationType, string>
        {
            { ApplicationType.CacheGeneric, "CacheGeneric_Undefined" },
            { ApplicationType.CalculatorGeneric, "CalculatorGeneric_Undefined.ico" },
            { ApplicationType.ExporterASCII, "ExporterASCII_Undefined.ico" },
            { ApplicationType.ExporterDAT, "ExporterDAT_Undefined.ico" },
            { ApplicationType.ExporterGeneric, "ExporterGeneric_Undefined.ico" },
            { ApplicationType.ImporterASCII, "ImporterASCII_Undefined.ico" },
            { ApplicationType.ImporterDAT, "ImporterDAT_Undefined.ico" },
            { ApplicationType.ImporterGeneric, "ImporterGeneric_Undefined.ico" },
            { ApplicationType.Undefined, "Undefined_Undefined.ico" }
        };

        /// <summary>
        /// Application icons related to the context result
        /// </summary>
        public static IDictionary<ContextResult, IDictionary<ApplicationType, string>> ApplicationIconsDictionaryByContextResult { get; } = new Dictionary<ContextResult, IDictionary<ApplicationType, string>>
        {
            { ContextResult.Ok, OkApplicationIconsByApplicationType },
            { ContextResult.Failed, FailedApplicationIconsByApplicationType },
            { ContextResult.Warning, WarningApplicationIconsByApplicationType },
            { ContextResult.Undefined, UndefinedApplicationIconsByApplicationType }
        };

        /// <summary>
        /// General icons related to the context result
        /// </summary>
        public static IDictionary<ContextResult, IDictionary<GeneralIconType, string>> GeneralIconsDictionaryByContextResult { get; } = new Dictionary<ContextResult, IDictionary<GeneralIconType, string>>
        {
            { ContextResult.Ok, OkGeneralIconsByGeneralIconType },
            { ContextResult.Failed, FailedGeneralIconsByGeneralIconType },
            { ContextResult.Warning, WarningGeneralIconsByGeneralIconType },
            { ContextResult.Undefined, UndefinedGeneralIconsByGeneralIconType }
        };

        /// <summary>
        /// Tree nodes icons related to the context result
        /// </summary>
        public static IDictionary<ContextResult, IDictionary<ContextType, string>> TreeIconsDictionaryByContextResult { get; } = new Dictionary<ContextResult, IDictionary<ContextType, string>>
        {
            { ContextResult.Ok, OkTreeIconByContextType },
            { ContextResult.Failed, FailedTreeIconByContextType },
            { ContextResult.Warning, WarningTreeIconByContextType },
            { ContextResult.Undefined, UndefinedTreeIconByContextType }
        };

        #region BrowseCalculation

        /// <summary>
        /// Browse Calculation Page constants part
        /// </summary>
        public static class BrowseCalculation
        {
            /// <summary>
            /// Section title format
            /// </summary>
            public const string SectionTitleFormat = "{0} — {1}:{2}";

            /// <summary>
            /// Graph node title format
            /// </summary>
            public const string GraphNodeTitleFormat = "{0}:{1} [{2}]";

            /// <summary>
            /// Graph node title format with no unit specified
            /// </summary>
            public const string GraphNodeTitleFormatWithoutUnit = "{0}:{1}";

            /// <summary>
            /// PropertyName format
            /// </summary>
            public const string PropertyNameFormat = "{0}:";

            /// <summary>
            /// To be used when text should be displayed like Label:Text
            /// </summary>
            public const string ColonSeparatedTextFormatForToolTip = "{0}: {1}";

            /// <summary>
            /// Equation variable separator format
            /// </summary>
            public const string EquationVariableSeparator = " + ";

            /// <summary>
            /// Comma with space as a separator
            /// </summary>
            public const string CommaWithSpaceSeparator = ", ";

            /// <summary>
            /// Curly bracket
            /// </summary>
            public const string OpenCurlyBracket = "{";

            /// <summary>
            /// Curly bracket
            /// </summary>
            public const string CloseCurlyBracket = "}";

            /// <summary>
            /// Dots constant
            /// </summary>
            public const string Dots = "...";

            /// <summary>
            /// Tooltip regular pop delay
            /// </summary>
            public const int ToolTipAutoPopDelay = 30000;

            /// <summary>
            /// Section tag
            /// </summary>
            public const string SectionTag = "[Section]";

            /// <summary>
            /// Channel short tag
            /// </summary>
            public const string ChannelTag = "[ch]";

            /// <summary>
            /// Channel long tag
            /// </summary>
            public const string LongChannelTag = "[Channel]";

            /// <summary>
            /// Back slash pattern
            /// </summary>
            public const char BackSlashPattern = '\\';

            /// <summary>
            /// Forward slash pattern
            /// </summary>
            public const char ForwardSlashPattern = '/';

            /// <summary>
            /// Color associated with a given context result string
            /// </summary>
            public static IDictionary<string, Microsoft.Msagl.Drawing.Color> ColorByContextResultString { get; } = new Dictionary<string, Microsoft.Msagl.Drawing.Color>()
            {
                { "Ok", Microsoft.Msagl.Drawing.Color.LightGreen },
                { "Warning", Microsoft.Msagl.Drawing.Color.Yellow },
                { "Failed", Microsoft.Msagl.Drawing.Color.Pink },
                { "Undefined", Microsoft.Msagl.Drawing.Color.White },
            };

            /// <summary>
            /// ContextMenu part
            /// </summary>
            public static class ContextMenu
            {
                /// <summary>
                /// To be used when the context menu is localized
                /// </summary>
                public const string TextIndentation = "{0,-20}";

                /// <summary>
                /// Context menu text and shortcut by context menu item
                /// </summary>
                public static IDictionary<BrowseCalculationContextMenuItem, System.Tuple<string, string>> ContextMenuTextAndShortcutByContextMenuItem { get; } = new Dictionary<BrowseCalculationContextMenuItem, System.Tuple<string, string>>
                {
                    { BrowseCalculationContextMenuItem.ActualSize, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ActualSize, "CTRL + 1") },
                    { BrowseCalculationContextMenuItem.FollowUp, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_FollowUp, string.Empty) },
                    { BrowseCalculationContextMenuItem.InSection, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_Insection, string.Empty) },
                    { BrowseCalculationContextMenuItem.NavigateBackward, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_NavigateBackward, "Alt + Left Arrow") },
                    { BrowseCalculationContextMenuItem.NavigateForward, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_NavigateForward, "Alt + Right Arrow") },
                    { BrowseCalculationContextMenuItem.NavigateToRoot, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_NavigateToRoot, "CTRL + \\") },
                    { BrowseCalculationContextMenuItem.OpenInELEditor, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_OpenInELEditor, string.Empty) },
                    { BrowseCalculationContextMenuItem.ReturnToTree, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ReturnToTree, "Backspace") },
                    { BrowseCalculationContextMenuItem.ReturnToRoot, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ReturnToRoot, "CTRL + \\") },
                    { BrowseCalculationContextMenuItem.ZoomIn, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ZoomIn, "CTRL + Mouse Wheel Up") },
                    { BrowseCalculationContextMenuItem.ZoomOut, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ZoomOut, "CTRL + Mouse Wheel Down") },
                    { BrowseCalculationContextMenuItem.ZoomToFit, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ZoomToFit, "CTRL + 0") },
                    { BrowseCalculationContextMenuItem.Pan, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_Pan, "CTRL + P") },
                    { BrowseCalculationContextMenuItem.ResetLayout, new System.Tuple<string, string>(Environment.Localizaton.Strings.BrowseCalculation_ResetLayout, "CTRL + L") },
                };
            }

            /// <summary>
            /// ValuesViewer part
            /// </summary>
            public static class ValuesViewer
            {
                /// <summary>
                /// Format to use when naming the columns
                /// </summary>
                public const string ColumnNameFormat = "{0} [{1}]";
            }
        }

        #endregion

        #region GenericCalculator

        /// <summary>
        /// GenericCalculator part
        /// </summary>
        public static class GenericCalculator
        {
            /// <summary>
            /// Hotkey Enter
            /// </summary>
            public const string HotKeyEnter = "Enter";
        }
        #endregion

        /// <summary>
        /// PropertyName part
        /// </summary>
        public static class PropertyName
        {
            /// <summary>
            /// Equation
            /// </summary>
            public const string Equation = "Equation";
        }
        #endregion

        #region Table and Picture
        /// <summary>
        /// Logo TELVELOR Picture (Output logo)
        /// Project - Properties - Resources
        /// </summary>
        public const string LogoANDPicture = "TELVELOR.png";

        /// <summary>
        /// Mapped target unit RowName
        /// </summary>
        public const string MappedTargetUnitRowName = "rowMappedTargetUnit";

        /// <summary>
        /// Mapped source unit RowName
        /// </summary>
        public const string MappedSourceUnitRowName = "rowMappedSourceUnit";
        #endregion
    }
}
