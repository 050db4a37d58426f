/*
 * A completion pop-up built on ListView. ShowList adds it to the text control's parent and places
 * it at the caret, offset by the text control's position, because the caret point is in that
 * control's client coordinates. HideList detaches it, and IsShown means attached. One selected row
 * is kept, whose Tag holds the IntelliSenseListItem; refilling re-selects the same label. Enter,
 * Tab or a double-click raise ApplyListViewValue with that item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable IDE0060 // Remove unused parameter

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class IntelliSenseProviderListView : ListView
    {
        public delegate void ApplyListViewValueHandler(object sender, ApplyListViewValueEventArgs e);

        public event ApplyListViewValueHandler ApplyListViewValue;

        /// <summary>
        /// Container the list is currently added to; null while hidden.
        /// </summary>
        private Control recentParentContainerValue = null;

        /// <summary>
        /// Text control the list was last shown for; kept after hiding.
        /// </summary>
        private Control recentTextBoxControlValue = null;

        public bool IsShown
        {
            get { return recentParentContainerValue != null; }
        }

        public Control RecentTextContainer
        {
            get { return recentTextBoxControlValue; }
        }

        /// <summary>
        /// The selected row's item, or null when nothing is selected or the Tag holds something
        /// else.
        /// </summary>
        public IntelliSenseListItem CurrentItem
        {
            get
            {
                try
                {
                    if (SelectedItems != null && SelectedItems.Count > 0)
                    {
                        if (SelectedItems[0].Tag is IntelliSenseListItem)
                        {
                            return (IntelliSenseListItem)SelectedItems[0].Tag;
                        }
                    }

                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public IntelliSenseProviderListView()
        {
            recentParentContainerValue = null;
            recentTextBoxControlValue = null;

            // Rows stay in ascending label order, so row 0 is the first label in that order.
            Sorting = SortOrder.Ascending;

            Width = 200;
        }

        /// <summary>
        /// Moves the selection one row down and scrolls to it; at the last row or with no selection
        /// nothing changes. Layout is suspended only while attached, so Suspend and Resume stay
        /// paired.
        /// </summary>
        public void SelectNextBelow()
        {
            try
            {
                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    SuspendLayout();
                }

                if (SelectedItems != null && SelectedItems.Count > 0)
                {
                    int i = SelectedItems[0].Index;

                    if (i + 1 < Items.Count)
                    {
                        Items[i].Selected = false;
                        Items[i + 1].Selected = true;
                        Items[i + 1].EnsureVisible();
                    }
                }

                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    ResumeLayout();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Mirror of SelectNextBelow, one row up; the first row stays selected at the top.
        /// </summary>
        public void SelectNextAbove()
        {
            try
            {
                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    SuspendLayout();
                }

                if (SelectedItems != null && SelectedItems.Count > 0)
                {
                    int i = SelectedItems[0].Index;

                    if (i - 1 >= 0)
                    {
                        Items[i].Selected = false;
                        Items[i - 1].Selected = true;
                        Items[i - 1].EnsureVisible();
                    }
                }

                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    ResumeLayout();
                }
            }
            catch (Exception) { }
        }

        public void ShowList(Control parentControl, Point clientLocation, List<IntelliSenseListItem> items)
        {
            try
            {
                // The list is moved to a new container and its column rebuilt only when the text
                // control or its parent has changed.
                if (recentParentContainerValue != parentControl.Parent || recentTextBoxControlValue != parentControl)
                {
                    HideList();

                    recentParentContainerValue = parentControl.Parent;
                    recentTextBoxControlValue = parentControl;

                    PrepareControl();

                    recentParentContainerValue.Controls.Add(this);
                }

                // Caret point from the text control's client area, shifted by that control's
                // position inside the shared parent.
                Location = new Point(clientLocation.X + recentTextBoxControlValue.Location.X, clientLocation.Y + recentTextBoxControlValue.Location.Y);

                BringToFront();

                UpdateList(items);

                // A width of -2 makes the list view size the single column to its header and the
                // remaining width.
                Columns[0].Width = -2;

                Refresh();

                // Lets pending window messages run so the list paints at once.
                Application.DoEvents();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Removes the list from its container and clears the reference, so IsShown turns false.
        /// </summary>
        public void HideList()
        {
            try
            {
                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    recentParentContainerValue.Controls.Remove(this);

                    recentParentContainerValue.Refresh();

                    recentParentContainerValue = null;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Refills the rows; a null or empty list hides the pop-up instead. The selected label is
        /// remembered and re-selected by exact ordinal match, else row 0 is selected, so a
        /// selection exists whenever rows do.
        /// </summary>
        public void UpdateList(List<IntelliSenseListItem> items)
        {
            try
            {
                if (items == null || items.Count < 1)
                {
                    HideList();

                    return;
                }

                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    SuspendLayout();
                }

                string currentToken = string.Empty;

                if (SelectedItems != null && SelectedItems.Count == 1 && !string.IsNullOrEmpty(SelectedItems[0].Text))
                {
                    currentToken = SelectedItems[0].Text;
                }

                Items.Clear();

                foreach (var item in items)
                {
                    // The item type number doubles as image index, and the Tag carries the item
                    // for CurrentItem.
                    Items.Add(item.ItemLabel, (int)item.ItemType).Tag = item;
                }

                AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

                bool tokenIsMatched = false;

                if (!string.IsNullOrEmpty(currentToken))
                {
                    foreach (ListViewItem lvItem in Items)
                    {
                        if (lvItem.Text.Equals(currentToken, StringComparison.Ordinal))
                        {
                            lvItem.Selected = true;

                            tokenIsMatched = true;
                        }
                    }
                }

                if (!tokenIsMatched)
                {
                    if (Items.Count > 0)
                    {
                        Items[0].Selected = true;
                    }
                }

                if (recentParentContainerValue != null && recentParentContainerValue.Controls.Contains(this))
                {
                    ResumeLayout();
                }

                if (Items.Count < 1) HideList();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Keeps the list beside the caret while typing goes on without refilling it.
        /// </summary>
        public void UpdateLocationByCursor(Point currentCursorLocation)
        {
            try
            {
                if (IsShown)
                {
                    if (recentTextBoxControlValue != null)
                    {
                        Location = new Point(currentCursorLocation.X + recentTextBoxControlValue.Location.X,
                                             currentCursorLocation.Y + recentTextBoxControlValue.Location.Y);
                    }
                }
            }
            catch (Exception) { }
        }

        protected void OnApplyListViewValue(ApplyListViewValueEventArgs e)
        {
            try
            {
                if (ApplyListViewValue != null) ApplyListViewValue(this, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reporting Tab as an input key keeps it in the list for OnKeyDown instead of moving
        /// focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            try
            {
                if ((keyData & Keys.Tab) != 0) return true;

                return base.IsInputKey(keyData);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Enter and Tab confirm the selected row through ApplyListViewValue.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
                {
                    IntelliSenseListItem selectedItem = CurrentItem;

                    if (selectedItem != null && recentTextBoxControlValue != null)
                    {
                        OnApplyListViewValue(new ApplyListViewValueEventArgs(selectedItem, recentTextBoxControlValue));
                    }
                }

                e.Handled = true;

                base.OnKeyDown(e);
            }
            catch (Exception) { }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                IntelliSenseListItem selectedItem = CurrentItem;

                if (selectedItem != null && recentTextBoxControlValue != null)
                {
                    OnApplyListViewValue(new ApplyListViewValueEventArgs(selectedItem, recentTextBoxControlValue));
                }

                base.OnDoubleClick(e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sets up one header-less column in details view, single selection, and a selection that
        /// stays visible when focus is in the text control.
        /// </summary>
        private void PrepareControl()
        {
            try
            {
                Items.Clear();
                FullRowSelect = true;
                Columns.Clear();

                ColumnHeader col1 = new ColumnHeader();

                col1.Text = string.Empty;
                col1.Name = "col1";

                Columns.Add(col1);

                HeaderStyle = ColumnHeaderStyle.None;
                View = View.Details;
                MultiSelect = false;
                FullRowSelect = true;
                HideSelection = false;
            }
            catch (Exception) { }
        }
    }
}
