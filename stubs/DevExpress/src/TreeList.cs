// Stands in for DevExpress.XtraTreeList (.Nodes, .Columns, .ViewInfo, .Menu), written from the project's callers.
// A TreeList holds TreeListNode objects with a value per column, raises the events the project handles, and shows
// its nodes by mirroring them into a System.Windows.Forms.TreeView, drawn with a cell per shown column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListState { Regular, Editing, MouseDown, Dragging }
    public enum HitInfoType { None, Cell, RowIndicator }
    public enum TreeListEditorShowMode { MouseDownFocused, DoubleClick }
    public enum ScrollVisibility { Never, Always }
    public enum TreeListMultiSelectMode { CellSelect }
    public enum DragNodesMode { Multiple }

    /// <summary>The option flags of a tree list (behavior, view, selection, customization, clipboard ...).</summary>
    public class TreeListOptions
    {
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public TreeListEditorShowMode EditorShowMode { get; set; }
        public bool ResizeNodes { get; set; }
        public bool SmartMouseHover { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool MultiSelect { get; set; }
        public TreeListMultiSelectMode MultiSelectMode { get; set; }
        public bool InvertSelection { get; set; }
        public bool KeepSelectedOnClick { get; set; }
        public bool SelectNodesOnRightClick { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowSort { get; set; }
        public DefaultBoolean AllowCopy { get; set; }
        public DefaultBoolean AllowCsvFormat { get; set; }
        public DefaultBoolean AllowExcelFormat { get; set; }
        public DefaultBoolean CopyColumnHeaders { get; set; }
        public bool AllowFilterEditor { get; set; }
        public bool AllowMRUFilterList { get; set; }
        public bool AddNewColumns { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
        public bool UseBandsAdvHorzNavigation { get; set; }
        public bool UseBandsAdvVertNavigation { get; set; }
        public DragNodesMode DragNodesMode { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        /// <summary>
        /// The old node is dropped here, and the FocusedNode setter always passes null for it.
        /// DevExpress keeps the previous node in the arguments as OldNode.
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        /// <summary>
        /// There is no CanExpand here, so a BeforeExpand handler cannot stop a node from expanding.
        /// In DevExpress, setting CanExpand to false cancels the expansion.
        /// </summary>
        internal BeforeExpandEventArgs(TreeListNode node) : base(node) { }
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        internal CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomRowFilterEventArgs : NodeEventArgs
    {
        internal CustomRowFilterEventArgs(TreeListNode node) : base(node) { }
        public bool Visible { get; set; } = true;
        public bool Handled { get; set; }
    }
    public delegate void CustomRowFilterEventHandler(object sender, CustomRowFilterEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, AppearanceObject appearance) : base(node) { Appearance = appearance; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawNodeCellEventArgs : GetCustomNodeCellStyleEventArgs
    {
        internal CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, TreeListNode node, AppearanceObject appearance) : base(node, appearance) { Cache = cache; Bounds = bounds; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(TreeListMenu menu) { Menu = menu; }
        public TreeListMenu Menu { get; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
        public Point MousePoint { get; internal set; }
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        internal RowClickEventArgs(MouseEventArgs e, TreeListNode node) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj) { }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        readonly TreeList owner;
        internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public TreeListColumn this[string fieldName] => Find(c => c.FieldName == fieldName) ?? Find(c => c.Name == fieldName);
        public new void AddRange(IEnumerable<TreeListColumn> columns) { foreach (var c in columns) Add(c); }
        internal new void Add(TreeListColumn column) { column.TreeList = owner; base.Add(column); owner.Changed(); }
    }

    /// <summary>A tree of nodes with a value per column, shown in a TreeView, with in-place editing, checking, filtering and selection.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText };
        readonly Panel header = new Panel { Dock = DockStyle.Top, Visible = false };
        TreeListNode focused, pressed;
        bool pressedFocused;
        int lockCount, nextId;
        bool rebuildPosted, syncing;
        object dataSource;
        ToolTipController toolTipController;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            Controls.Add(view);
            Controls.Add(header);
            header.Paint += DrawHeader;
            view.SizeChanged += (s, e) => { view.Invalidate(); header.Invalidate(); };
            view.AfterSelect += (s, e) => { if (!syncing) OnUserSelect(e.Node?.Tag as TreeListNode); };
            view.BeforeExpand += (s, e) => { if (!syncing && e.Node.Tag is TreeListNode n) n.Expanded = true; };
            view.BeforeCollapse += (s, e) => { if (!syncing && e.Node.Tag is TreeListNode n) n.Expanded = false; };
            view.AfterCheck += (s, e) => { if (!syncing && e.Node.Tag is TreeListNode n) SetCheckedByUser(n, e.Node.Checked); };
            view.DrawNode += DrawNode;
            view.NodeMouseDoubleClick += (s, e) => { if (OptionsBehavior.EditorShowMode == TreeListEditorShowMode.DoubleClick) ShowEditor(); };
            view.MouseDown += (s, e) => { State = TreeListState.MouseDown; pressed = CalcHitInfo(e.Location).Node; pressedFocused = pressed == focused; OnMouseDown(e); };
            view.MouseUp += (s, e) =>
            {
                State = ActiveEditor != null ? TreeListState.Editing : TreeListState.Regular;
                OnMouseUp(e);
                if (e.Button == MouseButtons.Right) ShowMenu(e.Location);
                else if (e.Button == MouseButtons.Left && e.Clicks == 1) OnCellClick(e.Location);
            };
            view.MouseMove += (s, e) => OnMouseMove(e);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
            view.KeyPress += (s, e) => OnKeyPress(e);
            view.KeyUp += (s, e) => OnKeyUp(e);
            view.ItemDrag += (s, e) => OnItemDrag();
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptions OptionsBehavior { get; } = new TreeListOptions();
        public TreeListOptions OptionsView { get; } = new TreeListOptions();
        public TreeListOptions OptionsSelection { get; } = new TreeListOptions();
        public TreeListOptions OptionsCustomization { get; } = new TreeListOptions();
        public TreeListOptions OptionsClipboard { get; } = new TreeListOptions();
        public TreeListOptions OptionsFilter { get; } = new TreeListOptions();
        public TreeListOptions OptionsLayout { get; } = new TreeListOptions();
        public TreeListOptions OptionsMenu { get; } = new TreeListOptions();
        public TreeListOptions OptionsNavigation { get; } = new TreeListOptions();
        public TreeListOptions OptionsDragAndDrop { get; } = new TreeListOptions();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListColumn TreeViewColumn { get; set; }
        public TreeListColumn FocusedColumn { get; set; }
        public TreeListState State { get; private set; }
        public BaseEdit ActiveEditor { get; private set; }
        /// <summary>
        /// This stub only stores the value and never applies it. DevExpress shows or hides the
        /// horizontal scroll bar by it.
        /// </summary>
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public int HorzScrollStep { get; set; }
        public int TreeLevelWidth { get => view.Indent; set => view.Indent = Math.Max(value, 1); }
        public int FixedLineWidth { get; set; }
        public int MinWidth { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public object SelectImageList { get => view.ImageList; set => view.ImageList = value as ImageList; }
        public object StateImageList { get => view.StateImageList; set => view.StateImageList = value as ImageList; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public string CheckBoxFieldName { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle { set => view.BorderStyle = value.ToWin(); }
        public ToolTipController ToolTipController { get => toolTipController; set { toolTipController = value; value?.Attach(this, view); } }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event EventHandler SelectionChanged;
        public event NodeEventHandler AfterCheckNode, AfterExpand;
        public event BeforeExpandEventHandler BeforeExpand;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CustomRowFilterEventHandler CustomRowFilter;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor, HiddenEditor;
        public event KeyEventHandler EditorKeyDown;

        /// <summary>Binds to a list of objects: a node per object, its property values as the cell values, and the objects of its "Nodes" list as child nodes.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                BeginUpdate();
                ClearNodes();
                if (value is IEnumerable items) AddBound(items, null);
                EndUpdate();
            }
        }

        void AddBound(IEnumerable items, TreeListNode parent)
        {
            foreach (var item in items)
            {
                if (item == null) continue;
                var node = AppendNode(null, parent, item);
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(item))
                {
                    var v = p.GetValue(item);
                    if (p.Name == "Nodes" && v is IEnumerable children && !(v is string)) AddBound(children, node);
                    else node.SetValue(p.Name, v);
                }
            }
        }

        public TreeListNode FocusedNode
        {
            get => focused;
            set
            {
                if (focused == value) return;
                if (ActiveEditor != null) CloseEditor();
                focused = value;
                for (var p = value?.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
                SyncSelection();
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null, value));
            }
        }

        public object FocusedValue => focused?.GetValue(FocusedColumn ?? ShownColumns().FirstOrDefault());

        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;

        void OnUserSelect(TreeListNode node)
        {
            if (node == null) return;
            bool add = OptionsSelection.MultiSelect && (ModifierKeys & Keys.Control) != 0;
            if (!add) Selection.Clear();
            if (!Selection.Contains(node)) Selection.Add(node);
            FocusedNode = node;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SelectNode(TreeListNode node) { if (node != null && !Selection.Contains(node)) { if (!OptionsSelection.MultiSelect) Selection.Clear(); Selection.Add(node); SelectionChanged?.Invoke(this, EventArgs.Empty); } }
        public void UnselectNode(TreeListNode node) { if (Selection.Remove(node)) SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void ClearSelection() { if (Selection.Count == 0) return; Selection.Clear(); SelectionChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Adds a node with the given cell values (an object[] in column order, or null) under parentNode (null: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var owner = parentNode?.Nodes ?? Nodes;
            var node = CreateNode(nextId++, owner, tag);
            node.owner = owner;
            if (tag != null) node.Tag = tag;
            owner.Add(node);
            if (nodeData is object[] values) for (int i = 0; i < values.Length; i++) node.SetValue(i, values[i]);
            // Like DevExpress, a tree with no focused node focuses and selects its first root node.
            if (focused == null && parentNode == null) { FocusedNode = node; SelectNode(node); }
            Changed();
            return node;
        }

        protected virtual TreeListNode CreateNode(int nodeId, TreeListNodes owner, object tag) => new TreeListNode(nodeId, owner);

        public void DeleteNode(TreeListNode node)
        {
            if (node?.owner == null) return;
            if (ActiveEditor != null && node == focused) HideEditor();
            bool wasFocused = focused != null && (focused == node || IsAncestor(node, focused));
            foreach (var n in Flatten(new[] { node })) Selection.Remove(n);
            node.owner.Remove(node);
            if (wasFocused) FocusedNode = node.ParentNode;
            Changed();
        }

        static bool IsAncestor(TreeListNode ancestor, TreeListNode node) { for (var p = node.ParentNode; p != null; p = p.ParentNode) if (p == ancestor) return true; return false; }

        public void ClearNodes() { HideEditor(); Selection.Clear(); Nodes.Clear(); FocusedNode = null; Changed(); }

        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; Changed(); }
        public void BeginDelete() => BeginUpdate();
        public void EndDelete() => EndUpdate();
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();

        public void ExpandAll() { BeginUpdate(); foreach (var n in GetNodeList()) n.Expanded = true; EndUpdate(); }
        /// <summary>
        /// Empty in this stub, so column widths stay as set. DevExpress resizes each column to fit
        /// its content.
        /// </summary>
        public void BestFitColumns() { }
        public void RefreshCell(TreeListNode node, TreeListColumn column) => Changed();

        public List<TreeListNode> GetNodeList() => Flatten(Nodes).ToList();
        internal static IEnumerable<TreeListNode> Flatten(IEnumerable<TreeListNode> nodes) { foreach (var n in nodes) { yield return n; foreach (var c in Flatten(n.Nodes)) yield return c; } }

        public TreeListNode FindNode(Predicate<TreeListNode> match) => Flatten(Nodes).FirstOrDefault(n => match(n));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => FindNode(n => Equals(n.GetValue(fieldName), value));
        public List<TreeListNode> GetAllCheckedNodes() => Flatten(Nodes).Where(n => n.Checked).ToList();
        public void CheckAll() => SetAllChecked(true);
        public void UncheckAll() => SetAllChecked(false);
        void SetAllChecked(bool value) { foreach (var n in Flatten(Nodes)) n.CheckState = value ? CheckState.Checked : CheckState.Unchecked; Changed(); }
        public bool IsRootNode(TreeListNode node) => node?.ParentNode == null;
        public int GetNodeIndex(TreeListNode node) => node?.owner?.IndexOf(node) ?? -1;

        public void SetNodeIndex(TreeListNode node, int index)
        {
            var list = node.owner;
            list.Remove(node);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), node);
            Changed();
        }

        /// <summary>Moves the focus to the next shown node.</summary>
        public void MoveNext()
        {
            var shown = Flatten(Nodes).Where(IsShown).ToList();
            int i = shown.IndexOf(focused);
            if (i + 1 < shown.Count) FocusedNode = shown[i + 1];
        }

        bool IsShown(TreeListNode n) { if (!n.Visible) return false; for (var p = n.ParentNode; p != null; p = p.ParentNode) if (!p.Visible || !p.Expanded) return false; return true; }

        /// <summary>Asks CustomRowFilter for the visibility of every node.</summary>
        public void FilterNodes()
        {
            foreach (var n in Flatten(Nodes))
            {
                var e = new CustomRowFilterEventArgs(n);
                CustomRowFilter?.Invoke(this, e);
                n.visible = !e.Handled || e.Visible;
            }
            Changed();
        }

        void SetCheckedByUser(TreeListNode node, bool value)
        {
            node.CheckState = value ? CheckState.Checked : CheckState.Unchecked;
            if (OptionsBehavior.AllowRecursiveNodeChecking)
            {
                foreach (var c in Flatten(node.Nodes)) c.CheckState = node.CheckState;
                for (var p = node.ParentNode; p != null; p = p.ParentNode)
                    p.CheckState = p.Nodes.All(c => c.CheckState == CheckState.Checked) ? CheckState.Checked : p.Nodes.All(c => c.CheckState == CheckState.Unchecked) ? CheckState.Unchecked : CheckState.Indeterminate;
            }
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
            Changed();
        }

        internal void OnExpanding(TreeListNode node, bool expand) { if (expand) BeforeExpand?.Invoke(this, new BeforeExpandEventArgs(node)); }

        internal void OnExpanded(TreeListNode node, bool expanded)
        {
            if (expanded) AfterExpand?.Invoke(this, new NodeEventArgs(node));
            Changed();
        }

        internal void OnValueChanged(TreeListNode node) => Changed();

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var info = new TreeListHitInfo { MousePoint = point };
            var hit = view.HitTest(point);
            info.Node = hit.Node?.Tag as TreeListNode;
            info.Column = info.Node == null ? null : ColumnEdges().LastOrDefault(c => c.Left <= point.X).Column ?? ShownColumns().FirstOrDefault();
            bool onCell = hit.Location == TreeViewHitTestLocations.Label || hit.Location == TreeViewHitTestLocations.Image || hit.Location == TreeViewHitTestLocations.RightOfLabel;
            info.HitInfoType = onCell ? HitInfoType.Cell : hit.Location == TreeViewHitTestLocations.Indent && OptionsView.ShowIndicator ? HitInfoType.RowIndicator : HitInfoType.None;
            return info;
        }

        /// <summary>A click in a cell focuses its node and column (what ShowingEditor handlers read); a check cell then toggles,
        /// another cell of the node that was focused already opens its editor.</summary>
        void OnCellClick(Point point)
        {
            var hit = CalcHitInfo(point);
            if (hit.HitInfoType != HitInfoType.Cell || hit.Node == null || hit.Node != pressed) return;
            if (hit.Column?.OptionsColumn.AllowFocus != false) FocusedColumn = hit.Column;
            if (hit.Node != focused) OnUserSelect(hit.Node);
            if (hit.Column?.ColumnEdit is RepositoryItemCheckEdit) ToggleCheck(hit.Column);
            else if (pressedFocused && OptionsBehavior.EditorShowMode != TreeListEditorShowMode.DoubleClick) ShowEditor();
        }

        /// <summary>Whether the focused cell in the column may be edited: the tree and column allow it and no ShowingEditor handler cancels.</summary>
        bool CanEdit(TreeListColumn column)
        {
            if (focused == null || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || (column != null && !column.OptionsColumn.AllowEdit)) return false;
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>Ticks or clears the focused node's check cell, raising CellValueChanging with the new value before it is set.</summary>
        void ToggleCheck(TreeListColumn column)
        {
            if (!CanEdit(column)) return;
            var node = focused;
            bool value = !(node.GetValue(column) is bool b && b);
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(column, node, value));
            node.SetValue(column, value);
        }

        /// <summary>Opens an editor over the focused cell, unless ShowingEditor cancels it: a drop-down in a combo box cell, a text editor
        /// in another; check and hypertext label cells get none.</summary>
        public void ShowEditor()
        {
            var column = FocusedColumn ?? ShownColumns().FirstOrDefault();
            if (ActiveEditor != null || column?.ColumnEdit is RepositoryItemCheckEdit || column?.ColumnEdit is RepositoryItemHypertextLabel || !CanEdit(column)) return;
            BaseEdit editor = column?.ColumnEdit is RepositoryItemComboBox item ? ComboEditor(item, focused.GetValue(column)) : new TextEdit { Text = focused.GetDisplayText(column) };
            editor.IsModified = false;
            var label = focused.view?.Bounds ?? new Rectangle(0, 0, Width, 20);
            // The tree column's editor starts at the node's text; another column's covers its cell. The view lies below the header.
            var bounds = column == ShownColumns().FirstOrDefault() ? new Rectangle(label.X, label.Y, Math.Max(label.Width + 40, 120), label.Height) : Cells(label).Find(c => c.Column == column).Bounds;
            editor.Bounds = new Rectangle(bounds.X + view.Left, bounds.Y + view.Top, bounds.Width, Math.Max(bounds.Height, editor.Height));
            editor.KeyDown += (s, k) =>
            {
                EditorKeyDown?.Invoke(this, k);
                if (k.Handled) return;
                if (k.KeyCode == Keys.Enter) CloseEditor(); else if (k.KeyCode == Keys.Escape) HideEditor();
            };
            editor.Leave += (s, a) => { if (OptionsBehavior.CloseEditorOnLostFocus) CloseEditor(); };
            ActiveEditor = editor;
            editorColumn = column;
            State = TreeListState.Editing;
            // Like DevExpress, the in-place editor is a child of the tree list itself, laid over the node.
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            if (OptionsBehavior.AutoSelectAllInEditor) (editor as TextEdit)?.SelectAll();
            (editor as ComboBoxEdit)?.ShowPopup();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A combo box with the item's Items and text style, showing the cell's value; choosing an item posts that item.</summary>
        ComboBoxEdit ComboEditor(RepositoryItemComboBox item, object value)
        {
            var combo = new ComboBoxEdit();
            combo.Properties.Items.AddRange(item.Items);
            combo.Properties.TextEditStyle = item.TextEditStyle;
            combo.Properties.Sorted = item.Sorted;
            combo.Properties.DropDownRows = item.DropDownRows;
            combo.EditValue = value;
            // Closed once the combo box's own event is over: it may not be disposed inside it.
            combo.SelectedIndexChanged += (s, e) => BeginInvoke((Action)(() => { if (ActiveEditor == combo) CloseEditor(); }));
            return combo;
        }

        TreeListColumn editorColumn;

        /// <summary>Posts the editor's value (its text, or a combo box's chosen item) to the focused cell and closes the editor.</summary>
        public void CloseEditor()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            var node = focused;
            object value = editor.EditValue;
            // Like DevExpress, the editor validates its value before it is posted; a cancel keeps it open.
            if (!editor.DoValidate()) return;
            HideEditor();
            if (node != null && editor.IsModified)
            {
                var args = new CellValueChangedEventArgs(editorColumn, node, value);
                CellValueChanging?.Invoke(this, args);
                node.SetValue(editorColumn, value);
            }
        }

        /// <summary>Closes the editor without posting its text.</summary>
        internal void HideEditor()
        {
            var editor = ActiveEditor;
            if (editor == null) return;
            ActiveEditor = null;
            State = TreeListState.Regular;
            Controls.Remove(editor);
            editor.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }

        void ShowMenu(Point location)
        {
            var hit = CalcHitInfo(location);
            if (hit.Node != null && OptionsSelection.SelectNodesOnRightClick) OnUserSelect(hit.Node);
            var menu = hit.Node != null ? new TreeListNodeMenu(hit.Node) : new TreeListMenu();
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
            if (menu.Items.Count > 0) menu.ShowPopup(view, location);
        }

        void OnItemDrag() { if (ActiveEditor == null) State = TreeListState.Dragging; }

        internal IEnumerable<TreeListColumn> ShownColumns()
        {
            var shown = Columns.Where(c => c.Visible || c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            if (TreeViewColumn != null && shown.Remove(TreeViewColumn)) shown.Insert(0, TreeViewColumn);
            return shown.Count > 0 || Columns.Count == 0 ? shown : Columns.Take(1);
        }

        /// <summary>The text the tree view holds for a node: its tree column's, without tags in a hypertext label column.</summary>
        internal string TextOf(TreeListNode node)
        {
            var column = ShownColumns().FirstOrDefault();
            return column == null ? node.GetDisplayText(0) : column.ColumnEdit is RepositoryItemHypertextLabel ? HtmlText.Plain(node.GetDisplayText(column)) : node.GetDisplayText(column);
        }

        /// <summary>The shown columns and their left and right edges in the view: like DevExpress's AutoWidth, they share its width by their Width.</summary>
        List<(TreeListColumn Column, int Left, int Right)> ColumnEdges()
        {
            var shown = ShownColumns().ToList();
            int width = view.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, sum = Math.Max(1, shown.Sum(c => Math.Max(c.Width, 1))), x = 0;
            var edges = new List<(TreeListColumn Column, int Left, int Right)>();
            foreach (var c in shown) edges.Add((c, x, x += Math.Max(c.Width, 1) * width / sum));
            return edges;
        }

        /// <summary>A node's cells: the tree column's from the node's text (label) on, the other columns' at their place.</summary>
        List<(TreeListColumn Column, Rectangle Bounds)> Cells(Rectangle label)
        {
            var edges = ColumnEdges();
            if (edges.Count < 2) return new List<(TreeListColumn, Rectangle)> { (edges.FirstOrDefault().Column, label) };
            return edges.Select((c, i) => (c.Column, Rectangle.FromLTRB(i == 0 ? label.X : c.Left, label.Y, i == 0 ? Math.Max(label.X, c.Right) : c.Right, label.Bottom))).ToList();
        }

        internal void Changed()
        {
            if (lockCount > 0 || rebuildPosted || !IsHandleCreated) return;
            rebuildPosted = true;
            BeginInvoke((Action)Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Changed(); }
        protected override void OnInvalidated(InvalidateEventArgs e) { base.OnInvalidated(e); Changed(); }

        /// <summary>Mirrors the shown nodes into the TreeView.</summary>
        void Rebuild()
        {
            rebuildPosted = false;
            if (lockCount > 0 || IsDisposed) return;
            syncing = true;
            view.BeginUpdate();
            view.CheckBoxes = OptionsView.ShowCheckBoxes;
            header.Visible = OptionsView.ShowColumns && ShownColumns().Count() > 1;
            header.Height = view.Font.Height + 6;
            header.Invalidate();
            var skin = Skins.SkinManager.Default.Skins[LookAndFeel.UserLookAndFeel.Default.SkinName];
            if (skin != null) { view.BackColor = skin.TreeBackColor; view.ForeColor = skin.TreeForeColor; }
            if (!Appearance.Empty.BackColor.IsEmpty) view.BackColor = Appearance.Empty.BackColor;
            view.Nodes.Clear();
            Fill(view.Nodes, Nodes);
            SyncSelection();
            view.EndUpdate();
            syncing = false;
        }

        void Fill(TreeNodeCollection target, TreeListNodes nodes)
        {
            foreach (var n in nodes)
            {
                if (!n.Visible) continue;
                var t = new TreeNode(TextOf(n)) { Tag = n, Checked = n.Checked, ImageIndex = n.ImageIndex, SelectedImageIndex = n.SelectImageIndex < 0 ? n.ImageIndex : n.SelectImageIndex };
                // The tree view sizes the node's text in the font a NodeCellStyle handler draws it with.
                var style = new AppearanceObject { Font = view.Font };
                NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(n, style));
                if (style.Font != view.Font) t.NodeFont = style.Font;
                n.view = t;
                target.Add(t);
                if (n.Expanded) Fill(t.Nodes, n.Nodes);
                else if (n.HasChildren) t.Nodes.Add(new TreeNode());
                if (n.Expanded && t.Nodes.Count > 0) t.Expand();
            }
        }

        void SyncSelection()
        {
            if (focused?.view?.TreeView != view) return;
            bool was = syncing;
            syncing = true;
            view.SelectedNode = focused.view;
            syncing = was;
        }

        void DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode node) || e.Bounds.IsEmpty) { e.DrawDefault = true; return; }
            var appearance = new AppearanceObject { Font = view.Font, ForeColor = view.ForeColor };
            // The tree view clears the node's text bounds in white first; e.Bounds lies 3 px right of and 1 px below them.
            using (var back = new SolidBrush(view.BackColor)) e.Graphics.FillRectangle(back, Rectangle.Union(e.Bounds, e.Node.Bounds));
            DrawExpandButton(e);
            if (!Appearance.Row.BackColor.IsEmpty) appearance.BackColor = Appearance.Row.BackColor;
            bool selected = (e.State & TreeNodeStates.Selected) != 0 || Selection.Contains(node);
            if (selected) { appearance.BackColor = SystemColors.Highlight; appearance.ForeColor = SystemColors.HighlightText; }
            NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(node, appearance));
            var cells = Cells(e.Bounds);
            var args = new CustomDrawNodeCellEventArgs(new GraphicsCache(e.Graphics), cells[0].Bounds, node, appearance);
            CustomDrawNodeCell?.Invoke(this, args);
            foreach (var (column, bounds) in cells.Skip(args.Handled ? 1 : 0))
            {
                if (!appearance.BackColor.IsEmpty) using (var b = new SolidBrush(appearance.BackColor)) e.Graphics.FillRectangle(b, bounds);
                var font = appearance.Font ?? view.Font;
                if (column?.ColumnEdit is RepositoryItemCheckEdit)
                    ControlPaint.DrawCheckBox(e.Graphics, bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13, node.GetValue(column) is bool on && on ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                else if (column?.ColumnEdit is RepositoryItemHypertextLabel) HtmlText.Draw(e.Graphics, node.GetDisplayText(column), font, bounds, appearance.ForeColor);
                else TextRenderer.DrawText(e.Graphics, column == null ? node.GetDisplayText(0) : node.GetDisplayText(column), font, bounds, appearance.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>Draws a node's expand button over the tree view's, which is in the system's dark grey and does not show on a skin's grey tree.</summary>
        void DrawExpandButton(DrawTreeNodeEventArgs e)
        {
            if (e.Node.Nodes.Count == 0) return;
            var text = e.Node.Bounds;
            int x = text.X - view.Indent + 5 - (view.CheckBoxes ? 19 : 0) - (view.ImageList != null ? view.ImageList.ImageSize.Width + 3 : 0), middle = text.Y + text.Height / 2;
            using (var pen = new Pen(view.ForeColor))
            {
                e.Graphics.DrawRectangle(pen, x, middle - 4, 8, 8);
                e.Graphics.DrawLine(pen, x + 2, middle, x + 6, middle);
                if (!e.Node.IsExpanded) e.Graphics.DrawLine(pen, x + 4, middle - 2, x + 4, middle + 2);
            }
        }

        /// <summary>Shows the captions of the shown columns over their cells.</summary>
        void DrawHeader(object sender, PaintEventArgs e)
        {
            foreach (var (column, left, right) in ColumnEdges())
            {
                var r = new Rectangle(left, 0, right - left - 1, header.Height - 1);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(e.Graphics, column.Caption ?? column.FieldName, header.Font, r, header.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        void ISupportInitialize.BeginInit() => BeginInit();
        void ISupportInitialize.EndInit() => EndInit();
    }

    public class TreeListMultiSelection : List<TreeListNode>
    {
        readonly TreeList owner;
        internal TreeListMultiSelection(TreeList owner) { this.owner = owner; }
        public void SelectNode(TreeListNode node) => owner.SelectNode(node);
        public void UnselectAll() => owner.ClearSelection();
    }

    namespace Nodes
    {
        public class TreeListNodes : List<TreeListNode>
        {
            internal TreeListNodes(TreeList treeList, TreeListNode parent) { TreeList = treeList; ParentNode = parent; }
            internal TreeList TreeList { get; }
            internal TreeListNode ParentNode { get; }
            public TreeListNode FirstNode => Count > 0 ? this[0] : null;
            internal new void Add(TreeListNode node) { node.owner = this; base.Add(node); }
            public new bool Remove(TreeListNode node) { bool r = base.Remove(node); TreeList?.OnValueChanged(node); return r; }
        }

        /// <summary>A node: its cell values by column, its child nodes, and its expanded, checked and shown states.</summary>
        public class TreeListNode
        {
            internal TreeListNodes owner;
            internal TreeNode view;
            internal bool visible = true;
            readonly Dictionary<object, object> values = new Dictionary<object, object>();
            bool expanded, hasChildren;
            CheckState checkState;

            public TreeListNode(int id, TreeListNodes owner)
            {
                Id = id;
                this.owner = owner;
                Nodes = new TreeListNodes(owner?.TreeList, this);
            }

            internal int Id { get; }
            public TreeListNodes Nodes { get; }
            public TreeList TreeList => owner?.TreeList;
            public TreeListNode ParentNode => owner?.ParentNode;
            public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
            public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
            public virtual object Tag { get; set; }
            public int ImageIndex { get; set; } = -1;
            public int SelectImageIndex { get; set; } = -1;
            public int StateImageIndex { get; set; } = -1;
            public bool Focused => TreeList?.FocusedNode == this;
            public bool Selected { get => TreeList?.Selection.Contains(this) == true; set { if (value) TreeList?.SelectNode(this); else TreeList?.UnselectNode(this); } }
            public bool Visible { get => visible; set { visible = value; TreeList?.OnValueChanged(this); } }
            public bool HasChildren { get => hasChildren || Nodes.Count > 0; set { hasChildren = value; TreeList?.OnValueChanged(this); } }
            public CheckState CheckState { get => checkState; set { checkState = value; TreeList?.OnValueChanged(this); } }
            public bool Checked { get => checkState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }

            public bool Expanded
            {
                get => expanded;
                set
                {
                    if (expanded == value) return;
                    TreeList?.OnExpanding(this, value);
                    expanded = value;
                    TreeList?.OnExpanded(this, value);
                }
            }

            public void Expand() => Expanded = true;
            public void Collapse() => Expanded = false;
            public void Remove() => TreeList?.DeleteNode(this);

            /// <summary>The key a cell value is kept under: the column's field name (or index), or the given name.</summary>
            object Key(object columnID)
            {
                var columns = TreeList?.Columns;
                if (columnID is Enum) columnID = Convert.ToInt32(columnID);
                if (columnID is string s && columns != null) columnID = columns.Find(c => c.FieldName == s) ?? columns.Find(c => c.Name == s) ?? (object)s;
                if (columnID is int i && columns != null && i >= 0 && i < columns.Count) columnID = columns[i];
                if (columnID is TreeListColumn column) return string.IsNullOrEmpty(column.FieldName) ? (object)(columns?.IndexOf(column) ?? -1) : column.FieldName;
                return columnID ?? string.Empty;
            }

            public virtual object GetValue(object columnID) => values.TryGetValue(Key(columnID), out var v) ? v : null;

            public void SetValue(object columnID, object value)
            {
                values[Key(columnID)] = value;
                TreeList?.OnValueChanged(this);
            }

            public object this[object columnID] { get => GetValue(columnID); set => SetValue(columnID, value); }

            public virtual string GetDisplayText(object columnID) => GetValue(columnID)?.ToString() ?? string.Empty;
        }
    }

    namespace Columns
    {
        public class TreeListColumnOptions
        {
            public bool AllowEdit { get; set; } = true;
            public bool AllowFocus { get; set; } = true;
            public bool AllowMove { get; set; } = true;
            public bool AllowMoveToCustomizationForm { get; set; } = true;
            public bool AllowSort { get; set; } = true;
            public bool ReadOnly { get; set; }
            public bool ShowInExpressionEditor { get; set; } = true;
            public bool AllowAutoFilter { get; set; } = true;
            public bool AllowFilter { get; set; } = true;
        }

        public class TreeListColumn : Component
        {
            internal TreeList TreeList { get; set; }
            public string Name { get; set; }
            public string Caption { get; set; }
            public string FieldName { get; set; }
            public object Tag { get; set; }
            /// <summary>
            /// Visible and VisibleIndex are independent in this stub, and ShownColumns treats a
            /// column as shown if either one says so. In DevExpress, setting one updates the other,
            /// and a VisibleIndex of -1 means hidden.
            /// </summary>
            public bool Visible { get; set; }
            public int VisibleIndex { get; set; } = -1;
            public int Width { get; set; } = 75;
            public int MinWidth { get; set; }
            /// <summary>
            /// This stub only stores the value and never orders nodes by it. DevExpress sorts the
            /// nodes by the column.
            /// </summary>
            public SortOrder SortOrder { get; set; }
            public XtraGrid.ColumnFilterMode FilterMode { get; set; }
            public RepositoryItem ColumnEdit { get; set; }
            public TreeListColumnOptions OptionsColumn { get; } = new TreeListColumnOptions();
            public TreeListColumnOptions OptionsFilter => OptionsColumn;
        }
    }

    namespace Menu
    {
        public class TreeListMenu : DXPopupMenu
        {
            internal TreeListMenu() { }
        }

        public class TreeListNodeMenu : TreeListMenu
        {
            internal TreeListNodeMenu(TreeListNode node) { Node = node; }
            public TreeListNode Node { get; }
        }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { DisplayText }
    public enum ColumnSortMode { Custom }
}
