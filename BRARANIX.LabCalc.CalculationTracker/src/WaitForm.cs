namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// The wait dialog the main window shows while a tracker file or a page loads; the caption
    /// and the description are set through its SplashScreenManager.
    /// </summary>
    public class WaitForm : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
