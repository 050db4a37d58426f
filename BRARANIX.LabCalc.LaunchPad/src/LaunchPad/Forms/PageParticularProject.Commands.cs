/*
 * Handles the command side of the project page: it copies edited control values onto the current
 * project through reflection, marks unsaved changes in the settings caption, and reacts to
 * keyboard shortcuts, buttons and menu items. Edited controls carry the name of a project property
 * in their Tag. UpdateModelPropertyMappedToControl returns an error text that is empty on success,
 * and callers feed that text into the error pool and flyout dialogs. Execute, Save and Save As act
 * on currentProject and report failures both to the logger and through ShowMessageDialog. Listing
 * tests for an instance starts a separate cache process, queries it through a COM data accessor
 * and stops it again, while the other menu items launch external tools or Notepad on project
 * files.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.LaunchPad.Models;
using BRARANIX.LabCalc.LaunchPad.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraBars.TabForm;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public partial class PageParticularProject : XtraUserControl
    {
        /// <summary>
        /// Copies the value of an edit control onto the currentProject property named in the
        /// control's Tag, returning an empty string on success and a user-facing message otherwise.
        /// The conversion depends on both the control kind and the property's type code. Pattern
        /// cases are tested in order, and the combo box case comes before the text case because a
        /// DevExpress ComboBoxEdit derives from TextEdit. Control kinds not listed fall through and
        /// return empty without setting anything.
        /// </summary>
        private string UpdateModelPropertyMappedToControl(BaseEdit baseControl)
        {
            string errorMessage = string.Empty;
            // A missing or non-string Tag gives the generic failure message before any reflection
            // takes place.
            var propertyName = baseControl?.Tag as string;
            if (propertyName == null)
            {
                return Strings.CouldNotUpdateLaunchPadProjectProperty;
            }

            try
            {
                // Looks the property up by its exact public name. When no property of that name
                // exists, the null result fails on the PropertyType access below and ends in the
                // catch, which logs it and returns the see-log-file message.
                var projectProperty = currentProject.GetType().GetProperty(propertyName);
                switch (baseControl)
                {
                    case ComboBoxEdit _:
                        switch (System.Type.GetTypeCode(projectProperty.PropertyType))
                        {
                            case TypeCode.Int32:
                                // Int32 properties bound to a combo box are only written for the
                                // log level combo, which stores the Level of the selected
                                // LogLevelInfo; any other Int32 combo leaves the project unchanged
                                // and still reports success.
                                if (logLevelComboBox == baseControl)
                                {
                                    var logLevelInfo = (logLevelComboBox.SelectedItem as LogLevelInfo);
                                    projectProperty.SetValue(currentProject, logLevelInfo.Level);
                                }
                                break;
                            case TypeCode.String:
                                // String properties take the combo's displayed text, so a value
                                // typed into an editable combo is stored as well as one picked
                                // from the list.
                                string text = (baseControl as ComboBoxEdit).Text;
                                projectProperty.SetValue(currentProject, text);
                                break;
                            default:
                                return Strings.CouldNotUpdateLaunchPadProjectProperty;
                        }
                        break;
                    case MemoEdit _:
                    case TextEdit _:
                        switch (System.Type.GetTypeCode(projectProperty.PropertyType))
                        {
                            // Integer text fields are not parsed. Only ExitCode is accepted, and
                            // even then the property is left as it is while the method returns
                            // success; any other Int32 property yields the see-log-file message.
                            case TypeCode.Int32:
                                //not all properties are written in LCT file so Exit Code can not be updated sometimes
                                if (projectProperty.Name != "ExitCode")
                                {
                                    return Strings.CouldNotUpdateLaunchPadProjectPropertySeeLogFile;
                                }
                                break;
                            case TypeCode.String:
                                projectProperty.SetValue(currentProject, baseControl.Text);
                                break;
                            default:
                                return Strings.CouldNotUpdateLaunchPadProjectProperty;
                        }
                        break;
                    case CheckEdit _:
                        // Boolean properties take the check state directly, and Int32 properties
                        // store it as 1 for checked and 0 for unchecked.
                        bool value = (baseControl as CheckEdit).Checked;
                        switch (System.Type.GetTypeCode(projectProperty.PropertyType))
                        {
                            case TypeCode.Boolean:
                                projectProperty.SetValue(currentProject, value);
                                break;
                            case TypeCode.Int32:
                                projectProperty.SetValue(currentProject, value ? 1 : 0);
                                break;
                            default:
                                return Strings.CouldNotUpdateLaunchPadProjectProperty;
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // Setters invoked through reflection wrap their exceptions in
                // TargetInvocationException. A LabCalcException thrown by the setter counts as a
                // validation failure, and its own message is returned without logging.
                if (ex is TargetInvocationException && ex.InnerException is LabCalcException)
                {
                    return ex.InnerException.Message;
                }

                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    $"{"Could not update LaunchPad Project property \"" + propertyName + "\". Reason"} : {ex.ToString()}");
                return Strings.CouldNotUpdateLaunchPadProjectPropertySeeLogFile;

            }
            return errorMessage;
        }

        /// <summary>
        /// Marks unsaved changes by ending the settings caption with a single asterisk. Existing
        /// asterisks are stripped first so repeated raises don't stack them, e.g. "Settings*"
        /// becomes "Settings" and then "Settings*" again. Replace removes asterisks anywhere in the
        /// caption, not only at the end. Failures are logged and otherwise swallowed.
        /// </summary>
        private void HandleDirtyFlagRised()
        {
            try
            {
                if (calculationSettingsLabel.Text != null)
                {
                    if (calculationSettingsLabel.Text.Contains("*"))
                    {
                        calculationSettingsLabel.Text = calculationSettingsLabel.Text.Replace("*", string.Empty);
                    }

                    calculationSettingsLabel.Text += "*";
                }
            }
            catch (Exception ex)
            {
                try
                {
                    launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                        $"{"Could not handle dirty flag raised on UI. Reason"} : {ex.ToString()}");
                }
                catch
                {
                    //do not throw exception as it is just additive information about project status
                }

            }
        }

        /// <summary>
        /// Removes every asterisk from the settings caption once the project is no longer dirty,
        /// undoing the marker added by HandleDirtyFlagRised.
        /// </summary>
        private void HandleDirtyFlagLowered()
        {
            try
            {
                if (calculationSettingsLabel.Text != null)
                {
                    calculationSettingsLabel.Text = calculationSettingsLabel.Text.Replace("*", string.Empty);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                        $"{"Could not handle dirty flag lowered on UI. Reason"} : {ex.ToString()}");
                }
                catch
                {
                    //do not throw exception as it is just additive information about project status
                }
            }
        }

        /// <summary>
        /// Fills an empty test name from the import source path, but only when
        /// calculateRecalculateComboBoxEdit is at index 0 and the control that changed is tagged
        /// SourceLocation. The derived name is pushed to the project like a user edit, and the
        /// outcome is recorded in the error pool.
        /// </summary>
        private void ChangeTestName(BaseControl baseControl)
        {
            if (calculateRecalculateComboBoxEdit.SelectedIndex == 0
                && string.Equals(baseControl.Tag.ToString(), "SourceLocation")
                && string.IsNullOrWhiteSpace(testNameTextEdit.Text))
            {
                String newTestName = string.Empty;

                try
                {
                    // For a file path the name is the file name without its extension, e.g.
                    // C:\data\run1.csv gives run1. Any exception leaves the name empty.
                    newTestName = Path.GetFileNameWithoutExtension(importFolderOrFileTextEdit.Text.ToString());
                }
                catch { }

                // A path ending in a separator, e.g. C:\data\run1\, yields an empty file name, so
                // the last non-empty segment is used instead, here run1. Both slash kinds count as
                // separators.
                if (string.IsNullOrWhiteSpace(newTestName))
                {
                    try
                    {
                        var pathSplitted = importFolderOrFileTextEdit.Text.ToString().Split(new Char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                        newTestName = pathSplitted.Length > 0 ? pathSplitted[pathSplitted.Length - 1] : string.Empty;
                    }
                    catch { }
                }

                testNameTextEdit.Text = newTestName;
                // Writes the derived name through the same reflection path as a manual edit, so
                // the project's setter validation applies. A non-empty result is stored under the
                // control's Tag in the error pool and shown to the user; an empty one clears that
                // entry.
                string errorMessage = UpdateModelPropertyMappedToControl(testNameTextEdit);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    AddToErrorPool(testNameTextEdit.Tag.ToString(), errorMessage);
                    ShowMessageDialog(Strings.ValidationError, errorMessage, MessageBoxButtons.OK);
                }
                else
                {
                    RemoveFromErrorPool(testNameTextEdit.Tag.ToString());
                }

                // Called in both outcomes, after the error pool entry has been added or removed.
                TrySetPropertyError(testNameTextEdit);
            }
        }

        /// <summary>
        /// Lists the tests stored in the current project's instance, sorted by name, returning an
        /// empty string on success and an error text otherwise. The cache executable is started for
        /// the instance, and a COM data accessor connects with the instance name and Ssid. Every
        /// test URI is then resolved, and the cache process is stopped before returning. testInfos
        /// stays null on any failure before the listing, and it is an empty array when the instance
        /// has no tests, a case that still returns a message.
        /// </summary>
        public string GetTestsInformationForInstance(out TestInfo[] testInfos)

        {
            // Each failure below appends its detail to this instance-specific prefix, writes the
            // whole text to the log and returns it.
            string msg = String.Format(Strings.CouldNotGetListTestsFormInstance0, currentProject.InstanceName);

            List<TestInfo> testsList = new List<TestInfo>();
            testInfos = null;

            // 1 - start instance
            string fullCacheName = Path.Combine(Deployment.PathToRootFolderLabCalc, "Binary", "Cache", "BRARANIX.LabCalc.Cache.exe");

            if (!File.Exists(fullCacheName))
            {
                msg += String.Format(Strings.Executor_The_file_system_is_missing_the_necessary_executables_0, fullCacheName);
                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, msg);
                return msg;
            }

            // Any running process with the cache's name stops the listing, so this method doesn't
            // start a second cache next to one that is already running.
            Process[] pname = Process.GetProcessesByName("BRARANIX.LabCalc.Cache");
            if (pname != null && pname.Length != 0)
            {
                msg += Strings.TwoInstanceCacheCantRun;
                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, msg);
                return msg;
            }

            using (Process cache = new Process())
            {
                cache.StartInfo.FileName = fullCacheName;
                // The -i argument tells the cache which instance to serve, the same instance
                // passed to Connect below. No window is created, and the process is launched
                // directly rather than through the shell.
                cache.StartInfo.Arguments = "-i " + currentProject.InstanceName;
                cache.StartInfo.CreateNoWindow = true;
                cache.StartInfo.UseShellExecute = false;


                if (!cache.Start())
                {
                    msg += String.Format(Strings.CouldNotStartCache0, ((ConsoleExitCode)cache.ExitCode).GetDescription());
                    cache.Close();
                    launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, msg);
                    return msg;
                }

                // 2 Get tests
                var testAccessor = new TestDataAccessorCOMobject() as ITestDataAccessor;
                // Connect signals failure with a non-empty string. In that case the cache just
                // started is killed, tolerating one that has already exited, and the error is
                // appended to the prefix.
                string res = testAccessor.Connect("-i " + currentProject.InstanceName + " -ssid \"" + currentProject.Ssid + "\"");

                if (!string.IsNullOrEmpty(res))
                {
                    try
                    {
                        cache.Kill();
                    }
                    catch (InvalidOperationException) { }
                    cache.Close();
                    msg += res;
                    launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error, msg);
                    return msg;
                }


                string[] testsUris;
                // Asks the accessor for the URIs of Test entities below the root path.
                testAccessor.ListChildren("\\", string.Empty, Entity.Test, out testsUris);

                if (testsUris.Length > 0)
                {
                    foreach (var uri in testsUris)
                    {
                        // URIs that don't resolve to an object are skipped rather than failing the
                        // whole listing.
                        var test = DataModelBase.GetInstanceByUri(uri, testAccessor);
                        if (test != null)
                        {
                            testsList.Add(new TestInfo(currentProject.InstanceName, test.Name, test.Description, test.Uri));
                        }
                    }
                }

                //   3 close instance
                testAccessor.Disconnect();
                // A cache still running after the disconnect is killed, so it doesn't outlive the
                // listing and block the next call through the process-name check above.
                if (!cache.HasExited)
                {
                    cache.Kill();
                }
                cache.Close();
            }

            // Sorting by Name means the caller receives the tests in name order regardless of the
            // order the accessor returned.
            testInfos = testsList.OrderBy(a => a.Name).ToArray();

            if (testInfos.Length == 0)
            {
                return string.Format(Strings.NoSavedTetsInInstance0, currentProject.InstanceName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Shows a flyout over the main LaunchPad form and returns the button the user chose, which
        /// the execute handler uses to decide whether to save. The caption is drawn bold above two
        /// line breaks, and the message two sizes smaller, using DevExpress HTML-style tags.
        /// Wrapping is turned off for the flyout caption.
        /// </summary>
        private DialogResult ShowMessageDialog(string caption, string message, MessageBoxButtons button)
        {
            FlyoutProperties properties = new FlyoutProperties();
            properties.AllowHtmlDraw = true;
            properties.AppearanceCaption.TextOptions.WordWrap = WordWrap.NoWrap;
            string htmlText = $"<b>{caption}</b></br></br><size=-2>{message}</size>";
            return FlyoutDialog.Show(launchPadModel.MainLaunchPadForm, htmlText, (Control)null, properties, button, MessageBoxDefaultButton.Button1);

        }

        /// <summary>
        /// Routes the project's dirty state to the caption marker, reading IsDirty at the moment
        /// the event is handled.
        /// </summary>
        private void CurrentProject_IsDirtyChanged()
        {
            if (currentProject.IsDirty)
            {
                HandleDirtyFlagRised();
            }
            else
            {
                HandleDirtyFlagLowered();
            }
        }

        /// <summary>
        /// Maps keyboard shortcuts to commands: Ctrl+R executes, Ctrl+S saves and Ctrl+Shift+S
        /// saves under a new name. KeyData holds the key together with all modifiers and is
        /// compared for equality. So Ctrl+Shift+R or Ctrl+Alt+S match nothing, and Ctrl+S doesn't
        /// fire on Ctrl+Shift+S.
        /// </summary>
        private void OnKeyFired(object sender, KeyEventArgs e)
        {
            var keys = e.KeyData;

            if (keys == (Keys.R | Keys.Control))
            {
                // Execution goes through PerformClick so the button's click handler runs as if the
                // button were clicked, while the save commands call their handlers directly.
                executeButton.PerformClick();
                return;
            }

            if (keys == (Keys.S | Keys.Control))
            {
                OnSaveButton_Click(saveButton, new EventArgs());
                return;
            }

            if (keys == (Keys.S | Keys.Shift | Keys.Control))
            {
                OnSaveAsButton_Click(saveAsButton, new EventArgs());
                return;
            }
        }

        /// <summary>
        /// Starts execution of the current project through launchPadModel. A project not yet in
        /// CurrentExecutorProcesses must be saved first if it has unsaved changes: Cancel or a
        /// failed save aborts, while OK saves and goes on. A project already in that dictionary
        /// skips the save prompt.
        /// </summary>
        private void OnExecuteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!launchPadModel.CurrentExecutorProcesses.ContainsKey(currentProject))
                {
                    // Project must be saved before execution and after last changes
                    if (currentProject.IsDirty)
                    {
                        var messageText = BRARANIX.LabCalc.Environment.Localizaton.Strings.ProjShouldBeSavedBeforeExecution
                                         + "\r\n" + BRARANIX.LabCalc.Environment.Localizaton.Strings.DoYouWantSaveCurrentLaunchProj
                                         + "\r\n" + currentProject.Name;

                        if (ShowMessageDialog(BRARANIX.LabCalc.Environment.Localizaton.Strings.SaveProject, messageText, MessageBoxButtons.OKCancel)
                              == DialogResult.OK)
                        {
                            // Save returns error text that is empty on success; the message
                            // variable is reused to hold it.
                            messageText = currentProject.Save();

                            if (!string.IsNullOrEmpty(messageText))
                            {
                                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                                    $"{"Save Project File Failed"} : {messageText}");

                                FlyoutDialog.Show(ParentForm, string.Format(Strings.LaunchPadTitle0, Strings.Error + " - "),
                                    string.Format(Strings.LaunchPadCannotSaveProject0Error1, launchPadModel.CurrentProject.Name, messageText),
                                    MessageBoxButtons.OK);
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // DisableControls runs only on the transition into the executing state, not again
                // while isExecuting is already set.
                if (!isExecuting)
                {
                    DisableControls();
                    isExecuting = true;
                }

                // A non-empty result means the run failed. isExecuting is reset so the next
                // attempt disables the controls again, and the project status is refreshed in both
                // outcomes.
                var errorMessage = launchPadModel.Execute();
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                        $"{"Execute Failed"} : {errorMessage}");
                    isExecuting = false;
                    ShowMessageDialog(Strings.ExecutionFailed, errorMessage, MessageBoxButtons.OK);

                }

                UpdateProjectStatus();
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are logged in full, while the user sees only a short
                // pointer to the log.
                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error,
                    $"{"Execute Failed"} : {ex.ToString()}");
                ShowMessageDialog(Strings.ExecutionFailed, "Execute Failed. See log for the details.", MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// Saves in place behind a wait spinner. Save reports failure as text, which is logged and
        /// shown.
        /// </summary>
        private void OnSaveButton_Click(object sender, EventArgs e)
        {
            Spinner.Show(Strings.SavingProject, Strings.PleaseWait);
            string errorMessage = currentProject.Save();
            Spinner.Hide();

            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    $"{"Save Project File Failed"} : {errorMessage}");
                ShowMessageDialog(Strings.SaveFileFailed, errorMessage, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Asks for a new .launch file name, starting in the folder of the current project file and
        /// suggesting a name built from the DLL and test names. The project is then saved there,
        /// and the page is reloaded from the new file. Cancelling the dialog or a failed save
        /// leaves the current view as it is. Exceptions are logged and reported with a generic
        /// message.
        /// </summary>
        private void OnSaveAsButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.Title = BRARANIX.LabCalc.Environment.Localizaton.Strings.SaveFile;
                    dlg.InitialDirectory = Path.GetDirectoryName(currentProject.FullProjectPath);
                    dlg.Filter = "Launch project File (*.launch)|*.launch";
                    string dummyMessage = string.Empty;
                    // GenerateRecommendedName returns error text and delivers the suggested name
                    // through its out argument. On an error the suggestion is cleared, so the
                    // dialog opens with an empty file name.
                    var result = LaunchProject.GenerateRecommendedName(currentProject.DllName, currentProject.TestName, string.Empty, out dummyMessage);
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        dummyMessage = string.Empty;
                        launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error,
                             $"{"Generate Recommended Name Error"} : {result}");
                    }
                    dlg.FileName = dummyMessage;

                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    Spinner.Show(Strings.SavingProject, Strings.PleaseWait);
                    // The page is reloaded from the chosen file only if SaveAs reported no error.
                    string errorMessage = currentProject.SaveAs(dlg.FileName, true);
                    Spinner.Hide();
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                            $"{"Save Failed"} : {errorMessage}");
                        ShowMessageDialog(Strings.SaveFileFailed, errorMessage, MessageBoxButtons.OK);
                        return;
                    }

                    launchPadModel.ViewCurrentProject(dlg.FileName);

                }
            }
            catch(Exception ex)
            {
                launchPadModel.GlobalCore.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.Error,
                    $"{"Save Failed"} : {ex.ToString()}");
                ShowMessageDialog(Strings.SaveFileFailed, Strings.SaveFileFailedSeeLog, MessageBoxButtons.OK);
            }


        }

        /// <summary>
        /// Opens the project's calculation set in the equation library editor. For an arbitrary
        /// project, DllName is taken as the path of the DLL itself. Otherwise it names the set, and
        /// the path is built under the instance folder, e.g. instance Lab1 with DllName Pressure
        /// gives root\Data\Lab1\CalculationSets\Pressure\Binary\Pressure.dll. The file must exist
        /// before the editor is started.
        /// </summary>
        private void OnCalcSetOpenMenuItem_Click(object sender, EventArgs e)
        {
            // A missing project is treated like an empty DLL name and ends in the missing-file
            // message below.
            string calcSetFileURI = currentProject?.DllName ?? string.Empty;
            bool isArbitraryProject = currentProject?.IsArbitraryProject ?? false;
            string instanceName = currentProject?.InstanceName ?? string.Empty;

            if (string.IsNullOrWhiteSpace(calcSetFileURI))
            {
                ShowMessageDialog(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationSet, BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadDllFileMissing, MessageBoxButtons.OK);
                launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    "Cannot open " + calcSetFileURI + " due to dll name is empty: string.IsNullOrWhiteSpace(calcSetFileURI)");
                return;
            }

            if (!isArbitraryProject)
            {
                if (string.IsNullOrWhiteSpace(instanceName))
                {
                    ShowMessageDialog(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationSet, BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadDllFileMissing, MessageBoxButtons.OK);
                    launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                        "Cannot deduct the URI for the calcset " + calcSetFileURI + " due to string.IsNullOrWhiteSpace(instanceName)");
                }

                string shortURI = Path.Combine("Data", instanceName, "CalculationSets", calcSetFileURI, "Binary");
                calcSetFileURI = Path.Combine(Deployment.PathToRootFolderLabCalc, shortURI, calcSetFileURI + ".dll");
            }

            if (!File.Exists(calcSetFileURI))
            {
                ShowMessageDialog(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationSet,
                    String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadDllFileDoesNotExist0, Path.GetFileName(calcSetFileURI)), MessageBoxButtons.OK);
                launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    "The URI of the calcset " + calcSetFileURI + $" does not exist");
                return;
            }

            // The assembly path entry is concatenated without a separator, so it has to end with
            // one itself for the executable name to form its own path segment. The key has to be
            // present in LabCalcAssemblyPaths.
            string editorPath = Deployment.GetPathToBinaryFolder() + Path.DirectorySeparatorChar + Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.EquationLibraryEditor"] + "BRARANIX.LabCalc.EquationLibraryEditor" + ".exe";

            try
            {
                // The DLL path is quoted so that a path containing spaces reaches the editor as a
                // single argument. Start failures are shown and logged.
                Process.Start(editorPath, "\"" + calcSetFileURI + "\"");
            }
            catch (Exception ex)
            {
                ShowMessageDialog(BRARANIX.LabCalc.Environment.Localizaton.Strings.CalculationSet, ex.Message, MessageBoxButtons.OK);
                launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    $"{"Cannot open " + calcSetFileURI + " due to"} : {ex.ToString()}");
            }
        }

        /// <summary>
        /// Each log menu item reads one log path from the project, empty when there is no project,
        /// and hands it to OpenLogFileInEditor with the matching dialog caption.
        /// </summary>
        private void OnLatestStatusCleanLogMenuItem_Click(object sender, EventArgs e)
        {
            string logFileExecutorCleanup = currentProject?.LogFileExecutorCleanUp ?? string.Empty;
            OpenLogFileInEditor(logFileExecutorCleanup, Strings.LaunchPadLogCleanFile);
        }

        /// <summary>
        /// Opens the project's tracker file in the calculation tracker tool. TryGetTrackerFileName
        /// reports problems as non-empty text, and with no project the call yields null, so the
        /// empty file name leads to the missing-file message. The checks run in order: lookup
        /// error, then empty name, then a file that doesn't exist.
        /// </summary>
        private void OnLatestStatusTrackerMenuItem_Click(object sender, EventArgs e)
        {
            string logFileExecutorTracker = string.Empty;
            string ret = currentProject?.TryGetTrackerFileName(out logFileExecutorTracker);
            if (!string.IsNullOrEmpty(ret))
            {
                ShowMessageDialog(Strings.LaunchPadTrackerFile, ret, MessageBoxButtons.OK);
                return;
            }
            else if (string.IsNullOrWhiteSpace(logFileExecutorTracker))
            {
                ShowMessageDialog(Strings.LaunchPadTrackerFile, Strings.LaunchPadLogFileMissing, MessageBoxButtons.OK);
                return;
            }
            else if (!File.Exists(logFileExecutorTracker))
            {
                ShowMessageDialog(Strings.LaunchPadTrackerFile, String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadLogFileDoesNotExist, Path.GetFileName(logFileExecutorTracker)), MessageBoxButtons.OK);
                return;
            }

            // Built the same way as the editor path: binary folder, separator, the configured
            // relative folder and the executable name.
            string trackerPath = Deployment.GetPathToBinaryFolder() + Path.DirectorySeparatorChar + Deployment.LabCalcAssemblyPaths["BRARANIX.LabCalc.CalculationTracker"] + "BRARANIX.LabCalc.CalculationTracker" + ".exe";

            try
            {
                Process.Start(trackerPath, "\"" + logFileExecutorTracker + "\"");
            }
            catch (Exception ex)
            {
                ShowMessageDialog(Strings.LaunchPadTrackerFile, ex.Message, MessageBoxButtons.OK);
                launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                    $"{"Cannot open " + logFileExecutorTracker + " due to"} : {ex.ToString()}");
            }
        }

        private void OnLatestStatusExportLogMenuItem_Click(object sender, EventArgs e)
        {
            string logFileExport = currentProject?.LogFileExport ?? string.Empty;
            OpenLogFileInEditor(logFileExport, Strings.LaunchPadLogExportFile);
        }

        private void OnLatestStatusCalculationLogMenuItem_Click(object sender, EventArgs e)
        {
            string logFileCalculation = currentProject?.LogFileCalculation ?? string.Empty;
            OpenLogFileInEditor(logFileCalculation, Strings.LaunchPadLogCalculationFile);
        }

        private void OnLatestStatusImportLogMenuItem_Click(object sender, EventArgs e)
        {
            string logFileImport = currentProject?.LogFileImport ?? string.Empty;
            OpenLogFileInEditor(logFileImport, Strings.LaunchPadLogImportFile);
        }

        private void OnLatestStatusExecutorLogMenuItem_Click(object sender, EventArgs e)
        {
            string logFileExecutor = currentProject?.LogFileExecutor ?? string.Empty;
            OpenLogFileInEditor(logFileExecutor, Strings.LaunchPadLogExecutorFile);
        }

        /// <summary>
        /// Opens a log file in Notepad after checking that a path is set and that the file exists,
        /// showing a distinct message for each case under the given caption. An empty caption makes
        /// the method return without any message.
        /// </summary>
        private void OpenLogFileInEditor(string logFile, string logType)
        {
            if (string.IsNullOrWhiteSpace(logType))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(logFile))
            {
                ShowMessageDialog(logType, Strings.LaunchPadLogFileMissing, MessageBoxButtons.OK);
                return;
            }
            else if (!File.Exists(logFile))
            {
                ShowMessageDialog(logType, String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.LaunchPadLogFileDoesNotExist, Path.GetFileName(logFile)), MessageBoxButtons.OK);
                return;
            }

            try
            {
                Process.Start("notepad.exe", logFile);
            }
            catch (Exception ex)
            {
                ShowMessageDialog(logType, ex.Message, MessageBoxButtons.OK);
                launchPadModel?.GlobalCore?.Logger?.WriteLogMessage(LogMessageType.LaunchPad, LogLevel.Error,
                   $"{"Cannot open " + logType + " due to"} : {ex.ToString()}");
            }
        }

        /// <summary>
        /// Lets the user pick a unit database .dat file. This is only supported when the project's
        /// unit provider is the UnitProviderITest type, compared by full type name ignoring case. A
        /// project without a unit provider and one with any other provider each get their own error
        /// message.
        /// </summary>
        private void OnUnitDataBaseSetButton_Click(object sender, EventArgs e)
        {
            var unitProviderName = currentProject.UnitProvider?.GetType().FullName;
            if (string.IsNullOrWhiteSpace(unitProviderName))
            {
                ShowMessageDialog(Strings.Error, Strings.UnitProviderIsNotConfigured, MessageBoxButtons.OK);
                return;
            }

            if (string.Equals(unitProviderName, "BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest.UnitProvider", StringComparison.OrdinalIgnoreCase))
            {
                using (var dlg1 = new OpenFileDialog())
                {
                    dlg1.Filter = "Unit dat files (*.dat)|*.dat";
                    dlg1.Title = Strings.SelectUnitDatFile;
                    // The dialog starts in the unit folder for the current instance, or in the
                    // folder resolved for an empty instance name when there is no project.
                    dlg1.InitialDirectory = Deployment.GetPathToUnitFolderiTest(launchPadModel?.CurrentProject?.InstanceName ?? "");

                    if (dlg1.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    // The chosen path is written to the text edit and then pushed to the project
                    // through the Tag mapping.
                    unitDataBaseTextEdit.Text = dlg1.FileName;
                    UpdateModelPropertyMappedToControl(unitDataBaseTextEdit);
                    unitDataBaseTextEdit.Focus();
                    unitDataBaseDropDownButton.Focus();
                }
            }
            else
            {
                ShowMessageDialog(Strings.Error, Strings.TheProjectIsConfiguredWithUnitProviderOtherThanUnitProviderITest, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Shows the name that the auto-value rule resolves to, beneath the test name field.
        /// ResolveUtilitiesAutoValueKeyN takes the typed test name and the import path. The label
        /// shows the result only when resolution succeeds and differs from the typed text, e.g.
        /// *Auto resolving to run1; otherwise the label text gets an empty value.
        /// </summary>
        private void UpdateTestNameAutoValue()
        {
            string autoTestName = null;
            bool isValidCommandLine = Deployment.ResolveUtilitiesAutoValueKeyN(testNameTextEdit.Text, importFolderOrFileTextEdit.Text, out autoTestName);
            if (isValidCommandLine && autoTestName != testNameTextEdit.Text)
            {
                testNameDescriptionLabel.Text = string.Format(Strings.TestNameDescriptionLabelText, autoTestName);
            }
            else
            {
                testNameDescriptionLabel.Text = string.Format(Strings.TestNameDescriptionLabelText, "");
            }
        }

        /// <summary>
        /// Puts the *Auto token into the test name field and writes it to the project through the
        /// same Tag mapping as a manual edit.
        /// </summary>
        private void OnTestNameMenuItemAuto_Click(object sender, EventArgs e)
        {
            testNameTextEdit.Text = "*Auto";
            UpdateModelPropertyMappedToControl(testNameTextEdit);
            testNameTextEdit.Focus();
            testNameDropDownButton.Focus();
        }
    }

}
