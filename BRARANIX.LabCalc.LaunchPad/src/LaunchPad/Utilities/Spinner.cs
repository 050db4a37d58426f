using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;

namespace BRARANIX.LabCalc.LaunchPad.Utilities
{
    /// <summary>
    /// Shows a wait form with a caption and a text over the active window while a project is
    /// opened, created or saved, and closes it again.
    /// </summary>
    public static class Spinner
    {
        private static SplashScreenManager manager;

        public static void Show(string caption, string text)
        {
            Hide();
            manager = new SplashScreenManager(Form.ActiveForm, typeof(WaitForm), true, true);
            manager.ShowWaitForm();
            manager.SetWaitFormCaption(caption);
            manager.SetWaitFormDescription(text);
        }

        public static void Hide()
        {
            manager?.CloseWaitForm();
            manager = null;
        }
    }
}
