/*
 * Shows and edits the settings of the launch-pad model's current project, and mirrors its
 * execution state on the execute button and editors. The constructor subscribes to the main form's
 * key events, builds the controls, localizes the labels, then binds the current project in
 * InitializeModel. InitializeModel validates the project file, fills each editor (whose Tag holds
 * the bound property name) and passes errors to AddToErrorPool. ProjectStatusChanged switches the
 * execute button between run and break states. DisableControls and EnableControls share
 * controlsToEnable, so a run unlocks only the controls that were locked for it.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Communication;
using BRARANIX.LabCalc.Environment.Communication.Executor;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.LaunchPad.Models;
using DevExpress.Data.Filtering;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using BRARANIX.LabCalc.Equation.Library.StorageXML;

namespace BRARANIX.LabCalc.LaunchPad.Forms
	{
	#region PageParticularProject

	public partial class PageParticularProject : XtraUserControl
		{
		#region Fields

		private LaunchPadModel launchPadModel;
		private List<LabelControl> descriptionLabels;
		private List<SimpleButton> configurationButtons;
		private List<BaseEdit> propertyControls;
		/// <summary>
		/// Controls that DisableControls locks while a project runs.
		/// </summary>
		private List<BaseControl> controlsToDisable;
		/// <summary>
		/// The controls from controlsToDisable that DisableControls actually changed, so that
		/// EnableControls restores only these and then empties the list.
		/// </summary>
		private List<BaseControl> controlsToEnable;
		private DXMenuItem saveButton;
		private DXMenuItem saveAsButton;
		private LaunchProject currentProject;
		/// <summary>
		/// Error pool created in InitializeModel, keyed by the editor's Tag (the bound property
		/// name, such as "SourceLocation"); IsValid is true only while it is empty.
		/// </summary>
		private Dictionary<string, string> currentProjectErrors;
		private DXMenuItem importFolderOrFileFileButton;
		private DXMenuItem importFolderOrFileFolderButton;
		private DXMenuItem importMappingFileFileButton;
		private bool isExecuting;

		#endregion

		/// <summary>
		/// Icon file names; the run and break images used below are looked up by the same keys in
		/// imageList16x16.
		/// </summary>
		readonly string[] icons32 = new string[] { "Save.ico", "SaveAs.ico", "Execute.ico", "Configuration.ico", "File.ico", "Folder.ico", "Copy.ico", "Tracker.ico", "Execute.ico", "Break.ico"};

		private string[] previousSettingsReCalculation = new string[] { string.Empty, string.Empty, string.Empty };

		public PageParticularProject(LaunchPadModel launchPadModel)
			{
			this.launchPadModel = launchPadModel;

			launchPadModel.MainLaunchPadForm.KeyFired += OnKeyFired;

			// Designer controls must exist before LocalizeControls writes their labels and
			// InitializeModel fills them.
			InitializeComponent();

			InitializeControls();

			LocalizeControls();

			// Runs last; it also creates currentProjectErrors, so IsValid would throw before this
			// call.
			InitializeModel(launchPadModel);
			}

		#region Property IsValid

		/// <summary>
		/// True once no validation or property error is recorded for the bound project.
		/// </summary>
		public bool IsValid => currentProjectErrors.Count == 0;

		#endregion

		#region Method ProjectStatusChanged

		/// <summary>
		/// Ignored when either project is null; only Idle and Executing change the buttons, and any
		/// status then refreshes the instance and latest-status fields.
		/// </summary>
		public void ProjectStatusChanged(
			LaunchProject project,
			ProjectExecutionStatusEnum status)
			{
			if (project == null || currentProject == null)
				{
				return;
				}

			Console.WriteLine("TID:  " + Thread.CurrentThread.ManagedThreadId);

			try
				{
				switch (status)
					{
					// Idle restores the run icon and tooltip, re-enables both buttons and unlocks
					// the controls locked for the run.
					case ProjectExecutionStatusEnum.Idle:
						executeButton.ImageOptions.Image = imageList16x16.Images["Execute.ico"];
						executeButton.ToolTip = $"{Strings.Execute} (Ctrl + R)";
						executeButton.Enabled = true;
						testNameDropDownButton.Enabled = true;
						isExecuting = false;
						EnableControls();
						break;

					case ProjectExecutionStatusEnum.Executing:
						// The break icon is offered only when an executor process is registered
						// for this project; otherwise the button is shown but disabled and the
						// controls are unlocked. The test-name drop-down stays usable only in
						// calculation mode index 1, the mode InitializeModel selects when the
						// import location is blank.
						if (launchPadModel.CurrentExecutorProcesses.ContainsKey(currentProject))
							{
							executeButton.ImageOptions.Image = imageList16x16.Images["Break.ico"];
							executeButton.ToolTip = Strings.BreakExecution;
							executeButton.Enabled = true;
							testNameDropDownButton.Enabled = calculateRecalculateComboBoxEdit.SelectedIndex == 1;
							}
						else
							{
							executeButton.ImageOptions.Image = imageList16x16.Images["Execute.ico"];
							executeButton.ToolTip = $"{Strings.Execute} (Ctrl + R)";
							executeButton.Enabled = false;
                            testNameDropDownButton.Enabled = calculateRecalculateComboBoxEdit.SelectedIndex == 1;
							EnableControls();
							}

						break;
					}

				UpdateProjectStatus();
				}
			catch (Exception exception)
				{
				// Only the stack trace is logged; the control is then forced back to an enabled,
				// non-executing state so a failure cannot leave it locked.
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.Error, exception.StackTrace);

				Enabled = true;
				EnableControls();
				isExecuting = false;
				}
			}

		#endregion

		#region Method EnableControls

		/// <summary>
		/// Read-only editors are made writable again; every other remembered control, including a
		/// non-read-only editor, is simply enabled. The save buttons are always re-enabled.
		/// </summary>
		private void EnableControls()
			{
			controlsToEnable.ForEach(
				c =>
					{
					if (c is BaseEdit && (c as BaseEdit).ReadOnly)
						{
						(c as BaseEdit).ReadOnly = false;
						}
					else
						{
						c.Enabled = true;
						}
					});

			saveButton.Enabled = true;
			saveDropDownButton.Enabled = true;
			// Emptying the list keeps a second call from touching controls that were unlocked
			// already.
			controlsToEnable.Clear();
			}

		#endregion

		#region Method DisableControls

		/// <summary>
		/// Editors are made read-only rather than disabled; other controls are disabled. Only
		/// controls whose state actually changed are remembered, so ones that were already locked
		/// stay locked after EnableControls.
		/// </summary>
		private void DisableControls()
			{
			controlsToEnable.Clear();

			controlsToDisable.ForEach(
				c =>
					{
					if (c is BaseEdit)
						{
						if (!(c as BaseEdit).ReadOnly)
							{
							(c as BaseEdit).ReadOnly = true;

							controlsToEnable.Add(c);
							}
						}
					else
						{
						if (c.Enabled)
							{
							c.Enabled = false;

							controlsToEnable.Add(c);
							}
						}
					});

			saveButton.Enabled = false;
			saveDropDownButton.Enabled = false;
			}

		#endregion

		#region Method LocalizeControls

		private void LocalizeControls()
			{
			#region Properties

			instancePropertyLabel.Text = Strings.Instance.AddColon();
            calculationSetPropertyLabel.Text = Strings.CalculationSet.AddColon();
			calculateRecalculatePropertyLabel.Text = Strings.CalculationMode.AddColon();
			importFolderOrFilePropertyLabel.Text = Strings.ImportFolderOrFile.AddColon();
			exportFolderPropertyLabel.Text = Strings.ExportFolder.AddColon();
			importMappingFilePropertyLabel.Text = Strings.ImportMappingFile.AddColon();
			exportMappingFilePropertyLabel.Text = Strings.ExportMappingFile.AddColon();
			testNamePropertyLabel.Text = Strings.TestName.AddColon();
			unitDataBasePropertyLabel.Text = Strings.UnitDataBase.AddColon();
			testPersistencePropertyLabel.Text = Strings.TestPersistence.AddColon();
			cleanTestPropertyLabel.Text = Strings.CleanTest.AddColon();
			logLevelPropertyLabel.Text = Strings.LogLevel.AddColon();
			executorCommandLinePropertyLabel.Text = Strings.CommandLine.AddColon();
			latestStatusPropertyLabel.Text = Strings.LatestStatus.AddColon();

			#endregion

			#region Descriptions

			instanceDescriptionLabel.Text = Strings.InstancePropertyDescriptionText;
            calculationSetDescriptionLabel.Text = Strings.CalculationSetDescriptionLabelText;
			calculateRecalculateDescriptionLabel.Text = Strings.CalculationRecalculationPropertyLabelText;
			importFolderOrFileDescriptionLabel.Text = Strings.ImportFolderOrFileDescriptionText;
			// The placeholders in these two descriptions are filled with an empty string here.
			exportFolderDescriptionLabel.Text = string.Format(Strings.ExportFolderDescriptionText, string.Empty);
			importMappingFileDescriptionLabel.Text = Strings.ImportMappingFileDescriptionText;
			exportMappingFileDescriptionLabel.Text = Strings.ExportMappingFileDescriptionText;
			testNameDescriptionLabel.Text = string.Format(Strings.TestNameDescriptionLabelText, string.Empty);
			unitDataBaseDescriptionLabel.Text = Strings.UnitDataBaseDescriptionText;
			testPersistenceDescriptionLabel.Text = Strings.TestPersistenceDescriptionText;
			cleanTestDescriptionLabel.Text = Strings.CleanTestDescriptionText;
			logLevelDescriptionLabel.Text = Strings.LogLevelDescriptionText;
			commandLineDescriptionLabel.Text = Strings.ExecutorCommandLinedescriptionText;
			latestStatusDescriptionLabel.Text = Strings.LatestStatusDescriptionText;

			#endregion
			}

		#endregion

		#region Method InitializeModel

		/// <summary>
		/// Requires the model's CurrentProject to be non-null, because its event and
		/// FullProjectPath are used without checks.
		/// </summary>
		private void InitializeModel(LaunchPadModel launchPadModel)
			{
			// Detaches from the previously bound project so that its dirty-state changes no longer
			// reach this control.
			if (currentProject != null)
				{
				currentProject.IsDirtyChanged -= CurrentProject_IsDirtyChanged;
				}

			// A fresh pool, so errors from an earlier project do not carry over.
			currentProjectErrors = new Dictionary<string, string>();

			Tag = launchPadModel;
			var projectErrors = new Dictionary<string, string>();

			currentProject = this.launchPadModel?.CurrentProject;

			currentProject.IsDirtyChanged += CurrentProject_IsDirtyChanged;

			// Validates the saved project file; each returned error enters the pool under its key.
			LaunchProject.ValidateProject(currentProject.FullProjectPath, out projectErrors);

			foreach (var error in projectErrors)
				{
				AddToErrorPool(error.Key, error.Value);
				}

			#region Property instanceTextEdit

			// The Tag holds the property name, used as the error-pool key; when the property is
			// null the editor shows an error text instead of a value.
			instanceTextEdit.Tag = nameof(currentProject.InstanceName);
			instanceTextEdit.Text = currentProject?.InstanceName ?? ErrorMessageForProperty(Strings.Instance);
			TrySetPropertyError(instanceTextEdit);

			#endregion

            #region Property dllNameTextEdit

            сalculationSetTextEdit.Tag = nameof(currentProject.DllName);
            сalculationSetTextEdit.Text = currentProject?.DllName ?? ErrorMessageForProperty(Strings.CalculationSet);
            TrySetPropertyError(сalculationSetTextEdit);

            #endregion

			#region Property importFolderOrFileTextEdit

			importFolderOrFileTextEdit.Tag = nameof(currentProject.SourceLocation);

			TrySetPropertyError(importFolderOrFileTextEdit);

			calculationSettingsLabel.Text = launchPadModel.CurrentProject.Name;

            // Chooses how the import location is shown and which calculation mode starts selected.
            // A new project gets an empty editable field plus an explicit "should not be empty"
            // error under "SourceLocation"; null shows an error text; an empty or whitespace
            // location means recalculating an existing test, so the field is read-only and mode
            // index 1 is chosen; any other value is shown as is, in mode 0.
            if (currentProject.IsNew)
				{
				importFolderOrFileTextEdit.Text = string.Empty;

				importFolderOrFileTextEdit.ReadOnly = false;

				importFolderOrFileTextEdit.ErrorText = Strings.PropertyValueShouldNotBeEmpty;

                AddToErrorPool(importFolderOrFileTextEdit.Tag.ToString(), importFolderOrFileTextEdit.ErrorText);

				this.calculateRecalculateComboBoxEdit.SelectedIndex = 0;
                }
			else if (currentProject?.SourceLocation == null)
				{
				importFolderOrFileTextEdit.Text = ErrorMessageForProperty(Strings.ImportFolderOrFile);

				importFolderOrFileTextEdit.ReadOnly = false;

				this.calculateRecalculateComboBoxEdit.SelectedIndex = 0;
                }
			else if (string.IsNullOrWhiteSpace(currentProject?.SourceLocation))
				{
				importFolderOrFileTextEdit.Text = Strings.NoImportWillBePerformedDueToRecalculatingExistingTest;

				importFolderOrFileTextEdit.ReadOnly = true;

				this.calculateRecalculateComboBoxEdit.SelectedIndex = 1;
				}
			else
				{
				importFolderOrFileTextEdit.Text = currentProject?.SourceLocation;

				importFolderOrFileTextEdit.ReadOnly = false;

				this.calculateRecalculateComboBoxEdit.SelectedIndex = 0;

				}

			#endregion

			#region Property exportFolderTextEdit

			exportFolderTextEdit.Tag = nameof(currentProject.TargetLocation);
			exportFolderTextEdit.Text = currentProject?.TargetLocation ?? ErrorMessageForProperty(Strings.ExportFolder);
			TrySetPropertyError(exportFolderTextEdit);

			#endregion

			#region Property importMappingFileTextEdit

			importMappingFileTextEdit.Tag = nameof(currentProject.MapInput);
			importMappingFileTextEdit.Text = currentProject?.MapInput ?? ErrorMessageForProperty(Strings.ImportMappingFile);
			TrySetPropertyError(importMappingFileTextEdit);

			#endregion

			#region Property exportMappingFileTextEdit

			exportMappingFileTextEdit.Tag = nameof(currentProject.MapOutput);
			exportMappingFileTextEdit.Text = currentProject?.MapOutput ?? ErrorMessageForProperty(Strings.ExportMappingFile);
			TrySetPropertyError(exportMappingFileTextEdit);

			#endregion

			#region Property testNameTextEdit

			testNameTextEdit.Tag = nameof(currentProject.TestName);
			testNameTextEdit.Text = currentProject?.TestName ?? ErrorMessageForProperty(Strings.TestName);
			TrySetPropertyError(testNameTextEdit);

			#endregion

			#region Property unitDataBaseTextEdit

			unitDataBaseTextEdit.Tag = nameof(currentProject.UnitDb);
			unitDataBaseTextEdit.Text = currentProject?.UnitDb ?? ErrorMessageForProperty(Strings.UnitDataBase);
			TrySetPropertyError(unitDataBaseTextEdit);

			#endregion

			#region Property testPersistenceCheckEdit

			testPersistenceCheckEdit.Tag = nameof(currentProject.Persistance);
			// Checked only when Persistance equals the integer 1; a null project gives unchecked.
			testPersistenceCheckEdit.Checked = Equals(currentProject?.Persistance, 1);
			TrySetPropertyError(testPersistenceCheckEdit);

			#endregion

			#region Property cleanTestCheckEdit

			cleanTestCheckEdit.Tag = nameof(currentProject.IsCleanUpTest);
			cleanTestCheckEdit.Checked = currentProject != null && currentProject.IsCleanUpTest;
			TrySetPropertyError(cleanTestCheckEdit);

			#endregion

			#region Property logLevelComboBox

			logLevelComboBox.Tag = nameof(currentProject.LogLevel);
			// The enum's numeric value is used as the item index, so the combo box items must
			// follow the LogLevel order; a null project selects index 0.
			logLevelComboBox.SelectedIndex = currentProject == null ? 0 : (int)currentProject.LogLevel;
			TrySetPropertyError(logLevelComboBox);

			#endregion

			#region Property executorCommandLineTextEdit

			executorCommandLineMemoEdit.Tag = nameof(currentProject.ExecutorCommandLine);

			// The command-line text is produced by RefreshExecutorCommandLineProperty rather than
			// read directly from a single property.
			RefreshExecutorCommandLineProperty();

			#endregion

			#region Property latestStatusTextEdit

			// Tagged with ExitCode; its text is written by UpdateProjectStatus.
			latestStatusTextEdit.Tag = nameof(currentProject.ExitCode);
			TrySetPropertyError(latestStatusTextEdit);

			#endregion

			// Run after all editors are filled, since the automatic values are derived from the
			// bound settings.
			UpdateTestNameAutoValue();
			UpdateExportFolderAutoValue();
			
			UpdateProjectStatus();
			}

		#endregion

		#region Method UpdateProjectStatus

		/// <summary>
		/// Called at the end of InitializeModel and after each status change. The instance name is
		/// editable only for an arbitrary project, and the exit code is shown through its
		/// description.
		/// </summary>
		private void UpdateProjectStatus()
			{
			instanceTextEdit.ReadOnly = !currentProject.IsArbitraryProject;

			latestStatusTextEdit.Text = currentProject.ExitCode.GetDescription();
			}


        #endregion
        }

	#endregion
	}
