using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.IO;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using BRARANIX.LabCalc.Environment.Communication.Executor;
using BRARANIX.LabCalc.LaunchPad;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public partial class PageParticularProject : XtraUserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageParticularProject));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.calculateRecalculateDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.unitDataBaseDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.testNameDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.exportMappingFileDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.importMappingFileDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.exportFolderDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.importFolderOrFileDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.latestStatusDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.commandLineDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.logLevelDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.cleanTestDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.testPersistenceDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.unitDataBaseDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.exportMappingFileDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.testNameDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.importMappingFileDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.calculationSetDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.сalculationSetTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.exportFolderDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.importFolderOrFileDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.instanceDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.latestStatusTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.exportFolderTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.importFolderOrFileTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.importMappingFileTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.instanceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.exportMappingFileTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.testNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.unitDataBaseTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.testPersistenceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cleanTestCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.logLevelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.executeButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.executorCommandLineMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.latestStatusTrackerButton = new DevExpress.XtraEditors.DropDownButton();
            this.calculateRecalculateComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.calcSetDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.calculationSettingsLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.testPersistencePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.cleanTestPropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.executorCommandLinePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.unitDataBasePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.instancePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.importFolderOrFilePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.InstanceName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.exportFolderPropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.exportMappingFilePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.testNamePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.latestStatusPropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.calculationSetPropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.importMappingFilePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.latestStatusButtonControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.calculateRecalculatePropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.logLevelPropertyLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlCalcSetDropDownButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.сalculationSetTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFolderTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFolderOrFileTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMappingFileTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instanceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMappingFileTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitDataBaseTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testPersistenceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cleanTestCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.executorCommandLineMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateRecalculateComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculationSettingsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testPersistencePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cleanTestPropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.executorCommandLinePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitDataBasePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instancePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFolderOrFilePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstanceName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFolderPropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMappingFilePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testNamePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusPropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculationSetPropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMappingFilePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusButtonControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateRecalculatePropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelPropertyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCalcSetDropDownButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.calculateRecalculateDescriptionLabel);
            this.layoutControl1.Controls.Add(this.unitDataBaseDropDownButton);
            this.layoutControl1.Controls.Add(this.testNameDropDownButton);
            this.layoutControl1.Controls.Add(this.exportMappingFileDropDownButton);
            this.layoutControl1.Controls.Add(this.importMappingFileDropDownButton);
            this.layoutControl1.Controls.Add(this.exportFolderDropDownButton);
            this.layoutControl1.Controls.Add(this.importFolderOrFileDropDownButton);
            this.layoutControl1.Controls.Add(this.latestStatusDescriptionLabel);
            this.layoutControl1.Controls.Add(this.commandLineDescriptionLabel);
            this.layoutControl1.Controls.Add(this.logLevelDescriptionLabel);
            this.layoutControl1.Controls.Add(this.cleanTestDescriptionLabel);
            this.layoutControl1.Controls.Add(this.testPersistenceDescriptionLabel);
            this.layoutControl1.Controls.Add(this.unitDataBaseDescriptionLabel);
            this.layoutControl1.Controls.Add(this.exportMappingFileDescriptionLabel);
            this.layoutControl1.Controls.Add(this.testNameDescriptionLabel);
            this.layoutControl1.Controls.Add(this.importMappingFileDescriptionLabel);
            this.layoutControl1.Controls.Add(this.calculationSetDescriptionLabel);
            this.layoutControl1.Controls.Add(this.сalculationSetTextEdit);
            this.layoutControl1.Controls.Add(this.exportFolderDescriptionLabel);
            this.layoutControl1.Controls.Add(this.importFolderOrFileDescriptionLabel);
            this.layoutControl1.Controls.Add(this.instanceDescriptionLabel);
            this.layoutControl1.Controls.Add(this.latestStatusTextEdit);
            this.layoutControl1.Controls.Add(this.exportFolderTextEdit);
            this.layoutControl1.Controls.Add(this.importFolderOrFileTextEdit);
            this.layoutControl1.Controls.Add(this.importMappingFileTextEdit);
            this.layoutControl1.Controls.Add(this.instanceTextEdit);
            this.layoutControl1.Controls.Add(this.exportMappingFileTextEdit);
            this.layoutControl1.Controls.Add(this.testNameTextEdit);
            this.layoutControl1.Controls.Add(this.unitDataBaseTextEdit);
            this.layoutControl1.Controls.Add(this.testPersistenceCheckEdit);
            this.layoutControl1.Controls.Add(this.cleanTestCheckEdit);
            this.layoutControl1.Controls.Add(this.logLevelComboBox);
            this.layoutControl1.Controls.Add(this.executeButton);
            this.layoutControl1.Controls.Add(this.saveDropDownButton);
            this.layoutControl1.Controls.Add(this.executorCommandLineMemoEdit);
            this.layoutControl1.Controls.Add(this.latestStatusTrackerButton);
            this.layoutControl1.Controls.Add(this.calculateRecalculateComboBoxEdit);
            this.layoutControl1.Controls.Add(this.calcSetDropDownButton);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(404, 371, 786, 646);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(2590, 1777);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // calculateRecalculateDescriptionLabel
            // 
            this.calculateRecalculateDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.calculateRecalculateDescriptionLabel.Appearance.Options.UseFont = true;
            this.calculateRecalculateDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.calculateRecalculateDescriptionLabel.Location = new System.Drawing.Point(300, 339);
            this.calculateRecalculateDescriptionLabel.Name = "calculateRecalculateDescriptionLabel";
            this.calculateRecalculateDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.calculateRecalculateDescriptionLabel.StyleController = this.layoutControl1;
            this.calculateRecalculateDescriptionLabel.TabIndex = 42;
            this.calculateRecalculateDescriptionLabel.Text = "Defines either Calculation or Recalculation execution mode";
            // 
            // unitDataBaseDropDownButton
            // 
            this.unitDataBaseDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.unitDataBaseDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.unitDataBaseDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.unitDataBaseDropDownButton.Location = new System.Drawing.Point(2472, 896);
            this.unitDataBaseDropDownButton.Name = "unitDataBaseDropDownButton";
            this.unitDataBaseDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.unitDataBaseDropDownButton.StyleController = this.layoutControl1;
            this.unitDataBaseDropDownButton.TabIndex = 38;
            // 
            // imageList16x16
            // 
            this.imageList16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16x16.ImageStream")));
            this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16x16.Images.SetKeyName(0, "");
            this.imageList16x16.Images.SetKeyName(1, "");
            this.imageList16x16.Images.SetKeyName(2, "");
            this.imageList16x16.Images.SetKeyName(3, "");
            this.imageList16x16.Images.SetKeyName(4, "");
            this.imageList16x16.Images.SetKeyName(5, "");
            this.imageList16x16.Images.SetKeyName(6, "");
            this.imageList16x16.Images.SetKeyName(7, "");
            this.imageList16x16.Images.SetKeyName(8, "");
            this.imageList16x16.Images.SetKeyName(9, "");
            this.imageList16x16.Images.SetKeyName(10, "");
            this.imageList16x16.Images.SetKeyName(11, "");
            this.imageList16x16.Images.SetKeyName(12, "");
            // 
            // testNameDropDownButton
            // 
            this.testNameDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.testNameDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.testNameDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.testNameDropDownButton.Location = new System.Drawing.Point(2472, 768);
            this.testNameDropDownButton.Name = "testNameDropDownButton";
            this.testNameDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.testNameDropDownButton.StyleController = this.layoutControl1;
            this.testNameDropDownButton.TabIndex = 37;
            this.testNameDropDownButton.ShowDropDownControl += new DevExpress.XtraEditors.ShowDropDownControlEventHandler(this.TestNameDropDownButton_ShowDropDownControl);
            // 
            // exportMappingFileDropDownButton
            // 
            this.exportMappingFileDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.exportMappingFileDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.exportMappingFileDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.exportMappingFileDropDownButton.Location = new System.Drawing.Point(2472, 669);
            this.exportMappingFileDropDownButton.Name = "exportMappingFileDropDownButton";
            this.exportMappingFileDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.exportMappingFileDropDownButton.StyleController = this.layoutControl1;
            this.exportMappingFileDropDownButton.TabIndex = 36;
            // 
            // importMappingFileDropDownButton
            // 
            this.importMappingFileDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.importMappingFileDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.importMappingFileDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.importMappingFileDropDownButton.Location = new System.Drawing.Point(2472, 570);
            this.importMappingFileDropDownButton.Name = "importMappingFileDropDownButton";
            this.importMappingFileDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.importMappingFileDropDownButton.StyleController = this.layoutControl1;
            this.importMappingFileDropDownButton.TabIndex = 35;
            // 
            // exportFolderDropDownButton
            // 
            this.exportFolderDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.exportFolderDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.exportFolderDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.exportFolderDropDownButton.Location = new System.Drawing.Point(2472, 471);
            this.exportFolderDropDownButton.Name = "exportFolderDropDownButton";
            this.exportFolderDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.exportFolderDropDownButton.StyleController = this.layoutControl1;
            this.exportFolderDropDownButton.TabIndex = 34;
            // 
            // importFolderOrFileDropDownButton
            // 
            this.importFolderOrFileDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.importFolderOrFileDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.importFolderOrFileDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.importFolderOrFileDropDownButton.Location = new System.Drawing.Point(2472, 372);
            this.importFolderOrFileDropDownButton.Name = "importFolderOrFileDropDownButton";
            this.importFolderOrFileDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.importFolderOrFileDropDownButton.StyleController = this.layoutControl1;
            this.importFolderOrFileDropDownButton.TabIndex = 33;
            // 
            // latestStatusDescriptionLabel
            // 
            this.latestStatusDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.latestStatusDescriptionLabel.Appearance.Options.UseFont = true;
            this.latestStatusDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.latestStatusDescriptionLabel.Location = new System.Drawing.Point(300, 1677);
            this.latestStatusDescriptionLabel.Name = "latestStatusDescriptionLabel";
            this.latestStatusDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.latestStatusDescriptionLabel.StyleController = this.layoutControl1;
            this.latestStatusDescriptionLabel.TabIndex = 28;
            this.latestStatusDescriptionLabel.Text = "The latest calculation status and its log file.";
            // 
            // commandLineDescriptionLabel
            // 
            this.commandLineDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.commandLineDescriptionLabel.Appearance.Options.UseFont = true;
            this.commandLineDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.commandLineDescriptionLabel.Location = new System.Drawing.Point(297, 1579);
            this.commandLineDescriptionLabel.Name = "commandLineDescriptionLabel";
            this.commandLineDescriptionLabel.Size = new System.Drawing.Size(2173, 29);
            this.commandLineDescriptionLabel.StyleController = this.layoutControl1;
            this.commandLineDescriptionLabel.TabIndex = 27;
            this.commandLineDescriptionLabel.Text = "This is a command line, created out of settings above.";
            // 
            // logLevelDescriptionLabel
            // 
            this.logLevelDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.logLevelDescriptionLabel.Appearance.Options.UseFont = true;
            this.logLevelDescriptionLabel.Appearance.Options.UseTextOptions = true;
            this.logLevelDescriptionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.logLevelDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.logLevelDescriptionLabel.Location = new System.Drawing.Point(300, 1250);
            this.logLevelDescriptionLabel.Name = "logLevelDescriptionLabel";
            this.logLevelDescriptionLabel.Size = new System.Drawing.Size(2170, 58);
            this.logLevelDescriptionLabel.StyleController = this.layoutControl1;
            this.logLevelDescriptionLabel.TabIndex = 25;
            this.logLevelDescriptionLabel.Text = resources.GetString("logLevelDescriptionLabel.Text");
            // 
            // cleanTestDescriptionLabel
            // 
            this.cleanTestDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.cleanTestDescriptionLabel.Appearance.Options.UseFont = true;
            this.cleanTestDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.cleanTestDescriptionLabel.Location = new System.Drawing.Point(300, 1154);
            this.cleanTestDescriptionLabel.Name = "cleanTestDescriptionLabel";
            this.cleanTestDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.cleanTestDescriptionLabel.StyleController = this.layoutControl1;
            this.cleanTestDescriptionLabel.TabIndex = 23;
            this.cleanTestDescriptionLabel.Text = "This controls keeping the test in LabCalc before importing or not. Use it if you want to get rid of the test, imported in the past";
            // 
            // testPersistenceDescriptionLabel
            // 
            this.testPersistenceDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.testPersistenceDescriptionLabel.Appearance.Options.UseFont = true;
            this.testPersistenceDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.testPersistenceDescriptionLabel.Location = new System.Drawing.Point(300, 1059);
            this.testPersistenceDescriptionLabel.Name = "testPersistenceDescriptionLabel";
            this.testPersistenceDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.testPersistenceDescriptionLabel.StyleController = this.layoutControl1;
            this.testPersistenceDescriptionLabel.TabIndex = 22;
            this.testPersistenceDescriptionLabel.Text = "This controls keeping the test in LabCalc after exporting or not. Use it if you want to recalculate this test and \\ or to exort it in the future";
            // 
            // unitDataBaseDescriptionLabel
            // 
            this.unitDataBaseDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.unitDataBaseDescriptionLabel.Appearance.Options.UseFont = true;
            this.unitDataBaseDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.unitDataBaseDescriptionLabel.Location = new System.Drawing.Point(300, 964);
            this.unitDataBaseDescriptionLabel.Name = "unitDataBaseDescriptionLabel";
            this.unitDataBaseDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.unitDataBaseDescriptionLabel.StyleController = this.layoutControl1;
            this.unitDataBaseDescriptionLabel.TabIndex = 21;
            this.unitDataBaseDescriptionLabel.Text = "This unit data base is used for calculating";
            // 
            // exportMappingFileDescriptionLabel
            // 
            this.exportMappingFileDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.exportMappingFileDescriptionLabel.Appearance.Options.UseFont = true;
            this.exportMappingFileDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.exportMappingFileDescriptionLabel.Location = new System.Drawing.Point(300, 737);
            this.exportMappingFileDescriptionLabel.Name = "exportMappingFileDescriptionLabel";
            this.exportMappingFileDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.exportMappingFileDescriptionLabel.StyleController = this.layoutControl1;
            this.exportMappingFileDescriptionLabel.TabIndex = 20;
            this.exportMappingFileDescriptionLabel.Text = "This file is used for mapping channel and unit names while exporting. When this field is empty then the default mapping is performed, driven by the file in the import folder";
            // 
            // testNameDescriptionLabel
            // 
            this.testNameDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.testNameDescriptionLabel.Appearance.Options.UseFont = true;
            this.testNameDescriptionLabel.Appearance.Options.UseTextOptions = true;
            this.testNameDescriptionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.testNameDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.testNameDescriptionLabel.Location = new System.Drawing.Point(300, 836);
            this.testNameDescriptionLabel.Name = "testNameDescriptionLabel";
            this.testNameDescriptionLabel.Size = new System.Drawing.Size(2170, 58);
            this.testNameDescriptionLabel.StyleController = this.layoutControl1;
            this.testNameDescriptionLabel.TabIndex = 18;
            this.testNameDescriptionLabel.Text = resources.GetString("testNameDescriptionLabel.Text");
            // 
            // importMappingFileDescriptionLabel
            // 
            this.importMappingFileDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.importMappingFileDescriptionLabel.Appearance.Options.UseFont = true;
            this.importMappingFileDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.importMappingFileDescriptionLabel.Location = new System.Drawing.Point(300, 638);
            this.importMappingFileDescriptionLabel.Name = "importMappingFileDescriptionLabel";
            this.importMappingFileDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.importMappingFileDescriptionLabel.StyleController = this.layoutControl1;
            this.importMappingFileDescriptionLabel.TabIndex = 17;
            this.importMappingFileDescriptionLabel.Text = "This file is used for mapping channel and unit names while importing. When this field is empty then the default mapping is performed, driven by the file int the import folder";
            // 
            // calculationSetDescriptionLabel
            // 
            this.calculationSetDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.calculationSetDescriptionLabel.Appearance.Options.UseFont = true;
            this.calculationSetDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.calculationSetDescriptionLabel.Location = new System.Drawing.Point(300, 252);
            this.calculationSetDescriptionLabel.Name = "calculationSetDescriptionLabel";
            this.calculationSetDescriptionLabel.Size = new System.Drawing.Size(2169, 29);
            this.calculationSetDescriptionLabel.StyleController = this.layoutControl1;
            this.calculationSetDescriptionLabel.TabIndex = 16;
            this.calculationSetDescriptionLabel.Text = "This calculation set dll is used for calculating the test and exporting the result";
            // 
            // сalculationSetTextEdit
            // 
            this.сalculationSetTextEdit.Location = new System.Drawing.Point(303, 195);
            this.сalculationSetTextEdit.Name = "сalculationSetTextEdit";
            this.сalculationSetTextEdit.Size = new System.Drawing.Size(2163, 50);
            this.сalculationSetTextEdit.StyleController = this.layoutControl1;
            this.сalculationSetTextEdit.TabIndex = 2;
            // 
            // exportFolderDescriptionLabel
            // 
            this.exportFolderDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.exportFolderDescriptionLabel.Appearance.Options.UseFont = true;
            this.exportFolderDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.exportFolderDescriptionLabel.Location = new System.Drawing.Point(300, 539);
            this.exportFolderDescriptionLabel.Name = "exportFolderDescriptionLabel";
            this.exportFolderDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.exportFolderDescriptionLabel.StyleController = this.layoutControl1;
            this.exportFolderDescriptionLabel.TabIndex = 13;
            this.exportFolderDescriptionLabel.Text = "This folder keeps the result as several files. The Auto-mode uses the standard instance folder. The incremental calculation overwrites files";
            // 
            // importFolderOrFileDescriptionLabel
            // 
            this.importFolderOrFileDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.importFolderOrFileDescriptionLabel.Appearance.Options.UseFont = true;
            this.importFolderOrFileDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.importFolderOrFileDescriptionLabel.Location = new System.Drawing.Point(300, 440);
            this.importFolderOrFileDescriptionLabel.Name = "importFolderOrFileDescriptionLabel";
            this.importFolderOrFileDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.importFolderOrFileDescriptionLabel.StyleController = this.layoutControl1;
            this.importFolderOrFileDescriptionLabel.TabIndex = 12;
            this.importFolderOrFileDescriptionLabel.Text = "This is the test to import and then to calculate. The test can be in a form of a single file or a set of files in the folder. When this field is empty then no import is performed";
            // 
            // instanceDescriptionLabel
            // 
            this.instanceDescriptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.instanceDescriptionLabel.Appearance.Options.UseFont = true;
            this.instanceDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.instanceDescriptionLabel.Location = new System.Drawing.Point(300, 156);
            this.instanceDescriptionLabel.Name = "instanceDescriptionLabel";
            this.instanceDescriptionLabel.Size = new System.Drawing.Size(2170, 29);
            this.instanceDescriptionLabel.StyleController = this.layoutControl1;
            this.instanceDescriptionLabel.TabIndex = 11;
            this.instanceDescriptionLabel.Text = "This instance is used for keeping the test, the calculation set and the result";
            // 
            // latestStatusTextEdit
            // 
            this.latestStatusTextEdit.Location = new System.Drawing.Point(303, 1620);
            this.latestStatusTextEdit.Name = "latestStatusTextEdit";
            this.latestStatusTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.latestStatusTextEdit.StyleController = this.layoutControl1;
            this.latestStatusTextEdit.TabIndex = 14;
            // 
            // exportFolderTextEdit
            // 
            this.exportFolderTextEdit.Location = new System.Drawing.Point(303, 479);
            this.exportFolderTextEdit.Name = "exportFolderTextEdit";
            this.exportFolderTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.exportFolderTextEdit.StyleController = this.layoutControl1;
            this.exportFolderTextEdit.TabIndex = 4;
            // 
            // importFolderOrFileTextEdit
            // 
            this.importFolderOrFileTextEdit.Location = new System.Drawing.Point(303, 380);
            this.importFolderOrFileTextEdit.Name = "importFolderOrFileTextEdit";
            this.importFolderOrFileTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.importFolderOrFileTextEdit.StyleController = this.layoutControl1;
            this.importFolderOrFileTextEdit.TabIndex = 3;
            // 
            // importMappingFileTextEdit
            // 
            this.importMappingFileTextEdit.EditValue = "";
            this.importMappingFileTextEdit.Location = new System.Drawing.Point(303, 578);
            this.importMappingFileTextEdit.Name = "importMappingFileTextEdit";
            this.importMappingFileTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.importMappingFileTextEdit.StyleController = this.layoutControl1;
            this.importMappingFileTextEdit.TabIndex = 5;
            // 
            // instanceTextEdit
            // 
            this.instanceTextEdit.Location = new System.Drawing.Point(303, 99);
            this.instanceTextEdit.Name = "instanceTextEdit";
            this.instanceTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.instanceTextEdit.StyleController = this.layoutControl1;
            this.instanceTextEdit.TabIndex = 1;
            // 
            // exportMappingFileTextEdit
            // 
            this.exportMappingFileTextEdit.Location = new System.Drawing.Point(303, 677);
            this.exportMappingFileTextEdit.Name = "exportMappingFileTextEdit";
            this.exportMappingFileTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.exportMappingFileTextEdit.StyleController = this.layoutControl1;
            this.exportMappingFileTextEdit.TabIndex = 6;
            // 
            // testNameTextEdit
            // 
            this.testNameTextEdit.Location = new System.Drawing.Point(303, 776);
            this.testNameTextEdit.Margin = new System.Windows.Forms.Padding(8);
            this.testNameTextEdit.Name = "testNameTextEdit";
            this.testNameTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.testNameTextEdit.StyleController = this.layoutControl1;
            this.testNameTextEdit.TabIndex = 7;
            // 
            // unitDataBaseTextEdit
            // 
            this.unitDataBaseTextEdit.Location = new System.Drawing.Point(303, 904);
            this.unitDataBaseTextEdit.Name = "unitDataBaseTextEdit";
            this.unitDataBaseTextEdit.Size = new System.Drawing.Size(2164, 50);
            this.unitDataBaseTextEdit.StyleController = this.layoutControl1;
            this.unitDataBaseTextEdit.TabIndex = 8;
            // 
            // testPersistenceCheckEdit
            // 
            this.testPersistenceCheckEdit.Location = new System.Drawing.Point(308, 1003);
            this.testPersistenceCheckEdit.Name = "testPersistenceCheckEdit";
            this.testPersistenceCheckEdit.Properties.Caption = "";
            this.testPersistenceCheckEdit.Size = new System.Drawing.Size(2159, 49);
            this.testPersistenceCheckEdit.StyleController = this.layoutControl1;
            this.testPersistenceCheckEdit.TabIndex = 9;
            this.testPersistenceCheckEdit.CheckedChanged += new System.EventHandler(this.TestPersistence_CheckedChanged);
            // 
            // cleanTestCheckEdit
            // 
            this.cleanTestCheckEdit.Location = new System.Drawing.Point(303, 1098);
            this.cleanTestCheckEdit.Name = "cleanTestCheckEdit";
            this.cleanTestCheckEdit.Properties.Caption = "";
            this.cleanTestCheckEdit.Properties.FullFocusRect = true;
            this.cleanTestCheckEdit.Size = new System.Drawing.Size(2164, 49);
            this.cleanTestCheckEdit.StyleController = this.layoutControl1;
            this.cleanTestCheckEdit.TabIndex = 10;
            this.cleanTestCheckEdit.CheckedChanged += new System.EventHandler(this.CleanTest_CheckedChanged);
            // 
            // logLevelComboBox
            // 
            this.logLevelComboBox.Location = new System.Drawing.Point(303, 1193);
            this.logLevelComboBox.MaximumSize = new System.Drawing.Size(960, 20);
            this.logLevelComboBox.MinimumSize = new System.Drawing.Size(320, 20);
            this.logLevelComboBox.Name = "logLevelComboBox";
            this.logLevelComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.logLevelComboBox.Size = new System.Drawing.Size(960, 20);
            this.logLevelComboBox.StyleController = this.layoutControl1;
            this.logLevelComboBox.TabIndex = 11;
            this.logLevelComboBox.SelectedIndexChanged += new System.EventHandler(this.LogLevelComboBoxEdit_SelectedIndexChanged);
            // 
            // executeButton
            // 
            this.executeButton.ImageOptions.ImageList = this.imageList16x16;
            this.executeButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.executeButton.Location = new System.Drawing.Point(2457, 10);
            this.executeButton.Margin = new System.Windows.Forms.Padding(0);
            this.executeButton.MaximumSize = new System.Drawing.Size(75, 76);
            this.executeButton.MinimumSize = new System.Drawing.Size(75, 76);
            this.executeButton.Name = "executeButton";
            this.executeButton.Size = new System.Drawing.Size(75, 76);
            this.executeButton.StyleController = this.layoutControl1;
            this.executeButton.TabIndex = 29;
            // 
            // saveDropDownButton
            // 
            this.saveDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.SplitButton;
            this.saveDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.saveDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.saveDropDownButton.Location = new System.Drawing.Point(2315, 10);
            this.saveDropDownButton.Margin = new System.Windows.Forms.Padding(0);
            this.saveDropDownButton.MaximumSize = new System.Drawing.Size(0, 76);
            this.saveDropDownButton.Name = "saveDropDownButton";
            this.saveDropDownButton.Size = new System.Drawing.Size(125, 76);
            this.saveDropDownButton.StyleController = this.layoutControl1;
            this.saveDropDownButton.TabIndex = 30;
            // 
            // executorCommandLineMemoEdit
            // 
            this.executorCommandLineMemoEdit.EditValue = "";
            this.executorCommandLineMemoEdit.Location = new System.Drawing.Point(300, 1318);
            this.executorCommandLineMemoEdit.Name = "executorCommandLineMemoEdit";
            this.executorCommandLineMemoEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.executorCommandLineMemoEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.executorCommandLineMemoEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.executorCommandLineMemoEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.executorCommandLineMemoEdit.Properties.AppearanceDisabled.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.executorCommandLineMemoEdit.Properties.AppearanceFocused.Options.UseTextOptions = true;
            this.executorCommandLineMemoEdit.Properties.AppearanceFocused.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.executorCommandLineMemoEdit.Properties.AppearanceReadOnly.Options.UseTextOptions = true;
            this.executorCommandLineMemoEdit.Properties.AppearanceReadOnly.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.executorCommandLineMemoEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.executorCommandLineMemoEdit.Size = new System.Drawing.Size(2167, 254);
            this.executorCommandLineMemoEdit.StyleController = this.layoutControl1;
            this.executorCommandLineMemoEdit.TabIndex = 13;
            // 
            // latestStatusTrackerButton
            // 
            this.latestStatusTrackerButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.latestStatusTrackerButton.ImageOptions.ImageList = this.imageList16x16;
            this.latestStatusTrackerButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.latestStatusTrackerButton.Location = new System.Drawing.Point(2472, 1612);
            this.latestStatusTrackerButton.Name = "latestStatusTrackerButton";
            this.latestStatusTrackerButton.Size = new System.Drawing.Size(65, 66);
            this.latestStatusTrackerButton.StyleController = this.layoutControl1;
            this.latestStatusTrackerButton.TabIndex = 40;
            // 
            // calculateRecalculateComboBoxEdit
            // 
            this.calculateRecalculateComboBoxEdit.Location = new System.Drawing.Point(300, 285);
            this.calculateRecalculateComboBoxEdit.MaximumSize = new System.Drawing.Size(320, 20);
            this.calculateRecalculateComboBoxEdit.MinimumSize = new System.Drawing.Size(320, 20);
            this.calculateRecalculateComboBoxEdit.Name = "calculateRecalculateComboBoxEdit";
            this.calculateRecalculateComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.calculateRecalculateComboBoxEdit.Size = new System.Drawing.Size(320, 20);
            this.calculateRecalculateComboBoxEdit.StyleController = this.layoutControl1;
            this.calculateRecalculateComboBoxEdit.TabIndex = 41;
            this.calculateRecalculateComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.CalculateRecalculateComboBoxEdit_SelectedIndexChanged);
            // 
            // calcSetDropDownButton
            // 
            this.calcSetDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.calcSetDropDownButton.ImageOptions.ImageList = this.imageList16x16;
            this.calcSetDropDownButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.calcSetDropDownButton.Location = new System.Drawing.Point(2471, 187);
            this.calcSetDropDownButton.Name = "calcSetDropDownButton";
            this.calcSetDropDownButton.Size = new System.Drawing.Size(65, 66);
            this.calcSetDropDownButton.StyleController = this.layoutControl1;
            this.calcSetDropDownButton.TabIndex = 43;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.calculationSettingsLabel,
            this.testPersistencePropertyLabel,
            this.layoutControlItem7,
            this.cleanTestPropertyLabel,
            this.layoutControlItem8,
            this.executorCommandLinePropertyLabel,
            this.emptySpaceItem1,
            this.simpleSeparator1,
            this.layoutControlItem12,
            this.unitDataBasePropertyLabel,
            this.instancePropertyLabel,
            this.layoutControlItem3,
            this.layoutControlItem18,
            this.layoutControlItem13,
            this.importFolderOrFilePropertyLabel,
            this.InstanceName,
            this.layoutControlItem15,
            this.exportFolderPropertyLabel,
            this.exportMappingFilePropertyLabel,
            this.testNamePropertyLabel,
            this.layoutControlItem4,
            this.layoutControlItem23,
            this.layoutControlItem5,
            this.layoutControlItem21,
            this.layoutControlItem6,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem11,
            this.latestStatusPropertyLabel,
            this.layoutControlItem22,
            this.layoutControlItem28,
            this.calculationSetPropertyLabel,
            this.layoutControlItem19,
            this.layoutControlItem1,
            this.importMappingFilePropertyLabel,
            this.layoutControlItem2,
            this.layoutControlItem20,
            this.layoutControlItem16,
            this.layoutControlItem10,
            this.layoutControlItem14,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.emptySpaceItem6,
            this.emptySpaceItem7,
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem10,
            this.emptySpaceItem11,
            this.emptySpaceItem12,
            this.emptySpaceItem13,
            this.emptySpaceItem16,
            this.layoutControlItem31,
            this.layoutControlItem32,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.emptySpaceItem15,
            this.latestStatusButtonControlItem,
            this.calculateRecalculatePropertyLabel,
            this.layoutControlItem30,
            this.layoutControlItem37,
            this.emptySpaceItem17,
            this.emptySpaceItem18,
            this.logLevelPropertyLabel,
            this.layoutControlItem9,
            this.emptySpaceItem14,
            this.layoutControlItem29,
            this.layoutControlCalcSetDropDownButton});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(2547, 1779);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // calculationSettingsLabel
            // 
            this.calculationSettingsLabel.AllowHotTrack = false;
            this.calculationSettingsLabel.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.calculationSettingsLabel.AppearanceItemCaption.Options.UseFont = true;
            this.calculationSettingsLabel.Location = new System.Drawing.Point(0, 0);
            this.calculationSettingsLabel.Name = "calculationSettingsLabel";
            this.calculationSettingsLabel.Size = new System.Drawing.Size(2305, 81);
            this.calculationSettingsLabel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 13, 25);
            this.calculationSettingsLabel.Text = "Calculation Settings";
            this.calculationSettingsLabel.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.calculationSettingsLabel.TextSize = new System.Drawing.Size(269, 33);
            // 
            // testPersistencePropertyLabel
            // 
            this.testPersistencePropertyLabel.AllowHotTrack = false;
            this.testPersistencePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.testPersistencePropertyLabel.Location = new System.Drawing.Point(0, 985);
            this.testPersistencePropertyLabel.Name = "testPersistencePropertyLabel";
            this.testPersistencePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.testPersistencePropertyLabel.Size = new System.Drawing.Size(288, 95);
            this.testPersistencePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.testPersistencePropertyLabel.Text = "Test Persistence:";
            this.testPersistencePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.testPersistenceCheckEdit;
            this.layoutControlItem7.Location = new System.Drawing.Point(288, 985);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 5, 8, 5);
            this.layoutControlItem7.Size = new System.Drawing.Size(2174, 62);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem7.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextToControlDistance = 0;
            this.layoutControlItem7.TextVisible = false;
            // 
            // cleanTestPropertyLabel
            // 
            this.cleanTestPropertyLabel.AllowHotTrack = false;
            this.cleanTestPropertyLabel.CustomizationFormText = "Calculation Set:";
            this.cleanTestPropertyLabel.Location = new System.Drawing.Point(0, 1080);
            this.cleanTestPropertyLabel.Name = "cleanTestPropertyLabel";
            this.cleanTestPropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.cleanTestPropertyLabel.Size = new System.Drawing.Size(288, 95);
            this.cleanTestPropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.cleanTestPropertyLabel.Text = "Clean Test:";
            this.cleanTestPropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.cleanTestCheckEdit;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItem7";
            this.layoutControlItem8.Location = new System.Drawing.Point(288, 1080);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem8.Size = new System.Drawing.Size(2174, 62);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem8.Text = "layoutControlItem7";
            this.layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextToControlDistance = 0;
            this.layoutControlItem8.TextVisible = false;
            // 
            // executorCommandLinePropertyLabel
            // 
            this.executorCommandLinePropertyLabel.AllowHotTrack = false;
            this.executorCommandLinePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.executorCommandLinePropertyLabel.Location = new System.Drawing.Point(0, 1300);
            this.executorCommandLinePropertyLabel.MaxSize = new System.Drawing.Size(0, 300);
            this.executorCommandLinePropertyLabel.MinSize = new System.Drawing.Size(282, 300);
            this.executorCommandLinePropertyLabel.Name = "executorCommandLinePropertyLabel";
            this.executorCommandLinePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.executorCommandLinePropertyLabel.Size = new System.Drawing.Size(285, 300);
            this.executorCommandLinePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.executorCommandLinePropertyLabel.Text = "Command Line:";
            this.executorCommandLinePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 1698);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(260, 61);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(2527, 61);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 1600);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(2527, 2);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.layoutControlItem12.Control = this.executorCommandLineMemoEdit;
            this.layoutControlItem12.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem12.Location = new System.Drawing.Point(285, 1300);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(125, 63);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem12.Size = new System.Drawing.Size(2177, 267);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.StartNewLine = true;
            this.layoutControlItem12.Text = "layoutControlItem1";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // unitDataBasePropertyLabel
            // 
            this.unitDataBasePropertyLabel.AllowHotTrack = false;
            this.unitDataBasePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.unitDataBasePropertyLabel.Location = new System.Drawing.Point(0, 886);
            this.unitDataBasePropertyLabel.Name = "unitDataBasePropertyLabel";
            this.unitDataBasePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.unitDataBasePropertyLabel.Size = new System.Drawing.Size(288, 99);
            this.unitDataBasePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.unitDataBasePropertyLabel.Text = "Unit Data Base:";
            this.unitDataBasePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // instancePropertyLabel
            // 
            this.instancePropertyLabel.AllowHotTrack = false;
            this.instancePropertyLabel.Location = new System.Drawing.Point(0, 81);
            this.instancePropertyLabel.Name = "instancePropertyLabel";
            this.instancePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.instancePropertyLabel.Size = new System.Drawing.Size(288, 96);
            this.instancePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.instancePropertyLabel.Text = "Instance:";
            this.instancePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.instanceTextEdit;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem3.Location = new System.Drawing.Point(288, 81);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem3.Size = new System.Drawing.Size(2174, 63);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem3.Text = "layoutControlItem1";
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.сalculationSetTextEdit;
            this.layoutControlItem18.Location = new System.Drawing.Point(288, 177);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem18.Size = new System.Drawing.Size(2173, 63);
            this.layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.instanceDescriptionLabel;
            this.layoutControlItem13.Location = new System.Drawing.Point(288, 144);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // importFolderOrFilePropertyLabel
            // 
            this.importFolderOrFilePropertyLabel.AllowHotTrack = false;
            this.importFolderOrFilePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.importFolderOrFilePropertyLabel.Location = new System.Drawing.Point(0, 362);
            this.importFolderOrFilePropertyLabel.Name = "importFolderOrFilePropertyLabel";
            this.importFolderOrFilePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.importFolderOrFilePropertyLabel.Size = new System.Drawing.Size(288, 99);
            this.importFolderOrFilePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.importFolderOrFilePropertyLabel.Text = "Import Folder or File:";
            this.importFolderOrFilePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // InstanceName
            // 
            this.InstanceName.Control = this.importFolderOrFileTextEdit;
            this.InstanceName.Location = new System.Drawing.Point(288, 362);
            this.InstanceName.Name = "InstanceName";
            this.InstanceName.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.InstanceName.Size = new System.Drawing.Size(2174, 66);
            this.InstanceName.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.InstanceName.TextLocation = DevExpress.Utils.Locations.Top;
            this.InstanceName.TextSize = new System.Drawing.Size(0, 0);
            this.InstanceName.TextToControlDistance = 0;
            this.InstanceName.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.importFolderOrFileDescriptionLabel;
            this.layoutControlItem15.Location = new System.Drawing.Point(288, 428);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // exportFolderPropertyLabel
            // 
            this.exportFolderPropertyLabel.AllowHotTrack = false;
            this.exportFolderPropertyLabel.CustomizationFormText = "Calculation Set:";
            this.exportFolderPropertyLabel.Location = new System.Drawing.Point(0, 461);
            this.exportFolderPropertyLabel.Name = "exportFolderPropertyLabel";
            this.exportFolderPropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.exportFolderPropertyLabel.Size = new System.Drawing.Size(288, 99);
            this.exportFolderPropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.exportFolderPropertyLabel.Text = "Export Folder:";
            this.exportFolderPropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // exportMappingFilePropertyLabel
            // 
            this.exportMappingFilePropertyLabel.AllowHotTrack = false;
            this.exportMappingFilePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.exportMappingFilePropertyLabel.Location = new System.Drawing.Point(0, 659);
            this.exportMappingFilePropertyLabel.Name = "exportMappingFilePropertyLabel";
            this.exportMappingFilePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.exportMappingFilePropertyLabel.Size = new System.Drawing.Size(288, 99);
            this.exportMappingFilePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.exportMappingFilePropertyLabel.Text = "Export Mapping File:";
            this.exportMappingFilePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // testNamePropertyLabel
            // 
            this.testNamePropertyLabel.AllowHotTrack = false;
            this.testNamePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.testNamePropertyLabel.Location = new System.Drawing.Point(0, 758);
            this.testNamePropertyLabel.Name = "testNamePropertyLabel";
            this.testNamePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.testNamePropertyLabel.Size = new System.Drawing.Size(288, 128);
            this.testNamePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.testNamePropertyLabel.Text = "Test Name:";
            this.testNamePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.exportMappingFileTextEdit;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem4.Location = new System.Drawing.Point(288, 659);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem4.Size = new System.Drawing.Size(2174, 66);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem4.Text = "layoutControlItem1";
            this.layoutControlItem4.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.exportMappingFileDescriptionLabel;
            this.layoutControlItem23.Location = new System.Drawing.Point(288, 725);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem23.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.testNameTextEdit;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem5.Location = new System.Drawing.Point(288, 758);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem5.Size = new System.Drawing.Size(2174, 66);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem5.Text = "layoutControlItem1";
            this.layoutControlItem5.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextToControlDistance = 0;
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.testNameDescriptionLabel;
            this.layoutControlItem21.Location = new System.Drawing.Point(288, 824);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(2174, 62);
            this.layoutControlItem21.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem21.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextToControlDistance = 0;
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.unitDataBaseTextEdit;
            this.layoutControlItem6.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem6.Location = new System.Drawing.Point(288, 886);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem6.Size = new System.Drawing.Size(2174, 66);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem6.Text = "layoutControlItem1";
            this.layoutControlItem6.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextToControlDistance = 0;
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.unitDataBaseDescriptionLabel;
            this.layoutControlItem25.Location = new System.Drawing.Point(288, 952);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem25.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.testPersistenceDescriptionLabel;
            this.layoutControlItem26.Location = new System.Drawing.Point(288, 1047);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem26.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.cleanTestDescriptionLabel;
            this.layoutControlItem27.Location = new System.Drawing.Point(288, 1142);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem27.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.latestStatusTextEdit;
            this.layoutControlItem11.Location = new System.Drawing.Point(288, 1602);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem11.Size = new System.Drawing.Size(2174, 63);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextToControlDistance = 0;
            this.layoutControlItem11.TextVisible = false;
            // 
            // latestStatusPropertyLabel
            // 
            this.latestStatusPropertyLabel.AllowHotTrack = false;
            this.latestStatusPropertyLabel.CustomizationFormText = "Calculation Set:";
            this.latestStatusPropertyLabel.Location = new System.Drawing.Point(0, 1602);
            this.latestStatusPropertyLabel.Name = "latestStatusPropertyLabel";
            this.latestStatusPropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.latestStatusPropertyLabel.Size = new System.Drawing.Size(288, 96);
            this.latestStatusPropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.latestStatusPropertyLabel.Text = "Latest Status:";
            this.latestStatusPropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.commandLineDescriptionLabel;
            this.layoutControlItem22.Location = new System.Drawing.Point(285, 1567);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(2177, 33);
            this.layoutControlItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.latestStatusDescriptionLabel;
            this.layoutControlItem28.Location = new System.Drawing.Point(288, 1665);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem28.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // calculationSetPropertyLabel
            // 
            this.calculationSetPropertyLabel.AllowHotTrack = false;
            this.calculationSetPropertyLabel.Location = new System.Drawing.Point(0, 177);
            this.calculationSetPropertyLabel.Name = "calculationSetPropertyLabel";
            this.calculationSetPropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.calculationSetPropertyLabel.Size = new System.Drawing.Size(288, 96);
            this.calculationSetPropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.calculationSetPropertyLabel.Text = "Calculation Set:";
            this.calculationSetPropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.calculationSetDescriptionLabel;
            this.layoutControlItem19.Location = new System.Drawing.Point(288, 240);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(2173, 33);
            this.layoutControlItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.exportFolderTextEdit;
            this.layoutControlItem1.Location = new System.Drawing.Point(288, 461);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem1.Size = new System.Drawing.Size(2174, 66);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // importMappingFilePropertyLabel
            // 
            this.importMappingFilePropertyLabel.AllowHotTrack = false;
            this.importMappingFilePropertyLabel.CustomizationFormText = "Calculation Set:";
            this.importMappingFilePropertyLabel.Location = new System.Drawing.Point(0, 560);
            this.importMappingFilePropertyLabel.Name = "importMappingFilePropertyLabel";
            this.importMappingFilePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.importMappingFilePropertyLabel.Size = new System.Drawing.Size(288, 99);
            this.importMappingFilePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.importMappingFilePropertyLabel.Text = "Import Mapping File:";
            this.importMappingFilePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.importMappingFileTextEdit;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem2.Location = new System.Drawing.Point(288, 560);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem2.Size = new System.Drawing.Size(2174, 66);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem2.Text = "layoutControlItem1";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.importMappingFileDescriptionLabel;
            this.layoutControlItem20.Location = new System.Drawing.Point(288, 626);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.exportFolderDescriptionLabel;
            this.layoutControlItem16.Location = new System.Drawing.Point(288, 527);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(2174, 33);
            this.layoutControlItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.executeButton;
            this.layoutControlItem10.Location = new System.Drawing.Point(2447, 0);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(80, 0);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(80, 69);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem10.Size = new System.Drawing.Size(80, 81);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.saveDropDownButton;
            this.layoutControlItem14.Location = new System.Drawing.Point(2305, 0);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(125, 81);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(125, 81);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem14.Size = new System.Drawing.Size(125, 81);
            this.layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(2430, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(17, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(17, 25);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(17, 81);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(2462, 81);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(65, 96);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(2462, 428);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(65, 33);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(2462, 527);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(65, 33);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(2462, 626);
            this.emptySpaceItem8.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(65, 33);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(2462, 725);
            this.emptySpaceItem9.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem9.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(65, 33);
            this.emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(2462, 824);
            this.emptySpaceItem10.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem10.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(65, 62);
            this.emptySpaceItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(2462, 952);
            this.emptySpaceItem11.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem11.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(65, 33);
            this.emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(2462, 985);
            this.emptySpaceItem12.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem12.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(65, 95);
            this.emptySpaceItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(2462, 1080);
            this.emptySpaceItem13.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem13.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(65, 95);
            this.emptySpaceItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(2462, 1668);
            this.emptySpaceItem16.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem16.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(65, 30);
            this.emptySpaceItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.importFolderOrFileDropDownButton;
            this.layoutControlItem31.Location = new System.Drawing.Point(2462, 362);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem31.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem31.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.exportFolderDropDownButton;
            this.layoutControlItem32.Location = new System.Drawing.Point(2462, 461);
            this.layoutControlItem32.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem32.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem32.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem32.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.importMappingFileDropDownButton;
            this.layoutControlItem33.Location = new System.Drawing.Point(2462, 560);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem33.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem33.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.exportMappingFileDropDownButton;
            this.layoutControlItem34.Location = new System.Drawing.Point(2462, 659);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem34.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem34.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.testNameDropDownButton;
            this.layoutControlItem35.Location = new System.Drawing.Point(2462, 758);
            this.layoutControlItem35.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem35.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem35.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem35.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.unitDataBaseDropDownButton;
            this.layoutControlItem36.Location = new System.Drawing.Point(2462, 886);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(65, 66);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem36.Size = new System.Drawing.Size(65, 66);
            this.layoutControlItem36.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(2462, 1300);
            this.emptySpaceItem15.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem15.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(65, 300);
            this.emptySpaceItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // latestStatusButtonControlItem
            // 
            this.latestStatusButtonControlItem.Control = this.latestStatusTrackerButton;
            this.latestStatusButtonControlItem.Location = new System.Drawing.Point(2462, 1602);
            this.latestStatusButtonControlItem.MaxSize = new System.Drawing.Size(0, 66);
            this.latestStatusButtonControlItem.MinSize = new System.Drawing.Size(2, 66);
            this.latestStatusButtonControlItem.Name = "latestStatusButtonControlItem";
            this.latestStatusButtonControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.latestStatusButtonControlItem.Size = new System.Drawing.Size(65, 66);
            this.latestStatusButtonControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.latestStatusButtonControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.latestStatusButtonControlItem.TextVisible = false;
            // 
            // calculateRecalculatePropertyLabel
            // 
            this.calculateRecalculatePropertyLabel.AllowHotTrack = false;
            this.calculateRecalculatePropertyLabel.CustomizationFormText = "Calculation Mode:";
            this.calculateRecalculatePropertyLabel.Location = new System.Drawing.Point(0, 273);
            this.calculateRecalculatePropertyLabel.Name = "calculateRecalculatePropertyLabel";
            this.calculateRecalculatePropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.calculateRecalculatePropertyLabel.Size = new System.Drawing.Size(288, 89);
            this.calculateRecalculatePropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.calculateRecalculatePropertyLabel.Text = "Calculation Mode:";
            this.calculateRecalculatePropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.calculateRecalculateComboBoxEdit;
            this.layoutControlItem30.Location = new System.Drawing.Point(288, 273);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(324, 54);
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.calculateRecalculateDescriptionLabel;
            this.layoutControlItem37.Location = new System.Drawing.Point(288, 327);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Size = new System.Drawing.Size(2174, 35);
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.CustomizationFormText = "emptySpaceItem5";
            this.emptySpaceItem17.Location = new System.Drawing.Point(2462, 273);
            this.emptySpaceItem17.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem17.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(65, 89);
            this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem17.Text = "emptySpaceItem5";
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem18
            // 
            this.emptySpaceItem18.AllowHotTrack = false;
            this.emptySpaceItem18.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem18.Location = new System.Drawing.Point(612, 273);
            this.emptySpaceItem18.Name = "emptySpaceItem18";
            this.emptySpaceItem18.Size = new System.Drawing.Size(1850, 54);
            this.emptySpaceItem18.Text = "emptySpaceItem2";
            this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // logLevelPropertyLabel
            // 
            this.logLevelPropertyLabel.AllowHotTrack = false;
            this.logLevelPropertyLabel.CustomizationFormText = "Calculation Set:";
            this.logLevelPropertyLabel.Location = new System.Drawing.Point(0, 1175);
            this.logLevelPropertyLabel.Name = "logLevelPropertyLabel";
            this.logLevelPropertyLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(25, 5, 5, 51);
            this.logLevelPropertyLabel.Size = new System.Drawing.Size(288, 125);
            this.logLevelPropertyLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.logLevelPropertyLabel.Text = "Log Level:";
            this.logLevelPropertyLabel.TextSize = new System.Drawing.Size(255, 33);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.logLevelComboBox;
            this.layoutControlItem9.Location = new System.Drawing.Point(288, 1175);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 8, 5);
            this.layoutControlItem9.Size = new System.Drawing.Size(2174, 63);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem9.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextToControlDistance = 0;
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem14
            // 
            this.emptySpaceItem14.AllowHotTrack = false;
            this.emptySpaceItem14.Location = new System.Drawing.Point(2462, 1175);
            this.emptySpaceItem14.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem14.MinSize = new System.Drawing.Size(65, 25);
            this.emptySpaceItem14.Name = "emptySpaceItem14";
            this.emptySpaceItem14.Size = new System.Drawing.Size(65, 125);
            this.emptySpaceItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.logLevelDescriptionLabel;
            this.layoutControlItem29.Location = new System.Drawing.Point(288, 1238);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(2174, 62);
            this.layoutControlItem29.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlCalcSetDropDownButton
            // 
            this.layoutControlCalcSetDropDownButton.Control = this.calcSetDropDownButton;
            this.layoutControlCalcSetDropDownButton.Location = new System.Drawing.Point(2461, 177);
            this.layoutControlCalcSetDropDownButton.MaxSize = new System.Drawing.Size(66, 65);
            this.layoutControlCalcSetDropDownButton.MinSize = new System.Drawing.Size(66, 65);
            this.layoutControlCalcSetDropDownButton.Name = "layoutControlCalcSetDropDownButton";
            this.layoutControlCalcSetDropDownButton.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlCalcSetDropDownButton.Size = new System.Drawing.Size(66, 96);
            this.layoutControlCalcSetDropDownButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlCalcSetDropDownButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlCalcSetDropDownButton.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 368);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Size = new System.Drawing.Size(1300, 24);
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // PageParticularProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "PageParticularProject";
            this.Size = new System.Drawing.Size(2590, 1777);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.сalculationSetTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFolderTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFolderOrFileTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMappingFileTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instanceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMappingFileTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitDataBaseTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testPersistenceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cleanTestCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.executorCommandLineMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateRecalculateComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculationSettingsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testPersistencePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cleanTestPropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.executorCommandLinePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitDataBasePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instancePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFolderOrFilePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InstanceName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFolderPropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportMappingFilePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testNamePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusPropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculationSetPropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importMappingFilePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestStatusButtonControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateRecalculatePropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelPropertyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCalcSetDropDownButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Declared with new because it hides the components member inherited from XtraUserControl.
        /// The image list is created with this container, so it is released along with it.
        /// </summary>
        private new System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.CheckEdit testPersistenceCheckEdit;
        private DevExpress.XtraEditors.CheckEdit cleanTestCheckEdit;
        /// <summary>
        /// Its maximum width of 960 and minimum of 320 keep the combo narrower than the full editor
        /// column, which is 2174 wide.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit logLevelComboBox;
        private DevExpress.XtraEditors.SimpleButton executeButton;
        private DevExpress.XtraEditors.DropDownButton saveDropDownButton;
        /// <summary>
        /// Word wrap is set for the normal, disabled, focused and read-only appearances, and scroll
        /// bars are off. A long command line therefore wraps inside the fixed 300-high row in every
        /// state.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit executorCommandLineMemoEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.SimpleLabelItem calculationSettingsLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.LabelControl instanceDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        /// <summary>
        /// The first letter of this identifier is not a Latin c. Any code that refers to this field
        /// has to copy the declared name exactly, or it will not resolve.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit сalculationSetTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.LabelControl importFolderOrFileDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraEditors.LabelControl exportFolderDescriptionLabel;
        private DevExpress.XtraEditors.TextEdit latestStatusTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.TextEdit exportFolderTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.TextEdit importFolderOrFileTextEdit;
        private DevExpress.XtraEditors.TextEdit importMappingFileTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.TextEdit instanceTextEdit;
        /// <summary>
        /// Despite its name, this layout item holds importFolderOrFileTextEdit, not the instance
        /// editor. The instance editor sits in layoutControlItem3.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem InstanceName;
        private DevExpress.XtraEditors.TextEdit exportMappingFileTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit testNameTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.TextEdit unitDataBaseTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.SimpleLabelItem testPersistencePropertyLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.SimpleLabelItem cleanTestPropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem unitDataBasePropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem importFolderOrFilePropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem exportFolderPropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem exportMappingFilePropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem testNamePropertyLabel;
        private DevExpress.XtraLayout.SimpleLabelItem instancePropertyLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private System.Windows.Forms.ImageList imageList16x16;
        private DevExpress.XtraLayout.LayoutControlItem latestStatusButtonControlItem;
        private DevExpress.XtraLayout.SimpleLabelItem calculationSetPropertyLabel;
        private DevExpress.XtraEditors.LabelControl calculationSetDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraEditors.LabelControl importMappingFileDescriptionLabel;
        private DevExpress.XtraLayout.SimpleLabelItem importMappingFilePropertyLabel;
        private DevExpress.XtraEditors.LabelControl exportMappingFileDescriptionLabel;
        private DevExpress.XtraEditors.LabelControl testNameDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraEditors.LabelControl unitDataBaseDescriptionLabel;
        private DevExpress.XtraEditors.LabelControl testPersistenceDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraEditors.LabelControl cleanTestDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.SimpleLabelItem latestStatusPropertyLabel;
        private DevExpress.XtraEditors.LabelControl commandLineDescriptionLabel;
        private DevExpress.XtraEditors.LabelControl logLevelDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraEditors.LabelControl latestStatusDescriptionLabel;
        private DevExpress.XtraEditors.DropDownButton importFolderOrFileDropDownButton;
        private DevExpress.XtraEditors.DropDownButton exportFolderDropDownButton;
        private DevExpress.XtraEditors.DropDownButton importMappingFileDropDownButton;
        private DevExpress.XtraEditors.DropDownButton exportMappingFileDropDownButton;
        private DevExpress.XtraEditors.DropDownButton testNameDropDownButton;
        private DevExpress.XtraEditors.DropDownButton unitDataBaseDropDownButton;
        private DevExpress.XtraLayout.SimpleLabelItem executorCommandLinePropertyLabel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraEditors.DropDownButton latestStatusTrackerButton;
        private DevExpress.XtraEditors.ComboBoxEdit calculateRecalculateComboBoxEdit;
        private DevExpress.XtraLayout.SimpleLabelItem calculateRecalculatePropertyLabel;
        private DevExpress.XtraEditors.LabelControl calculateRecalculateDescriptionLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        /// <summary>
        /// Its layout item allows a size of only 66 by 65, while its assigned size is 66 by 96. The
        /// item's MinSize and MaxSize constraints decide the final size.
        /// </summary>
        private DevExpress.XtraEditors.DropDownButton calcSetDropDownButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlCalcSetDropDownButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        /// <summary>
        /// This item is not in layoutControlGroup1.Items, so it never appears on the page.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.SimpleLabelItem logLevelPropertyLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
    }
}
