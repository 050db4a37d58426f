using System;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Equation.Library;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Static class representing the properties viewer.
    /// </summary>
    public static class PropertyViewer
    {
        /// <summary>
        /// Gets the property showing dialog.
        /// </summary>
        /// <param name="textBox">The <see cref="TextBox"/> object</param>
        /// <param name="keyDown">Delegate for the <see cref="Control.KeyDown"/> event.</param>
        /// <param name="previewKeyDown">Delegate for the <see cref="Control.PreviewKeyDown"/> event.</param>
        /// <param name="textChanged">Delegate for the <see cref="Control.TextChanged"/> event.</param>
        /// <param name="validating">Delegate for the <see cref="Control.Validating"/> event.</param>
        /// <param name="keyPress">Delegate for the <see cref="Control.KeyPress"/> event.</param>
        public static string ShowDialog(TextBox textBox, KeyEventHandler keyDown = null, PreviewKeyDownEventHandler previewKeyDown = null,
          EventHandler textChanged = null, System.ComponentModel.CancelEventHandler validating = null, KeyPressEventHandler keyPress = null)
        {
            // The result starts as the box's current text, so the caller gets that text back if
            // the dialog cannot be shown.
            string result = textBox?.Text;
            try
            {
                WatchForm ctr = new WatchForm(textBox, keyDown, previewKeyDown, textChanged, validating, keyPress)
                {
                    ShowInTaskbar = false,
                    ShowIcon = false,
                    AutoScroll = false
                };
                Form form = null;
                var openForms = System.Windows.Forms.Application.OpenForms;
                // The first open form is used as the owner so the dialog stays modal over the main
                // window. If no form is open, the dialog is shown without an owner.
                if (openForms.Count > 0) form = System.Windows.Forms.Application.OpenForms[0];
                if (form != null)
                {
                    ctr.ShowDialog(form);
                    result = ctr.Data;
                }
                else
                {
                    ctr.ShowDialog();
                    result = ctr.Data;
                }
            }
            catch (Exception)
            {
            }
            // The return value is never null, even when textBox is null and the dialog did not
            // run.
            return result ?? string.Empty;
        }
    }
}
