/*
 * Holds the tracker's process-wide state in one lazily created instance: settings from a local INI
 * file accessed through ApplicationSettings, the recent-file list, shared UI constants and the
 * navigator's current file and node. InitializeConfig must run before anything that reads or
 * writes settings, because it creates the settings accessor. It then loads and normalizes each
 * value through SetConfigurationProperties and GetKey, persists the whole set with Save and
 * initializes the logging core. Later changes reach the file either at once, as with the splitter
 * setters, or on the next call to Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList.Nodes;
using Uri = BRARANIX.LabCalc.Environment.Settings.Constants.Uri;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    internal class Manager
    {
        #region Singleton implementation

        /// <summary>
        /// The constructor is private, so Instance is the only way to get the object; the header
        /// font is fixed here and is not read from settings.
        /// </summary>
        private Manager()
        {
            FontHeader2 = new Font("Tahoma", 13);
        }

        public static Manager Instance
        {
            get
            {
                // The instance is created on first access and the same object is returned
                // afterwards.
                if (instance == null)
                {
                    instance = new Manager();
                }

                return instance;
            }
        }

        #endregion

        #region General application manager properties and methods

        /// <summary>
        /// Records a file as the most recently opened one: its folder becomes LastOpenFolder and
        /// its name goes to index 0 of ListLastOpenedFiles. List.Contains compares names exactly
        /// and case-sensitively, and a name that is already present is moved to the front instead
        /// of being added twice.
        /// </summary>
        internal void AddLastOpenedFile(string fileNameString)
        {
            Instance.LastOpenFolder = Path.GetDirectoryName(fileNameString);

            if (Instance.ListLastOpenedFiles == null)
            {
                Instance.ListLastOpenedFiles = new List<string>();
            }

            if (Instance.ListLastOpenedFiles.Contains(fileNameString))
            {
                Instance.ListLastOpenedFiles.Remove(fileNameString);
                Instance.ListLastOpenedFiles.Insert(0, fileNameString);
                return;	//already there
            }

            // When adding one more entry would exceed MaxLastOpenedFiles, only the first
            // MaxLastOpenedFiles entries, which are the most recent ones, are copied into a new
            // list before the insert below.
            if (Instance.ListLastOpenedFiles.Count + 1 > Instance.MaxLastOpenedFiles) //if the new value would exceed
            {
                List<string> listTmp = new List<string>();           // copy to tmp
                foreach (string s in Instance.ListLastOpenedFiles)
                    if (listTmp.Count < Instance.MaxLastOpenedFiles)
                    {
                        listTmp.Add(s);
                    }
                Instance.ListLastOpenedFiles = listTmp.ToList();     // and resize
            }

            Instance.ListLastOpenedFiles.Insert(0, fileNameString);
        }

        /// <summary>
        /// Loads every setting and has to be called before Save, GetKey or the splitter setters,
        /// because they all use appsettings. SetConfigurationProperties runs first so that the
        /// limits and folders exist when Save writes them back.
        /// </summary>
        public void InitializeConfig()
        {
            appsettings = new ApplicationSettings(new string[] { }, false);
            SetConfigurationProperties();

            // The stored list is a single string split on ';', so "a.trk;b.trk" becomes two
            // entries; a missing or blank key leaves an empty list.
            ListLastOpenedFiles = new List<string>();
            string sKey = GetKey(Uri.ListLastOpenedFilesUri);
            if (!string.IsNullOrWhiteSpace(sKey))
            {
                string[] asFileNames = sKey.Split(';');
                ListLastOpenedFiles = asFileNames.ToList();
            }

            // A value that does not parse is treated as Error's number, and an integer that
            // matches no listed level also falls to Error. A missing key gives Error as well.
            sKey = GetKey(Uri.KeyL);
            if (!string.IsNullOrWhiteSpace(sKey))
            {
                int iTmp = -1;

                if (!int.TryParse(sKey, out iTmp))
                {
                    iTmp = (int)LogLevel.Error;
                }

                switch (iTmp)
                {
                    case (int)LogLevel.Never:
                        LogLevel = LogLevel.Never;
                        break;

                    case (int)LogLevel.Status:
                        LogLevel = LogLevel.Status;
                        break;

                    case (int)LogLevel.Verbose:
                        LogLevel = LogLevel.Verbose;
                        break;

                    case (int)LogLevel.Error:
                        LogLevel = LogLevel.Error;
                        break;

                    default:
                        LogLevel = LogLevel.Error;
                        break;
                }
            }
            else
            {
                LogLevel = LogLevel.Error;
            }

            // Writes everything back, so defaults and values corrected above become the stored
            // settings.
            Save();

            // Recently generated files are not restored from settings, so this list starts empty
            // on every run.
            ListRecentlyGeneratedFiles = new List<Tuple<string, GeneratedFileState>>();

            // The logger is initialized last, with a single empty argument, after the settings are
            // in place.
            InitializeLogger(new[] { string.Empty });

        }

        /// <summary>
        /// Writes every setting to the INI file. It needs appsettings and ListLastOpenedFiles to be
        /// set, and InitializeConfig sets both before its own call to Save.
        /// </summary>
        public void Save()
        {
            string sKey = string.Empty;

            appsettings.LocalIniFileAccessor.WriteKey(Uri.LastOpenedFolderUri, LastOpenFolder);
            appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxLastOpenedFiles, MaxLastOpenedFiles.ToString());
            appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxRecentlyGeneratedFiles, MaxRecentlyGeneratedFiles.ToString());
            appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationVerticalSplitterPosition, BrowseCalculationVerticalSplitterPosition.ToString());
            appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationHorizontalSplitterPosition, BrowseCalculationHorizontalSplitterPosition.ToString());
            appsettings.LocalIniFileAccessor.WriteKey(Uri.RecentlyGeneratedFilesSearchUri, RecentlyGeneratedFilesSearchFolder);

            // The names are stored as one string joined with ';', the separator that
            // InitializeConfig splits on when reading them back.
            sKey = string.Join(";", ListLastOpenedFiles);
            appsettings.LocalIniFileAccessor.WriteKey(Uri.ListLastOpenedFilesUri, sKey);

            // The level is stored as its integer value, which is the form InitializeConfig parses.
            sKey = ((int)LogLevel).ToString();
            appsettings.LocalIniFileAccessor.WriteKey(Uri.KeyL, sKey);
        }

        public LogLevel LogLevel { get; set; }
        /// <summary>
        /// The setter is private; the value comes only from SetConfigurationProperties and is
        /// always positive after it runs.
        /// </summary>
        public int MaxLastOpenedFiles
        {
            get { return maxLastOpenedFiles; }
            private set { maxLastOpenedFiles = value; }
        }

        public int MaxRecentlyGeneratedFiles
        {
            get { return maxRecentlyGeneratedFiles; }
            private set { maxRecentlyGeneratedFiles = value; }
        }

        /// <summary>
        /// Setting this writes to the INI file straight away, so a moved splitter is kept even if
        /// Save is never called.
        /// </summary>
        public int BrowseCalculationVerticalSplitterPosition
        {
            get { return browseCalculationVerticalSplitterPosition; }
            set
            {
                browseCalculationVerticalSplitterPosition = value;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationVerticalSplitterPosition, BrowseCalculationVerticalSplitterPosition.ToString());
            }
        }

        public int BrowseCalculationHorizontalSplitterPosition
        {
            get { return browseCalculationHorizontalSplitterPosition; }
            set
            {
                browseCalculationHorizontalSplitterPosition = value;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationHorizontalSplitterPosition, BrowseCalculationHorizontalSplitterPosition.ToString());
            }
        }

        /// <summary>
        /// Starts empty and is replaced by the stored or fallback folder in
        /// SetConfigurationProperties and by AddLastOpenedFile.
        /// </summary>
        public string LastOpenFolder { get; set; } = string.Empty;

        /// <summary>
        /// A viewer is created on the first read when none is set; assigning null makes the next
        /// read create a new one.
        /// </summary>
        public ValuesViewer ValuesViewer
        {
            get
            {
                if (valuesViewer == null)
                {
                    valuesViewer = new ValuesViewer();
                }

                return valuesViewer;
            }
            set { valuesViewer = value; }
        }

        public string RecentlyGeneratedFilesSearchFolder { get; set; }

        /// <summary>
        /// Reads each setting and replaces a missing or invalid value with a default, writing that
        /// default back to the file at once.
        /// </summary>
        private void SetConfigurationProperties()
        {
            string sTmp = string.Empty;

            #region Set max list of last opened files

            sTmp = GetKey(Uri.MaxLastOpenedFiles);

            // Example: "abc" fails TryParse, so 5 is stored. A missing key leaves the field at 0
            // and "-3" parses to -3; the <=0 check below sets both of these to 5 as well.
            if (!string.IsNullOrWhiteSpace(sTmp))
            {
                if (!int.TryParse(sTmp, out maxLastOpenedFiles))
                {
                    maxLastOpenedFiles = 5;
                    appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxLastOpenedFiles, MaxLastOpenedFiles.ToString());
                }
            }

            if (maxLastOpenedFiles <= 0)
            {
                maxLastOpenedFiles = 5;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxLastOpenedFiles, MaxLastOpenedFiles.ToString());
            }

            #endregion

            #region Set max number of generted files

            sTmp = GetKey(Uri.MaxRecentlyGeneratedFiles);

            if (!string.IsNullOrWhiteSpace(sTmp))
            {
                if (!int.TryParse(sTmp, out maxRecentlyGeneratedFiles))
                {
                    maxRecentlyGeneratedFiles = 5;
                    appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxRecentlyGeneratedFiles, MaxRecentlyGeneratedFiles.ToString());
                }
            }

            if (maxRecentlyGeneratedFiles <= 0)
            {
                maxRecentlyGeneratedFiles = 5;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.MaxRecentlyGeneratedFiles, maxRecentlyGeneratedFiles.ToString());
            }

            #endregion

            #region Recently generated files browse folder

            string sRecentlyGeneratedFilesSearchFolder = Instance.GetKey(Uri.RecentlyGeneratedFilesSearchUri);

            // The stored folder is used only while it still exists. Otherwise the fallback is a
            // Data folder two levels above the application base directory, normalized by
            // GetFullPath and saved.
            if (!string.IsNullOrEmpty(sRecentlyGeneratedFilesSearchFolder) && Directory.Exists(sRecentlyGeneratedFilesSearchFolder))
            {
                RecentlyGeneratedFilesSearchFolder = sRecentlyGeneratedFilesSearchFolder;
            }
            else
            {
                string sSearchPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Data");
                RecentlyGeneratedFilesSearchFolder = Path.GetFullPath(sSearchPath);
                appsettings.LocalIniFileAccessor.WriteKey(Uri.RecentlyGeneratedFilesSearchUri, RecentlyGeneratedFilesSearchFolder);
            }
            #endregion

            #region Last open folder
            string sLastOpenedFolder = GetKey(Uri.LastOpenedFolderUri);

            // The last open folder follows the same rule: it must exist, otherwise the same Data
            // fallback is used and written back.
            if (!string.IsNullOrEmpty(sLastOpenedFolder) && Directory.Exists(sLastOpenedFolder))
            {
                LastOpenFolder = sLastOpenedFolder;
            }
            else
            {
                string sSearchPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Data");
                LastOpenFolder = Path.GetFullPath(sSearchPath);
                appsettings.LocalIniFileAccessor.WriteKey(Uri.LastOpenedFolderUri, LastOpenFolder);
            }
            #endregion

            #region Get browse calculation layout control splitter visibility

            // Splitter positions that are unparseable, missing, zero or negative all become -1 and
            // are written back, so every non-positive position is stored as -1.
            sTmp = GetKey(Uri.BrowseCalculationVerticalSplitterPosition);

            if (!string.IsNullOrWhiteSpace(sTmp))
            {
                if (!int.TryParse(sTmp, out browseCalculationVerticalSplitterPosition))
                {
                    browseCalculationVerticalSplitterPosition = -1;
                    appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationVerticalSplitterPosition, BrowseCalculationVerticalSplitterPosition.ToString());
                }
            }
            if (browseCalculationVerticalSplitterPosition <= 0)
            {
                browseCalculationVerticalSplitterPosition = -1;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationVerticalSplitterPosition, browseCalculationVerticalSplitterPosition.ToString());
            }

            sTmp = GetKey(Uri.BrowseCalculationHorizontalSplitterPosition);

            if (!string.IsNullOrWhiteSpace(sTmp))
            {
                if (!int.TryParse(sTmp, out browseCalculationHorizontalSplitterPosition))
                {
                    browseCalculationHorizontalSplitterPosition = -1;
                    appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationHorizontalSplitterPosition, BrowseCalculationHorizontalSplitterPosition.ToString());
                }
            }
            if (browseCalculationHorizontalSplitterPosition <= 0)
            {
                browseCalculationHorizontalSplitterPosition = -1;
                appsettings.LocalIniFileAccessor.WriteKey(Uri.BrowseCalculationHorizontalSplitterPosition, browseCalculationHorizontalSplitterPosition.ToString());
            }
            #endregion
        }

        /// <summary>
        /// Initializes the logging core with its own ApplicationSettings built from the given
        /// arguments; this object is separate from appsettings.
        /// </summary>
        private void InitializeLogger(string[] arguments)
        {
            Core.Initialize(new ApplicationSettings(arguments, true));
        }

        /// <summary>
        /// Any exception raised while reading, including one from appsettings not yet existing,
        /// becomes an empty string, which callers treat as a missing key.
        /// </summary>
        private string GetKey(string key)
        {
            try
            {
                return appsettings.LocalIniFileAccessor.ReadKey(key);
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
        #region Fields

        private static Manager instance;
        private List<string> listLastOpenedFiles;
        private List<Tuple<string, GeneratedFileState>> listRecentlyGeneratedFiles;
        private ApplicationSettings appsettings;
        private int maxLastOpenedFiles;
        private ValuesViewer valuesViewer;
        private int maxRecentlyGeneratedFiles;
        private int browseCalculationVerticalSplitterPosition;
        private int browseCalculationHorizontalSplitterPosition;

        #endregion

        #endregion

        #region Global UI related properties

        /// <summary>
        /// Shared UI constants: the color and padding properties build a new value on each read,
        /// while the font is one shared instance.
        /// </summary>
        public Font FontHeader2 { get; set; }

        public Color ColorHeader2 => Color.FromArgb(109, 182, 255);
        public Color ColorHyperLink => Color.FromArgb(0, 128, 255);
        public Color ColorRecentFile => Color.White;
        public Padding PaddingHeader2 => new Padding(0, 0, 20, 5);
        public Padding PaddingHyperLink => new Padding(20, 0, 0, 0);

        #endregion

        #region Calculation Navigator's related properties

        /// <summary>
        /// Navigator state that other code sets. Program's export path sets
        /// CurrentlyOpenedTrackerFile before it creates the calculator.
        /// </summary>
        public TrackerFile CurrentlyOpenedTrackerFile { get; set; }
        public List<TrackerContext> ListOfTrackerContexts { get; set; }
        public TreeListNode CurrentlyFocusedTreeListNode { get; set; }

        public List<string> ListLastOpenedFiles
        {
            get { return listLastOpenedFiles; }
            set { listLastOpenedFiles = value; }
        }

        public List<Tuple<string, GeneratedFileState>> ListRecentlyGeneratedFiles
        {
            get { return listRecentlyGeneratedFiles; }
            set { listRecentlyGeneratedFiles = value; }
        }

        /// <summary>
        /// Only code in the same assembly can change the current page.
        /// </summary>
        public PageType CurrentPage { get; internal set; }
        #endregion
    }
}
