namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// The editor's wait form: the splash screen managers show it with a caption and a
    /// description while the main window and the libraries load.
    /// </summary>
    public class WaitForm : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
