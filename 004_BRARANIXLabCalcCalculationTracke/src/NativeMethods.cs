using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Keyboard listener of the main window: raises OnKeyPressed for every key that goes down in
    /// the application's windows. A Windows keyboard hook (user32 SetWindowsHookEx) is not to be
    /// had here, so HookKeyboard takes the key-down messages from the application's message loop
    /// with a message filter.
    /// </summary>
    internal class NativeMethods : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        public event EventHandler<KeyPressedArgs> OnKeyPressed;

        public void HookKeyboard()
        {
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Reports the key and lets the message go on to its window.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
            {
                OnKeyPressed?.Invoke(this, new KeyPressedArgs(KeyInterop.KeyFromVirtualKey((int)m.WParam.ToInt64())));
            }

            return false;
        }
    }
}
