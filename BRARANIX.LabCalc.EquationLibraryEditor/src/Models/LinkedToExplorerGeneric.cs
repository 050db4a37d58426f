/*
 * Opens Windows Explorer at the folder of the file in the focused grid row when a LayerModel grid
 * is double-clicked, ignoring every error.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI.Models
{
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>
    /// Class navigates to link.
    /// </summary>
    public class LinkedToExplorerGeneric
    {
        /// <summary>
        /// Navigates to link.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        public static void NavigateToLink(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left double click acts; single clicks and other buttons return without
                // effect.
                if (e.Button == MouseButtons.Left && e.Clicks == 2)
                {
                    var view = sender as GridView;

                    if (view != null)
                    {
                        // The focused row, not the clicked cell, supplies the path, and rows that
                        // are not LayerModel are ignored.
                        var obj = view.GetFocusedRow() as LayerModel;
                        if (obj == null)
                        {
                            return;
                        }

                        string path = null;
                        try
                        {
                            path = obj.Path;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // File.Exists is false for a null or missing path, so nothing opens.
                            // Exceptions from Process.Start are swallowed, giving the user no
                            // message.
                            if (File.Exists(path))
                            {
                                var directoryName = Path.GetDirectoryName(path);
                                System.Diagnostics.Process.Start("explorer.exe", directoryName);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
