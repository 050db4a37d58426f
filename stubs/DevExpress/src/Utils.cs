// Stands in for DevExpress.Utils (appearance, tool tips, image collections, menus, behaviors, text utilities),
// written from the project's callers. Plain System.Windows.Forms/System.Drawing work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum WordWrap { Wrap, NoWrap }
    public enum VertAlignment { Center }
    public enum Trimming { Default, None }
    public enum FormatType { None }
    public enum GroupStyle { Title }
    public enum GroupElementLocation { AfterText }
    public enum ToolTipType { SuperTip }
    public enum ToolTipAnchor { Default }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }

        public StringFormat GetStringFormat()
        {
            var f = new StringFormat { LineAlignment = StringAlignment.Center };
            if (WordWrap == WordWrap.NoWrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            if (Trimming == Trimming.None) f.Trimming = StringTrimming.None;
            return f;
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public bool UseImageList { get; set; }
    }

    /// <summary>Colours, font and text options that a control paints with.</summary>
    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Image Image { get; set; }
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; private set; } = new AppearanceOptions();
        public TextOptions TextOptions { get; private set; } = new TextOptions();

        public TextOptions GetTextOptions() => TextOptions;

        public void Reset()
        {
            Font = null; ForeColor = BackColor = BackColor2 = BorderColor = Color.Empty; Image = null; ImageIndex = -1;
            Options = new AppearanceOptions(); TextOptions = new TextOptions();
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Font font, Brush brush, StringFormat format)
            => cache.Graphics.DrawString(text, font, brush, bounds, format);

        /// <summary>Applies the colours and font set here to a control.</summary>
        internal void ApplyTo(Control c)
        {
            if (Font != null) c.Font = Font;
            if (!ForeColor.IsEmpty) c.ForeColor = ForeColor;
            if (!BackColor.IsEmpty) try { c.BackColor = BackColor; } catch (ArgumentException) { }
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class GraphicsCache
    {
        internal GraphicsCache(Graphics g) { Graphics = g; }
        internal Graphics Graphics { get; }
    }

    /// <summary>The images of an ImageCollection as a form's resources keep them.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        internal Image[] images;
    }

    /// <summary>Images kept by key, at one size.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get => new ImageCollectionStreamer { images = Images.ToArray() }; set { Clear(); if (value?.images != null) Images.AddRange(value.images); } }
        public Images Images { get; } = new Images();
        public void Clear() { Images.Clear(); Images.Keys.Clear(); }
    }

    public class Images : List<Image>
    {
        readonly List<string> keys = new List<string>();
        public List<string> Keys => keys;
        public void Add(Image image, string key) { Add(image); keys.Add(key); while (keys.Count < Count) keys.Insert(Count - 1, null); }
        public void SetKeyName(int index, string key) { while (keys.Count <= index) keys.Add(null); keys[index] = key; }
        public Image this[string key] => keys.IndexOf(key) is int i && i >= 0 && i < Count ? this[i] : null;
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        internal Keys Key { get; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>A tool tip of several lines (items); shown as plain text with the markup tags removed.</summary>
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public bool FixedTooltipWidth { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public int DistanceBetweenItems { get; set; }
        public int MaxWidth { get; set; }
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => new string(' ', i.LeftIndent / 4) + System.Text.RegularExpressions.Regex.Replace(i.Text ?? string.Empty, "<[^>]*>", string.Empty)));
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Text = text; }
        internal string Text { get; }
    }

    public class ToolTipControllerEventArgsBase : EventArgs
    {
        public Control SelectedControl { get; internal set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : ToolTipControllerEventArgsBase
    {
        public Point ControlMousePosition { get; internal set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its handlers what to show under the mouse of each attached control and shows it in a tool tip.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        string shown;
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public bool AllowHtmlText { get; set; }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public ToolTipType ToolTipType { get; set; }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Shows the tip for control, following the mouse over source (the control itself or the inner control that shows it).</summary>
        internal void Attach(Control control, Control source)
        {
            source.MouseMove += (s, e) =>
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs { SelectedControl = control, ControlMousePosition = e.Location };
                GetActiveObjectInfo?.Invoke(this, args);
                string text = args.Info?.Text;
                if (text != shown) { shown = text; tip.SetToolTip(source, text); }
            };
        }

        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    namespace Text
    {
        public static class TextUtils
        {
            public static Size GetStringSize(Graphics g, string text, Font font, StringFormat format)
                => Size.Ceiling(g.MeasureString(text, font, int.MaxValue, format));
        }
    }

    namespace Menu
    {
        /// <summary>A menu entry; Click is raised when the entry is chosen.</summary>
        public class DXMenuItem
        {
            public DXMenuItem() { }
            protected DXMenuItem(string caption) { Caption = caption; }
            public DXMenuItem(string caption, EventHandler click) : this(caption) { Click += click; }
            public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { ImageOptions.Image = image; }
            public string Caption { get; set; }
            public bool Enabled { get; set; } = true;
            public bool BeginGroup { get; set; }
            public bool Visible { get; set; } = true;
            public Shortcut Shortcut { get; set; }
            public DXMenuImageOptions ImageOptions { get; } = new DXMenuImageOptions();
            public event EventHandler Click;
            internal void PerformClick() { if (Enabled) Click?.Invoke(this, EventArgs.Empty); }

            internal virtual ToolStripMenuItem ToToolStrip()
                => new ToolStripMenuItem(Caption, ImageOptions.Image, (s, e) => PerformClick()) { Enabled = Enabled, ShortcutKeys = (Keys)Shortcut };
        }

        public class DXMenuImageOptions { public Image Image { get; set; } }

        public class DXMenuItemCollection : List<DXMenuItem>
        {
            public DXMenuItem this[string caption] => Find(i => i.Caption == caption);

            internal void AddTo(ToolStripItemCollection target)
            {
                foreach (var item in this.Where(i => i.Visible))
                {
                    if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                    target.Add(item.ToToolStrip());
                }
            }
        }

        public class DXSubMenuItem : DXMenuItem
        {
            public DXSubMenuItem() { }
            public DXSubMenuItem(string caption) : base(caption) { }
            public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
            internal override ToolStripMenuItem ToToolStrip() { var t = base.ToToolStrip(); Items.AddTo(t.DropDownItems); return t; }
        }

        /// <summary>A popup menu of DXMenuItems, shown as a ContextMenuStrip.</summary>
        public class DXPopupMenu : DXSubMenuItem
        {
            internal void ShowPopup(Control control, Point location)
            {
                var strip = new ContextMenuStrip();
                Items.AddTo(strip.Items);
                strip.Show(control, location);
            }
        }
    }

    namespace Behaviors
    {
        public abstract class Behavior
        {
            internal abstract void Attach(Control owner);
        }

        /// <summary>Keeps the behaviors set per control and attaches them.</summary>
        public class BehaviorManager : Component, ISupportInitialize
        {
            readonly Dictionary<Control, Behavior[]> behaviors = new Dictionary<Control, Behavior[]>();
            public BehaviorManager() { }
            public BehaviorManager(IContainer container) { container.Add(this); }
            public void SetBehaviors(Control control, Behavior[] items)
            {
                behaviors[control] = items;
                foreach (var b in items) b.Attach(control);
            }
            public T GetBehavior<T>(Control control) where T : Behavior
            {
                if (behaviors.TryGetValue(control, out var items)) foreach (var b in items) if (b is T t) return t;
                return null;
            }
            void ISupportInitialize.BeginInit() { }
            void ISupportInitialize.EndInit() { }
        }

        namespace Common
        {
            public enum Storage { Registry, File }

            public class PersistenceBehaviorProperties { public string Path { get; set; } }

            /// <summary>Restores a form's bounds and state from an XML file at Properties.Path when it loads, and saves them when it closes.</summary>
            public class PersistenceBehavior : Behavior
            {
                public PersistenceBehaviorProperties Properties { get; } = new PersistenceBehaviorProperties();

                public static PersistenceBehavior Create(Type sourceType) => new PersistenceBehavior();
                public static PersistenceBehavior Create(Type sourceType, string path, Storage storage, DefaultBoolean allowRestore)
                {
                    var b = new PersistenceBehavior();
                    b.Properties.Path = path;
                    return b;
                }

                internal override void Attach(Control owner)
                {
                    if (!(owner is Form form)) return;
                    form.Load += (s, e) =>
                    {
                        if (!File.Exists(Properties.Path ?? string.Empty)) return;
                        var x = XElement.Load(Properties.Path);
                        form.StartPosition = FormStartPosition.Manual;
                        form.Bounds = new Rectangle((int)x.Attribute("X"), (int)x.Attribute("Y"), (int)x.Attribute("Width"), (int)x.Attribute("Height"));
                        form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), (string)x.Attribute("State"));
                    };
                    form.FormClosing += (s, e) =>
                    {
                        if (string.IsNullOrEmpty(Properties.Path)) return;
                        var r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Properties.Path)));
                        new XElement("Form", new XAttribute("X", r.X), new XAttribute("Y", r.Y), new XAttribute("Width", r.Width),
                            new XAttribute("Height", r.Height), new XAttribute("State", form.WindowState)).Save(Properties.Path);
                    };
                }
            }
        }
    }

    namespace BehaviorSource
    {
        public class PersistenceBehaviorSourceForForm { }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { UltraFlat }

    /// <summary>Look-and-feel settings; the stand-in paints with the plain WinForms look and only keeps the values.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        internal string SkinName { get; private set; }
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
        public void Assign(UserLookAndFeel source) { Style = source.Style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; SkinName = source.SkinName; }
    }
}

