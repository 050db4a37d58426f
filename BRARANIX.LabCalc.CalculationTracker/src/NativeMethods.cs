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
                OnKeyPressed?.Invoke(this, new KeyPressedArgs(ToKey((Keys)m.WParam.ToInt64())));
            }

            return false;
        }

        /// <summary>
        /// The key of a virtual-key code, as KeyInterop.KeyFromVirtualKey gives it (which Mono
        /// lacks): the Ctrl and Alt codes are the left or right key, the others have the same name.
        /// </summary>
        private static Key ToKey(Keys virtualKey)
        {
            switch (virtualKey)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                    return Key.LeftCtrl;
                case Keys.RControlKey:
                    return Key.RightCtrl;
                case Keys.Menu:
                case Keys.LMenu:
                    return Key.LeftAlt;
                case Keys.RMenu:
                    return Key.RightAlt;
            }

            Key key;
            return Enum.TryParse(virtualKey.ToString(), out key) ? key : Key.None;
        }
    }
}
