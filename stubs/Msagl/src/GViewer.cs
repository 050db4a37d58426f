// Stands in for MSAGL's Microsoft.Msagl.GraphViewerGdi.GViewer (not served), written from the Tracker UI's (004) callers:
// a WinForms control that lays the graph out with MSAGL core's layered layout (AutomaticGraphLayout) and draws it plainly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Msagl.Core.Geometry;
using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.Core.Layout;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.Layout.Layered;
using Microsoft.Msagl.Miscellaneous;
using DrawingNode = Microsoft.Msagl.Drawing.Node;
using GeomNode = Microsoft.Msagl.Core.Layout.Node;
using GeomEdge = Microsoft.Msagl.Core.Layout.Edge;

namespace Microsoft.Msagl.GraphViewerGdi
{
    public enum LayoutMethod
    {
        UseSettingsOfTheGraph
    }

    internal class ViewerNode : IViewerNode
    {
        public ViewerNode(DrawingNode node, GeomNode geometry) { Node = node; Geometry = geometry; }
        public DrawingNode Node { get; }
        public GeomNode Geometry { get; }
        public object DrawingObject => Node;
        public bool MarkedForDragging { get; set; }
    }

    public class GViewer : UserControl
    {
        private Graph graph;
        private GeometryGraph geometryGraph;
        private readonly List<ViewerNode> viewerNodes = new List<ViewerNode>();
        private readonly List<GeomEdge> geometryEdges = new List<GeomEdge>();
        private System.Drawing.Point lastMouse;

        public GViewer()
        {
            DoubleBuffered = true;
        }

        public double ArrowheadLength { get; set; } = 10;
        /// <summary>
        /// Apart from LayoutEditingEnabled, NeedToCalculateLayout and PanButtonPressed, the
        /// settings below only store their value in this stub, and layout always runs synchronously
        /// in the Graph setter. GViewer acts on them: it shows toolbar buttons, routes edges with
        /// the offsets and lays out on a background thread.
        /// </summary>
        public bool AsyncLayout { get; set; }
        public bool BackwardEnabled { get; set; }
        public bool BuildHitTree { get; set; }
        public LayoutMethod CurrentLayoutMethod { get; set; }
        public bool EdgeInsertButtonVisible { get; set; }
        public string FileName { get; set; }
        public bool ForwardEnabled { get; set; }
        public bool InsertingEdge { get; set; }
        public bool LayoutAlgorithmSettingsButtonVisible { get; set; }
        public bool LayoutEditingEnabled { get; set; } = true;
        public double LooseOffsetForRouting { get; set; }
        public double MouseHitDistance { get; set; }
        public bool NavigationVisible { get; set; }
        public bool NeedToCalculateLayout { get; set; } = true;
        public double OffsetForRelaxingInRouting { get; set; }
        public double PaddingForEdgeRouting { get; set; }
        public bool PanButtonPressed { get; set; }
        public bool SaveAsImageEnabled { get; set; }
        public bool SaveAsMsaglEnabled { get; set; }
        public bool SaveButtonVisible { get; set; }
        public bool SaveGraphButtonVisible { get; set; }
        public bool SaveInVectorFormatEnabled { get; set; }
        public double TightOffsetForRouting { get; set; }
        public bool ToolBarIsVisible { get; set; }
        public bool UndoRedoButtonsVisible { get; set; }
        public bool WindowZoomButtonPressed { get; set; }
        public double ZoomWindowThreshold { get; set; }

        /// <summary>Source (graph) to screen transform; null fits the whole graph into the control at the next paint.</summary>
        public PlaneTransformation Transform { get; set; }

        public LayoutEditor LayoutEditor { get; } = new LayoutEditor();

        /// <summary>The drawing object (node) under the mouse.</summary>
        public object SelectedObject { get; private set; }

        public IViewerObject ObjectUnderMouseCursor { get; private set; }

        public event EventHandler<ObjectUnderMouseCursorChangedEventArgs> ObjectUnderMouseCursorChanged;

        public IEnumerable<IViewerObject> Entities => viewerNodes.Cast<IViewerObject>();

