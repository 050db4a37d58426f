/*
 * Lets the user name a calculation set, choose its channels in an embedded settings tree, then
 * write an XML description and compile it with an external compiler process. The constructor
 * builds the tree and subscribes to its change events. The Load event localizes the controls and
 * places the tree in the layout. The OK button runs GenerateCalcSet under a wait form: it
 * validates the name, resolves the target folder through GetPathToCalculationSets, builds the XML
 * with CalcSetXMLBuilder, then calls CompileCalcSet, which starts the compiler and waits for its
 * exit code. The splashScreenManagerDisposed flag is shared by StartSpinner and StopSpinner, so
 * repeated start or stop calls do no harm.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
    using DevExpress.XtraSplashScreen;
    using Equation.Library.DataModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Form create calc set.
    /// </summary>
    public partial class CreateCalcSetForm : XtraForm
    {
        /// <summary>
        /// Name of the 'Data' folder in the library path.
        /// </summary>
        private const string DataName = "Data";

        /// <summary>
        /// Flag to track whether the calc set model was changed.
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Full path to a xml file.
        /// </summary>
        private string fullPathToFile;

        /// <summary>
        /// Log panel.
        /// </summary>
        private ErrorPanelControl outputPanel;

        /// <summary>
        /// The Splashscreen.
        /// </summary>
        private SplashScreenManager splashScreenManager;

        /// <summary>
        /// The state of SplashScreenManager.
        /// </summary>
        private bool splashScreenManagerDisposed;

        /// <summary>
        /// The value the next click of the calculate toggle button passes to MarkAllChannels: true
        /// means that click checks every channel. It is flipped after each successful call.
        /// </summary>
        private bool calculateCheckAllEnabled = true;
        /// <summary>
        /// Same toggle state as calculateCheckAllEnabled, but for the export toggle button.
        /// </summary>
        private bool exportCheckAllEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCalcSetForm" /> class.
        /// </summary>
        /// <param name="model">Model of calc set settings</param>
        /// <param name="userLookAndFeel">The user look and feel</param>
        public CreateCalcSetForm(CalcSetViewModel model, UserLookAndFeel userLookAndFeel, ErrorPanelControl errorPanel)
        {
            InitializeComponent();
            // No wait form exists yet, so the flag starts as true and the first StartSpinner
            // creates one.
            this.splashScreenManagerDisposed = true;

            // Localized texts and placing the tree happen on Load, after this constructor has
            // created the tree.
            this.Load += this.CreateCalcSetFormLoad;

            // Every exception in this block is swallowed and the remaining steps are skipped, so
            // fullPathToFile, outputPanel or tree can stay unset.
            try
            {
                // Fills imageList1 and sets the form icon; only the icon step has its own try.
                this.DynamicImageLoad();
                this.LookAndFeel.Assign(userLookAndFeel);

                // The cast requires the source library to be an EquationStorageEntity. Its
                // provider connection string is the file path that GetPathToCalculationSets later
                // turns into the output folder.
                this.fullPathToFile = ((EquationStorageEntity)model.SourceLibrary).Provider.Connection;

                this.outputPanel = errorPanel;

                // The caption uses the name without its extension, while the textbox gets the full
                // name; for example "Brake.xml" puts "Brake" in the caption.
                string calcName = System.IO.Path.GetFileNameWithoutExtension(model.CalcSetName);
                this.Text = string.Format(Strings.TreeListSelection_FormCaption_CreateCalcSet, calcName);
                this.calcsetNameTextbox.Text = model.CalcSetName;

                // The tree is only created here; InitializeControls places it into
                // layoutControlItem1 on Load.
                this.tree = new CalcSetSettingsControl(model, false);
                // ModelChanged reports the marked channel count and the change flag, which
                // together drive the OK button state.
                this.tree.ModelChanged += this.ModelChanged;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Display from
        /// </summary>
        /// <param name="parentForm">form who parent</param>
        public void DisplayForm(XtraForm parentForm)
        {
            // Modal call; it returns once GenerateCalcSet or CancelButtonClick closes the form, or
            // the window is closed.
            this.ShowDialog(parentForm);
        }

        private void CreateCalcSetFormLoad(object sender, EventArgs e)
        {
            // The wait form covers the localization and tree placement done on Load and is closed
            // right after them.
            StartSpinner(Strings.LoadingCalcSetGenerationForm);
            this.InitializeControls();
            StopSpinner();
        }

        private void UpButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Errors from moving the node are shown to the user rather than passed to the
                // caller.
                this.tree.MoveFocusedNode(NodeMoveDirection.Up);
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void DownButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.tree.MoveFocusedNode(NodeMoveDirection.Down);
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void CalculateCheckAllButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Passes the current flag, then flips it and relabels the button so the next click
                // does the opposite. For example, the first click passes true and checks all, the
                // button then reads "uncheck all", and the flag becomes false.
                this.tree.MarkAllChannels(CalcSetChannelType.CalculationRoot, calculateCheckAllEnabled);

                if (calculateCheckAllEnabled)
                {
                    calculateCheckAllEnabled = false;
                    this.calculateCheckAllButton.Text = Strings.CalcSetBuilder_CalculateUncheckAllColumnName;
                }
                else
                {
                    calculateCheckAllEnabled = true;
                    this.calculateCheckAllButton.Text = Strings.CalcSetBuilder_CalculateCheckAllColumnName;
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void ExportCheckAllButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Same toggle as CalculateCheckAllButtonClick, applied to the export channels.
                this.tree.MarkAllChannels(CalcSetChannelType.Export, exportCheckAllEnabled);

                if (exportCheckAllEnabled)
                {
                    exportCheckAllEnabled = false;
                    this.exportCheckAllButton.Text = Strings.CalcSetBuilder_ExportUncheckAllColumnName;
                }
                else
                {
                    exportCheckAllEnabled = true;
                    this.exportCheckAllButton.Text = Strings.CalcSetBuilder_ExportCheckAllColumnName;
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void ModelChanged(int markedChannels, bool valueChanged)
        {
            this.isChanged = valueChanged;
            // OK is enabled only when at least one channel is marked, the name is not blank and
            // the tree reports a change. For example, markedChannels = 0 disables it whatever the
            // name.
            this.okButton.Enabled = markedChannels > 0 && !string.IsNullOrWhiteSpace(this.calcsetNameTextbox.Text) && valueChanged;
        }

        private void TextEditTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the name is considered here, so typing can enable OK with no channel
                // marked; GenerateCalcSet checks the channel lists again before building.
                this.okButton.Enabled = !string.IsNullOrWhiteSpace(this.calcsetNameTextbox.Text);
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Starts the wait form, runs GenerateCalcSet and then stops the wait form.
                // GenerateCalcSet stops it itself before each message box, so the wait form is
                // closed before a message box is shown.
                this.RunTimeConsumingAction(this.GenerateCalcSet, Strings.GeneratingCalcSet);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Only an explicit Yes closes the form; No leaves the dialog open with its
                // selections.
                if (DevExpress.XtraEditors.XtraMessageBox.Show(Strings.AskCancelCalcSetGeneration, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                this.Close();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void InitializeControls()
        {
            try
            {
                // A fixed-size dialog: maximize and minimize are turned off here, on Load.
                this.MaximizeBox = false;
                this.MinimizeBox = false;

                // Both toggle buttons start with their "check all" text, which matches the initial
                // true values of the toggle flags.
                this.exportCheckAllButton.Text = Strings.CalcSetBuilder_ExportCheckAllColumnName;
                this.calculateCheckAllButton.Text = Strings.CalcSetBuilder_CalculateCheckAllColumnName;

                this.cancelButton.Text = Strings.CancelButtonText;
                this.okButton.Text = Strings.OKButtonText;
                this.downButton.Text = Strings.DownButtonText;
                this.upButton.Text = Strings.UpButtonText;
                this.browseCalcSetLocationButton.Text = Strings.BrowseButtonText;

                this.layoutControlItem6.Text = Strings.CalcSetBuilder_CalcSetNameTextBoxCaption;
                this.checkEdit1.Properties.Caption = Strings.CalcSetBuilder_KeepSourcesCaption;
                this.checkEdit1.ToolTip = Strings.CalcSetBuilder_KeepSourcesToolTip;

                // The designer leaves the large top layout item without a control; the tree built
                // in the constructor fills it here.
                this.layoutControlItem1.Control = this.tree;

                // The initial OK state depends only on the name; later ModelChanged events also
                // take the marked channels into account.
                this.okButton.Enabled = !string.IsNullOrWhiteSpace(this.calcsetNameTextbox.Text);
                this.cancelButton.Focus();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void GenerateCalcSet()
        {
            try
            {
                // Blank names and names with characters invalid in a file name are rejected, since
                // the name becomes both a folder name and the XML file name.
                string fileName = this.calcsetNameTextbox.Text;
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    this.StopSpinner();
                    XtraMessageBox.Show(Strings.ErrorNotValidCalcSetName, Strings.CalcSetGenerationFailed);
                    return;
                }

                // For example, "A/B" contains '/', which is among the invalid file name
                // characters, so it is rejected.
                if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    this.StopSpinner();
                    XtraMessageBox.Show(Strings.ErrorNotValidCalcSetName, Strings.CalcSetGenerationFailed);
                    return;
                }

                // For example, a calc-set root of C:\X\CalcSets and the name Brake give rootFolder
                // C:\X\CalcSets\Brake and xmlPath C:\X\CalcSets\Brake\XML\Brake.xml.
                string rootFolder = Path.Combine(this.GetPathToCalculationSets(this.fullPathToFile), fileName);
                string xmlPath = Path.Combine(rootFolder, "XML", fileName + ".xml");

                // The wait form is closed before the overwrite prompt. No returns without
                // building; Yes continues, and the wait form is started again below.
                if (File.Exists(xmlPath))
                {
                    this.StopSpinner();
                    if (XtraMessageBox.Show(
                        String.Format(Strings.CalcSetBuilder_ExistingXmlFileUnderTheLocation, xmlPath) + "\n" +
                        Strings.CalcSetBuilder_OverrideExistingXml,
                        Strings.CalcSetBuilder_XmlAlreadyExists, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }

                // If the wait form is still open, the disposed flag keeps StartSpinner from
                // creating a second one.
                this.StartSpinner(Strings.GeneratingCalcSet);

                // The selections are read from the tree's model, which carries the checks made in
                // the dialog.
                EquationStorage sourceELStorage = this.tree.CalcSetModel.SourceLibrary;
                List<string> rootChannels = this.tree.CalcSetModel.CalculationRoots;
                List<OutputChannel> exportChannels = this.tree.CalcSetModel.ExportChannels;

                if (sourceELStorage is null)
                {
                    this.StopSpinner();
                    XtraMessageBox.Show(Strings.CalcSetBuilder_NoELFound, Strings.CalcSetGenerationFailed);
                    return;
                }

                // Generation goes ahead when either list has entries; it stops only when both are
                // empty.
                if (rootChannels.Count == 0 && exportChannels.Count == 0)
                {
                    this.StopSpinner();
                    XtraMessageBox.Show(Strings.ErrorNoChannelsSelected, Strings.CalcSetGenerationFailed);
                    return;
                }

                var ctx = new CalcSetXMLBuilderContext(
                        rootChannels,
                        exportChannels,
                        xmlPath,
                        sourceELStorage);

                // Build returns null or empty on success, and otherwise a text giving the reason.
                string result = new CalcSetXMLBuilder().Build(ctx);

                if (!string.IsNullOrEmpty(result))
                {
                    // The failure is written to the application log and the output panel, then
                    // shown together with the log location.
                    string logHeaderMessage = Strings.CSxmlIsNotCreated + "Reason: " + result;
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.OFF, logHeaderMessage);
                    this.outputPanel.WriteLog(logHeaderMessage);

                    string errormessage = result + "\r\n" + string.Format(Strings.ExecutorTerminatedDetails, "BRARANIX.LabCalc.EquationLibraryEditor", Core.Instance.Logger.LogLocation);
                    this.StopSpinner();
                    XtraMessageBox.Show(errormessage, Strings.CSxmlIsNotCreated);
                    return; 
                }

                // Once the XML exists, OK is disabled before compiling, and it stays disabled even
                // if compilation fails.
                this.isChanged = false;
                this.okButton.Enabled = false;

                // These two paths are only used in the success message; the compiler receives just
                // the XML path and the keep-sources flag.
                string compiledLibPath = Path.Combine(rootFolder, "Binary");
                string compiledLibSourcePath = Path.Combine(rootFolder, "Source");
                bool keepSource = this.checkEdit1.Checked;
                // The library's KeyInstanceName is passed to the compiler as its -i argument.
                result = this.CompileCalcSet(((EquationStorageEntity)sourceELStorage).Core.ApplicationSettings.KeyInstanceName, xmlPath, keepSource);

                if (!string.IsNullOrEmpty(result))
                {
                    this.StopSpinner();
                    XtraMessageBox.Show(result, Strings.CalcSetCompilationFailed);
                    return; 
                }

                string succeedMessage = string.Format(Strings.CalcSetBuilder_AssemblyPath, compiledLibPath);
                if (keepSource)
                {
                    // The source folder is reported only when the keep-sources box was checked.
                    succeedMessage += string.Format("\n" + Strings.CalcSetBuilder_OutputPath, compiledLibSourcePath);
                }

                succeedMessage += "\n" + Strings.CalcSetBuilder_CompilerOutputRedirection;

                this.StopSpinner();
                XtraMessageBox.Show(succeedMessage, Strings.CalcSetCompilationSucceeded);
                // The form closes only after both the XML build and the compilation succeed.
                this.Close();
            }
            catch (Exception ex)
            {
                // Any unexpected exception is traced, the wait form is closed and the message is
                // shown.
                Trace.WriteLine(ex.Message);
                this.StopSpinner();
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Uses two separate try blocks, so StopSpinner still runs when the action throws. A null
        /// action starts no wait form, and the StopSpinner call is then harmless because of the
        /// disposed flag.
        /// </summary>
        private void RunTimeConsumingAction(Action action, string spinnerText)
        {
            try
            {
                if (action != null)
                {
                    this.StartSpinner(spinnerText);
                    action();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

            try
            {
                this.StopSpinner();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        // SPINNER

        /// <summary>
        /// Initializes the spinner.
        /// </summary>
        /// <param name="spinnerText">the text</param>
        private void StartSpinner(string spinnerText)
        {
            try
            {
                // A new manager is created only when the flag says none is open, so repeated calls
                // keep the first description.
                if (this.splashScreenManagerDisposed)
                {
                    this.splashScreenManager = new SplashScreenManager(this, typeof(WaitForm), true, true);
                    this.splashScreenManager.Properties.UseFadeInEffect = false;
                    this.splashScreenManager.ShowWaitForm();
                    this.splashScreenManager.SetWaitFormCaption(Strings.PleaseWait);
                    this.splashScreenManager.SetWaitFormDescription(spinnerText ?? string.Empty);
                    this.splashScreenManagerDisposed = false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Stops the spinner.
        /// </summary>
        private void StopSpinner()
        {
            try
            {
                if (!this.splashScreenManagerDisposed)
                {
                    // The flag is set before closing, so even if CloseWaitForm or Dispose throws,
                    // the next StartSpinner still creates a new manager.
                    this.splashScreenManagerDisposed = true;
                    this.splashScreenManager.CloseWaitForm();
                    this.splashScreenManager.Dispose();
                    this.splashScreenManager = null;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Loads icons and set them onto form and controls.
        /// </summary>
        private void DynamicImageLoad()
        {
            // Index 0 holds the image from the form's resources. Its key is renamed before the
            // loader runs with the CreateCalcSet.ico name, and the icon is then taken from
            // whatever image sits at index 0.
            this.imageList1.Images.SetKeyName(0, "NotFound.ico");
            UIImageLoader.DynamicImageListLoad(AppDomain.CurrentDomain.BaseDirectory, new string[] { "CreateCalcSet.ico" }, this.imageList1);

            try
            {
                Bitmap formIcon = new Bitmap(this.imageList1.Images[0]);
                this.Icon = Icon.FromHandle(formIcon.GetHicon());
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Method that brings the path to the calcset folder in String
        /// </summary>
        /// <param name="path">source path</param>
        /// <returns>Returns the path to the calc set folder.</returns>
        private string GetPathToCalculationSets(string path)
        {
            // stm is the last segment of the LabCalc root folder; for example, C:\Apps\LabCalc
            // gives LabCalc.
            var rootFolders = Deployment.PathToRootFolderLabCalc.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            var stm = string.Empty;
            if (rootFolders.Length != 0)
            {
                stm = rootFolders.GetValue(rootFolders.Length - 1) as string;
            }

            // Paths without "\<stm>\Data" resolve to the folder that contains the library file.
            if (!path.Contains(Path.DirectorySeparatorChar + stm + Path.DirectorySeparatorChar + CreateCalcSetForm.DataName))
            {
                return Path.GetDirectoryName(path);
            }

            List<string> parts = new List<string>(path.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries));
            var indexOfEL = parts.LastIndexOf(stm);
            var indexOfData = parts.LastIndexOf(CreateCalcSetForm.DataName);
            // For example, C:\Apps\LabCalc\Data\Inst1\lib.xml splits into C:, Apps, LabCalc, Data,
            // Inst1, lib.xml. LabCalc is at 2 and Data at 3, so Inst1 is passed on; any other
            // arrangement falls back to the file's folder.
            if (indexOfEL + 1 == indexOfData)
            {
                // holder folder is the data one
                return Deployment.GetPathToCalculationSetsFolder(parts[indexOfData + 1]);
            }

            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Build Calc set.
        /// </summary>
        /// <param name="instance">instance name</param>
        /// <param name="fullPathToXmlFile">full path to xml file</param>
        /// <returns>Returns the error message.</returns>
        private string CompileCalcSet(string instance, string fullPathToXmlFile, bool keepSourceCode)
        {
            // The panel is cleared so that it shows only this compiler run's output.
            this.outputPanel.ClearOutput();

            Process proc;
            // An error text from starting the process is returned at once, without waiting.
            string errorMessage = this.StartProcess(instance, fullPathToXmlFile, keepSourceCode, out proc);

            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                return errorMessage;
            }

            var exitCode = this.WaitForExit(proc);

            if (exitCode != ConsoleExitCode.Success)
            {
                // Any code other than Success becomes its description text; Success gives an empty
                // string, which the caller reads as success.
                return exitCode.GetDescription();
            }

            return string.Empty;
        }

        /// <summary>
        /// Starts process.
        /// </summary>
        /// <param name="instance">instance string</param>
        /// <param name="pathToXml">path to xml file which should be compiled</param>
        /// <param name="resProcess">resulted process</param>
        /// <returns>Returns the error message.</returns>
        private string StartProcess(string instance, string pathToXml, bool keepSources, out Process resProcess)
        {
            resProcess = null;
            try
            {
                var appName = "BRARANIX.LabCalc.Compiler";
                // The path is the full root\Binary\ path, plus the compiler's entry in
                // LabCalcAssemblyPaths, plus the name with .exe. A missing dictionary key throws
                // and is returned as the message.
                string applicationPath = Path.GetFullPath(Path.Combine(Deployment.PathToRootFolderLabCalc, "Binary") + Path.DirectorySeparatorChar) + Deployment.LabCalcAssemblyPaths[appName] + appName + ".exe";

                // For example, instance Main, path C:\a.xml and keepSources true give: -i "Main"
                // -s "C:\a.xml" -p "1" -l 2.
                var arguments = $"-i \"{instance}\" -s \"{pathToXml}\" -p \"{(keepSources ? 1 : 0)}\" -l 2";

                resProcess = new Process();
                resProcess.StartInfo.FileName = applicationPath;
                resProcess.StartInfo.Arguments = arguments;
                resProcess.StartInfo.CreateNoWindow = true;
                // Redirected output with UseShellExecute off lets OutputDataReceived forward each
                // line of compiler output to the output panel once BeginOutputReadLine starts the
                // asynchronous reads.
                resProcess.StartInfo.RedirectStandardOutput = true;
                resProcess.StartInfo.UseShellExecute = false;
                resProcess.OutputDataReceived += this.outputPanel.LogDataReceived;

                var res = resProcess.Start();
                resProcess.BeginOutputReadLine();
                
                if (!res)
                {
                    return ((ConsoleExitCode)resProcess.ExitCode).GetDescription();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Waits for process correct exit.
        /// </summary>
        /// <param name="proc">process</param>
        /// <returns>Returns exit code.</returns>
        private ConsoleExitCode WaitForExit(Process proc)
        {
            try
            {
                // Polls in one-second waits until the process exits, blocking the calling thread
                // the whole time.
                while (!proc.HasExited)
                {
                    proc.WaitForExit(1000);
                }

                // Exit codes that the ConsoleExitCode enum does not define fall through to
                // UnknownException.
                if (Enum.IsDefined(typeof(ConsoleExitCode), proc.ExitCode))
                {
                    return (ConsoleExitCode)proc.ExitCode;
                }
            }
            catch (Exception)
            {
                // On any exception while waiting, the process is killed and UnknownException is
                // returned.
                if (proc != null)
                {
                    proc.Kill();
                    proc = null;
                }
            }

            return ConsoleExitCode.UnknownException;
        }

        private void BrowseCalcSetLocationButton_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                string calcsetRootFolder = this.GetPathToCalculationSets(this.fullPathToFile);
                // The dialog opens in the calc-set root, or in the subfolder named by the textbox
                // when that folder exists.
                string curCalcsetFolder = calcsetRootFolder;

                if (!string.IsNullOrEmpty(this.calcsetNameTextbox.Text))
                {
                    curCalcsetFolder = Path.Combine(calcsetRootFolder, this.calcsetNameTextbox.Text);
                    if (!Directory.Exists(curCalcsetFolder))
                    {
                        curCalcsetFolder = calcsetRootFolder;
                    }
                }

                folderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                folderDialog.SelectedPath = curCalcsetFolder;
                folderDialog.Description = Strings.BrowseCalcSetDialogTitle;
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Only the last segment of the chosen folder becomes the name; its parent is
                    // dropped, so output still goes under GetPathToCalculationSets. For example,
                    // D:\Sets\Brake gives Brake, while a drive root such as D:\ ends in a
                    // separator and gives an empty name.
                    var pathToChecked = folderDialog.SelectedPath.Split(Path.DirectorySeparatorChar);
                    this.calcsetNameTextbox.Text = pathToChecked[pathToChecked.Length - 1];
                }
            }
            catch (Exception ex)
            {
                // Browse failures are only logged; no message box is shown.
                Core.Instance.Logger.WriteStdException($"Create CalcsetForm.browseCalcSetLocationButton_Click() Exception occurred: {ex.Message}");
            }
        }
    }
}
