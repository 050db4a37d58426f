/*
 * Carries the item picked in the completion list, and the text control the list was last shown
 * for, from the list view's ApplyListViewValue event to the provider's handler.
 */
using System;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class ApplyListViewValueEventArgs : EventArgs
    {
        private IntelliSenseListItem listItemValue;

        private Control parentControlValue;

        public ApplyListViewValueEventArgs(IntelliSenseListItem listItem, Control parentControl)
        {
            listItemValue = listItem;
            parentControlValue = parentControl;
        }

        public IntelliSenseListItem ListItem
        {
            get
            {
                return listItemValue;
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
