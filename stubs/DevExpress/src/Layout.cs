// Stands in for DevExpress.XtraLayout (.Utils), written from the project's callers. A LayoutControl places each
// item's control (and caption) at the item's designed bounds, scaled to the control's current size; rows of one-line
// items keep their height.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        internal int Left { get; }
        internal int Right { get; }
        internal int Top { get; }
        internal int Bottom { get; }
    }

    public class LayoutGroupCancelEventArgs : CancelEventArgs
    {
        internal LayoutGroupCancelEventArgs(LayoutControlGroup group) { Group = group; }
        public LayoutControlGroup Group { get; }
    }
    public delegate void LayoutGroupCancelEventHandler(object sender, LayoutGroupCancelEventArgs e);
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { AutoSize }
    public enum CustomizationModes { Quick }
    public enum SplitterItemFixedStyles { LeftTop }

    /// <summary>An item of a layout: its designed bounds within its group and its caption.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility visibility;
        string text;
        internal Label caption;
        internal LayoutControlGroup Parent;

        public string Name { get; set; }
        public string Text { get => text; set { text = value; if (caption != null) caption.Text = value; } }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int X { get => Location.X; set => Location = new Point(value, Location.Y); }
        public int Y { get => Location.Y; set => Location = new Point(Location.X, value); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Padding Padding { get; set; } = new Padding(2, 2, 2, 2);
        public Padding Spacing { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public bool AllowHotTrack { get; set; }
        public int BestFitWeight { get; set; } = 100;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool StartNewLine { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.PerformLayout(); } }
        internal bool Shown => visibility != LayoutVisibility.Never && (Parent == null || Parent.ShowsChildren(this));
        internal LayoutControl Owner => Parent?.Owner ?? (this as LayoutControlGroup)?.owner;
        /// <summary>Whether the item keeps its designed height when its group is higher or lower than designed (a one-line item, or one with a maximum height).</summary>
        internal virtual bool KeepsHeight => MaxSize.Height > 0;

        /// <summary>Places the item's controls in the given bounds (control coordinates).</summary>
        internal virtual void Arrange(LayoutControl control, Rectangle bounds)
        {
            if (caption == null && this is SimpleLabelItem) control.Controls.Add(caption = new Label { Text = text, AutoEllipsis = true });
            if (caption == null) return;
            caption.Visible = Shown;
            caption.Bounds = bounds;
            AppearanceItemCaption.ApplyTo(caption);
            if (AppearanceItemCaption.FontStyleDelta != FontStyle.Regular) caption.Font = new Font(caption.Font, AppearanceItemCaption.FontStyleDelta);
        }

        internal virtual void Hide() { if (caption != null) caption.Visible = false; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class EmptySpaceItem : BaseLayoutItem { }
    public class SimpleLabelItem : BaseLayoutItem { internal override bool KeepsHeight => true; }
    public class SplitterItem : BaseLayoutItem
    {
        public SplitterItemFixedStyles FixedStyle { get; set; }
        public event MouseEventHandler MouseDown, MouseUp;
    }

    public class SimpleSeparator : BaseLayoutItem
    {
        internal override bool KeepsHeight => true;
        internal override void Arrange(LayoutControl control, Rectangle bounds)
        {
            if (caption == null) control.Controls.Add(caption = new Label { BorderStyle = BorderStyle.Fixed3D });
            base.Arrange(control, new Rectangle(bounds.X, bounds.Y + bounds.Height / 2, bounds.Width, 2));
        }
    }

    /// <summary>An item holding one control, with its caption to the left of (or above) it.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control item;
        /// <summary>Setting the control lays the item out again, as Visibility does.</summary>
        public Control Control { get => item; set { item = value; Owner?.PerformLayout(); } }
        public ContentAlignment ControlAlignment { get; set; }
        public bool TrimClientAreaToControl { get; set; }
        /// <summary>A one-line control keeps the item's height: an editor with a fixed height, a one-line text box, a combo box, a button, a check box, a label.</summary>
        internal override bool KeepsHeight => base.KeepsHeight || (Control is BaseEdit edit ? edit.FixedHeight > 0 : Control is TextBoxBase box ? !box.Multiline : Control is SimpleButton || Control is ButtonBase || Control is ComboBox || Control is Label);

        internal override void Arrange(LayoutControl control, Rectangle bounds)
        {
            var inner = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, bounds.Width - Padding.Left - Padding.Right, bounds.Height - Padding.Top - Padding.Bottom);
            bool top = false;
            if (TextVisible && !string.IsNullOrEmpty(Text))
            {
                if (caption == null) control.Controls.Add(caption = new Label { Text = Text, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft });
                top = TextLocation == Locations.Top;
                var size = TextSize.Width > 0 ? TextSize : TextRenderer.MeasureText(Text, caption.Font);
                // A caption above its field is at least one line of its font high: a Label draws no line that does not fit.
                var captionBounds = top ? new Rectangle(inner.X, inner.Y, inner.Width, Math.Max(size.Height, TextRenderer.MeasureText(Text, caption.Font).Height)) : new Rectangle(inner.X, inner.Y, size.Width, Math.Min(inner.Height, Control?.Height ?? inner.Height));
                base.Arrange(control, captionBounds);
                inner = top ? new Rectangle(inner.X, captionBounds.Bottom + 2, inner.Width, inner.Height - captionBounds.Height - 2)
                            : new Rectangle(captionBounds.Right + TextToControlDistance, inner.Y, inner.Width - captionBounds.Width - TextToControlDistance, inner.Height);
            }
            else base.Arrange(control, Rectangle.Empty);
            if (Control == null) return;
            if (Control.Parent != control) control.Controls.Add(Control);
            int height = Control is BaseEdit edit && edit.FixedHeight > 0 ? edit.FixedHeight : inner.Height;
            if (height > inner.Height && !top) inner.Y = bounds.Y + (bounds.Height - height) / 2; // a one-line editor keeps its height: centred on a smaller item, or right below a caption above it
            Control.Bounds = new Rectangle(inner.X, inner.Y, Math.Max(inner.Width, 0), Math.Max(height, 0));
            Control.Visible = Shown;
        }

        internal override void Hide() { base.Hide(); if (Control != null) Control.Visible = false; }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        readonly LayoutControlGroup owner;
        internal LayoutGroupItemCollection(LayoutControlGroup owner) { this.owner = owner; }
        internal new void Add(BaseLayoutItem item) { item.Parent = owner; base.Add(item); owner.Owner?.PerformLayout(); }
        public new void AddRange(IEnumerable<BaseLayoutItem> items) { foreach (var i in items) Add(i); }
        public new void Clear() { foreach (var i in this) i.Hide(); base.Clear(); owner.Owner?.PerformLayout(); }
    }

    /// <summary>A group of items, optionally with a header that expands and collapses it.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl owner;
        bool expanded = true;
        Button header;

        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); TextVisible = true; }
        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public bool ExpandOnDoubleClick { get; set; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool AllowDrawBackground { get; set; } = true;
        public GroupStyle GroupStyle { get; set; }
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public bool Expanded { get => expanded; set { expanded = value; Owner?.PerformLayout(); } }
        internal virtual bool ShowsChildren(BaseLayoutItem item) => expanded && Shown;
        bool HasHeader => GroupBordersVisible && TextVisible;
        /// <summary>A group keeps its height when each of its rows holds an item that keeps its height (a collapsed group too, by the items it holds).</summary>
        internal override bool KeepsHeight => base.KeepsHeight || !Rows(VisibleItems().ToList()).rows.Contains(true);

        internal override void Arrange(LayoutControl control, Rectangle bounds)
        {
            var client = bounds;
            if (HasHeader)
            {
                if (header == null)
                {
                    control.Controls.Add(header = new Button { TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat });
                    header.Click += (s, e) => { if (ExpandButtonVisible) control.ToggleExpanded(this); };
                }
                header.Text = (ExpandButtonVisible ? (expanded ? "- " : "+ ") : string.Empty) + Text;
                header.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 22);
                header.Visible = Shown;
                client = new Rectangle(bounds.X + 2, bounds.Y + 24, bounds.Width - 4, bounds.Height - 26);
            }
            else if (Parent == null && EnableIndentsWithoutBorders != DefaultBoolean.False) client.Inflate(-10, -10);
            ArrangeItems(control, VisibleItems(), client);
        }

        internal virtual IEnumerable<BaseLayoutItem> VisibleItems() => Items;

        /// <summary>The designed row edges of the items and, for each row between two edges, whether it takes spare height (true), keeps its height
        /// because an item lies across it that keeps its own (false), or has no item that is not hidden (null).</summary>
        static (List<int> edges, List<bool?> rows) Rows(List<BaseLayoutItem> items)
        {
            var edges = items.SelectMany(i => new[] { i.Y, i.Y + i.Height }).Distinct().OrderBy(y => y).ToList();
            var across = items.Where(i => i.Visibility != LayoutVisibility.Never).Select(i => (item: i, keeps: i.KeepsHeight)).ToList();
            return (edges, edges.Skip(1).Select((bottom, k) => { var on = across.Where(a => a.item.Y <= edges[k] && a.item.Y + a.item.Height >= bottom).ToList(); return on.Count == 0 ? null : (bool?)!on.Any(a => a.keeps); }).ToList());
        }

        /// <summary>Places the items at their designed bounds, scaled from the designed size of the group to the given client area: rows that keep
        /// their height keep it (as the form scaled it), rows of hidden items close, and the others share the rest (all rows scale alike when none
        /// can, or the kept rows do not fit).</summary>
        internal void ArrangeItems(LayoutControl control, IEnumerable<BaseLayoutItem> items, Rectangle client)
        {
            var list = items.ToList();
            if (list.Count == 0) return;
            int x0 = list.Min(i => i.Location.X), y0 = list.Min(i => i.Location.Y);
            int designW = Math.Max(1, list.Max(i => i.Location.X + i.Size.Width) - x0), designH = Math.Max(1, list.Max(i => i.Location.Y + i.Size.Height) - y0);
            double sx = client.Width / (double)designW, sy = client.Height / (double)designH;
            var (edges, rows) = Rows(list);
            int Sum(bool? row) => Enumerable.Range(0, rows.Count).Where(k => rows[k] == row).Sum(k => edges[k + 1] - edges[k]);
            double keptScale = control.ScaleHeight, spareScale = Sum(true) > 0 ? (client.Height - Sum(false) * keptScale) / Sum(true) : -1, hiddenScale = 0;
            if (spareScale < 0) spareScale = keptScale = hiddenScale = sy;
            var at = new Dictionary<int, int> { [y0] = client.Y };
            double y = client.Y;
            for (int k = 0; k < rows.Count; k++) at[edges[k + 1]] = (int)(y += (edges[k + 1] - edges[k]) * (rows[k] == true ? spareScale : rows[k] == false ? keptScale : hiddenScale));
            foreach (var item in list)
            {
                if (!item.Shown) { item.Hide(); if (item is LayoutControlGroup g) foreach (var c in g.Items) c.Hide(); continue; }
                int w = (int)(item.Size.Width * sx), h = at[item.Y + item.Height] - at[item.Y];
                if (item.MaxSize.Width > 0) w = Math.Min(w, item.MaxSize.Width);
                if (item.MaxSize.Height > 0) h = Math.Min(h, item.MaxSize.Height);
                item.Arrange(control, new Rectangle(client.X + (int)((item.Location.X - x0) * sx), at[item.Y], w, h));
            }
        }

        internal override void Hide() { base.Hide(); if (header != null) header.Visible = false; foreach (var i in Items) i.Hide(); }
    }

    /// <summary>Groups shown one at a time, chosen by header buttons.</summary>
    public class TabbedControlGroup : LayoutControlGroup
    {
        FlowLayoutPanel headers;
        int selected;
        public TabPageCollection TabPages { get; } = new TabPageCollection();
        public DefaultBoolean ShowTabHeader { get; set; }
        public DefaultBoolean HeaderAutoFill { get; set; }
        public int SelectedTabPageIndex { get => selected; set { selected = value; Owner?.PerformLayout(); } }
        /// <summary>A page hidden with Visibility Never is not shown: the first page that is not hidden is shown instead.</summary>
        public LayoutControlGroup SelectedTabPage { get => selected >= 0 && selected < TabPages.Count && TabPages[selected].Visibility != LayoutVisibility.Never ? TabPages[selected] : TabPages.FirstOrDefault(p => p.Visibility != LayoutVisibility.Never); set => SelectedTabPageIndex = TabPages.IndexOf(value); }
        internal override bool ShowsChildren(BaseLayoutItem item) => Shown && (!(item is LayoutControlGroup g) || !TabPages.Contains(g) || g == SelectedTabPage);
        /// <summary>Tabs keep their height when every page does.</summary>
        internal override bool KeepsHeight => MaxSize.Height > 0 || TabPages.Where(p => p.Visibility != LayoutVisibility.Never).All(p => p.KeepsHeight);

        internal override void Arrange(LayoutControl control, Rectangle bounds)
        {
            foreach (var p in TabPages) p.Parent = this;
            if (headers == null) control.Controls.Add(headers = new FlowLayoutPanel { Height = 26 });
            headers.Controls.Clear();
            for (int i = 0; i < TabPages.Count; i++)
            {
                int index = i;
                var b = new Button { Text = TabPages[i].Text, AutoSize = true, FlatStyle = i == selected ? FlatStyle.Standard : FlatStyle.Flat };
                b.Click += (s, e) => SelectedTabPageIndex = index;
                headers.Controls.Add(b);
            }
            headers.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 26);
            headers.Visible = Shown && ShowTabHeader != DefaultBoolean.False;
            foreach (var p in TabPages) if (p != SelectedTabPage) p.Hide();
            SelectedTabPage?.Arrange(control, new Rectangle(bounds.X, bounds.Y + 28, bounds.Width, bounds.Height - 28));
        }

        internal override IEnumerable<BaseLayoutItem> VisibleItems() => TabPages;
    }

    public class TabPageCollection : List<LayoutControlGroup>
    {
        public void AddRange(BaseLayoutItem[] pages) => base.AddRange(pages.Cast<LayoutControlGroup>());
    }

    public class OptionsView
    {
        internal LayoutControl Owner;
        DefaultBoolean isReadOnly;
        public GroupStyle GroupStyle { get; set; }

        /// <summary>True makes every editor of the layout read-only.</summary>
        public DefaultBoolean IsReadOnly
        {
            get => isReadOnly;
            set { isReadOnly = value; foreach (var edit in Owner.Controls.OfType<BaseEdit>()) edit.SetLayoutReadOnly(value == DefaultBoolean.True); }
        }
        public bool RightToLeftMirroringApplied { get; set; }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
        public Size QuickModeLoadIndicatorSize { get; set; }
    }

    /// <summary>Hosts controls and places them as its Root group's items say.</summary>
    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        public LayoutControlGroup Root { get => root; set { root = value; value.owner = this; value.Parent = null; PerformLayout(); } }
        public bool AllowCustomization { get; set; }
        public CustomizationModes CustomizationMode { get; set; }
        public LayoutControl() { OptionsView = new OptionsView { Owner = this }; }
        public OptionsView OptionsView { get; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public event LayoutGroupCancelEventHandler GroupExpandChanging;
        /// <summary>How the form's scaling (AutoScaleMode) scaled heights: the designed heights that rows keep are scaled alike.</summary>
        internal float ScaleHeight { get; private set; } = 1;

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) { ScaleHeight *= factor.Height; base.ScaleControl(factor, specified); }

        internal void ToggleExpanded(LayoutControlGroup group)
        {
            var e = new LayoutGroupCancelEventArgs(group);
            GroupExpandChanging?.Invoke(this, e);
            if (!e.Cancel) group.Expanded = !group.Expanded;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (root == null || IsDisposed) return;
            SuspendLayout();
            root.Arrange(this, ClientRectangle);
            ResumeLayout(false);
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();
        void ISupportInitialize.EndInit() => ResumeLayout();
    }
}
