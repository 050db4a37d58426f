using System;
using System.Runtime.InteropServices;

namespace BRARANIX.LabCalc
{
    /// <summary>
    /// The user32 functions that ProcessExtensions calls to reach the windows of a process.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Callback for EnumThreadWindows. Returning true moves on to the thread's next window, and
        /// returning false ends the enumeration early.
        /// </summary>
        public delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool PostThreadMessage(uint threadId, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns the id of the thread that created hWnd. The id of the process that owns the
        /// window goes to processId.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        [DllImport("user32.dll")]
        public static extern bool EnumThreadWindows(uint threadId, EnumThreadDelegate callback, IntPtr lParam);
    }
}
