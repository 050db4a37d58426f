using System;
using System.Windows.Input;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// A key that went down in one of the application's windows.
    /// </summary>
    public class KeyPressedArgs : EventArgs
    {
        public KeyPressedArgs(Key key)
        {
            KeyPressed = key;
        }

        public Key KeyPressed { get; }
    }
}
