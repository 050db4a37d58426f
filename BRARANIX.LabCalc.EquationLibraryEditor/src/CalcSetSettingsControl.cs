/*
 * Shows a calculation set as a two-level tree of equation-library sections and their channels,
 * where each channel can be flagged for calculation and for export, with an export unit and data
 * type. The constructor merges the view model's export channels and calculation roots into one
 * per-section model, then builds tree nodes whose Tag holds a CalcSetBuilderModel. Edits in the
 * tree are written back into those tags. A running count of set flags is kept and reported through
 * ModelChanged after each change, and reading CalcSetModel rebuilds the view model's lists from
 * the tags in current node order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.TestData.DataModel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class CalcSetSettingsControl : XtraUserControl
    {
        /// <summary>
        /// Running count of set Calculate plus Export flags over all channels. It starts from the
        /// two list counts of the incoming model and changes by one only when a flag actually
        /// flips.
        /// </summary>
        private int markedNodes;
        private readonly CalcSetViewModel viewModel;
        /// <summary>
        /// Channel models grouped by section name. The dictionary keeps sections sorted by key, and
        /// every list is created with one entry, so no section is ever empty.
        /// </summary>
        private SortedDictionary<string, List<CalcSetBuilderModel>> treeModel;
        private readonly bool readOnlyMode;

        private IContainer components;
        private TreeList calcSetSpecChTree;
        private TreeListColumn nameColumn;
        private TreeListColumn calculateColumn;
        private TreeListColumn exportColumn;
        private TreeListColumn exportUnit;
        private TreeListColumn exportDataType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit treeCheckBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox treeComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemUnitComboBox;

        /// <summary>
        /// Raised with the current flag count and a constant true after a node move, a bulk mark or
        /// a cell edit.
        /// </summary>
        public event Action<int, bool> ModelChanged;

        public CalcSetViewModel CalcSetModel
        {
            // Clears and refills the view model held since construction, so the caller gets that
            // same instance back, not a copy. Only the second tree level is read, so section nodes
            // add nothing. Lists follow the on-screen node order, which means MoveFocusedNode
            // changes the output order.
            get
            {
                viewModel.CalculationRoots.Clear();
                viewModel.ExportChannels.Clear();

                foreach (TreeListNode sectionNode in calcSetSpecChTree.Nodes)
                {
                    foreach (TreeListNode channelNode in sectionNode.Nodes)
                    {
                        var currentChannelModel = channelNode.Tag as CalcSetBuilderModel;
                        if (currentChannelModel == null)
                            continue;

                        // Channels are identified as "Section:Name"; a channel with both flags set
                        // appears in both lists.
                        if (currentChannelModel.Calculate)
                            viewModel.CalculationRoots.Add($"{currentChannelModel.Section}:{currentChannelModel.Name}");

                        if (currentChannelModel.Export)
                            viewModel.ExportChannels.Add(new OutputChannel(
                                $"{currentChannelModel.Section}:{currentChannelModel.Name}",
                                currentChannelModel.ExportDataType,
                                currentChannelModel.ExportUnit,
                                currentChannelModel.PatternPermutationType));
                    }
                }
                return viewModel;
            }
        }

        public CalcSetSettingsControl(CalcSetViewModel model, bool isReadOnly)
        {
            // With a null model the designer setup and tree are skipped, so the control stays
            // empty; MoveFocusedNode checks for the missing tree.
            if (model == null)
                return;

            readOnlyMode = isReadOnly;
            viewModel = model;
            markedNodes = model.CalculationRoots.Count + model.ExportChannels.Count;
            // The designer setup must run first, because InitializeTree writes into the columns
            // and editors it creates.
            InitializeComponent();
            InitializeTree();
        }

        public void MoveFocusedNode(NodeMoveDirection direction)
        {
            if (calcSetSpecChTree == null || calcSetSpecChTree.FocusedNode == null)
                return;

            try
            {
                // The direction value is added to the node's index as an offset. Any exception
                // from the tree is shown in a message box instead of propagating.
                calcSetSpecChTree.SetNodeIndex(
                    calcSetSpecChTree.FocusedNode,
                    calcSetSpecChTree.GetNodeIndex(calcSetSpecChTree.FocusedNode) + (int)direction);

                ModelChanged.Invoke(markedNodes, true);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(
                    ex.Message,
                    Strings.CalcSetGenerationFailed,
                    System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The enum value doubles as the column index, so it must match the positions NodeSetValue
        /// writes (1 for calculate, 2 for export). Example: for a section with three channels, one
        /// of them exported, MarkAllChannels(Export, true) adds 2 to the count.
        /// </summary>
        public void MarkAllChannels(CalcSetChannelType type, bool value)
        {
            foreach (TreeListNode sectionNode in calcSetSpecChTree.Nodes)
            {
                // The section node's own cell is set too, but its tag model is left unchanged.
                sectionNode.SetValue((int)type, value);
                foreach (TreeListNode channelNode in sectionNode.Nodes)
                {
                    // The count is adjusted only for cells whose current value differs, so marking
                    // twice does not count twice.
                    if ((bool)channelNode[(int)type] != value)
                        markedNodes += value ? 1 : -1;

                    channelNode[(int)type] = value;
                    CalcSetBuilderModel chModel = channelNode.Tag as CalcSetBuilderModel;
                    switch (type)
                    {
                        case CalcSetChannelType.CalculationRoot:
                            chModel.Calculate = value;
                            break;
                        case CalcSetChannelType.Export:
                            chModel.Export = value;
                            break;
                    }
                }
            }
            ModelChanged.Invoke(markedNodes, true);
        }

        private void InitializeTree()
        {
            // In read-only mode no cell can be edited, so only the bulk and move methods change
            // the model.
            calcSetSpecChTree.OptionsBehavior.ReadOnly = readOnlyMode;

            // These captions are what TreeListCellValueChanged and ChangeCellValue compare against
            // to tell columns apart, so they must be set before any edit can happen.
            nameColumn.Caption = Strings.CalcSetBuilder_NameColumnName;
            calculateColumn.Caption = Strings.CalcSetBuilder_CalculateColumnName;
            exportColumn.Caption = Strings.CalcSetBuilder_ExportColumnName;
            exportUnit.Caption = Strings.CalcSetBuilder_ExportUnitColumnName;
            exportDataType.Caption = Strings.CalcSetBuilder_ExportDataTypeColumnName;

            foreach (DataType type in Enum.GetValues(typeof(DataType)))
            {
                // Null is left out of the data type choices because NodeSetValue treats it as "no
                // data type".
                if (type.Equals(DataType.Null))
                    continue;

                treeComboBox.Items.Add(type);
            }
            treeComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            BuildTreeModel();
            foreach (var section in treeModel)
            {
                // Sections whose key is not an EquationSection in the source library are skipped,
                // together with all their channels.
                if (!(viewModel.SourceLibrary.Sections[section.Key] is EquationSection eqSection))
                    continue;

                // The section's own model carries the section as its Tag, which is how the edit
                // handlers tell section rows from channel rows.
                var sectionModel = new CalcSetBuilderModel(
                    eqSection.Name,
                    DataType.Null,
                    null,
                    eqSection.Name,
                    PatternPermutationType.None,
                    eqSection);
                var sectionNode = calcSetSpecChTree.AppendNode(null, null, sectionModel);

                // Sections start unchecked and are checked below only when every channel is marked.
                NodeSetValue(sectionNode, section.Key, false, false);
                int calculateStatus = 0;
                int exportStatus = 0;

                foreach (var channel in section.Value)
                {
                    var channelNode = calcSetSpecChTree.AppendNode(null, sectionNode, channel);
                    if (channel.Calculate)
                        calculateStatus++;
                    if (channel.Export)
                        exportStatus++;
                    NodeSetValue(channelNode, channel.Name, channel.Calculate, channel.Export, channel.ExportUnit, channel.ExportDataType);
                }

                // A section box is checked only when the count of flagged channels equals its
                // child count; for example, two of three channels calculated leaves it unchecked.
                if (sectionNode.Nodes.Count == calculateStatus)
                    sectionNode.SetValue((int)CalcSetChannelType.CalculationRoot, true);
                if (sectionNode.Nodes.Count == exportStatus)
                    sectionNode.SetValue((int)CalcSetChannelType.Export, true);
            }
            calcSetSpecChTree.OptionsCustomization.AllowSort = false;
            calcSetSpecChTree.OptionsCustomization.AllowFilter = false;
            // Gives the name column a third of the control's width, for example 652 of the
            // designer's 1958 pixels.
            nameColumn.Width = Width / 3;
        }

        /// <summary>
        /// Decides per cell whether an editor may open. Name cells and section unit cells are never
        /// editable. For a channel's unit cell, the unit list is filled just before the editor
        /// opens.
        /// </summary>
        private void TreeListShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                TreeList list = sender as TreeList;
                if (list == null)
                    return;

                TreeListColumn editColumn = list.FocusedColumn;
                if (editColumn == null)
                    return;

                var refchannel = list.FocusedNode?.Tag as CalcSetBuilderModel;
                // Rows whose model Tag is not an EquationStorageEntity get no checks, so the
                // editor opens normally.
                if (!(refchannel?.Tag is EquationStorageEntity refEntity))
                    return;

                if (refEntity is EquationSection &&
                    editColumn == exportUnit)
                {
                    e.Cancel = true;
                    return;
                }

                if (editColumn == nameColumn)
                {
                    e.Cancel = true;
                    return;
                }

                var currentChannel = list.FocusedNode?.Tag as CalcSetBuilderModel;
                if (currentChannel == null)
                    return;

                if (refEntity is EquationChannel refToChannel &&
                    editColumn == exportUnit)
                {
                    // The unit combo box is shared by every row, so it is cleared and refilled for
                    // the focused channel each time.
                    repositoryItemUnitComboBox.Items.Clear();
                    var requiredUnit = currentChannel.ExportUnit;

                    // Получение списка единиц измерения для заданного канала.
                    string errorInfo;
                    Tuple<string, string[]>[] getResult;
                    // A non-empty returned string means the lookup failed; otherwise getResult
                    // holds one entry per match for the current unit.
                    errorInfo = refToChannel.Core.UnitProvider.GetInitialUnitList(requiredUnit, out getResult);

                    // Если при поиске единиц получили ошибку, выводим её и перестаём обрабатывать данный запрос.
                    if (!string.IsNullOrWhiteSpace(errorInfo))
                    {
                        XtraMessageBox.Show(
                            errorInfo,
                            Strings.UnitRelationsNotFound,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);

                        // Логируем ошибку.
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.UniversalErrorMessage, LogLevel.Error, errorInfo);
                        return;
                    }

                    // More than one match makes the unit ambiguous, so the list stays empty and a
                    // message reports how many matches were found.
                    if (getResult.Length > 1)
                    {
                        errorInfo = string.Format(Strings.UnitRelationsAmbiguityOfUnit_0_ItUsedInPhysDims_1, requiredUnit, getResult.Length);
                        XtraMessageBox.Show(
                            errorInfo,
                            Strings.UnitRelationsNotFound,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }

                    // With exactly one match its unit names become the choices; with none the list
                    // stays empty.
                    if (getResult.Length == 1)
                        repositoryItemUnitComboBox.Items.AddRange(getResult[0].Item2);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Wired to CellValueChanging, so it runs as the cell changes and reads the new value from
        /// e.Value. Any exception is shown in a message box instead of propagating.
        /// </summary>
        private void TreeListCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                CalcSetBuilderModel refChannel = e.Node?.Tag as CalcSetBuilderModel;
                if (refChannel == null)
                    return;

                // Получаем имя текущей колонки - значение, подлежащее обновлению.
                string editedData = e.Column?.Caption;
                if (string.IsNullOrWhiteSpace(editedData))
                    return;

                if (refChannel.Tag is EquationSection)
                {
                    // A section edit is pushed down to the section cell and every child cell and
                    // model, so one click sets all of its channels.
                    e.Node.SetValue(e.Column, e.Value);
                    foreach (TreeListNode channelNode in e.Node.Nodes)
                    {
                        channelNode.SetValue(e.Column, e.Value);
                        if (channelNode.Tag is CalcSetBuilderModel currentChannelModel)
                            ChangeCellValue(editedData, currentChannelModel, e);
                    }
                }
                else if (refChannel.Tag is EquationChannel)
                {
                    ChangeCellValue(editedData, refChannel, e);
                }

                ModelChanged.Invoke(markedNodes, true);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Strings.CalcSetGenerationFailed, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Export channels are added first, then calculation roots. A channel found in both lists
        /// becomes one model with both flags set rather than two entries. Names not found in the
        /// source library are dropped.
        /// </summary>
        private void BuildTreeModel()
        {
            treeModel = new SortedDictionary<string, List<CalcSetBuilderModel>>();

            // Добавляем экспортируемые каналы.
            foreach (OutputChannel outChl in viewModel.ExportChannels)
            {
                EquationChannel equChnl = ELReusableOperations.GetChannelByName(outChl.ChannelIndentifier, viewModel.SourceLibrary);
                if (equChnl == null)
                    continue;

                var chnlModel = new CalcSetBuilderModel(outChl.Channel, outChl.DataType, outChl.Unit, outChl.Section, outChl.PermutationType, equChnl)
                {
                    Export = true
                };

                // The first channel seen for a section creates its list, so the duplicate check is
                // only needed for later entries.
                if (!treeModel.ContainsKey(outChl.Section))
                {
                    treeModel.Add(outChl.Section, new List<CalcSetBuilderModel> { chnlModel });
                    continue;
                }

                CalcSetBuilderModel calcModel;
                calcModel = treeModel[outChl.Section].Find(c => c.Equals(chnlModel));
                if (calcModel == null)
                    treeModel[outChl.Section].Add(chnlModel);
                else
                    calcModel.Export = true;
            }

            // Добавляем каналы расчета.
            foreach (string calcChnl in viewModel.CalculationRoots)
            {
                EquationChannel equChannel = ELReusableOperations.GetChannelByName(calcChnl, viewModel.SourceLibrary);
                if (equChannel == null)
                    continue;

                // Calculation roots take their data type, unit and section from the library
                // channel itself, while export entries keep the values stored in the
                // OutputChannel.
                var chnlModel = new CalcSetBuilderModel(equChannel.Name,
                                                        equChannel.DataType,
                                                        equChannel.Unit,
                                                        equChannel.Section.Name,
                                                        equChannel.PermutationType,
                                                        equChannel)
                {
                    Calculate = true
                };

                if (!treeModel.ContainsKey(equChannel.Section.Name))
                {
                    treeModel.Add(equChannel.Section.Name, new List<CalcSetBuilderModel> { chnlModel });
                    continue;
                }

                CalcSetBuilderModel calcModel;
                calcModel = treeModel[equChannel.Section.Name].Find(c => c.Equals(chnlModel));
                if (calcModel == null)
                    treeModel[equChannel.Section.Name].Add(chnlModel);
                else
                    calcModel.Calculate = true;
            }
        }

        /// <summary>
        /// Column indexes 0–4 follow the column order added in InitializeComponent. Unit and data
        /// type are written only when given, so section rows leave those cells empty.
        /// </summary>
        private void NodeSetValue(TreeListNode node, string name, bool calculate, bool export,
            string unit = null, DataType dataType = DataType.Null)
        {
            node.SetValue(0, name);
            node.SetValue(1, calculate);
            node.SetValue(2, export);
            if (!string.IsNullOrWhiteSpace(unit))
                node.SetValue(3, unit);
            if (dataType != DataType.Null)
                node.SetValue(4, dataType);
        }

        /// <summary>
        /// Matches the column by its localized caption. Check values are parsed from their text,
        /// and the count moves only when a flag really changes. Unit and data type values are cast
        /// directly from the edited value.
        /// </summary>
        private void ChangeCellValue(string columnName, CalcSetBuilderModel calcSetModel, CellValueChangedEventArgs e)
        {
            if (columnName.Equals(Strings.CalcSetBuilder_CalculateColumnName))
                if (bool.TryParse(e.Value.ToString(), out bool calcValue))
                    if (calcSetModel.Calculate != calcValue)
                    {
                        calcSetModel.Calculate = calcValue;
                        markedNodes += calcValue ? 1 : -1;
                    }

            if (columnName.Equals(Strings.CalcSetBuilder_ExportColumnName))
                if (bool.TryParse(e.Value.ToString(), out bool exportValue))
                    if (calcSetModel.Export != exportValue)
                    {
                        calcSetModel.Export = exportValue;
                        markedNodes += exportValue ? 1 : -1;
                    }

            if (columnName.Equals(Strings.CalcSetBuilder_ExportUnitColumnName))
                calcSetModel.ExportUnit = (string)e.Value;

            if (columnName.Equals(Strings.CalcSetBuilder_ExportDataTypeColumnName))
                calcSetModel.ExportDataType = (DataType)e.Value;
        }

        /// <summary>
        /// Releases designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup for the tree, its five columns and the check box and combo editors. The
        /// column order fixes the indexes used by NodeSetValue and MarkAllChannels, and the English
        /// captions here are replaced by localized ones in InitializeTree.
        /// </summary>
        private void InitializeComponent()
        {
            this.calcSetSpecChTree = new DevExpress.XtraTreeList.TreeList();
            this.nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.calculateColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeCheckBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.exportColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.exportUnit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.exportDataType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemUnitComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.calcSetSpecChTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemUnitComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // calcSetSpecChTree
            // 
            this.calcSetSpecChTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.nameColumn,
            this.calculateColumn,
            this.exportColumn,
            this.exportUnit,
            this.exportDataType});
            this.calcSetSpecChTree.Cursor = System.Windows.Forms.Cursors.Default;
            this.calcSetSpecChTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calcSetSpecChTree.FixedLineWidth = 5;
            this.calcSetSpecChTree.HorzScrollStep = 7;
            this.calcSetSpecChTree.Location = new System.Drawing.Point(0, 0);
            this.calcSetSpecChTree.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.calcSetSpecChTree.MinWidth = 50;
            this.calcSetSpecChTree.Name = "calcSetSpecChTree";
            this.calcSetSpecChTree.OptionsCustomization.AllowSort = false;
            this.calcSetSpecChTree.OptionsFilter.AllowFilterEditor = false;
            this.calcSetSpecChTree.OptionsFilter.AllowMRUFilterList = false;
            this.calcSetSpecChTree.OptionsMenu.ShowAutoFilterRowItem = false;
            this.calcSetSpecChTree.OptionsView.ShowIndicator = false;
            this.calcSetSpecChTree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.treeCheckBox,
            this.treeComboBox,
            this.repositoryItemUnitComboBox});
            this.calcSetSpecChTree.Size = new System.Drawing.Size(1958, 858);
            this.calcSetSpecChTree.TabIndex = 0;
            this.calcSetSpecChTree.TreeLevelWidth = 45;
            this.calcSetSpecChTree.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.TreeListCellValueChanged);
            this.calcSetSpecChTree.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.TreeListShowingEditor);
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = "Name";
            this.nameColumn.FieldName = "Name";
            this.nameColumn.MinWidth = 50;
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsColumn.AllowEdit = false;
            this.nameColumn.OptionsColumn.AllowFocus = false;
            this.nameColumn.OptionsColumn.AllowMove = false;
            this.nameColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.nameColumn.OptionsColumn.AllowSort = false;
            this.nameColumn.OptionsColumn.ReadOnly = true;
            this.nameColumn.OptionsFilter.AllowAutoFilter = false;
            this.nameColumn.OptionsFilter.AllowFilter = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            this.nameColumn.Width = 1037;
            // 
            // calculateColumn
            // 
            this.calculateColumn.Caption = "Calculate";
            this.calculateColumn.ColumnEdit = this.treeCheckBox;
            this.calculateColumn.FieldName = "Calculate";
            this.calculateColumn.MinWidth = 50;
            this.calculateColumn.Name = "calculateColumn";
            this.calculateColumn.OptionsColumn.AllowSort = false;
            this.calculateColumn.OptionsFilter.AllowAutoFilter = false;
            this.calculateColumn.OptionsFilter.AllowFilter = false;
            this.calculateColumn.Visible = true;
            this.calculateColumn.VisibleIndex = 1;
            this.calculateColumn.Width = 205;
            // 
            // treeCheckBox
            // 
            this.treeCheckBox.AutoHeight = false;
            this.treeCheckBox.Name = "treeCheckBox";
            // 
            // exportColumn
            // 
            this.exportColumn.Caption = "Export";
            this.exportColumn.ColumnEdit = this.treeCheckBox;
            this.exportColumn.FieldName = "Export";
            this.exportColumn.MinWidth = 50;
            this.exportColumn.Name = "exportColumn";
            this.exportColumn.OptionsColumn.AllowSort = false;
            this.exportColumn.OptionsFilter.AllowAutoFilter = false;
            this.exportColumn.OptionsFilter.AllowFilter = false;
            this.exportColumn.Visible = true;
            this.exportColumn.VisibleIndex = 2;
            this.exportColumn.Width = 215;
            // 
            // exportUnit
            // 
            this.exportUnit.Caption = "Export Unit";
            this.exportUnit.ColumnEdit = this.repositoryItemUnitComboBox;
            this.exportUnit.FieldName = "Export Unit";
            this.exportUnit.MinWidth = 50;
            this.exportUnit.Name = "exportUnit";
            this.exportUnit.OptionsColumn.AllowSort = false;
            this.exportUnit.Visible = true;
            this.exportUnit.VisibleIndex = 3;
            this.exportUnit.Width = 237;
            // 
            // exportDataType
            // 
            this.exportDataType.Caption = "Export DataType";
            this.exportDataType.ColumnEdit = this.treeComboBox;
            this.exportDataType.FieldName = "Export DataType";
            this.exportDataType.MinWidth = 50;
            this.exportDataType.Name = "exportDataType";
            this.exportDataType.OptionsColumn.AllowMove = false;
            this.exportDataType.OptionsColumn.AllowSort = false;
            this.exportDataType.OptionsFilter.AllowAutoFilter = false;
            this.exportDataType.OptionsFilter.AllowFilter = false;
            this.exportDataType.Visible = true;
            this.exportDataType.VisibleIndex = 4;
            this.exportDataType.Width = 257;
            // 
            // treeComboBox
            // 
            this.treeComboBox.AutoHeight = false;
            this.treeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.treeComboBox.Name = "treeComboBox";
            // 
            // repositoryItemUnitComboBox
            // 
            this.repositoryItemUnitComboBox.AutoHeight = false;
            this.repositoryItemUnitComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemUnitComboBox.Name = "repositoryItemUnitComboBox";
            // 
            // CalcSetSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.calcSetSpecChTree);
            this.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.Name = "CalcSetSettingsControl";
            this.Size = new System.Drawing.Size(1958, 858);
            ((System.ComponentModel.ISupportInitialize)(this.calcSetSpecChTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemUnitComboBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
