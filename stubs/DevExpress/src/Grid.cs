// Stands in for DevExpress.XtraGrid (.Views.Grid, .Views.Base, .Columns, .Views.WinExplorer) and DevExpress.XtraVerticalGrid
// (.Rows, .Events), written from the project's callers. A GridControl shows its DataSource in a DataGridView laid out
// by its main view's columns; a PropertyGridControl shows a row per property of its SelectedObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }

    public class GridLevelTree : GridLevelNode { }

    /// <summary>Shows the rows of its DataSource in a DataGridView, with the columns of its main view.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        BaseView mainView;
        object dataSource;
        int lockCount;

        public GridControl() { Controls.Add(Grid); }
        /// <summary>
        /// Nodes added here show no detail views in this stub, unlike DevExpress, where they lay
        /// out master-detail levels.
        /// </summary>
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BaseView MainView { get => mainView; set { mainView = value; value.GridControl = this; } }
        public object DataSource { get => dataSource; set { dataSource = value; RefreshDataSource(); } }
        public BaseView FocusedView => mainView;

        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; RefreshDataSource(); }

        /// <summary>Binds the grid again to the DataSource; a view without columns gets one per property of the rows.</summary>
        public void RefreshDataSource()
        {
            var view = mainView as GridView;
            var props = dataSource == null ? null : ListBindingHelper.GetListItemProperties(dataSource);
            if (props != null && view != null && view.Columns.Count == 0)
                foreach (PropertyDescriptor p in props)
                    if (p.IsBrowsable) view.Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Visible = true, VisibleIndex = view.Columns.Count });
            if (lockCount > 0) return;
            Grid.DataSource = null;
            Grid.Columns.Clear();
            if (view != null)
                foreach (var c in view.Columns.Where(c => c.Visible || c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex))
                    Grid.Columns.Add((c.ColumnEdit as RepositoryItemButtonEdit)?.Buttons.FirstOrDefault() is EditorButton button
                        ? new DataGridViewButtonColumn { HeaderText = c.Caption ?? c.FieldName, Name = c.FieldName, Tag = c, Width = c.Width, Text = button.Text, UseColumnTextForButtonValue = true, ToolTipText = button.ToolTip,
                            AutoSizeMode = c == view.AutoFillColumn ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet }
                        : (DataGridViewColumn)new DataGridViewTextBoxColumn { DataPropertyName = c.FieldName, HeaderText = c.Caption ?? c.FieldName, Name = c.FieldName, Tag = c, Width = c.Width, ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly,
                        AutoSizeMode = c == view.AutoFillColumn ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet });
            Grid.ReadOnly = view != null && (!view.OptionsBehavior.Editable || view.OptionsBehavior.ReadOnly);
            var source = view == null || !(dataSource is IEnumerable rows) ? dataSource : Ordered(rows, props, view);
            // The position kept for the source is read again, as the list may have lost the row it pointed at.
            if (source != null && Grid.BindingContext?[source] is CurrencyManager manager) manager.Refresh();
            Grid.DataSource = source;
        }

        /// <summary>The rows ordered by the grouped columns, then by the sorted columns (the source itself when none is set).</summary>
        static object Ordered(IEnumerable rows, PropertyDescriptorCollection props, GridView view)
        {
            // Group columns only order the rows in this stub; DevExpress also shows a group row
            // above each group.
            var keys = view.Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Concat(view.Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None))
                .Where(c => props?[c.FieldName] != null).ToList();
            if (keys.Count == 0) return rows;
            IOrderedEnumerable<object> list = null;
            foreach (var c in keys)
            {
                var p = props[c.FieldName];
                Func<object, object> key = r => p.GetValue(r);
                bool desc = c.SortOrder == ColumnSortOrder.Descending;
                list = list == null ? (desc ? rows.Cast<object>().OrderByDescending(key) : rows.Cast<object>().OrderBy(key)) : (desc ? list.ThenByDescending(key) : list.ThenBy(key));
            }
            return list.ToList();
        }

        void ISupportInitialize.BeginInit() => BeginUpdate();
        void ISupportInitialize.EndInit() => EndUpdate();
    }

    namespace Views.Base
    {
        public class CellValueChangedEventArgs : EventArgs
        {
            internal CellValueChangedEventArgs() { }
        }
        public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

        public abstract class BaseView : Component, ISupportInitialize
        {
            GridControl grid;
            public string Name { get; set; }
            public GridControl GridControl { get => grid; set { if (grid == value) return; grid = value; if (value != null) Attach(value.Grid); } }
            internal virtual void Attach(DataGridView view) { }
            void ISupportInitialize.BeginInit() { }
            void ISupportInitialize.EndInit() { }
        }
    }

    namespace Views.Grid
    {
        /// <summary>The option flags of a grid view.</summary>
        public class GridOptions
        {
            public bool AutoExpandAllGroups { get; set; }
            public bool Editable { get; set; } = true;
            public bool ReadOnly { get; set; }
            public DefaultBoolean AllowCopy { get; set; }
            public DefaultBoolean CopyCollapsedData { get; set; }
            public DefaultBoolean CopyColumnHeaders { get; set; }
            public bool AllowColumnMoving { get; set; } = true;
            public bool AllowFilter { get; set; } = true;
            public bool AllowGroup { get; set; } = true;
            public bool AllowSort { get; set; } = true;
            public bool EnableColumnMenu { get; set; } = true;
            public bool EnableFooterMenu { get; set; } = true;
            public bool EnableGroupPanelMenu { get; set; } = true;
            public bool AutoFocusNewRow { get; set; }
            public bool EnableAppearanceFocusedCell { get; set; } = true;
            public bool EnableAppearanceFocusedRow { get; set; } = true;
            public bool MultiSelect { get; set; }
            public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
            public bool ShowGroupPanel { get; set; } = true;
            public bool ShowIndicator { get; set; } = true;
        }

        public class GridViewAppearances
        {
            public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        }

        public class GridColumnCollection : List<GridColumn>
        {
            internal GridView Owner;
            internal new void Add(GridColumn column) { column.View = Owner; base.Add(column); }
            public new void AddRange(IEnumerable<GridColumn> columns) { foreach (var c in columns) Add(c); }
        }

        namespace ViewInfo
        {
            public class GridHitInfo
            {
                public bool InRow { get; internal set; }
            }
        }

        /// <summary>Columns, focus, selection and editing of the rows its grid shows.</summary>
        public class GridView : BaseView
        {
            DataGridView view;
            public GridView() { Columns = new GridColumnCollection { Owner = this }; }
            public GridColumnCollection Columns { get; }
            internal DataGridView Grid => view;
            /// <summary>
            /// Every option group shares the one GridOptions class in this stub, while DevExpress
            /// gives each group its own class and members.
            /// </summary>
            public GridOptions OptionsBehavior { get; } = new GridOptions();
            public GridOptions OptionsView { get; } = new GridOptions();
            public GridOptions OptionsSelection { get; } = new GridOptions();
            public GridOptions OptionsCustomization { get; } = new GridOptions();
            public GridOptions OptionsClipboard { get; } = new GridOptions();
            public GridOptions OptionsMenu { get; } = new GridOptions();
            public GridOptions OptionsNavigation { get; } = new GridOptions();
            public GridViewAppearances Appearance { get; } = new GridViewAppearances();
            /// <summary>The column that takes the width left over by the others.</summary>
            public GridColumn AutoFillColumn { get; set; }
            public event CellValueChangedEventHandler CellValueChanging;
            public event EventHandler ShownEditor, HiddenEditor;
            public event MouseEventHandler MouseDown;

            internal override void Attach(DataGridView grid)
            {
                view = grid;
                grid.MultiSelect = OptionsSelection.MultiSelect;
                grid.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
                grid.CellBeginEdit += (s, e) => grid.BeginInvoke((Action)(() => ShownEditor?.Invoke(this, EventArgs.Empty)));
                grid.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
                // A pressed cell button focuses its row, then raises its editor's Click.
                grid.CellContentClick += (s, e) =>
                {
                    if (e.RowIndex < 0 || !(grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn column)) return;
                    grid.CurrentCell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    (ColumnOf(column).ColumnEdit as RepositoryItemButtonEdit)?.OnClick(this);
                };
                grid.EditingControlShowing += (s, e) =>
                {
                    e.Control.TextChanged -= OnEditingTextChanged;
                    e.Control.TextChanged += OnEditingTextChanged;
                };
            }

            void OnEditingTextChanged(object sender, EventArgs e)
            {
                if (view?.CurrentCell != null && view.IsCurrentCellInEditMode)
                    CellValueChanging?.Invoke(this, new CellValueChangedEventArgs());
            }

            GridColumn ColumnOf(DataGridViewColumn c) => c?.Tag as GridColumn;

            public GridColumn FocusedColumn
            {
                get => ColumnOf(view?.CurrentCell?.OwningColumn);
                set
                {
                    var c = view?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Tag == value);
                    if (c != null && view.CurrentCell != null) view.CurrentCell = view.Rows[view.CurrentCell.RowIndex].Cells[c.Index];
                }
            }

            public object FocusedValue => view?.CurrentCell?.Value;
            public int RowCount => view?.Rows.Count ?? 0;
            public string GetFocusedDisplayText() => view?.CurrentCell?.FormattedValue?.ToString() ?? string.Empty;
            public GridHitInfo CalcHitInfo(int x, int y) => new GridHitInfo { InRow = view != null && view.HitTest(x, y).Type == DataGridViewHitTestType.Cell };
            public object EditingValue => view?.IsCurrentCellInEditMode == true ? view.EditingControl?.Text : view?.CurrentCell?.Value;
            public bool IsEditing => view?.IsCurrentCellInEditMode == true;
            public bool IsFirstRow => view?.CurrentCell?.RowIndex == 0;
            public bool IsLastRow => view?.CurrentCell != null && view.CurrentCell.RowIndex == view.Rows.Count - 1;
            public object GetFocusedRow() => view?.CurrentRow?.DataBoundItem;
            /// <summary>
            /// Gives null for a column that is not shown in this stub, unlike DevExpress, which
            /// reads the value of a hidden column from the row as well.
            /// </summary>
            public object GetFocusedRowCellValue(GridColumn column) => view?.CurrentRow == null || column == null || !view.Columns.Contains(column.FieldName) ? null : view.CurrentRow.Cells[column.FieldName].Value;
            public void CloseEditor() => view?.EndEdit();
            public void ClearSelection() => view?.ClearSelection();
            public void SelectRow(int rowHandle) { if (view != null && rowHandle >= 0 && rowHandle < view.Rows.Count) view.Rows[rowHandle].Selected = true; }
            public void MoveFirst() { if (view != null && view.Rows.Count > 0 && view.Columns.Count > 0) view.CurrentCell = view.Rows[0].Cells[view.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index]; }
            /// <summary>
            /// Does nothing in this stub, as no group rows are shown; DevExpress expands the group
            /// row of the given handle.
            /// </summary>
            public void ExpandGroupRow(int rowHandle) { }
        }

    }

    namespace Views.WinExplorer
    {
        public class WinExplorerView : BaseView { }
    }

    namespace Columns
    {
        public class GridColumnOptions
        {
            public bool AllowEdit { get; set; } = true;
            public bool AllowFocus { get; set; } = true;
            public DefaultBoolean AllowGroup { get; set; }
            public DefaultBoolean AllowMerge { get; set; }
            public bool AllowMove { get; set; } = true;
            public bool AllowShowHide { get; set; } = true;
            public bool AllowSize { get; set; } = true;
            public bool FixedWidth { get; set; }
            public bool ReadOnly { get; set; }
            public bool ShowInCustomizationForm { get; set; } = true;
            public bool ShowInExpressionEditor { get; set; } = true;
            public bool AllowAutoFilter { get; set; } = true;
            public bool AllowFilter { get; set; } = true;
        }

        public class FormatInfo { public FormatType FormatType { get; set; } }

        public class GridColumn : Component
        {
            int width = 75, minWidth;
            internal GridView View;
            DataGridViewColumn Shown => View?.Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == this);
            public string Name { get; set; }
            public string Caption { get; set; }
            public string FieldName { get; set; }
            public bool Visible { get; set; }
            public int VisibleIndex { get; set; } = -1;
            public int GroupIndex { get; set; } = -1;
            public int Width { get => Shown?.Width ?? width; set { width = value; if (Shown != null) Shown.Width = value; } }
            public int MinWidth { get => minWidth; set { minWidth = value; if (Shown != null) Shown.MinimumWidth = Math.Max(2, value); } }
            public AppearanceObject AppearanceHeader { get; } = new AppearanceObject { Font = Control.DefaultFont };
            public Type ColumnType => (View?.GridControl?.DataSource is object source ? ListBindingHelper.GetListItemProperties(source)[FieldName]?.PropertyType : null) ?? typeof(object);
            public int GetBestWidth() => Shown?.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true) ?? width;
            public void BestFit() => Width = GetBestWidth();
            public RepositoryItem ColumnEdit { get; set; }
            public ColumnSortMode SortMode { get; set; }
            public ColumnSortOrder SortOrder { get; set; }
            public FormatInfo GroupFormat { get; } = new FormatInfo();
            public GridColumnOptions OptionsColumn { get; } = new GridColumnOptions();
            public GridColumnOptions OptionsFilter => OptionsColumn;
        }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    using DevExpress.XtraVerticalGrid.Events;
    using DevExpress.XtraVerticalGrid.Rows;

    public enum PropertySort { NoSort }

    public class PropertyGridOptions
    {
        public PropertySort PropertySort { get; set; }
        public bool ResizeHeaderPanel { get; set; } = true;
        public bool EnableContextMenu { get; set; } = true;
    }

    /// <summary>Shows a row (caption and value) per browsable property of SelectedObject, under a row per category, in a two-column DataGridView.</summary>
    public class PropertyGridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Every value cell is read-only in this stub, unlike the DevExpress property grid, which
        /// edits values in place.
        /// </summary>
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        object selected;

        public PropertyGridControl()
        {
            grid.Columns.Add("caption", string.Empty);
            grid.Columns.Add("value", string.Empty);
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.Columns[1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            grid.CellFormatting += FormatCell;
            Controls.Add(grid);
        }

        public List<BaseRow> Rows { get; } = new List<BaseRow>();
        public bool AutoGenerateRows { get; set; } = true;
        protected virtual bool CanDisableAutoGenerateRows => true;
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get => grid.Columns[0].Width; set => grid.Columns[0].Width = Math.Max(value, 10); }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { set => grid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStylesExtensions.ToWin(value); }
        public PropertyGridOptions OptionsBehavior { get; } = new PropertyGridOptions();
        public PropertyGridOptions OptionsMenu { get; } = new PropertyGridOptions();
        public BaseRow FocusedRow => grid.CurrentRow?.Tag as BaseRow;
        ToolTipController toolTipController;
        public ToolTipController ToolTipController { get => toolTipController; set { toolTipController = value; value?.Attach(this, grid); } }
        public event GetCustomRowCellEditEventHandler CustomRecordCellEdit;
        public event CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;

        public object SelectedObject
        {
            get => selected;
            set
            {
                selected = value;
                if (AutoGenerateRows)
                {
                    Rows.Clear();
                    if (value != null)
                    {
                        var props = TypeDescriptor.GetProperties(value).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable);
                        foreach (var category in props.GroupBy(p => p.Category))
                        {
                            var row = new CategoryRow { Name = "category" + category.Key, Properties = { Caption = category.Key } };
                            foreach (var p in category) row.ChildRows.Add(new EditorRow { Name = "row" + p.Name, Properties = { Caption = p.DisplayName, Value = p.GetValue(value) } });
                            Rows.Add(row);
                        }
                    }
                }
                Fill();
            }
        }

        void Fill()
        {
            grid.Rows.Clear();
            Fill(Rows);
        }

        void Fill(IEnumerable<BaseRow> rows)
        {
            foreach (var row in rows)
            {
                if (!(row is CategoryRow)) CustomRecordCellEdit?.Invoke(this, new GetCustomRowCellEditEventArgs(row));
                if (!row.Visible) continue;
                int i = grid.Rows.Add(row.Properties.Caption, row.Properties.Value?.ToString());
                grid.Rows[i].Tag = row;
                if (row is CategoryRow) grid.Rows[i].DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);
                if (row.Height > 0) grid.Rows[i].MinimumHeight = Math.Min(row.Height, 65536);
                Fill(row.ChildRows);
            }
        }

        void FormatCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !(grid.Rows[e.RowIndex].Tag is BaseRow row)) return;
            var appearance = new AppearanceObject();
            // The skin paints the row headers as it paints trees.
            var skin = DevExpress.Skins.SkinManager.Default.Skins[DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName];
            if (e.ColumnIndex == 0 && skin != null) { e.CellStyle.BackColor = skin.TreeBackColor; e.CellStyle.ForeColor = skin.TreeForeColor; }
            if (e.ColumnIndex == 0) CustomDrawRowHeaderCell?.Invoke(this, new CustomDrawRowHeaderCellEventArgs(row, appearance));
            else CustomDrawRowValueCell?.Invoke(this, new CustomDrawRowValueCellEventArgs(row, appearance));
            if (!appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
            if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
        }

        public void BestFit() { Fill(); grid.AutoResizeColumn(0, DataGridViewAutoSizeColumnMode.AllCells); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Fill();
    }

    namespace Rows
    {
        public class RowProperties
        {
            public string Caption { get; set; }
            public object Value { get; set; }
        }

        public abstract class BaseRow
        {
            public string Name { get; set; }
            public bool Visible { get; set; } = true;
            public int Height { get; set; }
            public RowProperties Properties { get; } = new RowProperties();
            public List<BaseRow> ChildRows { get; } = new List<BaseRow>();
        }

        public class EditorRow : BaseRow { }
        internal class CategoryRow : BaseRow { }
    }

    namespace Events
    {
        public class GetCustomRowCellEditEventArgs : EventArgs
        {
            internal GetCustomRowCellEditEventArgs(BaseRow row) { Row = row; }
            public BaseRow Row { get; }
            public RepositoryItem RepositoryItem { get; set; }
        }
        public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);

        public class CustomDrawRowHeaderCellEventArgs : EventArgs
        {
            internal CustomDrawRowHeaderCellEventArgs(BaseRow row, AppearanceObject appearance) { Row = row; Appearance = appearance; }
            public BaseRow Row { get; }
            public AppearanceObject Appearance { get; }
        }
        public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);

        public class CustomDrawRowValueCellEventArgs : CustomDrawRowHeaderCellEventArgs
        {
            internal CustomDrawRowValueCellEventArgs(BaseRow row, AppearanceObject appearance) : base(row, appearance) { }
        }
        public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>The base of a project's wait form: a small borderless window with a caption and a description.</summary>
    public class WaitForm : Form
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Height = 24 };
        readonly Label description = new Label { Dock = DockStyle.Fill };
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ControlBox = false;
            Size = new Size(260, 90);
            Controls.Add(description);
            Controls.Add(caption);
            caption.Text = "Please wait";
            description.Text = "Loading ...";
        }
        internal void SetCaption(string text) => caption.Text = text;
        internal void SetDescription(string text) => description.Text = text;
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManagerProperties { public bool UseFadeInEffect { get; set; } }

    /// <summary>Shows and closes a wait form over its parent form.</summary>
    public class SplashScreenManager : Component
    {
        readonly Form parent;
        readonly Type formType;
        WaitForm form;

        /// <summary>
        /// The fade-out argument is ignored, and the wait form runs on the calling thread in this
        /// stub, unlike DevExpress, which shows wait forms on a thread of their own.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            parent = parentForm;
            formType = splashFormType;
            Properties.UseFadeInEffect = useFadeIn;
        }

        public SplashScreenManagerProperties Properties { get; } = new SplashScreenManagerProperties();
        public bool IsSplashFormVisible => form != null && form.Visible;

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible) throw new InvalidOperationException("The wait form is already shown.");
            form = (WaitForm)Activator.CreateInstance(formType);
            if (parent != null && parent.IsHandleCreated) form.Show(parent); else form.Show();
            form.Update();
        }

        public void CloseWaitForm() { form?.Close(); form?.Dispose(); form = null; }
        public void SetWaitFormCaption(string caption) => form?.SetCaption(caption);
        public void SetWaitFormDescription(string description) => form?.SetDescription(description);
        protected override void Dispose(bool disposing) { if (disposing) CloseWaitForm(); base.Dispose(disposing); }
    }
}
