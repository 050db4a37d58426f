/*
 * Shows a lazily filled tree from which a user picks items to add to a mapping: one header node
 * whose children are the model's property names, plus one node per vector of the model sorted by
 * name. Call InitializeTree before the user can expand anything, since node creation and lazy
 * loading both read the stored model. CreateNode makes every appended node an
 * AddMappingTreeListNode, which carries the node type, mapping name, availability and lazy-load
 * flag. Items the model already maps are drawn gray and struck through via HTML markup in the
 * single "name" column. Expanding the header fills its children on first use, and arrow keys and
 * tooltips are handled here.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class AddMappingTreeListControl : DevExpress.XtraTreeList.TreeList
	{
        private MappingFileModel model = null;
        private ImageList imageList16x16;
        private IContainer components;
        private ToolTipController toolTipController;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private readonly string[] icons16 = new string[] { "Circle.ico", "P.ico", "V.ico" };


        #region framework

        /// <summary>
        /// Wires up the name column, tooltips, lazy expansion and keyboard handling; the
        /// HTML-enabled hypertext editor is what turns the gray strike-through markup into
        /// formatting rather than literal text.
        /// </summary>
        public AddMappingTreeListControl()
        {
            this.InitializeComponent();

            var colName = Columns["name"];
            var colRepo = new RepositoryItemHypertextLabel();
            ((RepositoryItem)colRepo).AllowHtmlDraw = DefaultBoolean.True;
            RepositoryItems.Add((RepositoryItem)colRepo);
            colName.ColumnEdit = (RepositoryItem)colRepo;

            ToolTipController = this.toolTipController;
            BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(MappingTreeListControl_BeforeExpand);
            KeyDown += new KeyEventHandler(MappingTreeListControl_KeyDown);

            this.SelectImageList = (object)imageList16x16;

            LoadImages();

        }

        /// <summary>
        /// Adds the header first and then the vectors ordered by name, so the header is always the
        /// first root node; its property children are added only when it is first expanded.
        /// </summary>
        public void InitializeTree(MappingFileModel model)
        {
            this.model = model;
            this.MappingTreeListControlAddNode(Strings.Header, (TreeListNode)null);

            foreach (var v in model.GetVectors().OrderBy(v => v.Name))
            {
                this.MappingTreeListControlAddNode(v);
            }
        }        

        /// <summary>
        /// Every AppendNode call goes through this override, which is why the casts to
        /// AddMappingTreeListNode in the add methods succeed; the tag argument is not passed on.
        /// </summary>
        protected override DevExpress.XtraTreeList.Nodes.TreeListNode CreateNode(int nodeId = 0, TreeListNodes owner = null, object tag = null) 
        {
            return new AddMappingTreeListNode(nodeId, owner);
        }

        /// <summary>
        /// With no parent this makes the header node, and with a parent it makes a property leaf
        /// whose name is its display text, tag and mapping name.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode MappingTreeListControlAddNode(string nodeName, DevExpress.XtraTreeList.Nodes.TreeListNode parent = null)
        {
            AddMappingTreeListNode node = this.AppendNode((object)null, (TreeListNode)parent) as AddMappingTreeListNode;
            node.Tag = (object)nodeName;
            if (parent == null)
            {
                node.NodeType = AddMappingTreeListNodeType.Header;
                node.HasChildren = true;
            }
            else
            {
                node.NodeType = AddMappingTreeListNodeType.Property;
                node.HasChildren = false;
                node.MappingName = nodeName;

                // A property counts as already mapped when some mapping item has a DatName exactly
                // equal to it, using an ordinal, case-sensitive comparison.
                if (model.MappingItems.Where(m => string.Equals(m.DatName, nodeName)).FirstOrDefault() != null)
                {
                    node.IsAvailable = false;
                }
            }

            // For example, an unavailable "Operator" is stored as
            // "<color=gray><s>Operator</s></color>", so GetDisplayText and the tooltip see that
            // markup rather than the plain name.
            if (!node.IsAvailable)
            {
                nodeName = string.Format(
                        "<color=gray><s>{0}</s></color>",
                        nodeName);
            }

            node.SetValue((object)"name", (object)nodeName);
            this.SetNodeIcon(node);

            return node;
        }

        /// <summary>
        /// Adds a root leaf for one vector and keeps the VectorInfo itself in Tag, while
        /// MappingName holds just the bare vector name.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode MappingTreeListControlAddNode(VectorInfo vector, DevExpress.XtraTreeList.Nodes.TreeListNode parent = null)
        {
            AddMappingTreeListNode node = this.AppendNode((object)null, (TreeListNode)parent) as AddMappingTreeListNode;

            string name = string.Empty;

            // The epoch time vector is shown without a unit; any other vector appears as name and
            // unit, e.g. "Speed" with unit "km/h" becomes "Speed [km/h]".
            if (String.Equals(vector.Name, Constants.EL.VectorNames.EpochTime))
            {
                name = vector.Name;
            }
            else
            {
                name = string.Format("{0} [{1}]",vector.Name, vector.Unit);
            }
            node.MappingName = vector.Name;
            node.NodeType = AddMappingTreeListNodeType.Vector;
            node.Tag = (object)vector;
            this.SetNodeIcon(node);
            node.HasChildren = false;

            // The vector is marked unavailable when its FindName accepts the DatName of any
            // existing mapping item.
            if (model.MappingItems.Where(m => vector.FindName(m.DatName)).FirstOrDefault() != null)
            {
                node.IsAvailable = false;
            }


            if (!node.IsAvailable)
            {
                name = string.Format(
                        "<color=gray><s>{0}</s></color>",
                        name);
            }

            node.SetValue((object)"name", (object)name);

            return node;
        }

        /// <summary>
        /// Key 0 is named "NotFound.ico" before the loader fills the list from the icon file names
        /// under the application's base directory.
        /// </summary>
        private void LoadImages()
        {
            string startupPath = AppDomain.CurrentDomain.BaseDirectory;
            this.imageList16x16.Images.SetKeyName(0, "NotFound.ico");

            UIImageLoader.DynamicImageListLoad(startupPath, icons16, this.imageList16x16);
        }

        /// <summary>
        /// Only a header that has not yet been initialized gets children, one per property name in
        /// sorted order; the flag is set for every node passed in, so later expansions never add
        /// duplicates.
        /// </summary>
        private void LazyAddChildNodes(AddMappingTreeListNode parentNode)
        {
            if (!parentNode.IsInitialized && parentNode.NodeType == AddMappingTreeListNodeType.Header)
            {
                foreach (var p in model.PropertyNames.OrderBy(p => p))
                {
                    MappingTreeListControlAddNode(p, (TreeListNode)parentNode);
                }
            }
            parentNode.IsInitialized = true;
        }

        /// <summary>
        /// Header nodes and any unrecognized type get image 0, properties 1 and vectors 2, and the
        /// same index is used for both the selected and normal states.
        /// </summary>
        private void SetNodeIcon(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            AddMappingTreeListNode subscriptsTreeListNode = node as AddMappingTreeListNode;
            int imgIdx = 0;
            switch (subscriptsTreeListNode.NodeType)
            {
                case AddMappingTreeListNodeType.Property:
                    imgIdx = 1;
                    break;
                case AddMappingTreeListNodeType.Vector:
                    imgIdx = 2;
                    break;
                case AddMappingTreeListNodeType.Header:
                default:
                    imgIdx = 0;
                    break;
            }
            node.SelectImageIndex = imgIdx;
            node.ImageIndex = imgIdx;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Expansion of a node that was never initialized triggers the lazy fill just before it
        /// opens.
        /// </summary>
        private void MappingTreeListControl_BeforeExpand(
          object sender,
          BeforeExpandEventArgs e)
        {
            AddMappingTreeListNode treeListNode = ((NodeEventArgs)e).Node as AddMappingTreeListNode;
            if (treeListNode == null)
            {
                return;
            }
            if (!treeListNode.IsInitialized)
            {
                this.LazyAddChildNodes(treeListNode);
            }
        }

        /// <summary>
        /// No tooltip is offered while a cell is being edited; over a cell it shows that node's
        /// display text from the "name" column, markup included.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(
          object sender,
          ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList selectedControl = ((ToolTipControllerEventArgsBase)e).SelectedControl as DevExpress.XtraTreeList.TreeList;
            if (selectedControl != null && selectedControl.State == TreeListState.Editing)
            {
                return;
            }
            if (selectedControl != null)
            {
                TreeListHitInfo treeListHitInfo = selectedControl.CalcHitInfo(e.ControlMousePosition);
                if (treeListHitInfo.HitInfoType == HitInfoType.Cell)
                {
                    TreeListCellToolTipInfo cellToolTipInfo = new TreeListCellToolTipInfo(treeListHitInfo.Node, treeListHitInfo.Column, (object)null);
                    string displayText = treeListHitInfo.Node.GetDisplayText((object)"name");
                    e.Info = new ToolTipControlInfo((object)cellToolTipInfo, displayText);
                }
            }
        }

        #endregion
        /// <summary>
        /// Ctrl combinations are ignored. Left collapses an expanded node, moves to the parent
        /// otherwise, and does nothing on a collapsed root; Right expands a collapsed node that has
        /// children, otherwise it moves to the next node.
        /// </summary>
        private void MappingTreeListControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.FocusedNode == null || this.State == TreeListState.Editing)
                return;
            if (!e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        if (this.IsRootNode(this.FocusedNode) && !this.FocusedNode.Expanded)
                            return;
                        if (this.FocusedNode.Expanded)
                        {
                            this.FocusedNode.Expanded = false;
                            break;
                        }
                        this.FocusedNode = this.FocusedNode.ParentNode;
                        break;
                    case Keys.Right:
                        if (!this.FocusedNode.Expanded && this.FocusedNode.HasChildren)
                        {
                            this.FocusedNode.Expanded = true;
                            break;
                        }
                        this.MoveNext();
                        break;
                }
            }
        }

        #region boilerplate

        /// <summary>
        /// Disposing the container also disposes the image list and tooltip controller created in
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the single "name" column, the image list from embedded resources and the tooltip
        /// controller, and hooks up the tooltip handler, all between BeginInit/EndInit and
        /// suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingTreeListControl));
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // AddMappingTreeListControl
            // 
            this.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // imageList16x16
            // 
            this.imageList16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16x16.Images.SetKeyName(0, "");
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
