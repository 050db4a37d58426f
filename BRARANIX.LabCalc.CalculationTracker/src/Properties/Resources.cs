using System;
using System.Drawing;
using System.IO;

namespace BRARANIX.LabCalc.Tracker.UI.Properties
{
    /// <summary>
    /// The images the designers take from the project's resources, read from the Ico folder
    /// beside the program.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap NotFound
        {
            get
            {
                using (Icon icon = new Icon(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ico", "NotFound.ico")))
                {
                    return icon.ToBitmap();
                }
            }
        }
    }
}
