/*
 * Property-grid editor that opens modally and shows the Trace text of the edited TreeNodeModel in
 * a message box instead of editing a value. When the edited instance is not a TreeNodeModel, a
 * localized text saying there are no messages is shown instead.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    internal class TraceMessagesEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            TreeNodeModel t = context.Instance as TreeNodeModel;
            string title = @"Trace";
            string message = Strings.Therearenomessagesforthiscontext;
            if (t != null)
            {
                message = t.Trace;
            }

            XtraMessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            // The base implementation returns the value it was given, so the property stays
            // unchanged.
            return base.EditValue(context, provider, value);
        }
    }
}
