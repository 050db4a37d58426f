namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Asks for one file: typed or browsed, and accepted only when the Validator returns no error.
    /// </summary>
    public class OpenFileForm : XtraForm
    {
        private readonly Label browseLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox fileNameTextBox = new TextBox { Dock = DockStyle.Fill };

        public OpenFileForm()
        {
            Size = new Size(560, 120);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            var browseButton = new Button { Text = Strings.BrowseButtonText, AutoSize = true };
            browseButton.Click += BrowseButtonClick;
            // OK has no DialogResult; OkButtonClick sets one only after the Validator passes, so a
            // refused file keeps the form open.
            var okButton = new Button { Text = Strings.OKButtonText };
            okButton.Click += OkButtonClick;
            var cancelButton = new Button { Text = Strings.CancelButtonText, DialogResult = DialogResult.Cancel };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.Controls.Add(browseLabel, 0, 0);
            table.Controls.Add(fileNameTextBox, 1, 0);
            table.Controls.Add(browseButton, 2, 0);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // With right-to-left flow, Cancel sits rightmost and OK sits to its left.
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            table.Controls.Add(buttons, 0, 1);
            table.SetColumnSpan(buttons, 3);
            Controls.Add(table);
            // Enter also runs OkButtonClick, so a typed name goes through the Validator as well.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string BrowseLabelTitle
        {
            get => browseLabel.Text;
            set => browseLabel.Text = value;
        }

        public string FileName
        {
            get => fileNameTextBox.Text;
            set => fileNameTextBox.Text = value;
        }

        public string DefaultInitialDirectory { get; set; }

        public string Filter { get; set; }

        public bool RestoreDirectory { get; set; }

        public bool ValidateNames { get; set; }

        /// <summary>
        /// Checks the chosen file; a non-empty return is the reason it is refused.
        /// </summary>
        public Func<string, string> Validator { get; set; }

        /// <summary>
        /// Whether a refusal is shown here; false when the Validator shows its own message.
        /// </summary>
        public bool ShowMessage { get; set; } = true;

        private void BrowseButtonClick(object sender, EventArgs e)
        {
            // The dialog uses the form caption as its title.
            using (var open = new OpenFileDialog { Filter = Filter, RestoreDirectory = RestoreDirectory, ValidateNames = ValidateNames, Title = Text })
            {
                // The folder of the current file is offered first, else the default folder.
                var folder = string.IsNullOrWhiteSpace(FileName) ? null : System.IO.Path.GetDirectoryName(FileName);
                // Directory.Exists is false for null or an empty folder, so a bare or blank file
                // name falls back to DefaultInitialDirectory.
                open.InitialDirectory = System.IO.Directory.Exists(folder) ? folder : DefaultInitialDirectory;
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    FileName = open.FileName;
                }
            }
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // With no Validator, error is null and any name is accepted, even an empty one.
            var error = Validator?.Invoke(FileName);
            if (!string.IsNullOrEmpty(error))
            {
                if (ShowMessage)
                {
                    XtraMessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The form stays open after a refusal, whether or not the message was shown.
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
