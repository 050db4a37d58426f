/*
 * Shows the properties of an equation storage chosen in a tree: name, description, layer list,
 * revision history and, for calculation sets, a calculate-and-export panel. SetModel keeps the
 * selected node and its storage, switches between the flat grids used for libraries and the
 * collapsible groups used for calculation sets, then FillControls loads whichever pair of grids is
 * active and rebuilds the calc-set panel. Changes to the shared Manager editor state enable or
 * disable the inputs and that panel. Description edits are written back to the storage when the
 * editor validates, and the owning tree list is flagged as changed.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Views.Grid;

    using BRARANIX.LabCalc.Environment.Localizaton;

    using Models;
    using DevExpress.XtraGrid;

    /// <summary>
    /// Contains controles for displaying.
    /// </summary>
    public partial class StoragePropertiesControl : XtraUserControl
    {
        /// <summary>
        /// Fill brush that TagsTokenEditPropertiesCustomDrawTokenBackground paints behind tokens
        /// that are not checked.
        /// </summary>
        private readonly Brush tokenTextBackGroundColor = Brushes.LightSkyBlue;
        /// <summary>
        /// Maps each storage icon type to an icon file. InitializeControls loads the files into
        /// ImageList in this order, and GetNodeIconId returns a position in this list as the
        /// ImageList index, so the two orders must stay aligned.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>
                                                                       {
                                                                           new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SingleFileStorage, "EquationStorageFile.ico"),
                                                                           new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.MultipleFileStorage, "EquationStorageMultiFiles.ico")
                                                                       };

        /// <summary>
        /// Storage shown now; null after SetModel receives an empty selection, which is why the
        /// layer and description paths test for it.
        /// </summary>
        private BRARANIX.LabCalc.Equation.Library.DataModel.EquationStorage equationStorage;
        private bool isReadOnly;
        /// <summary>
        /// Node that supplied the storage, kept so a description edit can mark its tree list as
        /// changed.
        /// </summary>
        private EquationEntityTreeListNode equationNode;
        /// <summary>
        /// Inputs that are enabled or disabled together when the editor state changes; it holds
        /// only the designer-created editors and grids, not the calc-set panel.
        /// </summary>
        private List<object> controls;
        /// <summary>
        /// Calc-set panel currently hosted in calculateAndExportLayout; it is disposed and replaced
        /// on each calc-set selection, and stays null until a calc set is first shown.
        /// </summary>
        private CalcSetSettingsControl calculateAndExportControl;

        /// <summary>
        /// Controls constructor.
        /// </summary>
        public StoragePropertiesControl()
        {
            // Designer fields must exist before InitializeControls sets their texts, tags and
            // mouse handlers.
            InitializeComponent();
            InitializeControls();
            controls = new List<object> { NameTextEdit, DescriptionMemoEdit, layersGridControl, historyGridControl, calcSetLayersGridControl, calcSetHistoryGridControl };
            // Manager.Instance is shared, so this control follows editor state changes raised
            // anywhere in the editor from construction on.
            Manager.Instance.OnEditorStateChanged += OnEditorStateChanged_EventHandler;
        }

        /// <summary>
        /// Gets or sets a value indicating whether properties controls are enable to edit.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                isReadOnly = value;
                // Default leaves read-only to each item's own setting rather than forcing it to
                // False.
                LayoutControl.OptionsView.IsReadOnly = value ? global::DevExpress.Utils.DefaultBoolean.True : global::DevExpress.Utils.DefaultBoolean.Default;
                // The name is never editable here, whatever value is assigned; FillControls sets
                // the same thing again on every selection.
                NameTextEdit.ReadOnly = true;
                DescriptionMemoEdit.ReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// Displays data for selected node.
        /// </summary>
        /// <param name="e">Node data arguments.</param>
        public void SetModel(EntityNodeEventArgs e)
        {
            // A missing argument, node or tag counts as no selection: the storage is dropped and
            // the name, description and library history grid are emptied.
            if (e != null && e.Node != null && e.Node.Tag != null)
            {
                equationNode = e.Node;
                // The tag is cast with as, so a tag of another type leaves equationStorage null.
                equationStorage = e.Node.Tag as BRARANIX.LabCalc.Equation.Library.DataModel.EquationStorage;
            }
            else
            {
                equationStorage = null;
                ClearControls();
                return;
            }
            // Visibility must be switched before FillControls, which picks its grids from the same
            // IsCalcSet flag.
            SwitchFormControls();
            // The description follows IsReadOnly on every selection.
            DescriptionMemoEdit.ReadOnly = isReadOnly;
            FillControls();
        }

        /// <summary>
        /// Switch visibility of controls when node is Storage or CalcSet.
        /// </summary>
        private void SwitchFormControls()
        {
            // The two branches are mirror images: a calc set shows the three collapsible groups
            // and hides the flat layers and history items, and a library does the reverse.
            if (equationStorage.IsCalcSet)
            {
                calculateAndExportLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layersLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                historyLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem1.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                GridLayoutControlItem.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                

                TitleLabelControl.Text = string.Format($"{Strings.EquationStorageLabel} ({Strings.CalculationSet})");
            }
            else
            {
                calculateAndExportLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layersLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                historyLayout.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem1.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                GridLayoutControlItem.Visibility = global::DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                TitleLabelControl.Text = string.Format($"{Strings.EquationStorageLabel} ({Strings.EquationLibrary})");
            }
        }

        /// <summary>
        /// Clears all controls on form.
        /// </summary>
        private void ClearControls()
        {
            NameTextEdit.Text = string.Empty;
            DescriptionMemoEdit.Text = string.Empty;
            historyGridControl.BeginUpdate();
            historyGridControl.DataSource = null;
            historyGridControl.EndUpdate();
        }

        /// <summary>
        /// Changes focus if editor state chages.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void OnEditorStateChanged_EventHandler(object sender, EventArgs e)
        {
            // Only Normal and SelectionChannels change anything; any other state leaves every
            // control as it was.
            EditorState editorState = Manager.Instance.EditorState;
            switch (editorState)
            {
                case EditorState.Normal:
                    // Items are dynamic because the list is typed as object; each one is an editor
                    // or grid exposing Enabled.
                    foreach (dynamic item in controls)
                    {
                        item.Enabled = true;
                    }

                    if (calculateAndExportControl != null)
                    {
                        calculateAndExportControl.Enabled = true;
                    }

                    break;
                case EditorState.SelectionChannels:
                    foreach (dynamic item in controls)
                    {
                        // While channels are being selected the property inputs are disabled, so a
                        // channel choice cannot also change this storage.
                        item.Enabled = false;                       
                    }

                    if (calculateAndExportControl != null)
                    {
                        calculateAndExportControl.Enabled = false;
                    }

                    break;
            }
        }

        /// <summary>
        /// Fills calcSet or equation library controls.
        /// </summary>
        private void FillControls()
        {
            // The icon type depends on whether the provider has any patches; a type missing from
            // icons yields index -1.
            TitleLabelControl.Appearance.ImageIndex = GetNodeIconId(TreeViewIconsManager.GetStorageIconType(equationStorage, equationStorage.Provider.StackOfPatches.Length > 0));
            NameTextEdit.Text = equationStorage.Name;
            NameTextEdit.ReadOnly = true;
            DescriptionMemoEdit.Text = equationStorage.Description;

            GridControl gridControlHistory = null;
            GridView gridViewHistory = null;
            GridControl gridControlLayers = null;
            GridView gridViewLayers = null;
            // Calc sets and libraries own separate grid pairs, and the two fill methods below are
            // handed whichever pair is visible.
            if (equationStorage.IsCalcSet)
            {
                gridControlHistory = calcSetHistoryGridControl;
                gridViewHistory = calcSetHistoryGridView;
                gridControlLayers = calcSetLayersGridControl;
                gridViewLayers = calcSetLayersGridView;
            }
            else
            {
                gridControlHistory = historyGridControl;
                gridViewHistory = historyGridView;
                gridControlLayers = layersGridControl;
                gridViewLayers = layersGridView;
            }

            SetPatchLayers(gridControlLayers, gridViewLayers);
            SetHistoryLayers(gridControlHistory, gridViewHistory);
            // Runs last and does nothing for a library, so a panel built for an earlier calc set
            // stays in the hidden group.
            SetCalculateAndExport();
        }

        /// <summary>
        /// Fills calculate and export controls and count labels.
        /// </summary>
        private void SetCalculateAndExport()
        {
            if (equationStorage.IsCalcSet)
            {
                // The storage is passed twice, once per constructor slot, with an empty string in
                // between.
                var model = new CalcSetViewModel(equationStorage, string.Empty, equationStorage);

                if (calculateAndExportControl != null)
                {
                    // The previous panel is disposed before the new one is made, so each calc-set
                    // selection leaves only one live panel.
                    calculateAndExportControl.Dispose();
                }

                calculateAndExportControl = new CalcSetSettingsControl(model, true);

                var calculateAndExport = new DevExpress.XtraLayout.LayoutControlItem { Control = calculateAndExportControl };
                calculateAndExport.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
                // Keeps the default minimum width but makes the panel at least 110 pixels tall.
                calculateAndExport.MinSize = new Size(calculateAndExport.MinSize.Width, 110);

                // Clearing first removes the layout item that hosted the disposed panel, so the
                // group always holds exactly one item.
                calculateAndExportLayout.Items.Clear();
                calculateAndExportLayout.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { calculateAndExport });

                // A panel created during channel selection starts disabled, as
                // OnEditorStateChanged_EventHandler would have left it.
                if (Manager.Instance.EditorState == EditorState.SelectionChannels)
                {
                    calculateAndExportControl.Enabled = false;
                }

                // The group caption shows two counts, the calculation roots and the export
                // channels of the new model, e.g. 3 and 5 fill the format with those numbers.
                calculateAndExportLayout.Text = string.Format(Strings.CalculateAndExportChannelsWithCounter, model.CalculationRoots.Count, model.ExportChannels.Count);
            }
        }

        /// <summary>
        /// Initializes controls.
        /// </summary>
        private void InitializeControls()
        {
            // Icon files are looked up under the application's base directory.
            String startPath = AppDomain.CurrentDomain.BaseDirectory;
            string[] fileNames = new string[icons.Count];
            for (int i = 0; i < icons.Count; i++)
            {
                fileNames[i] = icons[i].Item2;
            }

            // Loads the icon files into the designer's ImageList, which already holds a
            // NotFound.ico entry from resources.
            BRARANIX.LabCalc.Environment.UIImageLoader.DynamicImageListLoad(startPath, fileNames, ImageList);

            NameLayoutControlItem.Text = Strings.NameLabel;
            DescriptionLayoutControlItem.Text = Strings.DescriptionLabel;

            layersGridControl.Tag = Strings.LayersLabel;
            GridLayoutControlItem.Text = Strings.HistoryLabel;

            TitleLabelControl.Text = Strings.EquationStorageLabel;

            // Counter captions start at zero; SetPatchLayers, SetHistoryLayers and
            // SetCalculateAndExport replace them with real counts.
            calculateAndExportLayout.Text = string.Format(Strings.CalculateAndExportChannelsWithCounter, 0, 0);
            layersLayout.Text = string.Format(Strings.LayersWithCounter, 0);
            historyLayout.Text = string.Format(Strings.HistoryWithCounter, 0);

            // Both layer grids share one MouseDown handler for following layer links.
            layersGridView.MouseDown += LinkedToExplorerGeneric.NavigateToLink;
            calcSetLayersGridView.MouseDown += LinkedToExplorerGeneric.NavigateToLink;
        }

        /// <summary>
        /// Sets layers list for storage.
        /// </summary>
        /// <param name="control">Layers grid control.</param>
        /// <param name="gridView">Layers grid view.</param>
        private void SetPatchLayers(GridControl control, GridView gridView)
        {
            try
            {
                // Without a provider or a provider connection there are no layers to show, and the
                // grid keeps its earlier data.
                if ((equationStorage == null) || (equationStorage.Provider == null) || string.IsNullOrWhiteSpace(equationStorage.Provider.Connection))
                {
                    return;
                }

                List<string> connections = new List<string>();
                // Collects the connection of every patch that has one, in stack order; duplicates
                // among patches are kept.
                foreach (BRARANIX.LabCalc.Equation.Library.Storage.IEquationAccessor item in equationStorage.Provider.StackOfPatches)
                {
                    if ((item != null) && !string.IsNullOrWhiteSpace(item.Connection))
                    {
                        connections.Add(item.Connection);
                    }
                }

                string databaseConnection = equationStorage.Provider.Connection;
                // The provider's own connection is appended only when no patch already uses it,
                // e.g. patches A and B with connection C give A, B, C, while connection B gives
                // just A, B.
                if (!connections.Contains(databaseConnection))
                {
                    connections.Add(equationStorage.Provider.Connection);
                }

                List<LayerModel> items = GenerateLayerModels.GetLayeredModel(connections);

                // GetLayeredModel returns the layers in reverse aggregative order,
                // so reverse them to show the layers in the expected order.
                items.Reverse();

                control.BeginUpdate();
                gridView.OptionsCustomization.AllowSort = false;
                control.DataSource = items;

                // Grouping and order
                gridView.Columns[0].GroupFormat.FormatType = global::DevExpress.Utils.FormatType.None;
                // Custom sort mode with no sort order keeps the rows in list order.
                gridView.Columns[0].SortMode = global::DevExpress.XtraGrid.ColumnSortMode.Custom;
                gridView.Columns[0].SortOrder = global::DevExpress.Data.ColumnSortOrder.None;

                // Caption counts the layer models returned, which need not equal the number of
                // connections.
                layersLayout.Text = string.Format(Strings.LayersWithCounter, items.Count);
            }
            catch (Exception)
            {
            }
            finally
            {
                // EndUpdate runs on every exit path, including the early return and a swallowed
                // exception.
                control.EndUpdate();
            }
        }

        /// <summary>
        /// Sets history layers list for storage.
        /// </summary>
        /// <param name="control">History grid control.</param>
        /// <param name="gridView">History grid view.</param>
        private void SetHistoryLayers(GridControl control, GridView gridView)
        {
            // Each revision becomes one row; version and time are turned into strings before
            // display.
            List<HistoryLayerModel> items = new List<HistoryLayerModel>();
            foreach (BRARANIX.LabCalc.Equation.Library.DataModel.EquationStorageRevision item in equationStorage.History)
            {
                items.Add(new HistoryLayerModel { Author = item.Author, Revision = item.Revision, Version = item.Version.ToString(), Time = item.Time.ToString() });
            }

            control.BeginUpdate();
            try
            {
                control.DataSource = items;

                // Grouping and order
                gridView.Columns[2].GroupIndex = 0;
                gridView.Columns[2].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                // Row handle -1 is the first group row, so only the top group opens while the
                // others stay collapsed.
                gridView.ExpandGroupRow(-1);

                // Counts revisions, not groups.
                historyLayout.Text = string.Format(Strings.HistoryWithCounter, items.Count);
            }
            finally
            {
                control.EndUpdate();
            }
        }

        /// <summary>
        /// Gets node icon id in imageList.
        /// </summary>
        /// <param name="iconType">Icon type.</param>
        /// <returns>Node icon id in imageList.</returns>
        private int GetNodeIconId(TreeViewIconTypes iconType)
        {
            // Returns -1 when the type is not in icons.
            return icons.FindIndex(item => item.Item1 == iconType);
        }

        private void TagsTokenEditValidateToken(object sender, TokenEditValidateTokenEventArgs e)
        {
            // Every token typed into the tag editor is accepted.
            e.IsValid = true;
        }

        private void TagsTokenEditPropertiesCustomDrawTokenBackground(object sender, TokenEditCustomDrawTokenBackgroundEventArgs e)
        {
            var tokenEdit = (TokenEdit)sender;
            // A checked token keeps the default background; only unchecked tokens get the fill.
            foreach (var item in tokenEdit.CheckedItems)
            {
                if (e.Info.Token.Equals(item))
                {
                    return;
                }
            }

            e.Graphics.FillRectangle(this.tokenTextBackGroundColor, e.Info.Bounds);
        }

        /// <summary>
        /// Processes GridControl key to navigate on another edit.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void LayersGridControlProcessGridKey(object sender, KeyEventArgs e)
        {
            // Lets Tab leave a grid from its edge instead of cycling inside it.
            if (e.KeyCode == Keys.Tab)
            {
                var gridControl = sender as GridControl;
                if (gridControl == null)
                {
                    return;
                }

                var gridView = gridControl.FocusedView as GridView;

                if (gridView == null)
                {
                    return;
                }

                // Forward Tab leaves from the last row; Shift+Tab leaves only from the first row
                // when focus is in the first visible column. Other modifier combinations stay in
                // the grid.
                if ((e.Modifiers == Keys.None && gridView.IsLastRow) || (e.Modifiers == Keys.Shift && gridView.IsFirstRow && gridView.FocusedColumn.VisibleIndex == 0))
                {
                    // Closing the editor first commits a pending cell edit before focus moves
                    // away.
                    if (gridView.IsEditing)
                    {
                        gridView.CloseEditor();
                    }

                    // Arguments are forward, tab-stop controls only, nested controls included and
                    // wrap around; forward is true only without modifiers.
                    gridControl.SelectNextControl(gridControl, e.Modifiers == Keys.None ? true : false, true, true, true);
                    // Marks the key handled so the grid does not also move its own focus.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Updates description property for node.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">Event data.</param>
        private void DescriptionMemoEdit_Validating(object sender, CancelEventArgs e)
        {
            var control = sender as MemoEdit;
            if (control == null)
            {
                return;
            }

            // Nothing is written when no storage is shown or the text is unchanged, so merely
            // leaving the editor does not flag the tree as changed.
            if (equationStorage == null || equationStorage.Description.Equals(control.Text))
            {
                return;
            }

            // The new description goes straight into the storage object, and the owning tree list
            // is flagged as changed.
            equationStorage.Description = control.Text;
            (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
        }
    }
}
