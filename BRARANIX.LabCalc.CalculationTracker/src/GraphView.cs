/*
 * Draws a calculation's dependency graph with MSAGL and keeps a full view and a neighbor view in
 * step as the user selects nodes. The public constructor takes a tree list node whose Tag is a
 * TreeNodeModel and builds FullGraph depth-first from its TrackerContext and ChildrenContexts. It
 * merges nodes that share a label, skips duplicate edges and draws edges from child to parent.
 * FullGraph, NeighborViewGraph, the tooltip, the focused tree node, the selected channel model and
 * the list of connected views are static, so every instance reads and resets the same state.
 * GetNeighborView adds a second control to that list, and a left click on a node runs SelectNode
 * on every listed view, which rebuilds the neighbor graph, highlights the node and fills the
 * values viewer and properties grid. Close pushes the root's values to the values viewer once and
 * then nulls all shared state, so a new view must be built with the public constructor before
 * GetNeighborView is called again.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Msagl.Core.Geometry;
using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.GraphViewerGdi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.File;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public partial class GraphView : XtraUserControl
    {
        /// <summary>
        /// Shared by every instance. Node ids are the node count at the moment of insertion, as
        /// text, so the first node added, the root, always has id "0", which FormLoad and
        /// ReturnToRoot look up.
        /// </summary>
        public static Graph FullGraph { get; set; }
        /// <summary>
        /// Replaced by a new Graph on each SelectNode call and shown only by a view whose
        /// IsNeighborView flag is set.
        /// </summary>
        public static Graph NeighborViewGraph { get; set; }

        /// <summary>
        /// Channel model of the node last passed to SelectNode, shared across views; the Enter key
        /// and double click read it to fill the values viewer, so they show whatever was selected
        /// most recently.
        /// </summary>
        private static TreeNodeModel channelModelValue;
        public TreeNodeModel ChannelModel { set { channelModelValue = value; } }

        /// <summary>
        /// Owner control; Backspace and the return-to-tree menu item call its Close, and SelectNode
        /// puts the selected channel model into its properties grid when it is set.
        /// </summary>
        public BrowseCalculation BrowseCalculationControl { get; set; }

        /// <summary>
        /// Tree node that the full graph was built from; ResetLayout passes it to BuildFullGraph
        /// again.
        /// </summary>
        private static TreeListNode focusedTreeNode = null;
        /// <summary>
        /// One tooltip shared by all views; it is disposed and recreated on every hover over a
        /// node.
        /// </summary>
        private static ToolTip tooltip;
        /// <summary>
        /// Views that receive SelectNode when a node is clicked or the root is requested. The
        /// public constructor creates the list on first use, GetNeighborView appends to it, and
        /// Close clears it and sets it to null.
        /// </summary>
        private static List<GraphView> connectedGraphViews;

        /// <summary>
        /// Guard that makes Close do its teardown only once per instance.
        /// </summary>
        private bool disposing = false;

        /// <summary>
        /// Model of the root channel, set by BuildFullGraph; Close uses its name, unit and dump
        /// values to refill the values viewer.
        /// </summary>
        private TreeNodeModel rootNode;

        private bool isNeighborViewValue;

        /// <summary>
        /// Last node given to SelectNode; the Enter key uses it to decide whether there is anything
        /// to show.
        /// </summary>
        private Node selectedNode;

        /// <summary>
        /// Graph-space position of the last right click, converted from screen coordinates in the
        /// mouse-down handler.
        /// </summary>
        private Microsoft.Msagl.Core.Geometry.Point rightMousePoint;


        /// <summary>
        /// Which shared graph this control displays. GetNeighborView sets the backing field
        /// directly, so the graph is not swapped at that point; SelectNode and ResetLayout later
        /// assign the graph that matches the flag.
        /// </summary>
        public bool IsNeighborView
        {
            get { return isNeighborViewValue; }
            set
            {
                try
                {
                    // The flag is updated only after the assignment succeeds, so if setting the
                    // graph throws, the old flag stays and the error is logged.
                    if (value)
                    {
                        graphViewer.Graph = NeighborViewGraph;
                        isNeighborViewValue = value;
                    }
                    else
                    {
                        graphViewer.Graph = FullGraph;
                        isNeighborViewValue = value;
                    }
                }
                catch (Exception exception)
                {
                    _ = Environment.Core.Instance.Logger.WriteLogMessage(
                        LogMessageType.Exception,
                        LogLevel.Standard,
                        exception.ToString());
                }
            }
        }

        /// <summary>
        /// Builds a full-graph view. The Tag of focusedNode must be a TreeNodeModel; otherwise
        /// BuildFullGraph logs the failure and the control shows an empty graph.
        /// </summary>
        public GraphView(TreeListNode focusedNode)
        {
            try
            {
                disposing = false;

                // Stored before the graph is built because ResetLayout rebuilds from the same
                // shared node later.
                focusedTreeNode = focusedNode;
                InitializeComponent();

                // The list survives across instances until Close sets it to null, so the first
                // view created after a Close starts a fresh list.
                if (connectedGraphViews == null)
                    connectedGraphViews = new List<GraphView>();


                connectedGraphViews.Add(this);


                // BuildFullGraph reuses FullGraph when it is still set, so nodes and edges are
                // merged into the existing graph rather than into a fresh one.
                BuildFullGraph(focusedTreeNode);

                // The designer leaves Graph as null, so a new full view shows FullGraph here.
                if (graphViewer.Graph == null)
                    graphViewer.Graph = FullGraph;
                

                // Hooks the hover handler that shows node tooltips.
                ConfigureGraphView();
            }
            catch (Exception exception)
            {
                // Failures are logged with a localized "exception during initialization" text plus
                // the exception dump and are not rethrown, so the caller still gets a control,
                // possibly with nothing built.
                var exceptionMessage = exception.ToString();
                var round1Message = String.Format(
                    Strings.CalculationTracker_ExceptionOccurredDuring0Initialization,
                    Strings.GraphViewer);
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Builds a neighbor view for GetNeighborView; it takes no tree node and never builds the
        /// full graph itself.
        /// </summary>
        private GraphView()
        {
            try
            {
                disposing = false;
                if (graphViewer == null)
                    InitializeComponent();

                // Makes sure the new view has a graph to show before the first SelectNode call
                // fills it.
                if (NeighborViewGraph == null)
                    NeighborViewGraph = new Graph();


                if (graphViewer.Graph == null)
                    graphViewer.Graph = NeighborViewGraph;


                ConfigureGraphView();

                // Besides the handlers the designer wires on graphViewer, the control's own
                // mouse-down and double-click events go to the same handlers.
                MouseDown += GraphView_MouseDown;
                MouseDoubleClick += GraphView_MouseDoubleClick;

            }
            catch (Exception exception)
            {
                var e = exception.ToString();
                var temp = string.Format(Strings.CalculationTracker_ExceptionOccurredDuring0Initialization, Strings.GraphViewer);
                var extendedMessage = string.Format("{0} {1}", temp, e);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    extendedMessage);
            }
        }

        /// <summary>
        /// Shows a node's tooltip (its equation and trace) while the mouse is over it.
        /// </summary>
        private void ConfigureGraphView()
        {
            try
            {
                graphViewer.ObjectUnderMouseCursorChanged += ObjectUnderMouseChanged;
            }
            catch (Exception exception)
            {
                // Hooking failures are only logged; the view then works without tooltips.
                var round2Message = String.Format("{0} {1}", Strings.CalculationTracker_ExceptionOccurredDuringGraphConfiguration, exception.ToString());

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Tears down this view and all shared state once. While the values viewer is visible and a
        /// root exists, it first refills the viewer with the root's dump values under a "name
        /// [unit]" caption: name "Speed" with unit "km/h" gives "Speed [km/h]", a blank unit gives
        /// "Speed []", and a blank name shows the localized not-available text.
        /// </summary>
        public void Close()
        {
            try
            {
                if (!disposing)
                {
                    disposing = true;
                    tooltip?.Dispose();


                    if (Manager.Instance.ValuesViewer != null &&
                        Manager.Instance.ValuesViewer.Visible &&
                        rootNode != null)
                    {
                        var nodeName =
                            string.IsNullOrWhiteSpace(rootNode.Name) ? Strings.TrackerUI_not_available : rootNode.Name;

                        var nodeUnit =
                            string.IsNullOrWhiteSpace(rootNode.TargetUnit) ? string.Empty : rootNode.TargetUnit;

                        Manager.Instance.ValuesViewer.FillGrid(
                            $@"{nodeName} [{nodeUnit}]",
                            rootNode.GetDumpValues());
                    }




                    // These fields are static, so clearing them here also leaves any other open
                    // view, such as the neighbor view, without graphs, a focused node or a list of
                    // connected views.
                    FullGraph = null;
                    NeighborViewGraph = null;
                    selectedNode = null;
                    connectedGraphViews?.Clear();
                    FullGraph = null;
                    focusedTreeNode = null;
                    NeighborViewGraph = null;
                    ChannelModel = null;
                    BrowseCalculationControl = null;
                    // The viewer control is disposed and dropped before Dispose(true) runs the
                    // designer's dispose for the rest of the control.
                    graphViewer?.Dispose();
                    graphViewer = null;
                    tooltip?.Dispose();
                    tooltip = null;
                    rootNode = null;
                    connectedGraphViews = null;
                    Dispose(true);
                }
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// Adds the root channel's context tree to FullGraph. The context must be a TreeListNode
        /// whose Tag is a TreeNodeModel; a null or different object leads to a
        /// NullReferenceException that is caught and logged.
        /// </summary>
        public void BuildFullGraph(object context)
        {
            try
            {
                TreeNodeModel rootChanNode = (context as TreeListNode).Tag as TreeNodeModel;
                rootNode = rootChanNode;
                // An existing FullGraph is kept, which lets ResetLayout and later views rebuild
                // into it without duplicating nodes or edges.
                FullGraph = FullGraph ?? new Graph();

                GraphNodeDataModel dataModel = new GraphNodeDataModel();

                // Only the root takes its equation from the tree model's ConditionEquation;
                // children get theirs from GetEquationFromTrackerContext.
                dataModel.Equation = string.IsNullOrEmpty(rootChanNode.ConditionEquation)
                    ? Strings.TrackerUI_not_available
                    : rootChanNode.ConditionEquation;

                dataModel.TrackerContext = rootChanNode.Context;
                // The channel model is named after the Name part of the context URI and
                // initialised against the manager's list of all tracker contexts, which supplies
                // the trace and dump values shown later.
                var name = Environment.Utilities.UriHandler.Create(rootChanNode.Context.ContextUri).Name;
                dataModel.ChannelModel = new TreeNodeModel(name);

                var listOfTrackerContexts = Manager.Instance.ListOfTrackerContexts;
                dataModel.ChannelModel.InitializeContext(rootChanNode.Context, listOfTrackerContexts);

                // Called without a father, so the root node is pinned to the top layer of the
                // layout.
                AddNodeByContextRecursive(dataModel);
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphBuilding;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Creates a neighbor view and registers it, so that clicks in any connected view also
        /// select in it. connectedGraphViews must already exist, which means a view from the public
        /// constructor was made and Close has not run since.
        /// </summary>
        public GraphView GetNeighborView()
        {
            GraphView graphView = new GraphView();
            graphView.isNeighborViewValue = true;
            connectedGraphViews.Add(graphView);
            return graphView;
        }

        /// <summary>
        /// Makes node the current selection in this view. It publishes the node's channel model to
        /// the values viewer and properties grid, rebuilds NeighborViewGraph from the node's direct
        /// neighbors and redraws the highlight on every node.
        /// </summary>
        public void SelectNode(Node node, object sender)
        {
            try
            {
                List<Node> outList;
                List<Node> inList;

                if (node != null)
                {
                    selectedNode = node;

                    List<Edge> inEdges = new List<Edge>();

                    foreach (Edge edge in node.InEdges)
                    {
                        inEdges.Add(edge);
                    }

                    if (inEdges != null)
                    {
                        // Nodes made by AddNodeByContextRecursive and CreateNode carry a
                        // GraphNodeDataModel in UserData, and its channel model becomes the shared
                        // selection.
                        channelModelValue = (node.UserData as GraphNodeDataModel).ChannelModel;

                        try
                        {
                            // Failures while filling the values viewer are swallowed so that the
                            // property grid update, the neighbor graph and the highlighting still
                            // run.
                            if (Manager.Instance.ValuesViewer != null &&
                                Manager.Instance.ValuesViewer.Visible)
                                Manager.Instance.ValuesViewer.FillGrid(node.LabelText,
                                    channelModelValue.GetDumpValues());
                        }
                        catch (Exception)
                        {
                            // ignore
                        }

                        if (BrowseCalculationControl != null)
                            BrowseCalculationControl.PropertiesControl.SelectedObject = channelModelValue;
                    }
                }

                #region Building Neighbor View

                // A fresh graph is made for every selection. A neighbor view shows it at once and
                // assigns it again below, once nodes are added, so the viewer lays out the filled
                // graph.
                NeighborViewGraph = new Graph();
                try
                {
                    if (IsNeighborView)
                        graphViewer.Graph = NeighborViewGraph;
                }
                catch
                {
                    // ignored
                }

                // FullGraph edges run from child to parent, so out edges lead to the nodes that
                // use the selected one and in edges come from its inputs. Each endpoint is copied
                // with the same Id, so AddEdge by id joins the copies in the new graph.
                outList = new List<Node>();
                inList = new List<Node>();

                if (node.OutEdges != null)
                {
                    foreach (Edge edge in node.OutEdges)
                    {
                        var source = CreateNode(edge.SourceNode);
                        var target = CreateNode(edge.TargetNode);
                        outList.Add(target);


                        NeighborViewGraph.AddNode(source);
                        NeighborViewGraph.AddNode(target);

                        NeighborViewGraph.AddEdge(source.Id, target.Id);
                    }
                }

                if (node.InEdges != null)
                {
                    foreach (Edge edge in node.InEdges)
                    {
                        var source = CreateNode(edge.SourceNode);
                        var target = CreateNode(edge.TargetNode);
                        // Example: selecting node "3" with parent "0" and children "5" and "6"
                        // gives the out edge 3→0 and in edges 5→3 and 6→3, so outList is [0] and
                        // inList is [5, 6].
                        inList.Add(source);

                        NeighborViewGraph.AddNode(source);
                        NeighborViewGraph.AddNode(target);

                        NeighborViewGraph.AddEdge(source.Id, target.Id);
                    }
                }

                // A node with no edges would leave the neighbor graph empty, so it is shown on its
                // own.
                if (outList.Count == 0 && inList.Count == 0)
                {
                    var block = CreateNode(node);
                    NeighborViewGraph.AddNode(block);
                }

                // Inputs go to the bottom layer and users to the top layer, the same direction as
                // the full graph, where the root is pinned to the top.
                if (inList.Count > 0)
                    NeighborViewGraph.LayerConstraints.PinNodesToMinLayer(inList.ToArray());


                if (outList.Count > 0)
                    NeighborViewGraph.LayerConstraints.PinNodesToMaxLayer(outList.ToArray());
                #endregion Building Neighbor View

                #region Highlighting Nodes
                // Clears any selection in the layout editor before nodes are recoloured.
                graphViewer.LayoutEditor.UnselectEverything();

                try
                {
                    if (IsNeighborView)
                        try
                        {
                            graphViewer.Graph = NeighborViewGraph;
                        }
                        catch (Exception ex)
                        {
                            var exceptionMessage = ex.ToString();
                            var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphNodeSelection;
                            var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                            _ = Environment.Core.Instance.Logger.WriteLogMessage(
                                LogMessageType.Exception,
                                LogLevel.Standard,
                                round2Message);
                        }

                    // Matching is by Id, so because copies keep the original Id, the same node is
                    // highlighted in the full and the neighbor view. The selected node gets a
                    // 5-wide blue border unless it is marked for dragging; every other node is
                    // reset to a black border of width 0.
                    foreach (IViewerObject entity in graphViewer.Entities)
                    {
                        if (entity is IViewerNode viewerNode)
                        {
                            if (viewerNode.Node.Id == node.Id && !viewerNode.MarkedForDragging)
                            {
                                viewerNode.Node.Attr.LineWidth = 5;
                                viewerNode.Node.Attr.Color = Microsoft.Msagl.Drawing.Color.Blue;
                            }
                            else
                            {
                                viewerNode.Node.Attr.LineWidth = 0;
                                viewerNode.Node.Attr.Color = Microsoft.Msagl.Drawing.Color.Black;
                            }
                        }
                    }
                    
                    // Attribute changes are only drawn after the viewer repaints.
                    graphViewer.Invalidate();
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphNodeSelection;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
                #endregion Highlighting Nodes
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphNodeSelection;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Shows the tooltip while the cursor is over a node and disposes the shared tooltip when
        /// it moves to anything else or to empty space.
        /// </summary>
        private void ObjectUnderMouseChanged(object sender, ObjectUnderMouseCursorChangedEventArgs e)
        {
            try
            {
                if (graphViewer.ObjectUnderMouseCursor is IViewerNode viewerNode)
                    ShowTooltip(viewerNode);
                else if (tooltip != null)
                    tooltip.Dispose();
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// A new tooltip is created on each hover so that stale text from the last node cannot
        /// remain; AutoPopDelay 30000 keeps it up for 30 seconds.
        /// </summary>
        private void ShowTooltip(IViewerNode node)
        {
            try
            {
                if (tooltip != null)
                    tooltip.Dispose();

                tooltip = new ToolTip();
                tooltip.AutoPopDelay = 30000;
                Node graphNode = (Node)node.DrawingObject;
                string tooltipMessage = GetTooltipMessage(graphNode);
                graphViewer.SetToolTip(tooltip, tooltipMessage);
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// Builds the tooltip text on the first hover and caches it in the node's data model, so
        /// later hovers reuse it and later changes to the trace are not shown. The text is
        /// "Equation: …", then a blank line, then the channel trace. An equation "a+b" has no
        /// trailing line break, so two are added; if the text after trimming spaces already ends in
        /// one, only one is added, and if it ends in a blank line, none.
        /// </summary>
        private string GetTooltipMessage(Node node)
        {
            try
            {
                GraphNodeDataModel dataModel = node.UserData as GraphNodeDataModel;
                StringBuilder tooltipMessage = new StringBuilder();
                if (string.IsNullOrEmpty(dataModel.Tooltip))
                {
                    tooltipMessage.Append(
                        $"{Strings.GraphViewTooltip_Equation}: {dataModel.Equation}"
                        );

                    try
                    {
                        string temp = tooltipMessage.ToString().TrimEnd(' ');

                        if (!temp.EndsWith(System.Environment.NewLine + " " + System.Environment.NewLine) &&
                           !temp.EndsWith(System.Environment.NewLine + System.Environment.NewLine) &&
                           !temp.EndsWith(System.Environment.NewLine))
                        {
                            tooltipMessage.Append(System.Environment.NewLine);
                            tooltipMessage.Append(System.Environment.NewLine);
                        }
                        else if (!temp.EndsWith(System.Environment.NewLine + " " + System.Environment.NewLine) &&
                                !temp.EndsWith(System.Environment.NewLine + System.Environment.NewLine) &&
                                 temp.EndsWith(System.Environment.NewLine))
                        {
                            tooltipMessage.Append(System.Environment.NewLine);
                        }
                    }
                    catch
                    {
                    }


                    tooltipMessage.Append(dataModel.ChannelModel.Trace);
                    dataModel.Tooltip = tooltipMessage.ToString();
                    node.UserData = dataModel;
                }

                return dataModel.Tooltip;
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());

                // Returned when building fails, for example for a node without a data model, so
                // the tooltip is empty.
                return String.Empty;
            }
        }

        /// <summary>
        /// Adds one context to FullGraph and recurses depth-first into its children. Nodes are
        /// matched by their label text, so contexts with the same section, channel and unit share a
        /// node, and the edges from child to father are added only once.
        /// </summary>
        private void AddNodeByContextRecursive(GraphNodeDataModel dataModel, Node father = null)
        {
            try
            {
                if (dataModel == null || dataModel.TrackerContext == null)
                    return;

                Node graphNode = null;
                List<Node> preExistNodes = new List<Node>();
                foreach (Node nodeIterator in FullGraph.Nodes)
                {
                    preExistNodes.Add(nodeIterator);
                }

                bool foundNode = false;
                // The label is recomputed for each existing node compared; the first node with an
                // equal label is reused.
                for (int i = 0; i < preExistNodes.Count; i++)
                {
                    if (preExistNodes[i].Label.Text ==
                        GetLabelByTrackerContext(dataModel.TrackerContext))
                    {
                        graphNode = preExistNodes[i];
                        foundNode = true;
                        break;
                    }
                }

                if (!foundNode)
                {
                    // The id is the current node count, so ids run "0", "1", "2", … in order of
                    // insertion and the root is "0".
                    graphNode = new Node(FullGraph.NodeCount.ToString());
                    graphNode.Attr.LabelMargin = 5;
                    graphNode.Attr.LineWidth = 0;
                    graphNode.Attr.Color = Microsoft.Msagl.Drawing.Color.Black;
                    graphNode.LabelText = GetLabelByTrackerContext(dataModel.TrackerContext);
                    string contextResult = dataModel.TrackerContext.TrackerContextResult.ToString();
                    // The fill colour comes from a lookup keyed by the result name; a result with
                    // no entry throws, and the catch below logs it and stops this branch,
                    // including its children.
                    graphNode.Attr.FillColor = 
                        ProjectConstants.BrowseCalculation
                            .ColorByContextResultString[contextResult];
                    graphNode.UserData = dataModel;
                    FullGraph.AddNode(graphNode);
                }

                // The edge runs from child to father, and the up-down constraint keeps the father
                // above the child; both are added only when no edge between the same pair exists
                // yet.
                if (father != null)
                {
                    bool edgeDoesntExist = true;
                    foreach (Edge existingEdge in FullGraph.Edges)
                    {
                        if (existingEdge.Source == graphNode.Id && existingEdge.Target == father.Id)
                        {
                            edgeDoesntExist = false;
                            break;
                        }
                    }

                    if (edgeDoesntExist)
                    {
                        FullGraph.AddEdge(graphNode.Id, father.Id);
                        FullGraph.LayerConstraints.AddUpDownVerticalConstraint(father, graphNode);
                    }
                }
                else
                {
                    // Only the root is called without a father, so only it is pinned to the top
                    // layer.
                    FullGraph.LayerConstraints.PinNodesToMaxLayer(graphNode);
                }

                // Each non-null child context becomes a data model with its own equation and
                // channel model and is added below the current node. A failed channel model
                // initialisation is ignored so the child still appears in the graph.
                foreach (Tuple<string, TrackerContext> tuple in dataModel.TrackerContext.ChildrenContexts)
                {
                    if (tuple.Item2 != null)
                    {
                        var name = Environment.Utilities.UriHandler.Create(tuple.Item2.ContextUri).Name;
                        GraphNodeDataModel childDataModel = new GraphNodeDataModel();
                        childDataModel.TrackerContext = tuple.Item2;
                        childDataModel.Equation = GetEquationFromTrackerContext(tuple);
                        childDataModel.ChannelModel = new TreeNodeModel(name);
                        var listOfTrackerContexts = Manager.Instance.ListOfTrackerContexts;

                        try
                        {
                            childDataModel.ChannelModel.InitializeContext(tuple.Item2, listOfTrackerContexts);
                        }
                        catch
                        {
                        }

                        AddNodeByContextRecursive(childDataModel, graphNode);
                    }
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphBuilding;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Follows the child's ConditionContext messages to their ConditionCalculation contexts and
        /// joins all distinct ConditionEquation texts with line breaks; with none found the result
        /// is the not available string.
        /// </summary>
        private string GetEquationFromTrackerContext(Tuple<string, TrackerContext> item)
        {
            StringBuilder equation = new StringBuilder();
            try
            {
                if (item != null)
                {
                    if (item.Item2 != null)
                    {
                        if (!string.IsNullOrEmpty(item.Item2.ContextUri))
                        {
                            var correspondantTrackerUri = string.Empty;
                            // A fresh equationList is made for each ConditionContext message, so
                            // duplicates are dropped within one sub-context, while a sub-context
                            // reached through two messages adds its equations twice.
                            foreach(Tuple<MessageTag, string, ContextResult> tuple in item.Item2.StandardTaggedMessages)
                            {
                                if (tuple.Item1 == MessageTag.ConditionContext &&
                                    !string.IsNullOrEmpty(tuple.Item2))
                                {
                                    correspondantTrackerUri = tuple.Item2;
                                    TrackerContext subTrackerContext = GetContextByUri(correspondantTrackerUri);
                                    if (subTrackerContext != null)
                                    {
                                        if (subTrackerContext.StandardTaggedMessages != null
                                            && subTrackerContext.StandardTaggedMessages.Count > 0)
                                        {
                                            List<string> equationList = new List<string>();
                                            foreach (Tuple<MessageTag, string, ContextResult> subTuple in subTrackerContext.StandardTaggedMessages)
                                            {
                                                if (subTuple.Item1 == MessageTag.ConditionEquation
                                                    && !string.IsNullOrWhiteSpace(subTuple.Item2)
                                                    && !equationList.Contains(subTuple.Item2))
                                                {
                                                    // A line break is placed only between equations:
                                                    // "x=1" and then "y=2" give "x=1" NewLine "y=2",
                                                    // with no trailing break.
                                                    if (!string.IsNullOrEmpty(equation.ToString()))
                                                        equation.Append(System.Environment.NewLine);

                                                    equation.Append(subTuple.Item2);
                                                    equationList.Add(subTuple.Item2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                if (string.IsNullOrEmpty(equation.ToString()))
                {
                    equation.Append(Strings.TrackerUI_not_available);
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGettingEquationFromTrackerContext;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }

            return equation.ToString();
        }

        /// <summary>
        /// Returns the first ConditionCalculation context whose URI matches without regard to case, or null when
        /// none matches or the list is missing or empty.
        /// </summary>
        private TrackerContext GetContextByUri(string contextUri)
		{
			// Read before the try, so a failure inside the manager's property is not caught here.
			List<TrackerContext> listOfTrackerContexts = Manager.Instance.ListOfTrackerContexts;
			try
			{
				if (listOfTrackerContexts != null)
				{
                    if (listOfTrackerContexts.Count > 0)
                    {
                        foreach (var trackerContext in listOfTrackerContexts)
                        {
                            if (string.Compare(trackerContext.ContextUri, contextUri, true) == 0 &&
                                trackerContext.ContextType == ContextType.ConditionCalculation)
                            {
                                return trackerContext;
                            }
                        }

                    }
                }
			}
			catch (Exception exception)
			{
				var exceptionMessage = exception.ToString();
				var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGettingContextByUri;
				var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);


				_ = Environment.Core.Instance.Logger.WriteLogMessage(
					LogMessageType.Exception,
					LogLevel.Standard,
					round2Message);
			}

			return null;
		}

		/// <summary>
		/// Builds the node label "section:channel [unit]" from the context URI. The URI is split on
		/// both slash kinds; in any segment that holds "[Section]" or a channel marker, the text
		/// before the marker is taken, or the text after it if the marker leads. Later segments
		/// overwrite earlier ones, and "[ch]" is checked before "[Channel]". Example:
		/// "Root/Engine[Section]/Speed[ch]" with target unit "rpm" gives "Engine:Speed [rpm]".
		/// </summary>
		private string GetLabelByTrackerContext(TrackerContext trackerContext, bool includeUnit = true)
        {
            var sectionHeaderString = "[Section]";
            var channelHeaderStringLower = "[ch]";
            var channelHeaderStringFull = "[Channel]";
            // Outside the try, so a null ContextUri throws to the caller, which logs it as a
            // graph-building failure.
            var uriTokens = trackerContext.ContextUri.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var sectionDescription = string.Empty;
            var channelDescription = string.Empty;
            
            try
            {
                foreach (var uriToken in uriTokens)
                {
                    if (uriToken.Contains(sectionHeaderString))
                    {
                        // A segment that is exactly the marker splits into no parts, so index 0
                        // throws; the catch then returns what was collected so far, without the
                        // unit.
                        sectionDescription = uriToken.Split(new string[] { sectionHeaderString }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }

                    if (uriToken.Contains(channelHeaderStringLower))
                    {
                        channelDescription = uriToken.Split(new string[] { channelHeaderStringLower }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                    else if (uriToken.Contains(channelHeaderStringFull))
                    {
                        channelDescription = uriToken.Split(new string[] { channelHeaderStringFull }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                }

                var channelUnit = string.Empty;
                // The unit comes from the first ChannelTargetUnit message; a blank value gives
                // "[]".
                foreach (var item in trackerContext.StandardTaggedMessages)
                {
                    var tempValue = string.IsNullOrWhiteSpace(item.Item2) ? string.Empty : item.Item2;
                    if (item.Item1 == MessageTag.ChannelTargetUnit)
                    {
                        channelUnit = tempValue;
                        break;
                    }
                }

                // Every call here uses the default, so the fallback below is reached only when an
                // exception is caught.
                if (includeUnit)
                {
                    return $"{sectionDescription}:{channelDescription} [{channelUnit}]";
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGettingLabelByTrackerContext;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);

            }

            return $"{sectionDescription}:{channelDescription}";
        }

        /// <summary>
        /// Copies a node for the neighbor graph with the same Id, label, fill colour and UserData,
        /// but with the border reset and no edges. The data model is shared with the original, so a
        /// cached tooltip is reused in both views.
        /// </summary>
        private Node CreateNode(Node item)
        {
            Node dataContext = new Node(item.Id);
            dataContext.Attr.LabelMargin = 5;
            dataContext.Attr.LineWidth = 0;
            dataContext.Attr.Color = Microsoft.Msagl.Drawing.Color.Black;
            dataContext.LabelText = item.LabelText;
            dataContext.Attr.FillColor = item.Attr.FillColor;
            dataContext.UserData = item.UserData;

            return dataContext;
        }

        /// <summary>
        /// Keyboard shortcuts; each check is independent. Backspace closes back to the tree, Ctrl
        /// with backslash or pipe selects the root, Ctrl+0 drops the zoom, Ctrl+L rebuilds the
        /// layout, and Enter shows the selected node's values.
        /// </summary>
        private void GraphViewer_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Back)
                    BrowseCalculationControl.Close(true);

                if ((e.Control && e.KeyCode == Keys.OemBackslash) || (e.Control && e.KeyCode == Keys.OemPipe))
                    ReturnToRoot();

                if (e.Control && e.KeyCode == Keys.D0)
                    ContextMenuZoomToFit_Click(this, new EventArgs());

                if (e.Control && e.KeyCode == Keys.L)
                    ResetLayout();

                if (e.KeyCode == Keys.Return)
                {
                    // The local copy of the field guards against a key press before any selection.
                    Node selectedNode = this.selectedNode;
                    if (selectedNode != null)
                    {
                        // The values come from the shared channel model, which is the most recent
                        // selection in any connected view.
                        Manager.Instance.ValuesViewer.FillGrid(selectedNode.LabelText,
                            channelModelValue.GetDumpValues());

                        Manager.Instance.ValuesViewer.Show();
                    }
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringGraphKeyDownEvent;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Shows the values of the double-clicked node. The viewer's selected object is mapped by
        /// Id to the FullGraph node, so a node double-clicked in the neighbor view maps to the same
        /// full-graph node.
        /// </summary>
        private void GraphView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                GViewer senderViewer = sender as GViewer;

                if (senderViewer.SelectedObject is Node)
                {
                    Node node = (senderViewer.SelectedObject as Node);
                    node = FullGraph.FindNode(node.Id);
                    if (node != null)
                    {
                        // The grid is filled from the shared channel model set by the last
                        // SelectNode call, while the caption comes from the clicked node.
                        Manager.Instance.ValuesViewer.FillGrid(
                            node.LabelText,
                            channelModelValue.GetDumpValues());

                        Manager.Instance.ValuesViewer.Visible = true;
                        Manager.Instance.ValuesViewer.Show();
                    }
                }

            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringMouseDoubleClickEvent;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// A right click opens a context menu chosen by whether a Node is under the cursor. A left
        /// click on a node selects it in every connected view, and a left click on empty space
        /// turns on panning until the mouse-up handler turns it off.
        /// </summary>
        private void GraphView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                GViewer senderViewer = sender as GViewer;
                if (e.Button == MouseButtons.Right)
                {
                    Node node = senderViewer.ObjectUnderMouseCursor as Node;
                    rightMousePoint = senderViewer.ScreenToSource(new Microsoft.Msagl.Core.Geometry.Point(e.X, e.Y));
                    var contextMenu = BuildContextMenu(rightMousePoint, node);
                    contextMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
                }
                else if (e.Button == MouseButtons.Left)
                {
                    if (senderViewer.SelectedObject is Node)
                    {
                        Node node = (senderViewer.SelectedObject as Node);
                        // Looked up in FullGraph by Id so that the same full-graph node is passed
                        // to every view, whichever view was clicked.
                        node = FullGraph.FindNode(node.Id);
                        if (node != null)
                        {
                            foreach (GraphView graphView in connectedGraphViews)
                                graphView.SelectNode(node, this);
                        }
                    }
                    else
                    {
                        graphViewer.PanButtonPressed = true;
                    }
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = exception.ToString();
                var round1Message = Strings.CalculationTracker_ExceptionOccurredDuringMouseDownEvent;
                var round2Message = String.Format("{0} {1}", round1Message, exceptionMessage);

                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    round2Message);
            }
        }

        /// <summary>
        /// Wired to the viewer's Load event; it selects the root, which has id "0" because it was
        /// the first node added.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            try
            {
                SelectNode(FullGraph.FindNode("0"), this);
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// Builds the right-click menu from a lookup of text and shortcut label per menu item.
        /// Texts are left-aligned and padded to 20 characters, so "Zoom In" (7 characters) gets 13
        /// trailing spaces. The shortcut strings are only display text; the keys themselves are
        /// handled in the key-down handler.
        /// </summary>
        private ContextMenuStrip BuildContextMenu(
            Microsoft.Msagl.Core.Geometry.Point rightMousePoint,
            Node node)
        {
            var contextMenu = new ContextMenuStrip();

            try
            {
                Tuple<string, string> menuItemEssentials = null;

                if (node != null)
                {
                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ReturnToRoot];

                    var tooltipItem =
                        new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}")
                        {
                            ShortcutKeyDisplayString = menuItemEssentials.Item2
                        };

                    tooltipItem.Click += ContextMenuReturnToRoot_Click;
                }
                else
                {
                    // graph view context menu
                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ReturnToTree];

                    var returnToTree =
                        new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");

                    returnToTree.ShortcutKeyDisplayString = menuItemEssentials.Item2;

                    returnToTree.Click += ContextMenuReturnToTree_Click;


                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.NavigateToRoot];

                    var navigateToRoot =
                        new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");

                    navigateToRoot.ShortcutKeyDisplayString = menuItemEssentials.Item2;

                    navigateToRoot.Click += ContextMenuNavigateToRoot_Click;


                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ZoomIn];

                    var contextMenuZoomIn = new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");
                    contextMenuZoomIn.ShortcutKeyDisplayString = menuItemEssentials.Item2;
                    contextMenuZoomIn.Click += ContextMenuZoomIn_Click;


                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ZoomOut];

                    var contextMenuZoomOut = new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");
                    contextMenuZoomOut.ShortcutKeyDisplayString = menuItemEssentials.Item2;
                    contextMenuZoomOut.Click += ContextMenuZoomOut_Click;


                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ZoomToFit];

                    var contextMenuZoomToFit = new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");
                    contextMenuZoomToFit.ShortcutKeyDisplayString = menuItemEssentials.Item2;
                    contextMenuZoomToFit.Click += ContextMenuZoomToFit_Click;


                    menuItemEssentials = ProjectConstants.BrowseCalculation.ContextMenu
                        .ContextMenuTextAndShortcutByContextMenuItem[BrowseCalculationContextMenuItem.ResetLayout];

                    var contextMenuResetLayout = new ToolStripMenuItem($"{menuItemEssentials.Item1,-20}");
                    contextMenuResetLayout.ShortcutKeyDisplayString = menuItemEssentials.Item2;
                    contextMenuResetLayout.Click += ContextMenuResetLayout_Click;


                    // Order of the menu on empty space: return to tree, separator, go to root,
                    // separator, reset layout, zoom in, zoom out, zoom to fit.
                    contextMenu.Items.Add(returnToTree);
                    contextMenu.Items.Add(new ToolStripSeparator());
                    contextMenu.Items.Add(navigateToRoot);
                    contextMenu.Items.Add(new ToolStripSeparator());
                    contextMenu.Items.Add(contextMenuResetLayout);
                    contextMenu.Items.Add(contextMenuZoomIn);
                    contextMenu.Items.Add(contextMenuZoomOut);
                    contextMenu.Items.Add(contextMenuZoomToFit);
                }
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }

            // If a lookup fails, the error is logged and the menu is returned with whatever items
            // were added before the failure.
            return contextMenu;
        }

        private void ContextMenuResetLayout_Click(object sender, EventArgs e)
        {
            try
            {
                ResetLayout();

            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the full graph from the shared focused tree node and assigns the graph again so
        /// that the viewer lays it out anew. FullGraph is still set, so existing nodes are found by
        /// label and existing edges are skipped rather than duplicated.
        /// </summary>
        private void ResetLayout()
        {
            try
            {
                BuildFullGraph(focusedTreeNode);
                if (isNeighborViewValue)
                    graphViewer.Graph = NeighborViewGraph;
                else
                    graphViewer.Graph = FullGraph;
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuReturnToRoot_Click(object sender, EventArgs e)
        {
            try
            {
                ReturnToRoot();
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        /// <summary>
        /// Selects the root node "0" in every connected view, so the full and the neighbor view
        /// both return to it.
        /// </summary>
        private void ReturnToRoot()
        {
            try
            {
                foreach (GraphView graphView in connectedGraphViews)
                    graphView.SelectNode(FullGraph.FindNode("0"), this);
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuZoomToFit_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the transform drops the current zoom and pan before the viewer
                // repaints.
                graphViewer.Transform = null;
                graphViewer.Invalidate();
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuReturnToTree_Click(object sender, EventArgs e)
        {
            try
            {
                // The owner control closes the graph and returns to the tree; if the owner was
                // never set, the null access is caught and logged.
                BrowseCalculationControl.Close(true);

            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuNavigateToRoot_Click(object sender, EventArgs e)
        {
            try
            {
                ReturnToRoot();
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Zooms out by one step of the viewer's own zoom button.
                graphViewer.ZoomOutPressed();
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }

        private void ContextMenuZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Zooms in by one step of the viewer's own zoom button.
                graphViewer.ZoomInPressed();

            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }            
        }

        /// <summary>
        /// Clears the layout editor's selection and ends the panning that a left click on empty
        /// space turned on.
        /// </summary>
        private void GraphView_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                graphViewer.LayoutEditor.UnselectEverything();
                graphViewer.PanButtonPressed = false;
            }
            catch (Exception exception)
            {
                _ = Environment.Core.Instance.Logger.WriteLogMessage(
                    LogMessageType.Exception,
                    LogLevel.Standard,
                    exception.ToString());
            }
        }
    }
}
