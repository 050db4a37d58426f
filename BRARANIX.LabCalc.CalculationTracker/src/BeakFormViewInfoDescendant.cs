using DevExpress.Utils.Win;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// View info of the main tool menu's flyout beak form.
    /// </summary>
    public class BeakFormViewInfoDescendant : BeakFormViewInfo
    {
        public BeakFormViewInfoDescendant(FlyoutPanelBeakForm form)
            : base(form)
        {
        }
    }
}
