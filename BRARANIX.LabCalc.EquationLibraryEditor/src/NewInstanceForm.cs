namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System.Drawing;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Asks for the name of a new instance and the template archive it is unpacked from.
    /// </summary>
    public class NewInstanceForm : XtraForm
    {
        private readonly TextBox instanceNameTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox templateTextBox = new TextBox { Dock = DockStyle.Fill };

        public NewInstanceForm()
        {
            Text = Strings.CreateNewInstance;
            Size = new Size(480, 150);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            var browseButton = new Button { Text = Strings.BrowseButtonText, AutoSize = true };
            browseButton.Click += (s, e) =>
            {
                // The current text seeds the dialog, and cancelling leaves the typed template path
                // as it was.
                using (var open = new OpenFileDialog { Filter = "Instance template (*.zip)|*.zip", FileName = templateTextBox.Text })
                {
                    if (open.ShowDialog(this) == DialogResult.OK)
                    {
                        templateTextBox.Text = open.FileName;
                    }
                }
            };
            // OK and Cancel close the form through their DialogResult; neither field is checked
            // here, so an empty name or a missing file still returns OK.
            var okButton = new Button { Text = Strings.OKButtonText, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = Strings.CancelButtonText, DialogResult = DialogResult.Cancel };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = Strings.InstanceName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(instanceNameTextBox, 1, 0);
            table.Controls.Add(new Label { Text = Strings.FileName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(templateTextBox, 1, 1);
            table.Controls.Add(browseButton, 2, 1);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // With right-to-left flow, Cancel, added first, sits rightmost and OK sits to its
            // left.
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            table.Controls.Add(buttons, 0, 2);
            // Spanning all three columns lets the buttons align with the form's right edge.
            table.SetColumnSpan(buttons, 3);
            Controls.Add(table);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// This reads and writes the text box directly, so the value is exactly what was typed,
        /// untrimmed.
        /// </summary>
        public string InstanceName
        {
            get => instanceNameTextBox.Text;
            set => instanceNameTextBox.Text = value;
        }

        public string TemplateName
        {
            get => templateTextBox.Text;
            set => templateTextBox.Text = value;
        }
    }
}
