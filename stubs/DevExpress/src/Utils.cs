// Stands in for DevExpress.Utils (appearance, tool tips, image collections, menus, behaviors, text utilities),
// written from the project's callers. Plain System.Windows.Forms/System.Drawing work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
        /// <summary>
        /// The obj argument is dropped here, and the controller compares only the text. A tip with
        /// the same text over a different object is therefore not shown again, unlike DevExpress,
        /// which tells objects apart by obj.
        /// </summary>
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
        /// <summary>
        /// AllowHtmlText and ToolTipType are only kept in this stub. The text goes to a WinForms
        /// ToolTip as it is, so any tags show literally, whereas DevExpress formats them when HTML
        /// text is allowed.
        /// </summary>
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

    /// <summary>Text with DevExpress's HTML-like tags: drawn with b, i, s, u, color, backcolor, image and br applied (size is only
    /// dropped), or given plain.</summary>
    internal static class HtmlText
    {
        static readonly Regex Tag = new Regex(@"<\s*(/?)\s*(b|i|s|u|color|backcolor|image|br|size)\s*(?:=\s*([^>]*?))?\s*/?\s*>", RegexOptions.IgnoreCase);
        static readonly Dictionary<string, FontStyle> Styles = new Dictionary<string, FontStyle> { ["b"] = FontStyle.Bold, ["i"] = FontStyle.Italic, ["s"] = FontStyle.Strikeout, ["u"] = FontStyle.Underline };

        /// <summary>The text without its tags, a line break for each br.</summary>
        internal static string Plain(string text) => Tag.Replace(text ?? string.Empty, m => m.Groups[2].Value.ToLowerInvariant() == "br" ? "\n" : string.Empty);

        internal static Size Measure(string text, Font font, object images = null) => Layout(null, text, font, Point.Empty, Color.Empty, images);

        /// <summary>Draws the text from the left of bounds, centred in its height; images are looked up by key in an ImageCollection or ImageList.</summary>
        internal static void Draw(Graphics g, string text, Font font, Rectangle bounds, Color fore, object images = null)
            => Layout(g, text, font, new Point(bounds.X, bounds.Y + Math.Max(0, (bounds.Height - Measure(text, font, images).Height) / 2)), fore, images);

        /// <summary>Lays the text out in runs of one style from origin, drawing them when g is given; returns the size taken.</summary>
        static Size Layout(Graphics g, string text, Font font, Point origin, Color fore, object images)
        {
            const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
            text = text ?? string.Empty;
            var open = new List<string>();
            var colors = new Stack<Color>();
            var backs = new Stack<Color>();
            int x = 0, y = 0, width = 0, height = font.Height, pos = 0;
            void Run(string s, Image image)
            {
                using (var f = new Font(font, open.Aggregate(font.Style, (style, tag) => style | Styles[tag])))
                {
                    int w = image != null ? height : TextRenderer.MeasureText(s, f, Size.Empty, flags).Width;
                    if (g != null && backs.Count > 0) using (var b = new SolidBrush(backs.Peek())) g.FillRectangle(b, origin.X + x, origin.Y + y, w, height);
                    if (g != null && image != null) g.DrawImage(image, new Rectangle(origin.X + x, origin.Y + y, height, height));
                    else if (g != null)
                    {
                        var color = colors.Count > 0 ? colors.Peek() : fore;
                        TextRenderer.DrawText(g, s, f, new Point(origin.X + x, origin.Y + y), color, flags);
                        // Mono's text drawing leaves out the strike-through line.
                        if (f.Strikeout) using (var pen = new Pen(color)) g.DrawLine(pen, origin.X + x, origin.Y + y + height / 2, origin.X + x + w, origin.Y + y + height / 2);
                    }
                    width = Math.Max(width, x += w);
                }
            }
            foreach (Match m in Tag.Matches(text))
            {
                if (m.Index > pos) Run(text.Substring(pos, m.Index - pos), null);
                pos = m.Index + m.Length;
                string name = m.Groups[2].Value.ToLowerInvariant(), value = m.Groups[3].Value;
                bool close = m.Groups[1].Length > 0;
                if (name == "br") { x = 0; y += height; }
                else if (name == "image" && (images is ImageCollection c ? c.Images[value] : (images as ImageList)?.Images[value]) is Image image) Run(null, image);
                else if (name == "color" || name == "backcolor")
                {
                    var stack = name == "color" ? colors : backs;
                    var color = Color.FromName(value);
                    if (close) { if (stack.Count > 0) stack.Pop(); }
                    else stack.Push(color.IsKnownColor ? color : stack.Count > 0 ? stack.Peek() : name == "color" ? fore : Color.Transparent);
                }
                else if (Styles.ContainsKey(name)) { if (close) open.Remove(name); else open.Add(name); }
            }
            if (pos < text.Length) Run(text.Substring(pos), null);
            return new Size(width, y + height);
        }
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
                /// <summary>
                /// The storage and allowRestore arguments are ignored in this stub, so the state
                /// always goes to an XML file at path; DevExpress keeps it in the registry when
                /// Storage.Registry is passed.
                /// </summary>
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
        /// <summary>
        /// This only sets a flag, unlike DevExpress, where it makes forms paint their title bars
        /// and borders with the skin.
        /// </summary>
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
