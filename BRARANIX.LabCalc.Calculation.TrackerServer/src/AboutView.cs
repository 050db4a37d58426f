using System.Reflection;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public interface IAboutView
    {
        void ShowView();
    }

    /// <summary>
    /// Names the program and its version.
    /// </summary>
    public class AboutView : Form, IAboutView
    {
        public AboutView()
        {
            AssemblyName program = Assembly.GetExecutingAssembly().GetName();
            Text = "About";
            Width = 420;
            Height = 160;
            StartPosition = FormStartPosition.CenterScreen;
            // The name and version come from the executing assembly, so they are this program's
            // own.
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = program.Name + System.Environment.NewLine + "Version " + program.Version });
            var okButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(okButton);
            // Enter and Esc both close the dialog through the OK button, so there is no separate
            // cancel path.
            AcceptButton = okButton;
            CancelButton = okButton;
        }

        public void ShowView()
        {
            ShowDialog();
        }
    }
}
