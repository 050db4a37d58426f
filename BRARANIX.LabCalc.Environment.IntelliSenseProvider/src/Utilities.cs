/*
 * Reads the system caret through the Win32 GetCaretPos call, which reports it in client
 * coordinates of the window owning the caret, and can convert it to screen coordinates. Failures
 * come back as Point.Empty.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public abstract class Utilities
    {
        [DllImport("user32")]
        private static extern int GetCaretPos(out System.Drawing.Point p);

        public static Point GetCarretPosition()
        {
            try
            {
                Point result;

                int resVal = GetCaretPos(out result);

                if (resVal < 0) return Point.Empty;

                return result;
            }
            catch (Exception)
            {
                return Point.Empty;
            }
        }

        public static Point GetCarretPosition(Control clientControl)
        {
            try
            {
                if (clientControl == null) return Point.Empty;

                Point result = GetCarretPosition();

                // A caret really at (0,0) is also returned as Point.Empty, unconverted.
                if (result == Point.Empty) return result;

                return clientControl.PointToScreen(result);
            }
            catch (Exception)
            {
                return Point.Empty;
            }
        }
    }
}
