using System.Runtime.InteropServices;

namespace BRARANIX.LabCalc.TestData.TerminationProxy
{
    /// <summary>
    /// The kernel32 console functions that Program calls.
    /// </summary>
    internal static class WinApiMethods
    {
        internal enum CtrlType : uint
        {
            /// <summary>
            /// Passed unchanged to the Win32 call, so the value must stay equal to the native
            /// constant.
            /// </summary>
            CTRL_C_EVENT = 0
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a call returned false.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FreeConsole();

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GenerateConsoleCtrlEvent(CtrlType dwCtrlEvent, uint dwProcessGroupId);
    }
}
