// Stands in for DevExpress.XtraBars (bars and menus, .Docking, .Docking2010, .Navigation, .FluentDesignSystem),
// written from the project's callers. Bars show as MenuStrip/ToolStrip, items raise ItemClick when invoked.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.Utils
{
    /// <summary>A list that tells its owner when it changes.</summary>
    public class ChangeNotifyingCollection<T> : Collection<T>
    {
        internal Action Changed;
        internal Action<T> Added;
        public void AddRange(IEnumerable<T> items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Added?.Invoke(item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Added?.Invoke(item); Changed?.Invoke(); }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Top }
    [Flags] public enum BarCanDockStyle { Left = 1, Top = 2 }
    public enum BarButtonStyle { Default, Check }
    public enum BarItemVisibility { Always, Never }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        internal Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        internal BarItem Item { get; }
        internal bool BeginGroup { get; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Link = new BarItemLink(item, beginGroup); }
        internal BarItemLink Link { get; }
    }

    public class BarItemImageOptions
    {
        internal Action Changed;
        int index = -1;
        public int ImageIndex { get => index; set { index = value; Changed?.Invoke(); } }
        /// <summary>
        /// DisabledImageIndex is stored but never shown; in DevExpress a disabled item shows that
        /// image.
        /// </summary>
        public int DisabledImageIndex { get; set; } = -1;
    }

    /// <summary>A command of a bar or menu; it is shown by ToolStrip items and raises ItemClick when invoked.</summary>
    public class BarItem : Component
    {
        readonly List<ToolStripItem> shown = new List<ToolStripItem>();
        string caption, hint;
        bool enabled = true;
        BarItemVisibility visibility;
        Image glyph;

        public BarItem() { ImageOptions.Changed = Update; }
        protected BarItem(BarManager manager, string caption) : this() { Manager = manager; this.caption = caption; manager?.Items.Add(this); }

        internal BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get => caption; set { caption = value; Update(); } }
        public string Hint { get => hint; set { hint = value; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
        public Image Glyph { get => glyph; set { glyph = value; Update(); } }
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarShortcut ItemShortcut { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        /// <summary>
        /// ShowItemShortcut is ignored here, so menus always show the shortcut text; DevExpress
        /// hides it when this is False.
        /// </summary>
        public DefaultBoolean ShowItemShortcut { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        public void PerformClick() => OnClick(null);

        internal virtual void OnClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link ?? new BarItemLink(this, false));
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
        }

        internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem t = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            t.Click += (s, e) => OnClick(link);
            shown.Add(t);
            Update(t);
            return t;
        }

        internal void Update() { shown.RemoveAll(t => t.IsDisposed); foreach (var t in shown) Update(t); }

        internal virtual void Update(ToolStripItem t)
        {
            t.Text = caption;
            t.ToolTipText = hint;
            t.Enabled = enabled;
            t.Available = visibility != BarItemVisibility.Never;
            t.Image = glyph ?? (Manager?.Images is ImageList list && ImageIndex >= 0 && ImageIndex < list.Images.Count ? list.Images[ImageIndex] : null);
            if (t is ToolStripMenuItem m) m.ShortcutKeyDisplayString = ShortcutKeyDisplayString ?? (ItemShortcut != null ? new KeysConverter().ConvertToString(ItemShortcut.Key) : null);
        }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get => down; set { down = value; Update(); } }

        internal override void OnClick(BarItemLink link)
        {
            if (Enabled && ButtonStyle == BarButtonStyle.Check) Down = !Down;
            base.OnClick(link);
        }

        internal override void Update(ToolStripItem t)
        {
            base.Update(t);
            if (t is ToolStripButton b) b.Checked = down; else if (t is ToolStripMenuItem m) m.Checked = down;
        }
    }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; Update(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public event ItemClickEventHandler CheckedChanged;
        internal override void OnClick(BarItemLink link) { if (Enabled) Checked = !Checked; base.OnClick(link); }
        internal override void Update(ToolStripItem t) { base.Update(t); if (t is ToolStripButton b) b.Checked = isChecked; else if (t is ToolStripMenuItem m) m.Checked = isChecked; }
    }

    public class BarToggleSwitchItem : BarCheckItem { }

    /// <summary>A submenu: its links are shown as the drop-down items, rebuilt each time it opens.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) : base(manager, caption) { }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public event EventHandler Popup;
        public event EventHandler GetItemData;

        public BarItemLink AddItem(BarItem item) { var info = new LinkPersistInfo(item); LinksPersistInfo.Add(info); return info.Link; }
        public void AddItems(BarItem[] items) { foreach (var i in items) AddItem(i); }
        public void ClearLinks() => LinksPersistInfo.Clear();
        /// <summary>
        /// Every link to the same item is removed as well, unlike DevExpress, which removes only
        /// the given link.
        /// </summary>
        public void RemoveLink(BarItemLink link) => LinksPersistInfo.RemoveAll(i => i.Link == link || i.Link.Item == link?.Item);

        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem t = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            t.Click += (s, e) => OnClick(link);
            t.DropDownOpening += (s, e) => { GetItemData?.Invoke(this, EventArgs.Empty); Popup?.Invoke(this, EventArgs.Empty); Fill(t); };
            Fill(t);
            Update(t);
            return t;
        }

        void Fill(ToolStripDropDownItem t)
        {
            foreach (var old in t.DropDownItems.Cast<ToolStripItem>().ToList()) old.Dispose();
            BarManager.AddLinks(t.DropDownItems, LinksPersistInfo.Select(i => i.Link), true);
            if (t.DropDownItems.Count == 0) t.DropDownItems.Add(new ToolStripMenuItem { Enabled = false });
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public int Offset { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public DefaultBoolean HideWhenMerging { get; set; }
        internal bool Visible { get; set; } = true;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        internal ToolStrip Strip;
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>Builds the bars of a form as a MenuStrip (the main menu) and ToolStrips, and runs the items' shortcuts.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        Form form;
        int lockCount;
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Docking.DockManager DockManager { get; set; }
        public object Images { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }

        public Form Form
        {
            get => form;
            set
            {
                form = value;
                if (value == null) return;
                value.KeyPreview = true;
                value.KeyDown += (s, e) =>
                {
                    var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == e.KeyData && i.Enabled && i.Visibility != BarItemVisibility.Never);
                    if (item == null) return;
                    item.PerformClick();
                    e.Handled = e.SuppressKeyPress = true;
                };
            }
        }

        public void CloseMenus() { foreach (var bar in Bars.Where(b => b.Strip != null)) foreach (var item in bar.Strip.Items.OfType<ToolStripDropDownItem>()) item.HideDropDown(); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; Build(); } }
        void ISupportInitialize.BeginInit() => BeginUpdate();
        void ISupportInitialize.EndInit() => EndUpdate();

        void Build()
        {
            if (form == null) return;
            var host = (Control)DockControls.FirstOrDefault(d => d.Dock == DockStyle.Top) ?? form;
            // A bar that already has a strip is skipped, so links added to it after the first
            // build are never shown; DevExpress shows such changes.
            foreach (var bar in Bars.Where(b => b.Strip == null).OrderByDescending(b => b.DockRow))
            {
                bar.Strip = bar == MainMenu ? new MenuStrip() : new ToolStrip();
                bar.Strip.Text = bar.Text;
                bar.Strip.Dock = DockStyle.Top;
                bar.Strip.Visible = bar.Visible;
                AddLinks(bar.Strip.Items, bar.LinksPersistInfo.Select(i => i.Link), bar == MainMenu);
                host.Controls.Add(bar.Strip);
            }
            if (host != form) host.Height = Bars.Where(b => b.Strip != null && b.Visible).Sum(b => b.Strip.Height);
        }

        internal static void AddLinks(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateStripItem(link, inMenu));
            }
        }

        /// <summary>Saves the bars' positions and visibility.</summary>
        public void SaveLayoutToXml(string xmlFile)
            => new XElement("Bars", Bars.Select(b => new XElement("Bar", new XAttribute("Name", b.BarName ?? string.Empty), new XAttribute("DockRow", b.DockRow),
                new XAttribute("DockCol", b.DockCol), new XAttribute("Visible", b.Visible)))).Save(xmlFile);

        /// <summary>
        /// Only the format written by SaveLayoutToXml is read. A layout saved by DevExpress has no
        /// Bar elements under its root, so it restores nothing here.
        /// </summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            foreach (var x in XElement.Load(xmlFile).Elements("Bar"))
            {
                var bar = Bars.FirstOrDefault(b => (b.BarName ?? string.Empty) == (string)x.Attribute("Name"));
                if (bar == null) continue;
                bar.DockRow = (int)x.Attribute("DockRow");
                bar.DockCol = (int)x.Attribute("DockCol");
                bar.Visible = (bool)x.Attribute("Visible");
                if (bar.Strip != null) bar.Strip.Visible = bar.Visible;
            }
        }
    }

    /// <summary>A context menu of bar items (the project gives it none).</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Bottom, Right }
    public enum DockVisibility { Visible, Hidden }

    public class DockPanelOptions
    {
        public bool AllowDockFill { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
    }

    /// <summary>A panel docked to a side of its form, with a caption; hidden panels join the form when shown.</summary>
    public class DockPanel : Panel
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
        DockVisibility visibility;
        internal DockManager Manager;

        public DockPanel() { Controls.Add(caption); }
        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; caption.Text = value; } }

        public new DockingStyle Dock
        {
            get => base.Dock == DockStyle.Bottom ? DockingStyle.Bottom : base.Dock == DockStyle.Right ? DockingStyle.Right : DockingStyle.Float;
            set => base.Dock = value == DockingStyle.Bottom ? DockStyle.Bottom : value == DockingStyle.Right ? DockStyle.Right : DockStyle.None;
        }

        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                if (value != DockVisibility.Hidden && Parent == null && Manager?.Form != null)
                {
                    if (Dock == DockingStyle.Float) Dock = SavedDock;
                    Manager.Form.Controls.Add(this);
                }
                Visible = value != DockVisibility.Hidden;
            }
        }

        /// <summary>As in DevExpress, a control added to a panel that has its ControlContainer goes into that container.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var container = Controls.OfType<ControlContainer>().FirstOrDefault();
            if (container != null && e.Control != caption && !(e.Control is ControlContainer)) container.Controls.Add(e.Control);
            else caption.SendToBack();
        }
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }

        /// <summary>A child whose window was made before it had a parent (CreateGraphics in its constructor) stays under Mono's parking window; added again, its window joins the container's.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            foreach (var c in Controls.Cast<Control>().Where(c => c.IsHandleCreated).ToList()) { int i = Controls.GetChildIndex(c); Controls.Remove(c); Controls.Add(c); Controls.SetChildIndex(c, i); }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { RootPanels.Added = HiddenPanels.Added = p => p.Manager = this; }
        public DockManager(IContainer container) : this() { container.Add(this); }
        public ContainerControl Form { get; set; }
        public object MenuManager { get; set; }
        public Docking2010.Views.DockingViewStyle Style { get; set; }
        public ChangeNotifyingCollection<DockPanel> RootPanels { get; } = new ChangeNotifyingCollection<DockPanel>();
        public ChangeNotifyingCollection<DockPanel> HiddenPanels { get; } = new ChangeNotifyingCollection<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { foreach (var p in HiddenPanels) p.Visibility = DockVisibility.Hidden; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public class FlyoutProperties
    {
        public bool AllowHtmlDraw { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
    }

    /// <summary>Shows a message over the owner form and returns the button pressed (a message box).</summary>
    public static class FlyoutDialog
    {
        public static DialogResult Show(Form owner, string text, MessageBoxButtons buttons) => Show(owner, null, text, buttons);
        public static DialogResult Show(Form owner, string caption, string text, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption ?? owner?.Text, buttons);

        public static DialogResult Show(Form owner, string text, Control content, FlyoutProperties properties, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            if (properties?.AllowHtmlDraw == true) text = HtmlText.Plain(text);
            return MessageBox.Show(owner, text, owner?.Text, buttons, MessageBoxIcon.None, defaultButton);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    using DevExpress.XtraBars.Docking2010.Views;

    /// <summary>Shows the MDI child forms of its MdiParent as the documents of its view.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        Form mdiParent;
        public DocumentManager() { }
        public DocumentManager(IContainer container) { container.Add(this); }
        public BaseView View { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public event DocumentEventHandler DocumentActivate;

        public Form MdiParent
        {
            get => mdiParent;
            set
            {
                mdiParent = value;
                value.IsMdiContainer = true;
                value.MdiChildActivate += (s, e) =>
                {
                    if (View == null) return;
                    View.Parent = value;
                    var doc = View.ActiveDocument;
                    if (doc == null) return;
                    // The maximized child fills the MDI area; left docked as well, it would resize itself without end
                    // (and the window stop painting) whenever the area changes size, as when a dock panel is shown.
                    doc.Control.Dock = DockStyle.None;
                    ((Form)doc.Control).WindowState = FormWindowState.Maximized;
                    var args = new DocumentEventArgs(doc);
                    DocumentActivate?.Invoke(this, args);
                    View.OnActivated(args);
                };
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { if (View != null) View.Parent = mdiParent; }
    }

    namespace Views
    {
        public enum DockingViewStyle { Light }

        public class DocumentProperties
        {
            public DefaultBoolean AllowClose { get; set; }
            public DefaultBoolean AllowActivate { get; set; }
            public DefaultBoolean AllowFloat { get; set; }
            public DefaultBoolean AllowDock { get; set; }
        }

        /// <summary>A document: an MDI child form; a user's close is refused while Properties.AllowClose is False.</summary>
        public class BaseDocument
        {
            internal BaseDocument(Control control)
            {
                Control = control;
                if (control is Form form) form.FormClosing += (s, e) => e.Cancel |= e.CloseReason == CloseReason.UserClosing && Properties.AllowClose == DefaultBoolean.False;
            }
            public Control Control { get; }
            public string Caption { get => Control.Text; set => Control.Text = value; }
            public DocumentProperties Properties { get; } = new DocumentProperties();
        }

        public class DocumentEventArgs : EventArgs
        {
            internal DocumentEventArgs(BaseDocument document) { Document = document; }
            public BaseDocument Document { get; }
        }
        public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

        public class BaseViewController
        {
            public bool Activate(BaseDocument document) { (document?.Control as Form)?.Activate(); return document != null; }
        }

        public abstract class BaseView : Component, ISupportInitialize
        {
            readonly Dictionary<Control, BaseDocument> documents = new Dictionary<Control, BaseDocument>();
            internal Form Parent;
            protected BaseView() { }
            protected BaseView(IContainer container) { container.Add(this); }
            public BaseViewController Controller { get; } = new BaseViewController();
            public event DocumentEventHandler DocumentActivated;

            BaseDocument Of(Control c) { if (c == null) return null; if (!documents.TryGetValue(c, out var d)) documents[c] = d = new BaseDocument(c); return d; }
            public IReadOnlyList<BaseDocument> Documents => (Parent?.MdiChildren ?? new Form[0]).Where(f => !f.IsDisposed).Select(Of).ToList();
            public BaseDocument ActiveDocument => Of(Parent?.ActiveMdiChild);
            public void ActivateDocument(Control control) => (control as Form)?.Activate();
            internal void OnActivated(DocumentEventArgs e) => DocumentActivated?.Invoke(this, e);
            void ISupportInitialize.BeginInit() { }
            void ISupportInitialize.EndInit() { }
        }

        namespace Tabbed
        {
            public class TabbedView : BaseView
            {
                public TabbedView() { }
                public TabbedView(IContainer container) : base(container) { }
            }
        }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public enum ScrollBarMode { Touch }
    public enum ElementStyle { Item }
    public enum AccordionControlViewType { HamburgerMenu }
    public enum TileBarItemSize { Default, Wide }

    public class AccordionOptionsMinimizing { public int NormalWidth { get; set; } }

    public class AccordionControlElement
    {
        internal AccordionControl Owner;
        string text;
        bool expanded, visible = true;
        public AccordionControlElement() { Elements.Changed = () => Owner?.Changed(); Elements.Added = e => e.Owner = Owner; }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Owner?.Changed(); } }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public ElementStyle Style { get; set; }
        public bool Expanded { get => expanded; set { if (expanded == value) return; expanded = value; Owner?.Changed(); } }
        public bool Visible { get => visible; set { visible = value; Owner?.Changed(); } }
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; Owner?.Changed(); } }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public ChangeNotifyingCollection<AccordionControlElement> Elements { get; } = new ChangeNotifyingCollection<AccordionControlElement>();
        public event EventHandler Click;
        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        internal void SetOwner(AccordionControl owner) { Owner = owner; foreach (var e in Elements) e.SetOwner(owner); }
    }

    public class AccordionControlSeparator : AccordionControlElement { }

    /// <summary>A navigation list of groups and items (shown in a TreeView); clicking an item raises its Click.</summary>
    public class AccordionControl : Control, ISupportInitialize
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, ShowLines = false, FullRowSelect = true, HideSelection = false, ShowNodeToolTips = true };
        bool posted;

        public AccordionControl()
        {
            Controls.Add(view);
            Elements.Added = e => e.SetOwner(this);
            Elements.Changed = Changed;
            view.NodeMouseClick += (s, e) => (e.Node.Tag as AccordionControlElement)?.PerformClick();
            view.AfterExpand += (s, e) => ((AccordionControlElement)e.Node.Tag).Expanded = true;
            view.AfterCollapse += (s, e) => ((AccordionControlElement)e.Node.Tag).Expanded = false;
        }

        public ChangeNotifyingCollection<AccordionControlElement> Elements { get; } = new ChangeNotifyingCollection<AccordionControlElement>();
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        public ScrollBarMode ScrollBarMode { get; set; }
        public AccordionControlViewType ViewType { get; set; }
        public bool AllowItemSelection { get; set; }
        public bool ShowToolTips { get; set; }

        internal void Changed()
        {
            if (posted || !IsHandleCreated) return;
            posted = true;
            BeginInvoke((Action)(() => { posted = false; Fill(view.Nodes, Elements); }));
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Changed(); }

        void Fill(TreeNodeCollection target, IEnumerable<AccordionControlElement> elements)
        {
            if (target == view.Nodes) { view.BeginUpdate(); target.Clear(); }
            foreach (var el in elements.Where(x => x.Visible && !(x is AccordionControlSeparator)))
            {
                var node = target.Add(el.Text);
                node.Tag = el;
                node.ToolTipText = el.Hint;
                Fill(node.Nodes, el.Elements);
                if (el.Expanded) node.Expand();
            }
            if (target == view.Nodes) view.EndUpdate();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Changed();
    }

    public class TileBarDropDownOptions
    {
        public Color BeakColor { get; set; }
        public DefaultBoolean CloseOnOuterClick { get; set; }
    }

    public class TileBarItemAppearances : TileItemAppearances { }

    /// <summary>A tile; clicking it raises ItemClick and shows its drop-down control.</summary>
    public class TileBarItem : Component
    {
        internal TileBar Owner;
        public TileBarItem() { Elements.Changed = () => Owner?.Changed(); }
        public string Name { get; set; }
        public int Id { get; set; }
        public string Text { get => Elements.Count > 0 ? Elements[0].Text : null; set { if (Elements.Count == 0) Elements.Add(new TileItemElement()); Elements[0].Text = value; Owner?.Changed(); } }
        public Image Image { get; set; }
        public Padding Padding { get; set; }
        public TileBarItemSize ItemSize { get; set; }
        public TileItemBorderVisibility BorderVisibility { get; set; }
        public TileBarItemAppearances AppearanceItem { get; } = new TileBarItemAppearances();
        public TileBarDropDownOptions DropDownOptions { get; } = new TileBarDropDownOptions();
        public Control DropDownControl { get; set; }
        public ChangeNotifyingCollection<TileItemElement> Elements { get; } = new ChangeNotifyingCollection<TileItemElement>();
        public event TileItemClickEventHandler ItemClick;

        public void PerformItemClick()
        {
            ItemClick?.Invoke(this, new TileItemEventArgs());
            if (DropDownControl != null && Owner?.ButtonOf(this) is Control button && button.IsHandleCreated)
            {
                var host = new ToolStripControlHost(DropDownControl) { AutoSize = false, Size = DropDownControl.Size };
                var drop = new ToolStripDropDown { Padding = Padding.Empty };
                drop.Items.Add(host);
                drop.Show(button, new Point(0, button.Height));
            }
        }
    }

    public class TileBarGroup : Component
    {
        internal TileBar Owner;
        public TileBarGroup() { Items.Added = i => i.Owner = Owner; Items.Changed = () => Owner?.Changed(); }
        public string Name { get; set; }
        public ChangeNotifyingCollection<TileBarItem> Items { get; } = new ChangeNotifyingCollection<TileBarItem>();
    }

    /// <summary>A row of tiles (buttons) in groups.</summary>
    public class TileBar : FlowLayoutPanel
    {
        readonly Dictionary<TileBarItem, Button> buttons = new Dictionary<TileBarItem, Button>();
        bool posted;

        public TileBar()
        {
            WrapContents = false;
            AutoScroll = true;
            Groups.Added = g => { g.Owner = this; foreach (var i in g.Items) i.Owner = this; };
            Groups.Changed = Changed;
        }

        public ChangeNotifyingCollection<TileBarGroup> Groups { get; } = new ChangeNotifyingCollection<TileBarGroup>();
        public object Images { get; set; }
        /// <summary>
        /// AllowDrag is ignored and tiles can never be dragged here, unlike DevExpress when it is
        /// true.
        /// </summary>
        public bool AllowDrag { get; set; }
        public int GroupTextToItemsIndent { get; set; }
        public Padding ItemPadding { get; set; }
        public int MaxId { get; set; }
        public int WideTileWidth { get; set; } = 150;
        public TileControlScrollMode ScrollMode { get; set; }
        public VertAlignment VerticalContentAlignment { get; set; }
        public TileBarDropDownOptions DropDownOptions { get; } = new TileBarDropDownOptions();

        internal Button ButtonOf(TileBarItem item) => buttons.TryGetValue(item, out var b) ? b : null;

        internal void Changed()
        {
            if (posted || !IsHandleCreated) return;
            posted = true;
            BeginInvoke((Action)Fill);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Fill(); }

        void Fill()
        {
            posted = false;
            SuspendLayout();
            foreach (var b in buttons.Values) b.Dispose();
            buttons.Clear();
            foreach (var item in Groups.SelectMany(g => g.Items))
            {
                item.Owner = this;
                var element = item.Elements.FirstOrDefault();
                var button = new Button
                {
                    Text = element?.Text, Width = item.ItemSize == TileBarItemSize.Wide ? WideTileWidth : 80, Height = Math.Max(40, Height - 12),
                    Image = item.Image ?? element?.ImageOptions.Image ?? ImageOptions.ImageFrom(Images, element?.ImageOptions.ImageIndex ?? -1),
                    TextImageRelation = TextImageRelation.ImageBeforeText, Font = item.AppearanceItem.Normal.Font ?? Font, Margin = new Padding(3)
                };
                if (!item.AppearanceItem.Normal.BackColor.IsEmpty) button.BackColor = item.AppearanceItem.Normal.BackColor;
                button.Click += (s, e) => { item.PerformItemClick(); OnClick(e); };
                buttons[item] = button;
                Controls.Add(button);
            }
            ResumeLayout();
        }
    }

    public class TileBarDropDownContainer : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.FluentDesignSystem
{
    using DevExpress.XtraBars.Navigation;

    /// <summary>A form with a title bar control, a navigation control and a content container.</summary>
    public class FluentDesignForm : XtraForm
    {
        public FluentDesignFormContainer ControlContainer { get; set; }
        public FluentDesignFormControl FluentDesignFormControl { get; set; }
        public AccordionControl NavigationControl { get; set; }
        public bool EnableAcrylicAccent { get; set; }
    }

    public class FluentDesignFormControl : Control, ISupportInitialize
    {
        public FluentDesignForm FluentDesignForm { get; set; }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); Dock = DockStyle.Top; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class FluentDesignFormContainer : Panel { }
}
