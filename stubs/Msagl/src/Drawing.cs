// Stands in for MSAGL's Microsoft.Msagl.Drawing graph model (Graph, Node, Edge, Color, NodeAttr, Label, LayerConstraints,
// viewer object interfaces), written from the Tracker UI's (004) callers.
using System;
using System.Collections.Generic;

namespace Microsoft.Msagl.Drawing
{
    public struct Color
    {
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        /// <summary>
        /// The constructor is private here, so only the six named colors below exist, while MSAGL's
        /// Color has public constructors taking the channel bytes.
        /// </summary>
        private Color(byte r, byte g, byte b) { A = 255; R = r; G = g; B = b; }

        public static Color Black => new Color(0, 0, 0);
        public static Color Blue => new Color(0, 0, 255);
        public static Color LightGreen => new Color(144, 238, 144);
        public static Color Pink => new Color(255, 192, 203);
        public static Color White => new Color(255, 255, 255);
        public static Color Yellow => new Color(255, 255, 0);
    }

    public class NodeAttr
    {
        public int LabelMargin { get; set; } = 1;
        public double LineWidth { get; set; } = 1;
        public Color Color { get; set; } = Color.Black;
        public Color FillColor { get; set; } = Color.White;
    }

    public class Label
    {
        public string Text { get; set; }
    }

    public class Node
    {
        internal readonly List<Edge> inEdges = new List<Edge>();
        internal readonly List<Edge> outEdges = new List<Edge>();

        public Node(string id) { Id = id; Label.Text = id; }

        public string Id { get; }
        public NodeAttr Attr { get; } = new NodeAttr();
        public Label Label { get; } = new Label();
        public string LabelText { get { return Label.Text; } set { Label.Text = value; } }
        public object UserData { get; set; }
        public IEnumerable<Edge> InEdges => inEdges;
        public IEnumerable<Edge> OutEdges => outEdges;
    }

    public class Edge
    {
        internal Edge(Node source, Node target) { SourceNode = source; TargetNode = target; }

        public Node SourceNode { get; }
        public Node TargetNode { get; }
        public string Source => SourceNode.Id;
        public string Target => TargetNode.Id;
    }

    /// <summary>Layer pins and up-down pairs, handed to the layered layout by the viewer.</summary>
    public class LayerConstraints
    {
        internal readonly List<Node> minLayer = new List<Node>();
        internal readonly List<Node> maxLayer = new List<Node>();
        internal readonly List<Tuple<Node, Node>> upDown = new List<Tuple<Node, Node>>();

        public void PinNodesToMinLayer(params Node[] nodes) { minLayer.AddRange(nodes); }
        public void PinNodesToMaxLayer(params Node[] nodes) { maxLayer.AddRange(nodes); }
        public void AddUpDownVerticalConstraint(Node upperNode, Node lowerNode) { upDown.Add(Tuple.Create(upperNode, lowerNode)); }
    }

    public class Graph
    {
        private readonly Dictionary<string, Node> nodeMap = new Dictionary<string, Node>();
        private readonly List<Node> nodes = new List<Node>();
        private readonly List<Edge> edges = new List<Edge>();

        public IEnumerable<Node> Nodes => nodes;
        public IEnumerable<Edge> Edges => edges;
        public int NodeCount => nodes.Count;
        public LayerConstraints LayerConstraints { get; } = new LayerConstraints();

        /// <summary>A node whose id is already in the graph is not added again.</summary>
        public void AddNode(Node node)
        {
            if (nodeMap.ContainsKey(node.Id))
                return;
            nodeMap[node.Id] = node;
            nodes.Add(node);
        }

        public Node FindNode(string nodeId)
        {
            Node node;
            return nodeMap.TryGetValue(nodeId, out node) ? node : null;
        }

        /// <summary>Missing end nodes are created with the given ids.</summary>
        public Edge AddEdge(string source, string target)
        {
            if (FindNode(source) == null) AddNode(new Node(source));
            if (FindNode(target) == null) AddNode(new Node(target));
            var edge = new Edge(FindNode(source), FindNode(target));
            edge.SourceNode.outEdges.Add(edge);
            edge.TargetNode.inEdges.Add(edge);
            edges.Add(edge);
            return edge;
        }
    }

    public interface IViewerObject
    {
        object DrawingObject { get; }
        bool MarkedForDragging { get; }
    }

    public interface IViewerNode : IViewerObject
    {
        Node Node { get; }
    }

    /// <summary>
    /// MSAGL's version of these args carries OldObject and NewObject, but this stub's carries
    /// neither, so handlers must read the viewer's ObjectUnderMouseCursor.
    /// </summary>
    public class ObjectUnderMouseCursorChangedEventArgs : EventArgs
    {
    }

    /// <summary>Holds the viewer's nodes marked for dragging.</summary>
    public class LayoutEditor
    {
        internal readonly List<IViewerObject> marked = new List<IViewerObject>();

        public void UnselectEverything()
        {
            foreach (var viewerObject in marked)
                ((GraphViewerGdi.ViewerNode)viewerObject).MarkedForDragging = false;
            marked.Clear();
        }
    }
}
