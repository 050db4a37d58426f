/*
 * Changes a DevExpress flyout panel so that, when it is shown with a beak, it builds its own beak
 * form. That form exposes the window that owns the flyout and supplies a
 * BeakFormViewInfoDescendant as its view info.
 */
using DevExpress.Utils;
using DevExpress.Utils.Win;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public class MainTollMenuFlyoutPanel : FlyoutPanel
    {
        protected override FlyoutPanelToolForm CreateFlyoutPanelBeakFormInstance(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions)
        {
            // The owner, the panel and the beak options are passed unchanged to the base beak form
            // constructor.
            return new MainTollMenuFlyoutPanelBeackForm(owner, content, beakOptions);
        }
    }

    public class MainTollMenuFlyoutPanelBeackForm : FlyoutPanelBeakForm
    {
        public MainTollMenuFlyoutPanelBeackForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options)
            : base(owner, flyoutPanel, options)
        {

        }

        public Form OwnerForm
        {
            get
            {
                return GetOwnerForm();
            }
        }

        protected override BeakFormViewInfo CreateViewInfo()
        {
            return new BeakFormViewInfoDescendant(this);
        }
    }

}
