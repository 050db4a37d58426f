namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Names the editor and the version of its assembly.
    /// </summary>
    public class AboutBox : XtraForm
    {
        public AboutBox()
        {
            var assembly = Assembly.GetExecutingAssembly().GetName();
            Text = $"{Strings.About} - {Strings.EquationLibraryEditorName}";
            Size = new Size(360, 160);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            var okButton = new Button { Text = Strings.OKButtonText, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The Fill label is added before the bottom-docked button, so the button is docked
            // first and the label takes the space above it.
            Controls.Add(new Label { Dock = DockStyle.Fill, Padding = new Padding(8), Text = $"{Strings.EquationLibraryEditorName}\n{assembly.Name}\n{Strings.Version} {assembly.Version}" });
            Controls.Add(okButton);
            // Enter and Escape both close the dialog with OK.
            AcceptButton = okButton;
            CancelButton = okButton;
        }
    }
}
