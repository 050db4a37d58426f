using System.Reflection;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// About dialog: the product's name and the program's version.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = Strings.CalculationTracker_AboutLabCalc;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Kept as a plain modal dialog: no minimize or maximize box and no taskbar entry.
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 110);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = Strings.ProductNameCalculationTracker + System.Environment.NewLine + Assembly.GetExecutingAssembly().GetName().Version });
            // Added after the filled label, so the bottom-docked button is laid out first and the
            // label fills only the space above it.
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
