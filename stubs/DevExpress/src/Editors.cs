// Stands in for DevExpress.XtraEditors (.Controls, .Repository): forms, buttons, labels, panels and editors,
// written from the project's callers. Each editor wraps the plain System.Windows.Forms control that does its work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public interface IStyleController { }

    public enum LabelAutoSizeMode { Horizontal, Vertical }
    public enum ImageLocation { MiddleCenter }
    public enum ImageAlignToText { LeftCenter, TopLeft, TopCenter }
    public enum DropDownArrowStyle { SplitButton, Show }
    public enum HighlightStyle { Standard }
    public enum FormBorderEffect { Shadow }

    public class XtraForm : Form
    {
        public FormBorderEffect FormBorderEffect { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public FormIconOptions IconOptions => new FormIconOptions(this);
    }

    /// <summary>The icon settings of a form.</summary>
    public class FormIconOptions
    {
        readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
    }

    public class XtraUserControl : UserControl { }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool FireScrollEventOnMouseWheel { get; set; }
        protected override void OnCreateControl() { Appearance.ApplyTo(this); base.OnCreateControl(); }
    }

    /// <summary>Image settings of a button or label; the owner shows the image chosen by Image or by ImageList/ImageIndex.</summary>
    public class ImageOptions
    {
        internal Action Changed;
        Image image; object list; int index = -1;
        public Image Image { get => image; set { image = value; Changed?.Invoke(); } }
        public object ImageList { get => list; set { list = value; Changed?.Invoke(); } }
        public int ImageIndex { get => index; set { index = value; Changed?.Invoke(); } }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public ImageLocation Location { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        internal Image Resolve() => image ?? ImageFrom(list, index);

        internal static Image ImageFrom(object list, int index)
        {
            if (index < 0) return null;
            if (list is ImageCollection c && index < c.Images.Count) return c.Images[index];
            if (list is ImageList l && index < l.Images.Count) return l.Images[index];
            return null;
        }
    }

    /// <summary>A push button (a Button inside); Click is raised when it is pressed or PerformClick is called.</summary>
    public class SimpleButton : BaseControl, IButtonControl
    {
        readonly Button button = new Button { Dock = DockStyle.Fill, TextImageRelation = TextImageRelation.ImageBeforeText };

        public SimpleButton()
        {
            Size = button.Size;
            Controls.Add(button);
            button.Click += (s, e) => PerformClick();
            button.KeyDown += (s, e) => OnKeyDown(e);
            ImageOptions.Changed = () => button.Image = ImageOptions.Resolve();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles ButtonStyle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public DialogResult DialogResult { get; set; }
        public override string Text { get => button.Text; set => button.Text = value; }
        void IButtonControl.NotifyDefault(bool value) => button.NotifyDefault(value);

        public void PerformClick()
        {
            if (!Enabled) return;
            OnClick(EventArgs.Empty);
            if (DialogResult != DialogResult.None && FindForm() is Form form) form.DialogResult = DialogResult;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); button.Focus(); }
        protected override void OnCreateControl() { Appearance.ApplyTo(button); base.OnCreateControl(); }
    }

    public class ShowDropDownControlEventArgs : EventArgs { }
    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);

    /// <summary>A button that shows its drop-down menu when clicked.</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public event ShowDropDownControlEventHandler ShowDropDownControl;

        /// <summary>
        /// Any click shows the menu in this stub, unlike DevExpress, where with the SplitButton
        /// arrow style only the arrow part opens the drop-down and the main part just raises Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownControl == null) return;
            ShowDropDownControl?.Invoke(this, new ShowDropDownControlEventArgs());
            if (DropDownControl is DXPopupMenu menu) menu.ShowPopup(this, new Point(0, Height));
        }
    }

    public class LabelControl : Label
    {
        public LabelControl() { base.AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public IStyleController StyleController { get; set; }

        protected override void OnCreateControl()
        {
            Appearance.ApplyTo(this);
            if (AutoSizeMode == LabelAutoSizeMode.Vertical) base.AutoSize = false;
            Image = Appearance.Image ?? ImageOptions.ImageFrom(Appearance.ImageList, Appearance.ImageIndex);
            base.OnCreateControl();
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        /// <summary>
        /// The border style can only be set in this stub; in DevExpress it can also be read.
        /// </summary>
        public new BorderStyles BorderStyle { set => base.BorderStyle = value.ToWin(); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class SplitGroupPanel : PanelControl
    {
        internal Action<int> MinSizeChanged;
        int minSize;
        public int MinSize { get => minSize; set { minSize = value; MinSizeChanged?.Invoke(value); } }
    }

    /// <summary>Two panels with a movable splitter between them (a SplitContainer).</summary>
    public class SplitContainerControl : SplitContainer
    {
        public SplitContainerControl()
        {
            base.Panel1.Controls.Add(Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill });
            base.Panel2.Controls.Add(Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill });
            Panel1.MinSizeChanged = v => Panel1MinSize = v;
            Panel2.MinSizeChanged = v => Panel2MinSize = v;
            base.SplitterMoved += (s, e) => SplitterMoved?.Invoke(this, EventArgs.Empty);
        }
        public new SplitGroupPanel Panel1 { get; }
        public new SplitGroupPanel Panel2 { get; }
        public int SplitterPosition { get => SplitterDistance; set => SplitterDistance = value; }
        public new event EventHandler SplitterMoved;
    }

    public class SplitterControl : Splitter { }

    /// <summary>An editor: a control holding the plain control that edits its EditValue.</summary>
    public abstract class BaseControl : Control
    {
        readonly ToolTip tip = new ToolTip();
        public IStyleController StyleController { get; set; }
        public string ToolTip { get => tip.GetToolTip(this); set => tip.SetToolTip(this, value); }
    }

    public abstract class BaseEdit : BaseControl
    {
        object editValue;
        private protected readonly Control Inner;

        private protected BaseEdit(Control inner, RepositoryItem properties)
        {
            Inner = inner;
            Properties = properties;
            properties.Owner = this;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.Click += (s, e) => OnClick(e);
        }

        internal RepositoryItem Properties { get; }
        public object OldEditValue { get; private set; }
        static readonly ErrorProvider errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        /// <summary>The error shown beside the editor (empty: none).</summary>
        public string ErrorText { get => errors.GetError(this); set => errors.SetError(this, value ?? string.Empty); }
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        /// <summary>Whether the value was changed since the editor opened.</summary>
        public bool IsModified { get; set; }
        public virtual void DeselectAll() { }
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                // The args carry no old or new value in this stub, unlike DevExpress, whose
                // ChangingEventArgs gives the handler OldValue and NewValue.
                var e = new ChangingEventArgs();
                EditValueChanging?.Invoke(this, e);
                if (e.Cancel) { ShowValue(editValue); return; }
                OldEditValue = editValue;
                editValue = value;
                IsModified = true;
                ShowValue(editValue);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The height of a one-line editor (0: the editor takes the height it is given).</summary>
        internal virtual int FixedHeight => Inner is TextBox box && box.Multiline ? 0 : Inner.PreferredSize.Height;

        /// <summary>Shows the value in the inner control.</summary>
        private protected abstract void ShowValue(object value);

        public bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel) OnValidated(EventArgs.Empty);
            return !e.Cancel;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Inner.Focus(); }

        bool layoutReadOnly;
        internal bool IsReadOnly => Properties.ReadOnly || layoutReadOnly;
        internal void SetLayoutReadOnly(bool value) { layoutReadOnly = value; ApplyProperties(); }

        internal virtual void ApplyProperties()
        {
            Properties.Appearance.ApplyTo(Inner);
        }

        protected override void OnCreateControl() { ApplyProperties(); base.OnCreateControl(); }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new TextBox(), new RepositoryItemTextEdit()) { }
        private protected TextEdit(TextBoxBase box, RepositoryItemTextEdit properties) : base(box, properties)
        {
            box.TextChanged += (s, e) => { EditValue = box.Text; OnTextChanged(e); };
            Height = box.PreferredHeight;
        }
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        TextBoxBase Box => (TextBoxBase)Inner;
        public override string Text { get => Box.Text; set => Box.Text = value ?? string.Empty; }
        public int SelectionStart { get => Box.SelectionStart; set => Box.SelectionStart = value; }
        public override void DeselectAll() => Box.DeselectAll();
        internal void SelectAll() => Box.SelectAll();
        private protected override void ShowValue(object value) { var t = value?.ToString() ?? string.Empty; if (Box.Text != t) Box.Text = t; }
        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.ReadOnly = IsReadOnly;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new TextBox { Multiline = true, ScrollBars = System.Windows.Forms.ScrollBars.Vertical }, new RepositoryItemMemoEdit()) { }
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    public class TokenEdit : TextEdit
    {
        public List<object> CheckedItems { get; } = new List<object>();
    }

    public class TokenEditTokenInfo { public Rectangle Bounds { get; internal set; } public object Token { get; internal set; } }
    public class TokenEditValidateTokenEventArgs : EventArgs { public bool IsValid { get; set; } }
    public class TokenEditCustomDrawTokenBackgroundEventArgs : EventArgs
    {
        public Graphics Graphics { get; internal set; }
        public TokenEditTokenInfo Info { get; internal set; }
    }

    /// <summary>A text editor with a drop-down list of Properties.Items (a ComboBox).</summary>
    public class ComboBoxEdit : BaseEdit
    {
        public ComboBoxEdit() : base(new ComboBox(), new RepositoryItemComboBox())
        {
            Combo.DropDown += (s, e) => ShowValue(EditValue); // refilling clears a list-only box's selection: select the value again
            Combo.SelectionChangeCommitted += (s, e) => { EditValue = Combo.SelectedItem; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); };
            Combo.TextChanged += (s, e) => { if (Combo.SelectedIndex < 0 && Properties.TextEditStyle == TextEditStyles.Standard) EditValue = Combo.Text; };
            Height = Combo.PreferredHeight;
        }
        ComboBox Combo => (ComboBox)Inner;
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public override string Text { get => EditValue?.ToString() ?? string.Empty; set => EditValue = value; }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        }

        public object SelectedItem { get => SelectedIndex >= 0 ? EditValue : null; set => SelectedIndex = Properties.Items.IndexOf(value); }
        internal void ShowPopup() => Combo.DroppedDown = true;

        void Fill()
        {
            Combo.BeginUpdate();
            Combo.Items.Clear();
            Combo.Items.AddRange(Properties.Sorted ? Properties.Items.Cast<object>().OrderBy(o => o?.ToString()).ToArray() : Properties.Items.Cast<object>().ToArray());
            Combo.EndUpdate();
        }

        private protected override void ShowValue(object value) { Fill(); Combo.SelectedItem = value; if (Combo.SelectedIndex < 0) Combo.Text = value?.ToString() ?? string.Empty; }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; // read-only is Enabled below: a list-only box would hide a value that is not in the list
            Combo.Enabled = !IsReadOnly;
            Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new CheckBox(), new RepositoryItemCheckEdit())
        {
            Box.CheckedChanged += (s, e) => { EditValue = Box.Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); };
        }
        CheckBox Box => (CheckBox)Inner;
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        public bool Checked { get => Box.Checked; set => Box.Checked = value; }
        public override string Text { get => Properties.Caption ?? string.Empty; set => Properties.Caption = value; }
        public event EventHandler CheckedChanged;
        private protected override void ShowValue(object value) => Box.Checked = value is bool b && b;
        internal override void ApplyProperties() { base.ApplyProperties(); Box.Text = Properties.Caption; Box.Enabled = !IsReadOnly; }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public int Index { get; internal set; }
        public DrawItemState State { get; internal set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>A list box; with AllowHtmlDraw its items' tags format them, and with ItemAutoHeight an item takes the height of its lines.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        ToolTipController toolTipController;
        DefaultBoolean allowHtmlDraw;
        bool itemAutoHeight;
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlDraw { get => allowHtmlDraw; set { allowHtmlDraw = value; SetDrawMode(); } }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public object HtmlImages { get; set; }
        public bool ItemAutoHeight { get => itemAutoHeight; set { itemAutoHeight = value; SetDrawMode(); } }
        public int ItemCount => Items.Count;
        public object GetItemValue(int index) => Items[index];
        public IStyleController StyleController { get; set; }
        public ToolTipController ToolTipController { get => toolTipController; set { toolTipController = value; value?.Attach(this, this); } }
        readonly ToolTip tip = new ToolTip();
        public SuperToolTip SuperTip { set => tip.SetToolTip(this, value?.ToString()); }
        ListBoxDrawItemEventHandler drawItem;

        /// <summary>Handlers set the appearance of each item before it is drawn.</summary>
        public new event ListBoxDrawItemEventHandler DrawItem { add { drawItem += value; SetDrawMode(); } remove { drawItem -= value; } }

        bool Html => allowHtmlDraw == DefaultBoolean.True;
        void SetDrawMode() => DrawMode = Html && itemAutoHeight ? DrawMode.OwnerDrawVariable : Html || drawItem != null ? DrawMode.OwnerDrawFixed : DrawMode.Normal;

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            if (e.Index < 0 || e.Index >= Items.Count) return;
            var size = HtmlText.Measure(GetItemText(Items[e.Index]), Font, HtmlImages);
            e.ItemHeight = size.Height + 2;
            e.ItemWidth = size.Width;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var args = new ListBoxDrawItemEventArgs { Index = e.Index, State = e.State };
            drawItem?.Invoke(this, args);
            Color back = (e.State & DrawItemState.Selected) != 0 ? SystemColors.Highlight : args.Appearance.BackColor.IsEmpty ? BackColor : args.Appearance.BackColor;
            Color fore = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : args.Appearance.ForeColor.IsEmpty ? ForeColor : args.Appearance.ForeColor;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            if (Html) HtmlText.Draw(e.Graphics, GetItemText(Items[e.Index]), args.Appearance.Font ?? Font, e.Bounds, fore, HtmlImages);
            else TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), args.Appearance.Font ?? Font, e.Bounds, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public class XtraMessageShowingArgs : EventArgs
    {
        public XtraMessageBoxForm Form { get; internal set; }
    }

    public class XtraMessageBoxForm : XtraForm { }

    public class XtraDialogArgs
    {
        public string Caption { get; set; }
        public string Text { get; set; }
    }

    public class XtraMessageBoxArgs : XtraDialogArgs
    {
        public Icon Icon { get; set; }
        public DialogResult[] Buttons { get; set; } = { DialogResult.OK };
        public event EventHandler<XtraMessageShowingArgs> Showing;
        internal void OnShowing(XtraMessageShowingArgs e) => Showing?.Invoke(this, e);
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// SmartTextWrap is only stored, and the plain overloads below show a Windows MessageBox,
        /// unlike DevExpress, which shows its own skinned message form.
        /// </summary>
        public static bool SmartTextWrap { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);

        /// <summary>Shows a dialog with the text and one button per result in args.Buttons; returns the result of the button pressed.</summary>
        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            using (var form = new XtraMessageBoxForm { Text = args.Caption, Icon = args.Icon, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
            {
                var flow = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                var buttons = new FlowLayoutPanel { AutoSize = true };
                flow.Controls.Add(new Label { Text = args.Text, AutoSize = true, MaximumSize = new Size(500, 0) });
                // Each button's caption is the DialogResult name here, unlike DevExpress, which
                // shows localized captions.
                foreach (var r in args.Buttons) buttons.Controls.Add(new Button { Text = r.ToString(), DialogResult = r });
                flow.Controls.Add(buttons);
                form.Controls.Add(flow);
                args.OnShowing(new XtraMessageShowingArgs { Form = form });
                if (form.Appearance.FontStyleDelta != FontStyle.Regular) flow.Controls[0].Font = new Font(form.Font, form.Appearance.FontStyleDelta);
                return form.ShowDialog();
            }
        }
    }

    public enum TileControlScrollMode { ScrollButtons }
    public enum TileItemContentAlignment { TopLeft, MiddleCenter }
    public enum TileItemBorderVisibility { Always }

    public class TileItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Selected { get; } = new AppearanceObject();
    }

    public class TileItemElementImageOptions : ImageOptions
    {
        public TileItemContentAlignment ImageAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
    }

    public class TileItemElement
    {
        public string Text { get; set; }
        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
        public TileItemElementImageOptions ImageOptions { get; } = new TileItemElementImageOptions();
    }

    public class TileItemEventArgs : EventArgs
    {
        internal TileItemEventArgs() { }
    }
    public delegate void TileItemClickEventHandler(object sender, TileItemEventArgs e);

    namespace Controls
    {
        public enum BorderStyles { NoBorder, Simple, UltraFlat }

        internal static class BorderStylesExtensions
        {
            internal static BorderStyle ToWin(this BorderStyles style) => style == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
        }
        public enum ButtonPredefines { Combo, Delete }
        public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

        public class ChangingEventArgs : CancelEventArgs
        {
            internal ChangingEventArgs() { }
        }
        public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

        public class EditorButtonImageOptions : ImageOptions { }

        /// <summary>A button of an editor; a grid column whose editor has one shows it in each cell.</summary>
        public class EditorButton
        {
            public EditorButton(ButtonPredefines kind) { Kind = kind; }
            public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions,
                KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
                SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor) : this(kind)
            {
                Caption = caption;
                Shortcut = shortcut;
                ToolTip = toolTip;
            }
            internal ButtonPredefines Kind { get; }
            internal string Caption { get; }
            internal KeyShortcut Shortcut { get; }
            internal string ToolTip { get; }
            /// <summary>The caption, or the kind's name when the caption is empty.</summary>
            internal string Text => string.IsNullOrEmpty(Caption) ? Kind.ToString() : Caption;
        }

        public class EditorButtonCollection : List<EditorButton> { }

        public class ComboBoxItemCollection : List<object>
        {
            /// <summary>
            /// BeginUpdate and EndUpdate do nothing in this stub, unlike DevExpress, where they
            /// hold back change notifications until the matching EndUpdate.
            /// </summary>
            public void BeginUpdate() { }
            public void EndUpdate() { }
            public new void AddRange(IEnumerable items) { foreach (var i in items) Add(i); }
        }
    }

    namespace Repository
    {
        /// <summary>The settings of an editor; an editor reads them when it is created and when they change.</summary>
        public class RepositoryItem : Component, ISupportInitialize
        {
            void ISupportInitialize.BeginInit() { }
            void ISupportInitialize.EndInit() { }
            bool readOnly;
            internal BaseEdit Owner;
            public string Name { get; set; }
            public DefaultBoolean AllowHtmlDraw { get; set; }
            public bool AutoHeight { get; set; } = true;
            public bool ReadOnly { get => readOnly; set { readOnly = value; Owner?.ApplyProperties(); } }
            public AppearanceObject Appearance { get; } = new AppearanceObject();
            public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
            public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
            public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        }

        public class RepositoryItemTextEdit : RepositoryItem { }

        public class RepositoryItemButtonEdit : RepositoryItemTextEdit
        {
            public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
            public TextEditStyles TextEditStyle { get; set; }
            public DefaultBoolean AllowGlyphSkinning { get; set; }
            public ImageOptions ContextImageOptions { get; } = new ImageOptions();
            public event EventHandler Click;
            internal void OnClick(object sender) => Click?.Invoke(sender, EventArgs.Empty);
        }

        public class RepositoryItemComboBox : RepositoryItemButtonEdit
        {
            public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
            public DefaultBoolean AllowNullInput { get; set; }
            public bool AutoComplete { get; set; } = true;
            public bool CaseSensitiveSearch { get; set; }
            public int DropDownRows { get; set; } = 7;
            public bool Sorted { get; set; }
        }

        public class RepositoryItemMemoEdit : RepositoryItemTextEdit
        {
            public bool WordWrap { get; set; } = true;
            public ScrollBars ScrollBars { get; set; }
        }

        public class RepositoryItemCheckEdit : RepositoryItem
        {
            string caption;
            public string Caption { get => caption; set { caption = value; Owner?.ApplyProperties(); } }
            public bool FullFocusRect { get; set; }
        }

        public class RepositoryItemHypertextLabel : RepositoryItem { }

        public class RepositoryItemCollection : List<RepositoryItem> { }
    }
}

