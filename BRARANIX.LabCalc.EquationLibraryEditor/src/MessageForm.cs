namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;

    /// <summary>
    /// A message with an icon, an optional header and one line per detail.
    /// </summary>
    public class MessageForm : XtraForm
    {
        private readonly PictureBox iconBox = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Label headerLabel = new Label { Dock = DockStyle.Top, Height = 22 };
        private readonly Label messageLabel = new Label { Dock = DockStyle.Fill };
        private readonly ListBox detailsListBox = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true, IntegralHeight = false };

        public MessageForm(string message)
        {
            Size = new Size(520, 340);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            headerLabel.Font = new Font(Font, FontStyle.Bold);
            messageLabel.Text = message;
            var okButton = new Button { Text = Strings.OKButtonText, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var top = new Panel { Dock = DockStyle.Top, Height = 64, Padding = new Padding(4) };
            // Docked controls are laid out from the last added to the first, so the icon takes the
            // left edge and the header spans only above the message.
            top.Controls.Add(messageLabel);
            top.Controls.Add(headerLabel);
            top.Controls.Add(iconBox);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            bottom.Controls.Add(okButton);
            // The same rule applies here: top and bottom are placed first, and the details list
            // fills what is left between them.
            Controls.Add(detailsListBox);
            Controls.Add(bottom);
            Controls.Add(top);
            AcceptButton = okButton;
            // OK is both accept and cancel, so Enter and Esc both close the form with
            // DialogResult.OK.
            CancelButton = okButton;
        }

        public List<string> DetailsModel { get; set; } = new List<string>();

        public string Header { get; set; }

        public IconSelector MessageIcon { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            // Header, DetailsModel and MessageIcon are read once, on load; changing them after the
            // form is shown has no effect.
            headerLabel.Text = Header;
            headerLabel.Visible = !string.IsNullOrEmpty(Header);
            // A null DetailsModel throws here, which is why the property starts as an empty list.
            detailsListBox.Items.AddRange(DetailsModel.ToArray());
            switch (MessageIcon)
            {
                case IconSelector.Error:
                    iconBox.Image = SystemIcons.Error.ToBitmap();
                    break;
                case IconSelector.Warning:
                    iconBox.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case IconSelector.Question:
                    iconBox.Image = SystemIcons.Question.ToBitmap();
                    break;
                // Any value other than Error, Warning or Question shows the information icon.
                default:
                    iconBox.Image = SystemIcons.Information.ToBitmap();
                    break;
            }

            base.OnLoad(e);
        }
    }
}
