/*
 * Carries a rewritten text and caret from the provider to the ParentTextUpgradeReqired handler,
 * which writes them back into the given control. The text is the control's whole content, not a
 * change, and the caret is an index into it.
 */
using System;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class ParentTextUpgradeReqiredEventArgs : EventArgs
    {
        private string newTextValue;

        private int newCaretPositionValue;

        private Control parentControlValue;

        public ParentTextUpgradeReqiredEventArgs(string newText, int newCaretPosition, Control parentControl)
        {
            newTextValue = newText;
            newCaretPositionValue = newCaretPosition;
            parentControlValue = parentControl;
        }

        public string NewText
        {
            get
            {
                return newTextValue;
            }
        }

        public int NewCaretPosition
        {
            get
            {
                return newCaretPositionValue;
            }
        }

        public Control ParentControl
        {
            get
            {
                return parentControlValue;
            }
        }
    }
}
