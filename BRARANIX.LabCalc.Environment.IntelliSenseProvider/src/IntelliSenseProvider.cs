/*
 * Watches key presses in a host text control and works out which tokenizer-separated path is being
 * typed at the caret. It then shows matching completions from an ItemDictionary tree in an
 * IntelliSenseProviderListView. The host forwards KeyPress data through KeyPressed and text
 * changes through OnTextChanged. The provider never edits the control itself; it raises
 * ParentTextUpgradeReqired with the whole replacement text and caret. Between calls it keeps
 * shared state: the predicted text, the start of the whole path and the start of its last segment.
 * ResetTextTrace clears that state when the list closes. Choices made inside the list come back
 * through the list's ApplyListViewValue event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

#pragma warning disable IDE0060 // Remove unused parameter

namespace BRARANIX.LabCalc.Environment.IntelliSenseProvider
{
    public class IntelliSenseProvider
    {
        public delegate void ParentTextUpgradeReqiredEventHandler(object sender, ParentTextUpgradeReqiredEventArgs e);

        /// <summary>
        /// Raised whenever a completion must be written into the host control; the handler applies
        /// NewText and NewCaretPosition to ParentControl.
        /// </summary>
        public event ParentTextUpgradeReqiredEventHandler ParentTextUpgradeReqired;

        private IntelliSenseProviderListView listViewValue;

        /// <summary>
        /// Root of the completion tree, created on the first AddItem with empty name and tokenizer,
        /// so it adds nothing to the path strings.
        /// </summary>
        private ItemDictionary rootDictionaryValue;

        /// <summary>
        /// Index just after the last separator before the caret, where the whole path starts;
        /// completions replace the text from here up to the caret.
        /// </summary>
        private int fullItemStartIndexValue = 0;

        /// <summary>
        /// Index where the last path segment starts, the part compared with list labels.
        /// </summary>
        private int currentTokenStartIndexValue = 0;

        /// <summary>
        /// Text the control is expected to hold once the current key is applied; OnTextChanged
        /// compares against it to spot edits the provider did not predict.
        /// </summary>
        private string currentParentTextValue = string.Empty;

        /// <summary>
        /// Caret index in currentParentTextValue, used when a choice comes from the list itself,
        /// since no host text or caret is passed then.
        /// </summary>
        private int currentParentCaretPosition = -1;

        /// <summary>
        /// Characters that end a path; "\r\n" counts as one two-character separator.
        /// </summary>
        private static readonly string[] ItemSeparators = { " ", "\t", "\r\n", "(", ")", "^", "*", "+", "/", "-", "{", "}" };

        public IntelliSenseProvider()
        {
            listViewValue = new IntelliSenseProviderListView();
            // Choices confirmed inside the list with Enter, Tab or a double-click arrive here.
            listViewValue.ApplyListViewValue += new IntelliSenseProviderListView.ApplyListViewValueHandler(ListViewValue_ApplyListViewValue);
        }

        /// <summary>
        /// True while the list is attached to a container, so the host can route arrow keys to
        /// SelectNextBelow and SelectNextAbove instead of the text box.
        /// </summary>
        public bool IsActive
        {
            get { return listViewValue != null && listViewValue.IsShown; }
        }

        public void AddItem(string newItem, string tokenizationValue)
        {
            if (rootDictionaryValue == null)
            {
                rootDictionaryValue = new ItemDictionary(string.Empty, string.Empty, null);
            }

            rootDictionaryValue.AddItem(newItem, tokenizationValue);
        }

        public void AddItems(List<string> newItems, string tokenizationValue)
        {
            if (newItems != null)
            {
                foreach (string newItem in newItems) AddItem(newItem, tokenizationValue);
            }
        }

        public void ClearItems()
        {
            // Empties the tree but keeps the root object.
            if (rootDictionaryValue != null) rootDictionaryValue.ClearDictionary();
        }

        /// <summary>
        /// Moves the list selection while focus stays in the text control; exceptions from the list
        /// are ignored.
        /// </summary>
        public void SelectNextBelow()
        {
            try
            {
                listViewValue.SelectNextBelow();
            }
            catch (Exception) { }
        }

        public void SelectNextAbove()
        {
            try
            {
                listViewValue.SelectNextAbove();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Meant for the host's KeyPress handler, before the character reaches the control:
        /// currentText and currentCursorPosition describe the text without the key, so each branch
        /// builds the text as it will be afterwards. currentCursorLocation is the caret in the
        /// control's client coordinates and places the list. Setting e.Handled keeps the key out of
        /// the control when the provider writes the text itself.
        /// </summary>
        public void KeyPressed(Control parentControl, KeyPressEventArgs e
                               , string currentText
                               , int currentCursorPosition
                               , Point currentCursorLocation)
        {
            try
            {
                // Ctrl+Space opens the list even for an empty word, and the space is swallowed.
                if (e.KeyChar == ' ' && (Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    InitializeTextTrace(currentCursorPosition, currentText, parentControl, currentCursorLocation, true);

                    e.Handled = true;
                }
                else if (e.KeyChar == (char)System.Windows.Forms.Keys.Escape)
                {
                    ResetTextTrace();
                }
                else if (e.KeyChar == (char)System.Windows.Forms.Keys.Back)
                {
                    if (listViewValue.IsShown)
                    {
                        // Predicts the text after Backspace by dropping the character left of the
                        // caret, then re-traces so the list follows the shorter word.
                        currentParentTextValue = currentText.Substring(0, currentCursorPosition - 1) +
                                                 currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);

                        currentCursorPosition--;

                        InitializeTextTrace(currentCursorPosition, currentParentTextValue, parentControl, currentCursorLocation, false);
                    }
                }
                else if (e.KeyChar == '\r' || e.KeyChar == '\t')
                {
                    if (listViewValue.IsShown)
                    {
                        // Enter and Tab only complete while the list is open; otherwise they reach
                        // the control normally.
                        e.Handled = true;

                        if (listViewValue.CurrentItem != null && listViewValue.CurrentItem.ItemType == IntelliSenseListItemType.Terminal)
                        {
                            int newCaretPosition;
                            // Terminal: keeps the text before the path, adds the owning
                            // dictionary's full path with its own name and tokenizer, then the
                            // label, then the text after the caret. Example: "2*Const.P" with
                            // caret 9, path start 2 and Pi selected becomes "2*Const.Pi" with
                            // caret 10.
                            string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                            newCurrentText = newCurrentText + listViewValue.CurrentItem.OwningDictionary.GetItemString() + listViewValue.CurrentItem.ItemLabel;
                            newCaretPosition = newCurrentText.Length;
                            newCurrentText += currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);
                            OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition, listViewValue.RecentTextContainer));

                            currentParentTextValue = newCurrentText;
                            currentTokenStartIndexValue = newCaretPosition;
                            fullItemStartIndexValue = newCaretPosition;

                            // The choice is final, so the trace is dropped and the list closes.
                            ResetTextTrace();
                        }
                        else
                        {
                            int newCaretPosition;
                            string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                            // Non-terminal: the item's dictionary is the named child itself, so
                            // parent path, label and tokenizer rebuild the path down to the new
                            // level. Example: "2*Co" with Const selected becomes "2*Const." with
                            // the caret after the tokenizer.
                            newCurrentText = newCurrentText + listViewValue.CurrentItem.OwningDictionary.GetParentItemString() +
                                                              listViewValue.CurrentItem.ItemLabel + listViewValue.CurrentItem.OwningDictionary.Tokenizer;

                            newCaretPosition = newCurrentText.Length;

                            newCurrentText += currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);

                            OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition, listViewValue.RecentTextContainer));

                            currentParentTextValue = newCurrentText;
                            currentTokenStartIndexValue = newCaretPosition;
                            fullItemStartIndexValue = newCaretPosition;

                            // Re-traces at the new caret so the list now shows the child's
                            // entries.
                            InitializeTextTrace(newCaretPosition, currentParentTextValue, parentControl, currentCursorLocation, false);
                        }
                    }
                }
                else if (listViewValue.CurrentItem != null && e.KeyChar.ToString().Equals(listViewValue.CurrentItem.OwningDictionary.Tokenizer) &&
                        listViewValue.CurrentItem.ItemType == IntelliSenseListItemType.NonTerminal)
                {
                    // Typing the selected non-terminal's tokenizer completes it like Enter; the
                    // key is handled because the tokenizer is already in the inserted text.
                    int newCaretPosition;
                    string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                    newCurrentText = newCurrentText + listViewValue.CurrentItem.OwningDictionary.GetParentItemString() +
                                                      listViewValue.CurrentItem.ItemLabel + listViewValue.CurrentItem.OwningDictionary.Tokenizer;
                    newCaretPosition = newCurrentText.Length;
                    newCurrentText += currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);
                    OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition, listViewValue.RecentTextContainer));

                    currentParentTextValue = newCurrentText;
                    currentTokenStartIndexValue = newCaretPosition;
                    fullItemStartIndexValue = newCaretPosition;

                    InitializeTextTrace(newCaretPosition, currentParentTextValue, parentControl, currentCursorLocation, false);

                    e.Handled = true;
                }
                else if (!char.IsControl(e.KeyChar))
                {
                    if (!listViewValue.IsShown || listViewValue.CurrentItem == null)
                    {
                        // With no list or no selection, the predicted text is traced afresh, which
                        // may open the list.
                        currentParentTextValue = currentText.Substring(0, currentCursorPosition) + e.KeyChar.ToString() +
                                                 currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);

                        currentCursorPosition++;

                        InitializeTextTrace(currentCursorPosition, currentParentTextValue, parentControl, currentCursorLocation, false);
                    }
                    else
                    {
                        // Segment typed so far plus the new key, e.g. segment "P" and key "i" give
                        // "Pi".
                        string potentialToken = currentParentTextValue.Substring(currentTokenStartIndexValue,
                                                                                 currentCursorPosition - currentTokenStartIndexValue) + e.KeyChar.ToString();

                        // The selected label still fits, ignoring case, so only the predicted
                        // text, caret and list position change; the rows stay as they are.
                        if (listViewValue.CurrentItem.ItemLabel.StartsWith(potentialToken, StringComparison.OrdinalIgnoreCase))
                        {
                            currentParentTextValue = currentText.Substring(0, currentCursorPosition) + e.KeyChar.ToString() +
                                                     currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);

                            currentParentCaretPosition = currentCursorPosition + 1;

                            listViewValue.UpdateLocationByCursor(currentCursorLocation);
                        }
                        else
                        {
                            // The selected label no longer fits, so other entries at the same
                            // level that start with the extended segment are looked up.
                            string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                            List<IntelliSenseListItem> newItems;

                            // A terminal's siblings live in its owning dictionary; a
                            // non-terminal's live in the parent of the child dictionary it names.
                            if (listViewValue.CurrentItem.ItemType == IntelliSenseListItemType.Terminal)
                            {
                                newItems = listViewValue.CurrentItem.OwningDictionary.GetListItems(potentialToken, false);

                                if (newItems != null && newItems.Count > 0)
                                {
                                    newCurrentText = currentText.Substring(0, currentCursorPosition) + e.KeyChar.ToString();
                                }
                                else
                                {
                                    // Nothing matches: the selected terminal is completed and a
                                    // space and the typed key follow it, e.g. "Const.P" with Pi
                                    // selected and key "+" gives "Const.Pi +".
                                    newCurrentText = newCurrentText + listViewValue.CurrentItem.OwningDictionary.GetItemString() +
                                                                      listViewValue.CurrentItem.ItemLabel + " " + e.KeyChar.ToString();
                                }
                            }
                            else
                            {
                                if (listViewValue.CurrentItem.OwningDictionary != null)
                                {
                                    newItems = listViewValue.CurrentItem.OwningDictionary.Parent.GetListItems(potentialToken, false);
                                }
                                else
                                {
                                    newItems = rootDictionaryValue.GetListItems(potentialToken, false);
                                }

                                if (newItems != null && newItems.Count > 0)
                                {
                                    newCurrentText = currentText.Substring(0, currentCursorPosition) + e.KeyChar.ToString();
                                }
                                else
                                {
                                    // Nothing matches: the selected non-terminal is completed with
                                    // its tokenizer, and the typed key follows it.
                                    newCurrentText = newCurrentText + listViewValue.CurrentItem.OwningDictionary.GetParentItemString() +
                                                                      listViewValue.CurrentItem.ItemLabel +
                                                                      listViewValue.CurrentItem.OwningDictionary.Tokenizer + e.KeyChar.ToString();
                                }
                            }

                            int newCaretPosition = newCurrentText.Length;

                            currentParentCaretPosition = newCaretPosition;

                            newCurrentText += currentText.Substring(currentCursorPosition, currentText.Length - currentCursorPosition);

                            // With matches the rows are refilled and the key goes through;
                            // otherwise the completed text goes to the host, the list closes and
                            // the key is swallowed, since it is already inserted.
                            if (newItems != null && newItems.Count > 0)
                            {
                                listViewValue.ShowList(parentControl, currentCursorLocation, newItems);
                            }
                            else
                            {
                                OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition,
                                                                                                 listViewValue.RecentTextContainer));

                                ResetTextTrace();

                                e.Handled = true;
                            }

                            currentParentTextValue = newCurrentText;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Any change the provider did not predict, such as a paste or a host edit, drops the trace
        /// and closes the list; changes predicted by KeyPressed match and leave it open.
        /// </summary>
        public void OnTextChanged(Control parentControl, string currentText, int currentCursorPosition)
        {
            try
            {
                if (listViewValue.IsShown)
                {
                    if (currentParentTextValue != currentText) ResetTextTrace();
                }
            }
            catch (Exception) { }
        }

        protected virtual void OnParentTextUpgradeReqired(ParentTextUpgradeReqiredEventArgs e)
        {
            try
            {
                if (ParentTextUpgradeReqired != null) ParentTextUpgradeReqired(this, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Clears the path indexes and predicted text and hides the list; the list's
        /// RecentTextContainer is left as it was.
        /// </summary>
        private void ResetTextTrace()
        {
            try
            {
                currentParentTextValue = string.Empty;
                currentParentCaretPosition = 0;

                fullItemStartIndexValue = 0;
                currentTokenStartIndexValue = 0;

                currentParentCaretPosition = 0;

                listViewValue.HideList();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the trace from a text and caret. It finds where the path before the caret
        /// starts, walks that path down the tree with DeTokenize, and shows the entries for its
        /// last segment. shownOnEmptyToken lets Ctrl+Space show the list when nothing follows a
        /// separator.
        /// </summary>
        private void InitializeTextTrace(int currentCaretPos, string currentText, Control parentControl, Point clientLocation, bool shownOnEmptyToken)
        {
            // On a switch to another control, the old trace is dropped and a LostFocus handler is
            // attached that closes the list unless focus moved into the list.
            if (listViewValue.RecentTextContainer != parentControl)
            {
                ResetTextTrace();

                parentControl.LostFocus += (object sender, EventArgs args) => {
                    if (!listViewValue.IsShown || !listViewValue.Focused)
                    {
                        ResetTextTrace();
                    }
                };
            }

            currentParentTextValue = currentText;

            // A caret outside the text cannot be traced.
            if (currentCaretPos < 0 || currentCaretPos > currentText.Length)
            {
                ResetTextTrace();
            }
            else
            {
                currentParentCaretPosition = currentCaretPos;

                // At the very start of the text all root entries are offered, whatever
                // shownOnEmptyToken says.
                if (currentCaretPos < 1)
                {
                    List<IntelliSenseListItem> result = rootDictionaryValue.GetListItems(string.Empty, false);

                    if (result != null && result.Count > 0) listViewValue.ShowList(parentControl, clientLocation, result);

                    fullItemStartIndexValue = 0;
                    currentTokenStartIndexValue = 0;
                }
                else
                {
                    fullItemStartIndexValue = 0;

                    string initialText = currentParentTextValue.Substring(0, currentCaretPos);

                    int idx1 = -1;
                    int idx2 = -1;

                    // For each separator the inner loop walks its occurrences and leaves idx1 at
                    // the last one; the path start becomes the position after the rightmost
                    // separator of any kind. Example: "sin(Const.Pi" with caret 12 finds "(" at 3,
                    // so the path starts at 4.
                    foreach (string itemSeparator in ItemSeparators)
                    {
                        do
                        {
                            idx1 = idx2;

                            idx2 = initialText.IndexOf(itemSeparator, idx2 + 1);
                        }
                        while (idx2 >= 0 && idx2 <= currentCaretPos);

                        if (idx1 >= fullItemStartIndexValue) fullItemStartIndexValue = idx1 + itemSeparator.Length;
                    }

                    initialText = initialText.Substring(fullItemStartIndexValue, initialText.Length - fullItemStartIndexValue);

                    // An empty path, with the caret right after a separator, shows nothing unless
                    // Ctrl+Space asked for it.
                    if (string.IsNullOrEmpty(initialText) && !shownOnEmptyToken) return;

                    string currentItem = string.Empty;

                    // currentItem receives the last segment, e.g. "Pi" for "Const.Pi" when child
                    // Const has tokenizer ".".
                    var resultList = rootDictionaryValue.DeTokenize(initialText, false, out currentItem);

                    if (resultList != null)
                    {
                        // An empty result is passed on as well; UpdateList then hides the list.
                        listViewValue.ShowList(parentControl, clientLocation, resultList);

                        // The segment start is the caret minus the segment length, here 12 - 2 =
                        // 10.
                        currentTokenStartIndexValue = currentCaretPos - currentItem.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a choice made inside the list. Focus is in the list, so no host text or caret
        /// arrives, and the stored trace is used instead; otherwise it works like Enter and Tab in
        /// KeyPressed.
        /// </summary>
        private void ListViewValue_ApplyListViewValue(object sender, ApplyListViewValueEventArgs e)
        {
            try
            {
                if (listViewValue.IsShown)
                {
                    if (e.ListItem.ItemType == IntelliSenseListItemType.Terminal)
                    {
                        int newCaretPosition;
                        string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                        newCurrentText = newCurrentText + e.ListItem.OwningDictionary.GetItemString() + e.ListItem.ItemLabel;
                        newCaretPosition = newCurrentText.Length;
                        // The tail after the stored caret is kept after the completion.
                        newCurrentText += currentParentTextValue.Substring(currentParentCaretPosition, currentParentTextValue.Length - currentParentCaretPosition);
                        OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition, listViewValue.RecentTextContainer));

                        currentParentTextValue = newCurrentText;
                        currentTokenStartIndexValue = newCaretPosition;
                        fullItemStartIndexValue = newCaretPosition;

                        ResetTextTrace();
                    }
                    else
                    {
                        int newCaretPosition;
                        string newCurrentText = currentParentTextValue.Substring(0, fullItemStartIndexValue);
                        newCurrentText = newCurrentText + e.ListItem.OwningDictionary.GetParentItemString() + e.ListItem.ItemLabel + e.ListItem.OwningDictionary.Tokenizer;
                        newCaretPosition = newCurrentText.Length;
                        newCurrentText += currentParentTextValue.Substring(currentParentCaretPosition, currentParentTextValue.Length - currentParentCaretPosition);

                        // Captured before the event is raised so the re-trace targets the control
                        // that was just updated.
                        Control textContainer = listViewValue.RecentTextContainer;

                        OnParentTextUpgradeReqired(new ParentTextUpgradeReqiredEventArgs(newCurrentText, newCaretPosition, listViewValue.RecentTextContainer));

                        currentParentTextValue = newCurrentText;
                        currentTokenStartIndexValue = newCaretPosition;
                        fullItemStartIndexValue = newCaretPosition;

                        // The list's own Location serves as the client point for the re-trace.
                        InitializeTextTrace(newCaretPosition, currentParentTextValue, textContainer, listViewValue.Location, false);
                    }
                }

                else
                {
                    // The branches above close or reopen the list themselves; this only runs when
                    // the list is not shown.
                    ResetTextTrace();
                }
            }
            catch (Exception) { }
        }
    }
}
