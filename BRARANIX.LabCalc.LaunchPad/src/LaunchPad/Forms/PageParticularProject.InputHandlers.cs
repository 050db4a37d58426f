/*
 * Handles user input on the project page. Browse dialogs and menu items write a path or the
 * literal "*Auto" into a text edit and push it to the model through
 * UpdateModelPropertyMappedToControl. The calculate/recalculate combo box switches the import
 * editors on and off, keeping their values in previousSettingsReCalculation between switches. Each
 * editor's Validating handler updates the model, checks the value, keeps the error pool keyed by
 * the control's Tag, and on success refreshes the command line, the test-name auto value and the
 * export-folder preview.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.ITest;
using BRARANIX.LabCalc.LaunchPad.Models;
using BRARANIX.LabCalc.LaunchPad.Utilities;

using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public partial class PageParticularProject : XtraUserControl
    {
        #region UISearch

        /// <summary>
        /// Lets the user pick a .map file for export. A cancelled dialog leaves the text edit and
        /// the model unchanged. Focus goes onto the text edit and then to the drop-down button, so
        /// the edit raises its Validating event as it loses focus.
        /// </summary>
        private void OnExportMappingFileFileButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Mapping files (*.map)|*.map";
                openFileDialog.Title = Strings.SelectMappingFileForExport;
                // The null-conditional chain falls back to the deployment data folder when the
                // model, the current project or its DefaultExportFolder is null.
                openFileDialog.InitialDirectory = launchPadModel?.CurrentProject?.DefaultExportFolder?? Deployment.GetPathToDataFolder();
                if (DialogResult.Cancel == openFileDialog.ShowDialog(this))
                {
                    return;
                }
                this.exportMappingFileTextEdit.Text = openFileDialog.FileName;
                this.UpdateModelPropertyMappedToControl(this.exportMappingFileTextEdit);
                this.exportMappingFileTextEdit.Focus();
                this.exportMappingFileDropDownButton.Focus();
            }
        }

        /// <summary>
        /// Same flow as the export mapping picker, but it starts in the project's
        /// DefaultImportFolder and fills the import mapping editor.
        /// </summary>
        private void OnImportMappingFileFileButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Mapping files (*.map)|*.map";
                openFileDialog.Title = Strings.SelectMappingFileForImport;
                openFileDialog.InitialDirectory = launchPadModel?.CurrentProject?.DefaultImportFolder?? Deployment.GetPathToDataFolder();
                if (DialogResult.Cancel == openFileDialog.ShowDialog(this))
                {
                    return;
                }
                this.importMappingFileTextEdit.Text = openFileDialog.FileName;
                this.UpdateModelPropertyMappedToControl(this.importMappingFileTextEdit);
                this.importMappingFileTextEdit.Focus();
                this.importMappingFileDropDownButton.Focus();
            }
        }

        /// <summary>
        /// Picks the import source as a folder. It shares importFolderOrFileTextEdit with the file
        /// picker below, so the source can be either a folder or a single .dat file.
        /// </summary>
        private void OnImportFolderOrFileFolderButton_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.SelectedPath = launchPadModel?.CurrentProject?.DefaultImportFolder?? Deployment.GetPathToDataFolder();
                folderBrowserDialog.Description = Strings.OpenTestFolder;
                if (DialogResult.Cancel == folderBrowserDialog.ShowDialog(this))
                {
                    return;
                }
                this.importFolderOrFileTextEdit.Text = folderBrowserDialog.SelectedPath;
                this.UpdateModelPropertyMappedToControl(this.importFolderOrFileTextEdit);
                // Focus passes through the test name edit and the import edit before landing on
                // the button, so each of them loses focus in turn and runs its validation.
                this.testNameTextEdit.Focus();
                this.importFolderOrFileTextEdit.Focus();
                this.importFolderOrFileDropDownButton.Focus();
            }
        }

        /// <summary>
        /// Picks the import source as a single .dat file. The path goes into the same editor that
        /// the folder picker fills.
        /// </summary>
        private void OnImportFolderOrFileFileButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Test data files (*.dat)|*.dat";
                openFileDialog.Title = Strings.OpenTestFile;
                openFileDialog.InitialDirectory = launchPadModel?.CurrentProject?.DefaultImportFolder?? Deployment.GetPathToDataFolder();
                if (DialogResult.Cancel == openFileDialog.ShowDialog(this))
                {
                    return;
                }
                this.importFolderOrFileTextEdit.Text = openFileDialog.FileName;
                this.UpdateModelPropertyMappedToControl(this.importFolderOrFileTextEdit);
                this.testNameTextEdit.Focus();
                this.importFolderOrFileTextEdit.Focus();
                this.importFolderOrFileDropDownButton.Focus();
            }
        }

        private void OnExportFolderFolderButton_Click(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.SelectedPath = launchPadModel?.CurrentProject?.DefaultExportFolder?? Deployment.GetPathToDataFolder();
                folderBrowserDialog.Description = Strings.SelectFolderForExportTestResults;
                if (DialogResult.Cancel == folderBrowserDialog.ShowDialog(this))
                {
                    return;
                }
                this.exportFolderTextEdit.Text = folderBrowserDialog.SelectedPath;
                // The description label is reset with an empty argument before the model update,
                // so no preview from the previous value is left showing.
                this.exportFolderDescriptionLabel.Text = String.Format(Strings.ExportFolderDescriptionText, string.Empty);
                this.UpdateModelPropertyMappedToControl(this.exportFolderTextEdit);
                this.exportFolderTextEdit.Focus();
                this.exportFolderDropDownButton.Focus();
            }
        }

        /// <summary>
        /// Refreshes the export-folder description label. It first resolves utilities_N from the
        /// test name and import source, then feeds it with the instance, calculation set and export
        /// folder text into the second resolver. Both branches format exporter_T into the label, so
        /// the label shows the resolved value whatever the two validity flags return.
        /// </summary>
        private void UpdateExportFolderAutoValue()
        {
            string utilities_N;
            string exporter_T;

            bool is_UN_Valid = Deployment.ResolveUtilitiesAutoValueKeyN(this.testNameTextEdit.Text, this.importFolderOrFileTextEdit.Text, out utilities_N);
            bool is_TF_Valid = Deployment.ResolveExporterAutoValueKeyT(this.instanceTextEdit.Text, this.сalculationSetTextEdit.Text, utilities_N, this.exportFolderTextEdit.Text, out exporter_T);

            if (is_UN_Valid & is_TF_Valid && exporter_T != this.exportFolderTextEdit.Text)
            {
                this.exportFolderDescriptionLabel.Text = String.Format(Strings.ExportFolderDescriptionText, exporter_T);
            }
            else
            {
                this.exportFolderDescriptionLabel.Text = String.Format(Strings.ExportFolderDescriptionText, exporter_T);
            }
        }

        /// <summary>
        /// Puts the literal "*Auto" into the export folder editor and commits it to the model. The
        /// focus shuffle then makes the editor lose focus and raise its Validating event.
        /// </summary>
        private void OnExportFolderMenuItemAuto_Click(object sender, EventArgs e)
        {
            this.exportFolderTextEdit.Text = "*Auto";
            this.UpdateModelPropertyMappedToControl(this.exportFolderTextEdit);
            this.exportFolderTextEdit.Focus();
            this.exportFolderDropDownButton.Focus();
        }

        /// <summary>
        /// Resolves the export folder value the same way UpdateExportFolderAutoValue does. It
        /// copies the result to the clipboard only when both resolvers report success; otherwise
        /// nothing happens.
        /// </summary>
        private void OnExportFolderMenuItemCB_Click(object sender, EventArgs e)
        {
            string utilities_N;
            string exporter_T;

            bool is_UN_Valid = Deployment.ResolveUtilitiesAutoValueKeyN(this.testNameTextEdit.Text, this.importFolderOrFileTextEdit.Text, out utilities_N);
            bool is_TF_Valid = Deployment.ResolveExporterAutoValueKeyT(this.instanceTextEdit.Text, this.сalculationSetTextEdit.Text, utilities_N, this.exportFolderTextEdit.Text, out exporter_T);
            
            if (is_UN_Valid && is_TF_Valid)
            {
                Clipboard.SetText(exporter_T);
            }
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Runs the editor's validation as soon as the selection changes, instead of waiting for
        /// the editor to lose focus. The two check-box handlers below do the same.
        /// </summary>
        private void LogLevelComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.logLevelComboBox.DoValidate();
        }

        private void TestPersistence_CheckedChanged(object sender, EventArgs e)
        {
            this.testPersistenceCheckEdit.DoValidate();
        }

        private void CleanTest_CheckedChanged(object sender, EventArgs e)
        {
            this.cleanTestCheckEdit.DoValidate();
        }

        /// <summary>
        /// Index 0 unlocks the import editors and refills any empty one from
        /// previousSettingsReCalculation, where slot 0 is the import source, slot 1 the mapping
        /// file and slot 2 the test name. Index 1 saves all three into those slots, then clears and
        /// locks the import editors. For example, with "D:\in" as the source, switching to 1 stores
        /// it and empties the field, and switching back to 0 restores it because the field is
        /// empty. Any other index changes nothing before the focus steps.
        /// </summary>
        private void CalculateRecalculateComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.calculateRecalculateComboBoxEdit.SelectedIndex)
            {
                case 0:
                    importMappingFileFileButton.Enabled = true;
                    this.importFolderOrFileFileButton.Enabled = true;
                    this.importFolderOrFileFolderButton.Enabled = true;
                    this.importFolderOrFileTextEdit.ReadOnly = false;
                    this.importMappingFileTextEdit.ReadOnly = false;
                    if (string.IsNullOrEmpty(this.importFolderOrFileTextEdit.Text))
                    { 
                        this.importFolderOrFileTextEdit.Text = previousSettingsReCalculation[0];
                    }
                    if (string.IsNullOrEmpty(this.importMappingFileTextEdit.Text))
                    { 
                        this.importMappingFileTextEdit.Text = previousSettingsReCalculation[1];
                    }
                    if (string.IsNullOrEmpty(this.testNameTextEdit.Text))
                    {
                        this.testNameTextEdit.Text = previousSettingsReCalculation[2];
                    }
                    break;
                case 1:
                    previousSettingsReCalculation[0] = this.importFolderOrFileTextEdit.Text;
                    previousSettingsReCalculation[1] = this.importMappingFileTextEdit.Text;
                    previousSettingsReCalculation[2] = this.testNameTextEdit.Text;
                    this.importFolderOrFileFileButton.Enabled = false;
                    this.importFolderOrFileFolderButton.Enabled = false;
                    this.importFolderOrFileTextEdit.ReadOnly = true;
                    this.importFolderOrFileTextEdit.Text = string.Empty;
                    this.importMappingFileTextEdit.ReadOnly = true;
                    this.importMappingFileTextEdit.Text = String.Empty;
                    importMappingFileFileButton.Enabled = false;

                    // In mode 1 the "*Auto" item is disabled in the test name drop-down, so an
                    // existing "*Auto" test name is cleared to match.
                    if ("*Auto" == this.testNameTextEdit.Text)
                    {
                        this.testNameTextEdit.Text = string.Empty;
                    }
                    break;
            }

            // Moving focus across the import and mapping editors makes each of them lose focus and
            // run validation against the values just set.
            this.importFolderOrFileTextEdit.Focus();
            this.importFolderOrFileDropDownButton.Focus();

            this.importMappingFileTextEdit.Focus();
            this.importFolderOrFileDropDownButton.Focus();
        }

        private void LatestStatusTextEdit_TextChanged(object sender, EventArgs e)
        {
            // The colour comes from the project's ExitCode, not from the text itself, so it is
            // recomputed on every text change.
            this.latestStatusTextEdit.ForeColor = GetStatusColor(currentProject.ExitCode);
        }

        /// <summary>
        /// Acts only when raised from a DevExpress menu item. The spinner covers the test lookup
        /// for the instance. A non-empty error string is shown in a dialog instead of the selector,
        /// and the test name changes only when the selection form closes with OK.
        /// </summary>
        private void SelectTestButtonClick(object sender, EventArgs e)
        {
            if(!(sender is DevExpress.Utils.Menu.DXMenuItem))
            {
                return;
            }

            Spinner.Show(Strings.OpeningProject, Strings.PleaseWait);
            string errors = GetTestsInformationForInstance(out TestInfo[] testsInfo);
            Spinner.Hide();

            if (!string.IsNullOrEmpty(errors))
            {
                ShowMessageDialog(Strings.TestNameSelector, errors, MessageBoxButtons.OK);
            }
            else
            {
                TestSelectionForm testSelectionForm = new TestSelectionForm(testsInfo);
                testSelectionForm.ShowDialog();
                if (testSelectionForm.DialogResult == DialogResult.OK)
                {
                    this.testNameTextEdit.Text = testSelectionForm.SelectedTest;
                    this.testNameTextEdit.Focus();
                    this.testNameDropDownButton.Focus();
                }
            }
        }

        private void TestNameDropDownButton_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            if (this.testNameDropDownButton == sender 
                && this.testNameDropDownButton.DropDownControl is DevExpress.Utils.Menu.DXPopupMenu popupMenu)
            {
                // включаем или выключаем опции Auto-режима для TestName
                popupMenu.Items["*Auto"].Enabled = (1 != this.calculateRecalculateComboBoxEdit.SelectedIndex);
                // GetProcessesByName matches the process name without extension. The "Test..."
                // item, looked up by its localized caption plus "...", is enabled only when no
                // process with that name is running.
                Process[] pname = Process.GetProcessesByName("BRARANIX.LabCalc.Cache");
                popupMenu.Items[$"{Strings.Test}..."].Enabled = 0 == pname.Length;
            }
        }

        /// <summary>
        /// Expects sender to be a BaseEdit with a non-null Tag, because Tag.ToString() is
        /// dereferenced. A model update error is pooled, shown in a dialog and marked, and the
        /// handler stops there. A UI rule error is pooled and marked without a dialog. e.Cancel is
        /// never set, so focus can move on even when the value is invalid. The command line and
        /// auto values are refreshed only after both checks pass.
        /// </summary>
        private void InputControl_Validating(object sender, CancelEventArgs e)
        {
            var baseControl = sender as BaseEdit;
            var errorText = this.UpdateModelPropertyMappedToControl(baseControl);

            if (!string.IsNullOrWhiteSpace(errorText))
            {
                AddToErrorPool(baseControl.Tag.ToString(), errorText);
                ShowMessageDialog(Strings.ValidationError, errorText, MessageBoxButtons.OK);
                TrySetPropertyError(baseControl);
                return;
            }

            errorText = UIValidation(baseControl);

            if (!string.IsNullOrWhiteSpace(errorText))
            {
                AddToErrorPool(baseControl.Tag.ToString(), errorText);
                TrySetPropertyError(baseControl);
                return;
            }
            // ChangeTestName runs before the control's entry is removed from the error pool.
            // TrySetPropertyError is then called again, as it is on each exit path.
            ChangeTestName(baseControl);
            this.RemoveFromErrorPool(baseControl.Tag.ToString());
            TrySetPropertyError(baseControl);

            RefreshExecutorCommandLineProperty();
            UpdateTestNameAutoValue();
            UpdateExportFolderAutoValue();
        }

        /// <summary>
        /// Holds one UI rule: in mode 0 the control tagged "SourceLocation" must have a non-blank
        /// import source. The method adds the error to the pool under that Tag itself and also
        /// returns it, so the caller adds it again under the same key. It returns an empty string
        /// when the rule is met or does not apply.
        /// </summary>
        private string UIValidation(BaseEdit baseControl)
        {
            string stringEmpty = string.Empty;
            if (calculateRecalculateComboBoxEdit.SelectedIndex == 0
                && string.Equals(baseControl.Tag.ToString(), "SourceLocation")
                && string.IsNullOrWhiteSpace(this.importFolderOrFileTextEdit.Text))
            {
                stringEmpty = Strings.PropertyValueShouldNotBeEmpty;
                AddToErrorPool(baseControl.Tag.ToString(), stringEmpty);
            }
            return stringEmpty;
        }

        #endregion     

        /// <summary>
        /// The IsDirtyChanged and KeyFired handlers are removed only when disposing with a non-null
        /// components container. This happens before the components are disposed and before the
        /// base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                this.currentProject.IsDirtyChanged -= this.CurrentProject_IsDirtyChanged;
                launchPadModel.MainLaunchPadForm.KeyFired -= this.OnKeyFired;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
