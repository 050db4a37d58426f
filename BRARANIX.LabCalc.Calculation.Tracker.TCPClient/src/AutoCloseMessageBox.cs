/*
 * Shows a topmost dialog with a message that closes itself after a countdown of whole seconds, or
 * sooner when the user presses its button. The constructor applies a registered skin, fills the
 * label, titles the window by application type and starts a one-second timer. Each tick lowers the
 * counter, shows the remaining seconds on the button and closes the form when the counter reaches
 * zero.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient
{
    public partial class AutoCloseMessageBox : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Seconds left before the form closes; it starts at the timeout and drops by one on each
        /// tick.
        /// </summary>
        private int counter;
        private Timer tmr;
        public AutoCloseMessageBox(int timeout, ApplicationType type, string message)
        {
            // The skin assembly is registered and the default look is set before
            // InitializeComponent creates the controls.
            var skin = typeof(SkinProject1).Assembly;
            SkinManager.Default.RegisterAssembly(skin);
            SkinManager.EnableFormSkins();
            UserLookAndFeel.Default.UseDefaultLookAndFeel = false;
            UserLookAndFeel.Default.SetSkinStyle("AP Default");
            InitializeComponent();
            labelControl1.Text = message;
            string productName = string.Empty;
            // Several ApplicationType values share one title: the importer variants map to one
            // name, the exporter variants to another, and any unlisted type gets the generic
            // product title.
            switch (type)
            {
                case ApplicationType.CalculatorGeneric:
                    productName = "BRARANIX.LabCalc.Calculator";
                    break;
                case ApplicationType.ImporterDAT:
                    productName = "BRARANIX.LabCalc.Importer";
                    break;
                case ApplicationType.ImporterASCII:
                    productName = "BRARANIX.LabCalc.Importer";
                    break;
                case ApplicationType.ImporterGeneric:
                    productName = "BRARANIX.LabCalc.Importer";
                    break;
                case ApplicationType.ExporterDAT:
                    productName = "BRARANIX.LabCalc.Exporter";
                    break;
                case ApplicationType.ExporterASCII:
                    productName = "BRARANIX.LabCalc.Exporter";
                    break;
                case ApplicationType.ExporterGeneric:
                    productName = "BRARANIX.LabCalc.Exporter";
                    break;
                case ApplicationType.CacheGeneric:
                    productName = "BRARANIX.LabCalc.Cache";
                    break;
                default:
                    productName = "BRARANIX.LabCalc";
                    break;
            }

            Text = productName;
            // A timeout of 0 falls back to 5 seconds, so the first tick shows Ok(4) and the fifth
            // tick closes the form.
            if (timeout == 0)
            {
                timeout = 5;
            }
            counter = timeout;
            // A WinForms timer raises Tick on the UI thread, so the handler can change the button
            // and close the form directly.
            tmr = new Timer { Interval = 1000 };
            tmr.Start();
            tmr.Tick += Timer_autoclose;
        }
        private void Timer_autoclose(object sender, EventArgs e)
        {
            // Example: with counter 3, the ticks show Ok(2), Ok(1) and Ok(0), and the third tick
            // closes the form.
            counter -= 1;
            this.simpleButton1.Text = "Ok(" + counter.ToString() + ")";
            if (counter == 0)
            {
                // The timer is stopped before closing, so no further tick runs against the closed
                // form.
                tmr.Enabled = false;
                tmr.Stop();
                Close();
            }
        }

        private void MessageBoxAutoClose_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pressing Ok ends the countdown early and closes the dialog the same way the timeout
        /// does.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            tmr.Enabled = false;
            tmr.Stop();
            Close();
        }
    }
}