namespace DevExpress.Utils
{
    using DevExpress.XtraEditors;

    public class FlyoutPanelOptions { }
    public class BeakFlyoutPanelOptions : FlyoutPanelOptions { }

    /// <summary>A panel shown in its own small window next to its owner.</summary>
    public class FlyoutPanel : PanelControl
    {
        protected virtual Win.FlyoutPanelToolForm CreateFlyoutPanelBeakFormInstance(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions)
            => new Win.FlyoutPanelBeakForm(owner, content, beakOptions);
    }

    namespace Win
    {
        public class FlyoutPanelToolForm : Form
        {
            readonly Control owner;
            protected FlyoutPanelToolForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options)
            {
                this.owner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                Controls.Add(flyoutPanel);
            }
            protected Form GetOwnerForm() => owner?.FindForm();
        }

        public class BeakFormViewInfo
        {
            public BeakFormViewInfo(FlyoutPanelBeakForm form) { }
        }

        public class FlyoutPanelBeakForm : FlyoutPanelToolForm
        {
            public FlyoutPanelBeakForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options) : base(owner, flyoutPanel, options) { ViewInfo = CreateViewInfo(); }
            internal BeakFormViewInfo ViewInfo { get; }
            protected virtual BeakFormViewInfo CreateViewInfo() => new BeakFormViewInfo(this);
        }
    }
}