        /// <summary>Setting a graph (again) lays it out anew and fits it into the control.</summary>
        public Graph Graph
        {
            get { return graph; }
            set
            {
                graph = value;
                if (graph != null && NeedToCalculateLayout)
                    CalculateLayout();
                Transform = null;
                Invalidate();
            }
        }

        /// <summary>Zoom relative to the fitted view.</summary>
        public double ZoomF
        {
            get { return Transform == null ? 1 : Transform[0, 0] / FitScale(); }
            set
            {
                if (Transform != null)
                    Zoom(value / ZoomF);
            }
        }

        public void ZoomInPressed() { ZoomF *= 1.5; }

        public void ZoomOutPressed() { ZoomF /= 1.5; }

        public Core.Geometry.Point ScreenToSource(Core.Geometry.Point screenPoint)
        {
            return (Transform ?? FitTransform()).Inverse * screenPoint;
        }

        public void SetToolTip(ToolTip toolTip, string tip)
        {
            toolTip.SetToolTip(this, tip);
        }

        private void CalculateLayout()
        {
            viewerNodes.Clear();
            geometryEdges.Clear();
            geometryGraph = new GeometryGraph();
            var settings = new SugiyamaLayoutSettings();
            var byId = new Dictionary<string, GeomNode>();
            using (var bitmap = new Bitmap(1, 1))
            using (var measure = System.Drawing.Graphics.FromImage(bitmap))
            {
                foreach (var node in graph.Nodes)
                {
                    var size = measure.MeasureString(node.LabelText ?? string.Empty, Font);
                    var geometry = new GeomNode(CurveFactory.CreateRectangle(size.Width + 2 * node.Attr.LabelMargin,
                        size.Height + 2 * node.Attr.LabelMargin, new Core.Geometry.Point()), node);
                    geometryGraph.Nodes.Add(geometry);
                    byId[node.Id] = geometry;
                    viewerNodes.Add(new ViewerNode(node, geometry));
                }
            }
            foreach (var edge in graph.Edges)
            {
                var geometry = new GeomEdge(byId[edge.Source], byId[edge.Target]) { UserData = edge };
                geometry.EdgeGeometry.TargetArrowhead = new Arrowhead { Length = ArrowheadLength };
                geometryGraph.Edges.Add(geometry);
                geometryEdges.Add(geometry);
            }
            // Constraint nodes are matched by id, so copies of a graph's nodes pin the graph's own nodes.
            var constraints = graph.LayerConstraints;
            settings.PinNodesToMinLayer(constraints.minLayer.Where(n => byId.ContainsKey(n.Id)).Select(n => byId[n.Id]).ToArray());
            settings.PinNodesToMaxLayer(constraints.maxLayer.Where(n => byId.ContainsKey(n.Id)).Select(n => byId[n.Id]).ToArray());
            foreach (var pair in constraints.upDown.Where(p => byId.ContainsKey(p.Item1.Id) && byId.ContainsKey(p.Item2.Id)))
                settings.AddUpDownVerticalConstraint(byId[pair.Item1.Id], byId[pair.Item2.Id]);
            if (geometryGraph.Nodes.Count > 0)
                LayoutHelpers.CalculateLayout(geometryGraph, settings, null);
        }

        private double FitScale()
        {
            var box = geometryGraph == null || geometryGraph.Nodes.Count == 0 ? new Core.Geometry.Rectangle(0, 0, 1, 1) : geometryGraph.BoundingBox;
            // A margin of 10 graph units on each side keeps the outer borders inside the control.
            return Math.Min(Math.Max(ClientSize.Width, 1) / (box.Width + 20), Math.Max(ClientSize.Height, 1) / (box.Height + 20));
        }

        private PlaneTransformation FitTransform()
        {
            var center = geometryGraph == null || geometryGraph.Nodes.Count == 0 ? new Core.Geometry.Point() : geometryGraph.BoundingBox.Center;
            double scale = FitScale();
            // Graph y grows upwards, screen y downwards.
            return new PlaneTransformation(scale, 0, ClientSize.Width / 2.0 - scale * center.X,
                0, -scale, ClientSize.Height / 2.0 + scale * center.Y);
        }

