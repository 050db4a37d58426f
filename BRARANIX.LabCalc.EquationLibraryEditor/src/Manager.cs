using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Equation.Library;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Class <see cref="Manager"/> is used to get an instance of the Equation manager.
    /// Singleton implementation.
    /// </summary>
    public class Manager
    {
        #region fields

        /// <summary>
        /// Error color code.
        /// </summary>
        public const int ErrorColorCode = -1;
        /// <summary>
        /// Unit type property color code.
        /// </summary>
        public const int UnitTypePropertyColorCode = 0;
        /// <summary>
        /// Function color code.
        /// </summary>
        public const int FunctionColorCode = 1;
        /// <summary>
        /// Pattern color code.
        /// </summary>
        public const int PatternColorCode = 2;
        /// <summary>
        /// Default XML path workspace file name
        /// </summary>
        private const string DefaultWorkspaceXmlFileName = "Workspace.xml";
        private const string DefaultAdminPassword = "Password";

        /// <summary>
        /// Основной экземпляр объекта
        /// </summary>
        private static Manager instance;
        /// <summary>
        /// Current editor state.
        /// </summary>
        private EditorState editorState;
        /// <summary>
        /// Determines or sets the ask formula when the main form is closing.
        /// </summary>
        private bool askAQuestionWhenTheMainFormIsClosing;

        /// <summary>
        /// The list of available equation libraries types.
        /// </summary>
        public readonly List<string> EquationLibraryTypes = new List<string> {"Custom", "Patches", "Standard"};

        /// <summary> Количество записей хранимое в "Открыто недавно" </summary>
        public readonly int MaxRecentFiles = 10;

        /// <summary> Текущие настройки приложения </summary>
        private ApplicationSettings appsettings;

        /// <summary> Имя Xml-файла с настройками конфигурации </summary>
        private string workspaceXmlFileName;

        /// <summary> Пароль администратора для редактора библиотеки </summary>
        private string adminPassword;

        /// <summary> Последние запросы <see cref="Navigator"/>, сосредоточенные в одном списке </summary>
        private List<string> lastSearchRequests;

        /// <summary> Определяет в каком состоянии отображать ноды в дереве </summary>
        private NodeRenderingFeatures nodeRenderingFeatures;

        /// <summary> Список файлов уже открытых редактором </summary>
        private List<string> lastOpenedDatFiles;
        #endregion fields

        #region ctors
        /// <summary>
        /// Constructor.
        /// </summary>
        private Manager()
        {
            UnitTypePropertyColorSelected = Color.FromArgb(17, 100, 56);
            // Custom function nodes share the unit-type property colour and its selected colour.
            CustomMathFunctionsColor = UnitTypePropertyColor;
            CustomMathFunctionsColorSelected = UnitTypePropertyColorSelected;
            ErrorColor = Color.Red;
            ErrorColorSelected = Color.Black;
            nodeRenderingFeatures = NodeRenderingFeatures.NameOnly;

            AskAQuestionWhenTheMainFormIsClosing = true;
            FocusedSolidBrush = new SolidBrush(Color.White);
            SelectedSolidBrush = new SolidBrush(Color.Black);

            TextBoxToTextEditColor = Color.FromArgb(180, 180, 180);
            TextBoxToTextEditBorderStyle = BorderStyle.FixedSingle;

            // The state event fires only if Normal differs from the field's default value.
            EditorState = EditorState.Normal;

            // Стартуем с нулевым состоянием предыдущих запросов от исследователя
            lastSearchRequests = new List<string>();
        }
        #endregion ctors

        #region events
        /// <summary>
        /// Event that is fired when the editor state has changed.
        /// </summary>
        public event EventHandler OnEditorStateChanged;
        #endregion events

        #region properties

        /// <summary>
        /// Instance getter.
        /// </summary>
        public static Manager Instance
        {
            get
            {
                // Created on first access; every caller shares this one instance.
                if (instance == null) instance = new Manager();
                return instance;
            }
        }

        /// <summary>
        /// Формальный единственный путь к Udb. Устанавливается только при логине пользователя
        /// </summary>
        public string UDB { get; private set; }

        public Color UnitTypePropertyColor => Color.FromArgb(27, 187, 27);

        public ApplicationSettings ApplicationSettings => appsettings;

        /// <summary> Список файлов уже открытых редактором </summary>
        public List<string> LastOpenedDatFiles
        {
            get { return lastOpenedDatFiles; }
            set { lastOpenedDatFiles = value; }
        }

        /// <summary>
        /// Gets or sets unit type property selected color.
        /// </summary>
        public Color UnitTypePropertyColorSelected { get; set; }

        /// <summary>
        /// Gets or sets custom math function color.
        /// </summary>
        public Color CustomMathFunctionsColor { get; set; }

        /// <summary>
        /// Последние запросы <see cref="Navigator"/>, сосредоточенные в одном списке
        /// </summary>
        public List<string> LastSearchRequests => lastSearchRequests;

        /// <summary>
        /// Gets or sets custom function color selected.
        /// </summary>
        public Color CustomMathFunctionsColorSelected { get; set; }

        /// <summary>
        /// Gets or sets error color.
        /// </summary>
        public Color ErrorColor { get; set; }

        /// <summary>
        /// Gets or sets error color selected.
        /// </summary>
        public Color ErrorColorSelected { get; set; }

        /// <summary>
        /// Gets or sets focused solid brush.
        /// </summary>
        public SolidBrush FocusedSolidBrush { get; set; }

        /// <summary>
        /// Gets or sets selected solid brush.
        /// </summary>
        public SolidBrush SelectedSolidBrush { get; set; }

        /// <summary>
        /// Gets the text box to text edit color.
        /// </summary>
        public Color TextBoxToTextEditColor { get; }

        /// <summary>
        /// Gets the text box to text edit border style.
        /// </summary>
        public BorderStyle TextBoxToTextEditBorderStyle { get; }

        /// <summary>
        /// Возвращает единственный путь к файлу XML с необходимыми данными построения и размещения компонентов редактирования.
        /// </summary>
        public string WorkspaceXmlFilePath => Path.Combine(Deployment.GetPathToConfiguratonApplicationFolder(appsettings.KeyInstanceName), WorkspaceXmlFileName);

        /// <summary>
        /// Список с последними файлами
        /// </summary>
        public List<RecentFileItem> ListRecentFiles { get; set; } = new List<RecentFileItem>();

        public int DebugLevel { get; private set; }

        /// <summary>
        /// Определяет в каком состоянии отображать ноды в дереве. Состояние передается через побитовые ("&" И. "|" ИЛИ) операции
        /// </summary>
        /// <value><see cref="NodeRenderingFeatures.NameOnly"/></value>
        public NodeRenderingFeatures RenderingFeatures
        {
            get => nodeRenderingFeatures;
            set => nodeRenderingFeatures = value;
        }

        /// <summary> Gets or sets the Xml file name of the edit form workspace. </summary>
        ///  <returns> Returns the value of the <see cref="workspaceXmlFileName"/> field if it is not null or white space, otherwise the value of the <see cref="DefaultWorkspaceXmlFileName"/> field </returns>
        public string WorkspaceXmlFileName
        {
            // An empty or whitespace name read from settings falls back to Workspace.xml.
            get => string.IsNullOrWhiteSpace(workspaceXmlFileName) ? DefaultWorkspaceXmlFileName : workspaceXmlFileName;
            set => workspaceXmlFileName = value;
        }

        /// <summary>
        /// Password for the administrator on the <see cref="EquationLibrary"/>.
        /// </summary>
        public string AdminPassword
        {
            get
            {
                if (string.IsNullOrEmpty(adminPassword)) adminPassword = DefaultAdminPassword;
                return adminPassword;
            }
            private set { adminPassword = value; }
        }

        /// <summary>
        /// Gets or sets if a form should be asked when the main form is closing.
        /// </summary>
        public bool AskAQuestionWhenTheMainFormIsClosing
        {
            get { return askAQuestionWhenTheMainFormIsClosing; }
            set { askAQuestionWhenTheMainFormIsClosing = value; }
        }
        /// <summary>
        /// Getter and setter of the editor state.
        /// </summary>
        public EditorState EditorState
        {
            get => editorState;
            set {
                // Subscribers are notified only on an actual change; setting the same state again
                // is silent.
                if (!editorState.Equals(value))
                {
                    editorState = value;
                    OnEditorStateChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Панель, на которую Программер будет выводить свои сообщения отладки
        /// </summary>
        public ErrorPanelControl OutputPanel { get; internal set; }
        #endregion properties

        #region methods

        /// <summary>
        /// Метод инициализация different start parameters.
        /// </summary>
        public void InitializeConfig()
        {
            // This must run before GetKey, Save or WorkspaceXmlFilePath is used, because
            // appsettings is null until then.
            appsettings = new ApplicationSettings(new string[0], false);

            // Определяем директорию для Udb
            UDB = GetKey(Constants.Uri.UnitDb);
            // When no unit database path is configured, it is taken from the units.dat of the
            // NoInstance unit folder, if that file exists.
            if (string.IsNullOrWhiteSpace(UDB))
            {
                var pathToiTestUnitFolder = Deployment.GetPathToUnitFolderiTest("NoInstance");
                var pathToNoInstanceUnits = $"{pathToiTestUnitFolder}{Path.DirectorySeparatorChar}units.dat";
                if (File.Exists(pathToNoInstanceUnits))
                    UDB = pathToNoInstanceUnits;
                // А в остальных случаях Udb получится только при входе в аккаунт соответствующего уровня
            }

            // Flags are only OR-ed onto the current value and never cleared here, so a "0" in
            // settings leaves a flag that is already set unchanged.
            if (GetKey(Constants.Editor.UIShowChannelDataType) == "1") nodeRenderingFeatures |= NodeRenderingFeatures.ShowDataType;
            if (GetKey(Constants.Editor.UIShowChannelUnit) == "1") nodeRenderingFeatures |= NodeRenderingFeatures.ShowUnit;
            if (GetKey(Constants.Editor.UIShowConditionExpression) == "1") nodeRenderingFeatures |= NodeRenderingFeatures.ShowProperties;

            ListRecentFiles = new List<RecentFileItem>();

            var list = GetKey(Constants.Uri.ListLastOpenedFilesUri);
            if (!string.IsNullOrWhiteSpace(list))
            {
                // File*dir*dir;File*D2*D2*D3*...;
                string[] splitByFile = list.Split(';');
                foreach (var fileRow in splitByFile)
                {
                    string[] splitbyDir = fileRow.Split('*');
                    // Rows with fewer than two parts or an empty file name are skipped. For
                    // example, "a.dat*C:\x;" gives one item "a.dat" with paths ["C:\x"], and the
                    // empty row after the trailing ';' is dropped.
                    if (splitbyDir.Length != 0 && splitbyDir.Length != 1 && !string.IsNullOrEmpty(splitbyDir[0]))
                        ListRecentFiles.Add(new RecentFileItem(splitbyDir[0], new List<string>(splitbyDir).GetRange(1, splitbyDir.Length - 1)));
                }
            }

            lastOpenedDatFiles = new List<string>();
            var lodf = GetKey(Constants.Uri.LastOpenedDatFiles);
            if (!string.IsNullOrWhiteSpace(lodf))
            {
                // Empty entries are removed, so the trailing ';' written by Save adds no blank
                // name.
                string[] dats = lodf.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                lastOpenedDatFiles.AddRange(dats);
            }

            var s = GetKey(Constants.Uri.LastSearchRequests);
            if (!string.IsNullOrWhiteSpace(s)) lastSearchRequests = new List<string>(s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            else lastSearchRequests = new List<string>();

            WorkspaceXmlFileName = GetKey(Constants.Uri.WorkspaceXmlFileKey);
            AdminPassword = GetKey(Constants.Uri.EquationLibraryUIAdminPassword);
            var assessLevel = GetKey(Constants.Editor.DebugLevel);
            // A missing or non-numeric debug level becomes 0.
            DebugLevel = 0; int dL = 0;
            if (int.TryParse(assessLevel, out dL))
                DebugLevel = dL;
        }

        public void Save()
        {
            // Flags are written as "1" or "0", matching the "1" test in InitializeConfig.
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Editor.UIShowChannelUnit, nodeRenderingFeatures.HasFlag(NodeRenderingFeatures.ShowUnit) ? "1" : "0");
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Editor.UIShowChannelDataType, nodeRenderingFeatures.HasFlag(NodeRenderingFeatures.ShowDataType) ? "1" : "0");
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Editor.UIShowConditionExpression, nodeRenderingFeatures.HasFlag(NodeRenderingFeatures.ShowProperties) ? "1" : "0");

            string message = string.Empty;
            // Запись списка последних открытых файлов в настройки конфигурации
            foreach (RecentFileItem t in Instance.ListRecentFiles)
            {
                // Each item is written as Name*path*path...; which is the format InitializeConfig
                // parses back.
                message = message + t.FileName + "*" + string.Join("*", t.FilesPaths.ToArray()) + ";";
            }
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Uri.ListLastOpenedFilesUri, message);

            message = string.Empty;
            foreach (string k in lastOpenedDatFiles) message = message + k + ";";
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Uri.LastOpenedDatFiles, message);

            message = string.Empty;
            foreach (string s in Instance.LastSearchRequests) message = message + s + ";";
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Uri.LastSearchRequests, message);

            appsettings.LocalIniFileAccessor.WriteKey(Constants.Uri.WorkspaceXmlFileKey, WorkspaceXmlFileName);
            appsettings.LocalIniFileAccessor.WriteKey(Constants.Uri.EquationLibraryUIAdminPassword, AdminPassword);
        }

        /// <summary>
        /// Сортированный список корневых директорий с уже отфильтрированным форматом директорий (<see cref="EquationLibraryTypes"/>)
        /// </summary>
        /// <param name="dis">Корневые директории</param>
        /// <returns>DirectoryInfo[]</returns>
        public List<DirectoryInfo> SortRootDirectories(DirectoryInfo[] dis)
        {
            List<DirectoryInfo> listDi = new List<DirectoryInfo>(dis);
            // Only directories whose names match a library type exactly (case-sensitive) are kept.
            listDi = listDi.FindAll(a => EquationLibraryTypes.Contains(a.Name));
            List<DirectoryInfo> sortedListDi = new List<DirectoryInfo>();

            for (int i = 0; i < EquationLibraryTypes.Count; i++)
            {
                if (listDi.Exists(a => a.Name.Equals(EquationLibraryTypes[i])))
                    sortedListDi.Add(listDi.Find(a => a.Name.Equals(EquationLibraryTypes[i])));
            }
            // The list is built in type-list order and then reversed, giving Standard, Patches,
            // Custom.
            sortedListDi.Reverse();
            return sortedListDi;
        }

        /// <summary>
        /// Проверка на вхождение хотя бы одного файла в <paramref name="instance"/> запись в системе
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool IsInstanceLocked(DirectoryInfo instance)
        {
            // A null or missing directory counts as not locked.
            if (instance == null || !instance.Exists) return false;
            try
            {
                var files = instance.GetFiles("*", SearchOption.AllDirectories);
                foreach (var fi in files)
                    if (IsFileInUse(fi))
                        return true;
            }
            catch (IOException) // Просто был удалён файл на момент получения каталога файлов
            {  return true; }
            return false;
        }

        /// <summary>
        /// Проверка на занятость файла записи
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected bool IsFileInUse(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                // An exclusive open fails if any other handle is open on the file, and that
                // failure marks the file as in use.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException) { return true; }
            finally { if (stream != null) stream.Close(); }
            return false;
        }

        /// <summary>
        /// Метод получения значения из исполняемого ini файла по имени параметра.
        /// </summary>
        /// <param name="key">Имя параметра.</param>
        /// <returns>Значение параметра.</returns>
        private string GetKey(string key) => appsettings.LocalIniFileAccessor.ReadKey(key);
        #endregion methods
    }
}