namespace DevExpress.Skins
{
    using System.Reflection;

    /// <summary>The registered skins, by name; registering an assembly adds the skins it declares.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        internal static bool FormSkinsEnabled { get; private set; }
        public SkinCollection Skins { get; } = new SkinCollection();
        public static void EnableFormSkins() { FormSkinsEnabled = true; }

        public void RegisterAssembly(Assembly assembly)
        {
            foreach (var t in assembly.GetTypes())
                foreach (SkinAttribute a in t.GetCustomAttributes(typeof(SkinAttribute), false))
                    if (Skins[a.Name] == null) Skins.Add(new SkinContainer(a.Name) { TreeBackColor = Color.FromArgb(a.TreeBackColor), TreeForeColor = Color.FromArgb(a.TreeForeColor) });
        }
    }

    public class SkinContainer
    {
        internal SkinContainer(string name) { SkinName = name; }
        internal string SkinName { get; }
        internal Color TreeBackColor { get; set; }
        internal Color TreeForeColor { get; set; }
    }

    public class SkinCollection : List<SkinContainer>
    {
        public SkinContainer this[string name] => Find(s => s.SkinName == name);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal class SkinAttribute : Attribute
    {
        public SkinAttribute(string name) { Name = name; }
        public string Name { get; }
        /// <summary>The background and text colours (ARGB) of the trees the skin paints.</summary>
        public int TreeBackColor { get; set; } = SystemColors.Window.ToArgb();
        public int TreeForeColor { get; set; } = SystemColors.WindowText.ToArgb();
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>The project's skin assembly: it declares the "AP Default" skin that the programs apply, a dark one
    /// (the editor draws its tree nodes' text in white on the grey it also gives an unfiltered tree).</summary>
    [DevExpress.Skins.Skin("AP Default", TreeBackColor = unchecked((int)0xFF646464), TreeForeColor = unchecked((int)0xFFFFFFFF))]
    public class SkinProject1 { }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