        private void Zoom(double factor)
        {
            var t = Transform;
            double cx = ClientSize.Width / 2.0, cy = ClientSize.Height / 2.0;
            Transform = new PlaneTransformation(factor * t[0, 0], factor * t[0, 1], factor * (t[0, 2] - cx) + cx,
                factor * t[1, 0], factor * t[1, 1], factor * (t[1, 2] - cy) + cy);
            Invalidate();
        }

        private PointF ToScreen(Core.Geometry.Point point)
        {
            var p = Transform * point;
            return new PointF((float)p.X, (float)p.Y);
        }

        private ViewerNode HitNode(System.Drawing.Point location)
        {
            var source = ScreenToSource(new Core.Geometry.Point(location.X, location.Y));
            return viewerNodes.LastOrDefault(v => v.Geometry.BoundingBox.Contains(source));
        }

        private void UpdateObjectUnderMouse(System.Drawing.Point location)
        {
            var hit = HitNode(location);
            SelectedObject = hit?.Node;
            if (hit != ObjectUnderMouseCursor)
            {
                ObjectUnderMouseCursor = hit;
                ObjectUnderMouseCursorChanged?.Invoke(this, new ObjectUnderMouseCursorChangedEventArgs());
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastMouse = e.Location;
            UpdateObjectUnderMouse(e.Location);
            // A pressed node is only marked for dragging here, and moving the mouse never moves
            // it, unlike GViewer with layout editing enabled.
            if (e.Button == MouseButtons.Left && LayoutEditingEnabled && ObjectUnderMouseCursor is ViewerNode viewerNode)
            {
                viewerNode.MarkedForDragging = true;
                LayoutEditor.marked.Add(viewerNode);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (PanButtonPressed && e.Button == MouseButtons.Left && Transform != null)
            {
                var t = Transform;
                Transform = new PlaneTransformation(t[0, 0], t[0, 1], t[0, 2] + e.X - lastMouse.X,
                    t[1, 0], t[1, 1], t[1, 2] + e.Y - lastMouse.Y);
                Invalidate();
            }
            lastMouse = e.Location;
            UpdateObjectUnderMouse(e.Location);
            base.OnMouseMove(e);
        }

        private static System.Drawing.Color ToColor(Drawing.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (graph == null || geometryGraph == null)
                return;
            if (Transform == null)
                Transform = FitTransform();
            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float scale = (float)Math.Abs(Transform[0, 0]);
            using (var pen = new Pen(System.Drawing.Color.Black, 1))
            using (var arrowBrush = new SolidBrush(System.Drawing.Color.Black))
            {
                foreach (var edge in geometryEdges)
                {
                    var curve = edge.Curve;
                    if (curve == null)
                        continue;
                    var points = Enumerable.Range(0, 21).Select(i => ToScreen(curve[curve.ParStart + (curve.ParEnd - curve.ParStart) * i / 20])).ToArray();
                    g.DrawLines(pen, points);
                    var arrowhead = edge.EdgeGeometry.TargetArrowhead;
                    if (arrowhead != null)
                    {
                        // A triangle from the curve's end to the arrow tip.
                        var end = curve.End;
                        var along = arrowhead.TipPosition - end;
                        var side = new Core.Geometry.Point(-along.Y, along.X) * 0.35;
                        g.FillPolygon(arrowBrush, new[] { ToScreen(arrowhead.TipPosition), ToScreen(end + side), ToScreen(end - side) });
                    }
                }
            }
            using (var font = new Font(Font.FontFamily, Math.Max(1f, Font.Size * scale), Font.Style))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                foreach (var viewerNode in viewerNodes)
                {
                    var attr = viewerNode.Node.Attr;
                    var box = viewerNode.Geometry.BoundingBox;
                    var topLeft = ToScreen(box.LeftTop);
                    var rectangle = new RectangleF(topLeft.X, topLeft.Y, (float)box.Width * scale, (float)box.Height * scale);
                    using (var fill = new SolidBrush(ToColor(attr.FillColor)))
                    using (var border = new Pen(ToColor(attr.Color), (float)attr.LineWidth * scale))
                    using (var text = new SolidBrush(ForeColor))
                    {
                        g.FillRectangle(fill, rectangle);
                        g.DrawRectangle(border, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                        g.DrawString(viewerNode.Node.LabelText, font, text, rectangle, format);
                    }
                }
            }
        }
    }
}
