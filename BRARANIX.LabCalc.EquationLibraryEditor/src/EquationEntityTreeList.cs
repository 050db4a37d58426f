/*
 * A DevExpress tree list that shows equation library entities in one Name column sorted in
 * ascending order. It creates its own node type for each entity and draws cells through those
 * nodes. It filters channel and condition rows by tag, and starts a text drag of entity names from
 * the row indicator. In-place name editing opens only while AllowShowingEditor is set, and closing
 * the editor clears that flag again. Filtering runs again after every node expansion.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;

    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;

    /// <summary>
    /// An equation entity tree list
    /// </summary>
    internal sealed class EquationEntityTreeList : TreeList
    {
        /// <summary>
        /// Hit test from the last mouse press; MouseMoveHandler reads it to decide whether a drag
        /// from the row indicator has begun.
        /// </summary>
        private TreeListHitInfo hitInfo;

        /// <summary>
        /// A list of tags NOT to filter
        /// </summary>
        private List<String> filterTags;

        /// <summary>
        /// The only column, also used as the tree column.
        /// </summary>
        private TreeListColumn treeListColumnName;

        /// <summary>
        /// Initialises an instance of an <see cref="EquationEntityTreeList" />.
        /// </summary>
        public EquationEntityTreeList()
        {
            this.InitializeComponent();
            this.filterTags = new List<string>();
        }

        /// <summary>
        /// Exposes the live list, so callers change the filter by editing it in place; the new tags
        /// take effect the next time nodes are filtered, such as after an expand.
        /// </summary>
        public List<String> FilterTags => this.filterTags;

        /// <summary>
        /// Must be set to permit an edit; HiddenEditorHandler resets it to false when the editor
        /// closes.
        /// </summary>
        public Boolean AllowShowingEditor { get; set; }

        public Boolean IsChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Every node is an EquationEntityTreeListNode; a tag that is not an EquationStorageEntity
        /// reaches it as null.
        /// </summary>
        protected override TreeListNode CreateNode(int nodeId = 0, TreeListNodes owner = null, object tag = null)
        {
            return new EquationEntityTreeListNode(nodeId, owner, tag as EquationStorageEntity);
        }

        /// <summary>
        /// Sets up the single Name column and the list's behaviour: editing on double click,
        /// multi-select, multiple-node drag, and clipboard copy turned off.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeListColumnName = new TreeListColumn();
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            //
            // treeListColumnName
            //
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.FilterMode = ColumnFilterMode.DisplayText;
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.ShowInExpressionEditor = false;
            this.treeListColumnName.SortOrder = SortOrder.Ascending;
            this.treeListColumnName.Tag = "Name";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            //
            // treeList
            // 
            this.AllowDrop = true;
            this.Columns.AddRange(new TreeListColumn[] { this.treeListColumnName });
            this.Dock = DockStyle.Fill;
            this.HorzScrollVisibility = ScrollVisibility.Always;
            this.Name = "treeList";
            this.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.OptionsBehavior.AutoChangeParent = false;
            this.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.OptionsBehavior.EditorShowMode = TreeListEditorShowMode.DoubleClick;
            this.OptionsBehavior.ResizeNodes = false;
            this.OptionsBehavior.SmartMouseHover = false;
            this.OptionsClipboard.AllowCopy = DefaultBoolean.False;
            this.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Multiple;
            this.OptionsSelection.KeepSelectedOnClick = false;
            this.OptionsSelection.MultiSelect = true;
            this.Size = new System.Drawing.Size(960, 686);
            this.TreeViewColumn = this.treeListColumnName;
            this.AfterExpand += new NodeEventHandler(this.EquationEntityTreeList_AfterExpand);
            this.HiddenEditor += this.HiddenEditorHandler;
            this.CustomDrawNodeCell += this.TreeListCustomDrawNodeCell;
            this.ShowingEditor += this.ShowingEditorHandler;
            this.CustomRowFilter += this.TList_RowFilter;
            this.EditorKeyDown += this.TreeList_EditorKeyDown;
            this.MouseDown += this.MouseDownHandler;
            this.MouseMove += this.MouseMoveHandler;
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        private void MouseDownHandler(Object sender, MouseEventArgs e)
        {
            // Stores where the press landed; a press on a cell closes any open editor.
            this.hitInfo = this.CalcHitInfo(new Point(e.X, e.Y));
            if (this.hitInfo.HitInfoType == HitInfoType.Cell)
            {
                this.CloseEditor();
            }
        }

        /// <summary>
        /// Handles custom filtering between nodes
        /// </summary>
        private void TList_RowFilter(object sender, CustomRowFilterEventArgs e)
        {
            // Rows with no node or no tag are marked handled without changing Visible.
            if (e.Node == null || e.Node.Tag == null)
            {
                e.Handled = true;
                return;
            }

            //No need to further rules with no list.
            if (this.filterTags.Count == 0)
            {
                return;
            }

            EquationStorageEntity ese = e.Node.Tag as EquationStorageEntity;
            if (ese == null)
            {
                e.Handled = true;
                return;
            }

            // Storage and section rows always stay visible. A channel shows only if it shares a
            // tag with filterTags, and a condition uses its channel's tags. For filterTags {A}, a
            // channel tagged {A,B} shows and one tagged {C} hides. A null tag list makes the
            // comparison null > 0, which is false, so the row hides. Other entity types leave the
            // event unhandled.
            switch (ese.EntityType)
            {
                case EquationEntity.Storage:
                    e.Visible = true;
                    e.Handled = true;
                    break;

                case EquationEntity.Section:
                    e.Visible = true;
                    e.Handled = true;
                    break;

                case EquationEntity.Channel:
                    EquationChannel ch = (ese as EquationChannel);
                    e.Visible = ch.Tags?.Intersect(this.filterTags)?.Count() > 0;
                    e.Handled = true;
                    break;

                case EquationEntity.Condition:
                    EquationCondition ec = e.Node.Tag as EquationCondition;
                    e.Visible = ec.Channel?.Tags?.Intersect(this.filterTags)?.Count() > 0;
                    e.Handled = true;
                    break;
            }
        }

        private void MouseMoveHandler(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.hitInfo != null && this.hitInfo.HitInfoType == HitInfoType.RowIndicator)
            {
                // The drag starts only once the pointer leaves a rectangle of the system drag size
                // centred on the press point; with a 4x4 drag size and a press at (100,50), the
                // rectangle starts at (98,48) and is 4 wide and 4 high.
                Size dragSize = SystemInformation.DragSize;
                int x = this.hitInfo.MousePoint.X - dragSize.Width / 2;
                int y = this.hitInfo.MousePoint.Y - dragSize.Height / 2;
                Rectangle rect = new Rectangle(new Point(x, y), dragSize);

                if (!rect.Contains(e.Location))
                {
                    StringBuilder dragTextToShare = new StringBuilder();
                    DataObject dragDataToShare;

                    // With more than one node selected, every selected entity name is dragged, one
                    // per line; otherwise only the pressed node's name is.
                    if (this.Selection != null && this.Selection.Count > 1)
                    {
                        foreach (TreeListNode tln in Selection)
                        {
                            EquationStorageEntity ese = tln.Tag as EquationStorageEntity;
                            if (ese != null)
                            {
                                dragTextToShare.Append(ese.Name + "\n");
                            }
                        }
                    }
                    else
                    {
                        EquationStorageEntity sourceEntity = this.hitInfo.Node.Tag as EquationStorageEntity;
                        if (sourceEntity != null)
                        {
                            dragTextToShare.Append(sourceEntity.Name + "\n");
                        }
                    }

                    // Names are offered as Unicode text with the copy effect only, so a drop
                    // target receives lines of names, each ending in a newline.
                    dragDataToShare = new DataObject(DataFormats.UnicodeText, dragTextToShare.ToString());

                    this.DoDragDrop(dragDataToShare, DragDropEffects.Copy);
                }
            }
        }

        private void TreeListCustomDrawNodeCell(Object sender, CustomDrawNodeCellEventArgs e)
        {
            EquationEntityTreeListNode t = e.Node as EquationEntityTreeListNode;
            if (t != null)
            {
                try
                {
                    // Drawing is handed to the node along with the shared Manager instance; if it
                    // throws, the appearance is reset and the cell falls back to default drawing.
                    t.OnDrawNodeEventHandler(sender, e, Manager.Instance);
                }
                catch
                {
                    e.Appearance.Reset();
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        private void TreeList_EditorKeyDown(Object sender, KeyEventArgs e)
        {
            if (sender is EquationEntityTreeList list)
            {
                if (list.ActiveEditor != null)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Left:

                            // Left at the start of the text, or Right at its end, is swallowed so
                            // the key does not reach the tree list; elsewhere the editor's
                            // selection is cleared and the key goes through.
                            if((list.ActiveEditor as DevExpress.XtraEditors.TextEdit).SelectionStart == 0)
                            {
                                e.Handled = true;
                                e.SuppressKeyPress = true;
                            }
                            else
                            {
                                list.ActiveEditor.DeselectAll();
                            }
                            break;

                        case Keys.Right:

                            if ((list.ActiveEditor as DevExpress.XtraEditors.TextEdit).SelectionStart == list.ActiveEditor.Text.Length)
                            {
                                e.Handled = true;
                                e.SuppressKeyPress = true;
                            }
                            else
                            {
                                list.ActiveEditor.DeselectAll();
                            }
                            break;

                        case Keys.Escape:
                            // Escape on a node with no entity tag deletes that node; on a real
                            // entity it puts the entity's stored name back into the editor.
                            EquationStorageEntity ese = list.FocusedNode.Tag as EquationStorageEntity;
                            if (ese == null)
                            {
                                list.BeginDelete();
                                list.DeleteNode(list.FocusedNode);
                                list.EndDelete();
                            }
                            else
                            {
                                list.ActiveEditor.Text = ese.Name;
                            }
                            break;
                    }

                    return;
                }
            }
            else
            {
                // Key events from any other sender are marked handled.
                e.Handled = true;
            }
        }

        private void HiddenEditorHandler(Object sender, EventArgs e)
        {
            if (sender is EquationEntityTreeList list)
            {
                // Each time the editor closes, permission is withdrawn, so the next edit must set
                // AllowShowingEditor again.
                this.AllowShowingEditor = false;
            }
        }

        private void ShowingEditorHandler(Object sender, CancelEventArgs e)
        {
            if (sender is EquationEntityTreeList list)
            {
                EquationStorageEntity ese = list.FocusedNode.Tag as EquationStorageEntity;
                Boolean linksCondition = false;

                if (ese != null)
                {
                    if (ese.EntityType == EquationEntity.Condition)
                    {
                        EquationCondition c = ese as EquationCondition;
                        if (c.LinkedTo != null)
                        {
                            linksCondition = true;
                        }
                    }
                }

                // A condition linked to another is never edited in place when its node is an
                // equation node; any other node follows AllowShowingEditor.
                if ((list.FocusedNode as EquationEntityTreeListNode).IsEquation & linksCondition)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = !this.AllowShowingEditor;
                }
            }
        }

        private void EquationEntityTreeList_AfterExpand(Object sender, NodeEventArgs e)
        {
            // Filtering again after each expansion applies the tag filter to the newly shown
            // children.
            this.FilterNodes();
        }
    }
}
