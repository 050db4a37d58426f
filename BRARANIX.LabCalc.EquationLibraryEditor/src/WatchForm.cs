namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;

    /// <summary>
    /// A large window over a property text box: the text is edited in a box that takes the same
    /// key, change and validation handlers as the original one, and Data gives it back.
    /// </summary>
    public class WatchForm : XtraForm
    {
        private readonly TextBox watchTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false };

        public WatchForm(TextBox textBox, KeyEventHandler keyDown, PreviewKeyDownEventHandler previewKeyDown,
          System.EventHandler textChanged, CancelEventHandler validating, KeyPressEventHandler keyPress)
        {
            Text = Strings.Watch;
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            Data = textBox?.Text;
            watchTextBox.Text = Data;
            if (textBox != null)
            {
                watchTextBox.Font = textBox.Font;
                watchTextBox.ReadOnly = textBox.ReadOnly;
            }

            watchTextBox.KeyDown += keyDown;
            watchTextBox.PreviewKeyDown += previewKeyDown;
            watchTextBox.TextChanged += textChanged;
            watchTextBox.Validating += validating;
            watchTextBox.KeyPress += keyPress;
            var okButton = new Button { Text = Strings.OKButtonText, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = Strings.CancelButtonText, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(watchTextBox);
            Controls.Add(buttons);
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The edited text once closed with OK; the original text otherwise.
        /// </summary>
        public string Data { get; private set; }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                Data = watchTextBox.Text;
            }

            base.OnFormClosed(e);
        }
    }
}
