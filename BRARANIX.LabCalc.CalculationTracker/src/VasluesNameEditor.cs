using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI {
    /// <summary>
    ///     Class <c>VasluesNameEditor</c> implements the editor for Data Channel Values.
    ///     It shows Channel values when its field is clicked.
    /// </summary>
    internal class VasluesNameEditor : UITypeEditor {
        /// <summary>
        ///     Return type of the editor, Modal in our case.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        ///     Shows Channel's Values.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Any instance that is not a TreeNodeModel, or has no current channel, gets the
            // placeholder title and "..." text.
            TreeNodeModel incoming = context.Instance as TreeNodeModel;

            string title = "Values of the Channel";
            string values = "...";
            if (incoming != null && incoming.CurrentChannel != null) {
                // A missing section leaves the title starting with ":", e.g. ":Temp [K]".
                title = string.Format("{0}", incoming.CurrentChannel?.Section?.Name + ":" + incoming.CurrentChannel.Name + " [" + incoming.CurrentChannel.Unit + "]");
                // The values shown are whatever the channel's ToString produces.
                values = "Values:\r\n" + incoming.CurrentChannel.ToString();
            }
            XtraMessageBox.Show(values, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Returns the incoming value unchanged; the message box only displays.
            return base.EditValue(context, provider, value);
        }
    }
}
