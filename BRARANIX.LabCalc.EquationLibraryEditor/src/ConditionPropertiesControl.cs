/*
 * Shows one equation condition from the editor's tree and writes edits back to it. SetModel takes
 * the selected node, keeps its condition and node, and FillControls copies the condition into the
 * editors, records the Escape values and builds the link list. When an editor loses focus, its
 * Validating handler packs the new value into an EquationPropertyValue and passes it to
 * ELReusableOperations.UpdateProperties. Most handlers then either reload through SetModel and
 * mark the tree list changed, or ask Yes/No through the shared messageBoxArgs. Key handlers share
 * one IntelliSense accessor, and Manager's editor-state event turns the editors and magnifier
 * buttons on and off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.Storage;
using DevExpress.Utils;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Represent properties for model item
    /// </summary>
    public partial class ConditionPropertiesControl : XtraUserControl
    {
        #region Private Fields

        /// <summary>
        /// Condition on display; when SetModel gets an empty node it is set to null, and every
        /// Validating handler then returns at once.
        /// </summary>
        private EquationCondition equationCondition;
        /// <summary>
        /// Node whose Tag held the condition; validation handlers use it to rerun SetModel and to
        /// flag and redraw its tree list. SetModel's empty branch does not reset it.
        /// </summary>
        private EquationEntityTreeListNode equationNode;
        /// <summary>
        /// Copy of the calc-set read-only flag from the last FillControls; each Validating handler
        /// returns without saving while it is true.
        /// </summary>
        private bool isReadOnly;
        /// <summary>
        /// Created before InitializeControls, which hooks its KeyPress handler to the expression
        /// and equation editors; SetModel swaps in the provider of the current node.
        /// </summary>
        private IntelliSenseProviderAccessor intelliSenseProviderAccessor;

        // for escape button
        private string oldName;
        /// <summary>
        /// With oldName, these hold the text last loaded by FillControls or last stored by a
        /// Validating handler; Edit_KeyDown puts them back on Escape for the plain TextBox editors.
        /// </summary>
        private string oldLogicalExpression;
        private string oldEquation;
        private string oldDescription;

        // controls switched by editor state
        private List<object> controls;

        /// <summary>
        /// GetNodeIconId returns a position in this list, and FillControls uses that position
        /// directly as the title's ImageIndex in imageList, so reordering entries changes which
        /// image the title shows.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>()
        {
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.InvalidStatus, "InvalidStatus.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ScalarCondition, "EquationConditionScalar.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ConditionLinked, "EquationConditionLinked.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorConditionLinked, "VectorConditionLinked.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorCondition, "EquationConditionVector.ico"),
        };

        /// <summary>
        /// Single magnifier entry; the three "show" buttons all use ImageIndex 0 of imageList16x16.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons16x16 = new List<Tuple<TreeViewIconTypes, string>>()
        {
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Magnifier, "ShowInModalWindow.ico"),
        };

        // for message box
        private XtraMessageBoxArgs messageBoxArgs = new XtraMessageBoxArgs();

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="ConditionPropertiesControl"/>.
        /// </summary>
        public ConditionPropertiesControl()
        {
            // Must come first: every control touched below is created here.
            InitializeComponent();

            // One argument object serves all Validating handlers; each failure only replaces its
            // Text before showing it.
            messageBoxArgs.Caption = Strings.ValidationError + " - " + Strings.LibraryEditor;
            messageBoxArgs.Icon = SystemIcons.Question;
            messageBoxArgs.Buttons = new DialogResult[] { DialogResult.Yes, DialogResult.No };
            // The Showing handler bolds the caption and removes the close box, so Yes and No are
            // the only answers.
            messageBoxArgs.Showing += MB_Args_Showing;
            // Must exist before InitializeControls, which subscribes this object's KeyPress
            // handler.
            intelliSenseProviderAccessor = new IntelliSenseProviderAccessor();
           
            InitializeControls();

            // Declared as object because it mixes TextBox, ComboBoxEdit and TextEdit;
            // OnEditorStateChanged_EventHandler sets Enabled on them by reflection.
            controls = new List<object>()
            {
                NameTextEdit,
                DescriptionMemoEdit,
                LogicalExprMemoEdit,
                EquationMemoEdit,
                conditionLinkCombo,
                UriTextEdit
            };

            // subscribe to editor state changed
            Manager.Instance.OnEditorStateChanged += OnEditorStateChanged_EventHandler;

        } 

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Sets the data objects for model item.
        /// </summary>
        /// <param name="e">The <see cref="EquationEntityTreeListNode"/> instance containing the event data.</param>
        public void SetModel(EntityNodeEventArgs e)
        {
            // A null event, node or tag takes the else branch; otherwise the tag is cast with as.
            if (e != null && e.Node != null && e.Node.Tag != null)
            {
                equationNode = e.Node;
                equationCondition = e.Node.Tag as EquationCondition;
            }
            else
            {                
                equationCondition = null;

                // Clears only the editor texts; the Escape values, read-only flags and link items
                // from the previous condition stay as they were.
                ClearControls();

                return;
            }

            // Validation handlers pass this same accessor back in through EntityNodeEventArgs, so
            // on a reload this reassigns its own provider.
            intelliSenseProviderAccessor.IntelliSenseProvider = e.IntelliSenseProvider.IntelliSenseProvider;

            // Loads every editor from equationCondition and rebuilds the link list.
            FillControls();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Resets the visible text only; the combo shows Strings.None as text without choosing an
        /// item.
        /// </summary>
        private void ClearControls()
        {
            NameTextEdit.Text = string.Empty;
            LogicalExprMemoEdit.Text = string.Empty;
            EquationMemoEdit.Text = string.Empty;
            DescriptionMemoEdit.Text = string.Empty;
            UriTextEdit.Text = string.Empty;
            conditionLinkCombo.Text = Strings.None;
        }

        /// <summary>
        /// Fill controls by selected object value
        /// </summary>
        private void FillControls()
        {
            // True only when the whole Channel → Section → EquationStorage chain exists and
            // IsCalcSet is true; any null link along the way yields false, so the condition stays
            // editable.
            var isReadOnlyEquationMode = this.equationCondition?.Channel?.Section?.EquationStorage?.IsCalcSet ?? false;

            // suspend layout
            this.SuspendLayout();

            // Default rather than False, so the layout falls back to its normal editable setting
            // outside read-only mode.
            LayoutControl.OptionsView.IsReadOnly = isReadOnlyEquationMode ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.Default;

            // Picks the title icon for the condition's kind; a kind missing from icons gives -1.
            TitleLabelControl.Appearance.ImageIndex = GetNodeIconId(TreeViewIconsManager.GetConditionIconType(equationCondition));
            NameTextEdit.Text = equationCondition.Name;
            // Escape values are read back from the control after assignment, so they match exactly
            // what the editor shows.
            oldName = NameTextEdit.Text;

            LogicalExprMemoEdit.Text = equationCondition.LogicalExpression;
            oldLogicalExpression = LogicalExprMemoEdit.Text;

            EquationMemoEdit.Text = equationCondition.Equation;
            oldEquation = EquationMemoEdit.Text;

            // The equation is also locked when the condition has child conditions or is linked,
            // since a linked condition shows its target's equation.
            EquationMemoEdit.ReadOnly = isReadOnlyEquationMode || equationCondition.Conditions.Count > 0 || equationCondition.LinkedTo != null;

            NameTextEdit.ReadOnly = isReadOnlyEquationMode;
            DescriptionMemoEdit.ReadOnly = isReadOnlyEquationMode;
            LogicalExprMemoEdit.ReadOnly = isReadOnlyEquationMode;
            // The combo's read-only state set here is replaced further down by the link-list
            // rules; saving through the combo is still blocked by isReadOnly in its Validating
            // handler.
            this.conditionLinkCombo.ReadOnly = isReadOnlyEquationMode;
            this.isReadOnly = isReadOnlyEquationMode;

            // HideTextEditor makes the combo pick-only, so EditValue can only be one of the listed
            // names.
            conditionLinkCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            conditionLinkCombo.Properties.Items.Clear();
            // Item 0 is always Strings.None; the selection below and ConditionLinkCombo_Validating
            // both rely on None meaning "no link".
            conditionLinkCombo.Properties.Items.Add(Strings.None);

            // fill combobox
            var list = new List<EquationStorageEntity>();
            // Collects the entities under the condition's channel; each is then cast to
            // EquationCondition with as.
            ELReusableOperations.GetAllChildren(equationCondition.Channel, list);
            foreach (var item in list)
            {
                var condition = item as EquationCondition;

                // A condition is offered as a target only if it has a non-empty equation, a
                // different name and no link of its own, so links never chain. Example: editing D
                // where A links to B and C has an equation, A is left out while B and C are
                // listed.
                if (!string.IsNullOrEmpty(condition.Equation) && !condition.Name.Equals(equationCondition.Name) && condition.LinkedTo == null)
                {
                    conditionLinkCombo.Properties.Items.Add(condition.Name);
                }
            }

            // Unlocks the combo before deciding; the branches below may lock it again.
            conditionLinkCombo.ReadOnly = false;
            if (equationCondition.LinkedTo == null)
            {
                // Locked to None when the collected list holds one entity or fewer, or when this
                // condition has child conditions.
                if (list.Count <= 1 || equationCondition.Conditions.Count > 0)
                {
                    conditionLinkCombo.SelectedItem = conditionLinkCombo.Properties.Items[0];
                    conditionLinkCombo.ReadOnly = true;
                }
                else
                {
                    conditionLinkCombo.SelectedItem = conditionLinkCombo.Properties.Items[0];
                }
            }
            else
            {
                // Selection is by name, which matches the names added above. The editor then shows
                // the target's equation; it is read-only here and EquationMemoEdit_Validating
                // returns for linked conditions, so this text is never written back.
                conditionLinkCombo.SelectedItem = equationCondition.LinkedTo.Name;
                EquationMemoEdit.Text = equationCondition.LinkedTo.Equation;
            }

            DescriptionMemoEdit.Text = equationCondition.Description;
            oldDescription = DescriptionMemoEdit.Text;

            // The Uri editor is read-only and has no Validating or Escape handling, so no old
            // value is kept for it.
            UriTextEdit.Text = equationCondition.Uri;

            // resume layout
            this.ResumeLayout();
        }

        /// <summary>
        /// Initialize all UI components.
        /// </summary>
        private void InitializeControls()
        {
            // Folder from which the icon files are looked up.
            var appPath = AppDomain.CurrentDomain.BaseDirectory;

            // load images for title icons
            try
            {
                // Key 0 of the designer-supplied image is renamed before the listed icon files are
                // loaded into the same image list.
                var iconNames = new string[icons.Count];
                imageList.Images.SetKeyName(0, "NotFound.ico");
                for (var i = 0; i < icons.Count; i++)
                {
                    iconNames[i] = icons[i].Item2;
                }

                // Any exception from the loader is swallowed by the empty catch, leaving the title
                // icons as they were.
                UIImageLoader.DynamicImageListLoad(appPath, iconNames, imageList);
            }
            catch
            {
            }

            // load images for button icons
            try
            {
                var iconNames = new string[icons16x16.Count];
                imageList16x16.Images.SetKeyName(0, "NotFound.ico");
                for (var i = 0; i < icons16x16.Count; i++)
                {
                    iconNames[i] = icons16x16[i].Item2;
                }

                // Same pattern for the button images; a failure here is also ignored silently.
                UIImageLoader.DynamicImageListLoad(appPath, iconNames, imageList16x16);
            }
            catch
            {
            }

            // initialize labels
            TitleLabelControl.Text = Strings.EquationConditionLabel;
            // Captions come from localized Strings; the three labels above the multi-line editors
            // are plain Label controls, not layout item texts.
            NameLayoutControlItem.Text = Strings.NameLabel;
            descriptionLabel.Text = Strings.DescriptionLabel;
            expressionLabel.Text = Strings.LogicalExprlabel;
            equationLabel.Text = Strings.EquationLabel;
            layoutControlItem1.Text = Strings.LinkComboLabel;
            UriLayoutControlItem.Text = Strings.UriLabelCaption;

            // everything to intellisense
            LogicalExprMemoEdit.KeyPress += intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress;
            // Only the logical expression and equation editors receive IntelliSense key presses;
            // name and description do not.
            EquationMemoEdit.KeyPress += intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress;

            // apply skin textbox color
            DescriptionMemoEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            // The plain TextBox editors are given the skin's text-edit colour and border so they
            // match the DevExpress editors.
            DescriptionMemoEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            // ChangeTextBoxColor greys this editor whenever ReadOnly changes; NameTextEdit is not
            // subscribed and keeps the skin colour.
            DescriptionMemoEdit.ReadOnlyChanged += ChangeTextBoxColor;
            // Tag carries the localized field name; it is set on the three multi-line editors that
            // are handed to PropertyViewer.ShowDialog.
            DescriptionMemoEdit.Tag = Strings.Description;
            // Tooltip joins the localized "show" word with the field name in lower case.
            descriptionButton.ToolTip = $@"{Strings.Show} {Strings.Description.ToLower()}";

            NameTextEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            NameTextEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;

            LogicalExprMemoEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            LogicalExprMemoEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            LogicalExprMemoEdit.ReadOnlyChanged += ChangeTextBoxColor;
            LogicalExprMemoEdit.Tag = Strings.LogicalExpression;
            expressionButton.ToolTip = $@"{Strings.Show} {Strings.LogicalExpression.ToLower()}";

            EquationMemoEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            EquationMemoEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            EquationMemoEdit.ReadOnlyChanged += ChangeTextBoxColor;
            EquationMemoEdit.Tag = Strings.Equation;
            equationButton.ToolTip = $@"{Strings.Show} {Strings.Equation.ToLower()}";

            // "centered" messageBox text
            XtraMessageBox.SmartTextWrap = true;
        }

        /// <summary>
        /// Change background of the text box according to the ReadOnly status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeTextBoxColor(object sender, EventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    // Read-only boxes get a fixed mid grey (150,150,150); editable ones get the
                    // skin colour back.
                    textBox.BackColor = textBox.ReadOnly ? Color.FromArgb(150, 150, 150) : Manager.Instance.TextBoxToTextEditColor;
                }
            }
            catch { }
        }

        /// <summary>
        /// Return icon id by TreeViewIconTypes.
        /// </summary>
        /// <param name="iconType"></param>
        /// <returns></returns>
        private int GetNodeIconId(TreeViewIconTypes iconType)
        {
            // FindIndex returns -1 when the type is not listed.
            return icons.FindIndex(item => item.Item1 == iconType);
        }

        private void EquationButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only non-blank text opens the viewer, matching the rule by which
                // EquationMemoEdit_TextChanged enables the button.
                if (!string.IsNullOrWhiteSpace(EquationMemoEdit.Text))
                {
                    // The viewer receives the editor together with the same key, change,
                    // validation and IntelliSense handlers, so editing there behaves as it does
                    // inline.
                    var text = PropertyViewer.ShowDialog(EquationMemoEdit, Edit_KeyDown, TextBox_PreviewKeyDown, EquationMemoEdit_TextChanged, EquationMemoEdit_Validating, intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress);

                    // A null result or unchanged text leaves the editor alone. Setting Text raises
                    // TextChanged but not Validating, so the value is stored only when validation
                    // next runs on this editor.
                    if (text != null && EquationMemoEdit.Text != text)
                    {
                        EquationMemoEdit.Text = text;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same flow as the equation button for the logical expression, without the surrounding
        /// try/catch.
        /// </summary>
        private void ExpressionButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(LogicalExprMemoEdit.Text))
            {
                var text = PropertyViewer.ShowDialog(LogicalExprMemoEdit, Edit_KeyDown, TextBox_PreviewKeyDown, LogicalExprMemoEdit_TextChanged, LogicalExprMemoEdit_Validating, intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress);

                if (text != null && LogicalExprMemoEdit.Text != text)
                {
                    LogicalExprMemoEdit.Text = text;
                }
            }
        }

        /// <summary>
        /// Same flow for the description; the IntelliSense handler is passed even though the inline
        /// description editor has none.
        /// </summary>
        private void DescriptionButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(DescriptionMemoEdit.Text))
            {
                var text = PropertyViewer.ShowDialog(DescriptionMemoEdit, Edit_KeyDown, TextBox_PreviewKeyDown, DescriptionMemoEdit_TextChanged, DescriptionMemoEdit_Validating, intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress);

                if (text != null && DescriptionMemoEdit.Text != text)
                {
                    DescriptionMemoEdit.Text = text;
                }
            }
        }

        /// <summary>
        /// Only the Normal and SelectionChannels states change anything; any other state leaves the
        /// controls as they are.
        /// </summary>
        private void OnEditorStateChanged_EventHandler(object sender, EventArgs e)
        {
            var buttons = new List<SimpleButton>
            {
                descriptionButton,
                expressionButton,
                equationButton
            };

            switch (Manager.Instance.EditorState)
            {
                case EditorState.Normal:
                    foreach (var item in controls)
                    {
                        // Reflection lets one loop cover TextBox and DevExpress editors; the
                        // null-conditional skips any object without an Enabled property.
                        item.GetType().GetProperty("Enabled")?.SetValue(item, true);
                    }

                    // The buttons are shown or hidden rather than enabled, so their own Enabled
                    // value from the TextChanged handlers is kept.
                    foreach (var item in buttons)
                    {
                        item.Visible = true;
                    }

                    break;
                case EditorState.SelectionChannels:
                    foreach (var item in controls)
                    {
                        item.GetType().GetProperty("Enabled")?.SetValue(item, false);
                    }
                    foreach (var item in buttons)
                    {
                        item.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Formating "message box".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MB_Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            // make caption font bold
            e.Form.Appearance.FontStyleDelta = FontStyle.Bold;
            // remove close button
            e.Form.ControlBox = false;
        }

        /// <summary>
        /// Name property validation then lost focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameTextEdit_Validating(object sender, CancelEventArgs e)
        {
            // Shared pattern of the Validating handlers: return early, send one property update,
            // then reload on success or ask on failure.
            var textEdit = sender as TextBox;

            // Nothing is sent when the text equals the stored Name, while an IntelliSense popup is
            // active, or in read-only mode.
            if (textEdit == null || equationCondition == null || textEdit.Text.Equals(equationCondition.Name) || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || isReadOnly)
            {
                return;
            }

            // wrap new Name property
            var newProperty = new EquationPropertyValue[] {
                new EquationPropertyValue("Name", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, textEdit.Text)
            };
            // wrap pair <equationCondition, newProperty>
            var dict = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
            {
                { equationCondition, newProperty }
            };
            // wrap about error storage
            var errorTuples = new Dictionary<EquationStorageEntity, string>();
            // trying to rename condition.
            ELReusableOperations.UpdateProperties(dict, out errorTuples);

            // can rename
            if (!errorTuples.ContainsKey(equationCondition))
            {
                // Success is recognised by the condition being absent from errorTuples, whether or
                // not other entries exist.
                e.Cancel = false;

                // Reloading rereads the condition into all editors and resets the Escape values,
                // the read-only state and the link list after the rename.
                SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor));
                // set changes flag in true
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                // invalidate current node
                equationNode.TreeList.Invalidate();

                // for escape button
                oldName = textEdit.Text;
            }
            // can't rename
            else
            {
                // When the error entry is null or empty, the message shows only the question.
                string errors = string.Empty; 
                if (errorTuples.ContainsKey(equationCondition) && !string.IsNullOrEmpty(errorTuples[equationCondition]))
                {
                    errors = errorTuples[equationCondition];
                }
                // Example: a failed rename shows the localized "continue?" text, a blank line,
                // then the reported error.
                messageBoxArgs.Text = Strings.ContinueRenameOperation + "\n\n" + errors;
                // No restores the stored Name and lets focus leave; Yes cancels validation so
                // focus stays in the box for another try.
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                {
                    textEdit.Text = equationCondition.Name;
                    e.Cancel = false;
                }
                // restore text box formatting
                else
                {
                    // Caret goes to the end of the rejected text so typing continues from there.
                    textEdit.SelectionStart = textEdit.Text.Length;
                    e.Cancel = true;
                }
            }

            // refresh editing node
            equationNode.TreeList.RefreshCell(equationNode, equationNode.TreeList.Columns[0]);
        }

        /// <summary>
        /// Logical expression property validation then lost focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogicalExprMemoEdit_Validating(object sender, CancelEventArgs e)
        {
            // Same flow as the name handler; this property is sent under the key "Expression".
            var memoEdit = sender as TextBox;

            // Unchanged text, an active IntelliSense popup or read-only mode skip the update.
            if (memoEdit == null || equationCondition == null || memoEdit.Text.Equals(equationCondition.LogicalExpression) || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || isReadOnly)
            {
                return;
            }

            // wrap new Expression property
            var newProperty = new EquationPropertyValue[] {
                new EquationPropertyValue("Expression", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, memoEdit.Text)
            };
            // wrap pair <equationCondition, newProperty>
            var dict = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
            {
                { equationCondition, newProperty }
            };
            // wrap about error storage
            var errorTuples = new Dictionary<EquationStorageEntity, string>();
            // trying to update condition.
            ELReusableOperations.UpdateProperties(dict, out errorTuples);

            // can update
            if (!errorTuples.ContainsKey(equationCondition))
            {
                e.Cancel = false;

                // Reload refreshes the editors and the Escape values; here the parent node's tree
                // list is invalidated.
                SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor));
                // set changes flag in true
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                // invalidate current node
                equationNode.ParentNode.TreeList.Invalidate();

                // for escape button
                oldLogicalExpression = memoEdit.Text;
            }
            // can't update
            else
            {
                string errors = string.Empty;
                if (errorTuples.ContainsKey(equationCondition) && !string.IsNullOrEmpty(errorTuples[equationCondition]))
                {
                    errors = errorTuples[equationCondition];
                }

                // Uses the general property-edit question instead of the rename question.
                messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + errors;
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                {
                    // No puts back the stored logical expression; unlike the name handler, no cell
                    // refresh follows.
                    memoEdit.Text = equationCondition.LogicalExpression;
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Equation property validation then lost focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EquationMemoEdit_Validating(object sender, CancelEventArgs e)
        {
            // Same flow for the equation, sent under the key "Condition".
            var memoEdit = sender as TextBox;

            // Also returns for linked conditions, whose editor shows the target's equation rather
            // than their own.
            if (memoEdit == null || equationCondition == null || equationCondition.LinkedTo != null || memoEdit.Text.Equals(equationCondition.Equation) || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || isReadOnly)
            {
                return;
            }

            // wrap new Condition property
            var newProperty = new EquationPropertyValue[] {
                new EquationPropertyValue("Condition", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, memoEdit.Text)
            };
            // wrap pair <equationCondition, newProperty>
            var dict = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
            {
                { equationCondition, newProperty }
            };
            // wrap about error storage
            var errorTuples = new Dictionary<EquationStorageEntity, string>();
            // trying to update condition.
            ELReusableOperations.UpdateProperties(dict, out errorTuples);

            // can update
            if (!errorTuples.ContainsKey(equationCondition))
            {
                e.Cancel = false;

                // A successful reload can change the icon and the link list, because they depend
                // on whether an equation is set.
                SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor));
                // set changes flag in true
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                // invalidate current node
                equationNode.TreeList.Invalidate();

                // for escape button
                oldEquation = memoEdit.Text;
            }
            // can't update
            else
            {
                string errors = string.Empty;
                if (errorTuples.ContainsKey(equationCondition) && !string.IsNullOrEmpty(errorTuples[equationCondition]))
                {
                    errors = errorTuples[equationCondition];
                }

                messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + errors;
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                {
                    // No restores the condition's own equation text.
                    memoEdit.Text = equationCondition.Equation;
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }

                // Unlike the other handlers, the tree is redrawn on the failure path too, and the
                // node's cell is refreshed afterwards on both paths.
                equationNode.TreeList.Invalidate();
            }

            // refresh editing node
            equationNode.TreeList.RefreshCell(equationNode, equationNode.TreeList.Columns[0]);
        }

        /// <summary>
        /// Description property validation then lost focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DescriptionMemoEdit_Validating(object sender, CancelEventArgs e)
        {
            var memoEdit = sender as TextBox;

            // Uses == rather than Equals, but the same skip rules apply.
            if (memoEdit == null || equationCondition == null || memoEdit.Text == equationCondition.Description || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || isReadOnly)
            {
                return;
            }

            // wrap new Description property
            var newProperty = new EquationPropertyValue[] {
                new EquationPropertyValue("Description", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, memoEdit.Text)
            };
            // wrap pair <equationCondition, newProperty>
            var dict = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
            {
                { equationCondition, newProperty }
            };
            // wrap about error storage
            var errorTuples = new Dictionary<EquationStorageEntity, string>();
            // trying to update.
            ELReusableOperations.UpdateProperties(dict, out errorTuples);
            // set changes flag in true
            (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;

            // for escape button
            oldDescription = memoEdit.Text;
        }

        /// <summary>
        /// ConditionLink property validation then lost focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConditionLinkCombo_Validating(object sender, CancelEventArgs e)
        {
            // Handles the link combo; an empty EditValue would fail the ToString calls below.
            var comboBox = sender as ComboBoxEdit;
            // Nothing is sent when the selection names the current target, or is None while no
            // link exists.
            if (comboBox == null || equationCondition == null || (equationCondition.LinkedTo != null && comboBox.EditValue.ToString() == equationCondition.LinkedTo.Name) || (equationCondition.LinkedTo == null && comboBox.EditValue.ToString() == Strings.None) || isReadOnly)
            {
                return;
            }
            // wrap new linkTO (as string) property
            string linkedToStr = comboBox.Text.Equals(Strings.None) ? string.Empty : comboBox.Text;
            // None is sent as an empty string and any other choice as the target's name. Example:
            // choosing None on a linked condition sends Link = "".
            var newProperty = new EquationPropertyValue[] {
                new EquationPropertyValue("Link", false, BRARANIX.LabCalc.TestData.DataModel.DataType.String, linkedToStr)
            };
            // wrap pair <equationCondition, newProperty>
            var dict = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
            {
                { equationCondition, newProperty }
            };
            // wrap about error storage
            var errorTuples = new Dictionary<EquationStorageEntity, string>();
            // trying to update.
            ELReusableOperations.UpdateProperties(dict, out errorTuples);

            // can update
            if (!errorTuples.ContainsKey(equationCondition))
            {
                e.Cancel = false;

                // Reloading rebuilds the combo items and reapplies the equation lock and
                // linked-equation display for the new link.
                SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor));
                // set changes flag in true
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                // invalidate current node
                equationNode.TreeList.Invalidate();
            }
            // can't update
            else
            {
                string errors = string.Empty;
                if (errorTuples.ContainsKey(equationCondition) && !string.IsNullOrEmpty(errorTuples[equationCondition]))
                {
                    errors = errorTuples[equationCondition];
                }

                messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + errors;
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                {
                    // No returns the combo to the current target or None; focus is set first so
                    // the combo keeps showing the reverted value.
                    comboBox.Focus();
                    comboBox.EditValue = equationCondition.LinkedTo == null ? Strings.None : equationCondition.LinkedTo.Name;
                    e.Cancel = false;
                }
                else
                {
                    // Yes keeps focus on the combo by cancelling validation.
                    comboBox.Focus();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Key order matters: the IntelliSense provider sees every key first, then Escape restores
        /// the last stored value, then Enter is blocked for single-value editors.
        /// </summary>
        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive)
            {
                intelliSenseProviderAccessor.IntelliSenceProvider_KeyDown(sender, e);
                // While the popup is active, Escape only closes it and is consumed, so the editor
                // text is not rolled back.
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;

                    return;
                }
            }

            var baseEdit = sender as BaseEdit;
            if (baseEdit != null && e.KeyCode == Keys.Escape)
            {
                // DevExpress editors, here the link combo, roll back to the value they held before
                // editing began.
                baseEdit.Text = baseEdit.OldEditValue.ToString();

                var textEdit = sender as TextEdit;
                if (textEdit != null)
                {
                    // ComboBoxEdit derives from TextEdit, so the caret is moved to the end for it
                    // as well.
                    textEdit.SelectionStart = textEdit.Text.Length;
                }
            }
            else
            {
                var textBox = sender as TextBox;
                if (textBox != null && e.KeyCode == Keys.Escape)
                {
                    // Plain TextBoxes have no stored old value, so each one is matched to its own
                    // field from FillControls or its last successful validation.
                    if (textBox.Equals(NameTextEdit))
                    {
                        textBox.Text = oldName;
                    }
                    else if (textBox.Equals(LogicalExprMemoEdit))
                    {
                        textBox.Text = oldLogicalExpression;
                    }
                    else if (textBox.Equals(EquationMemoEdit))
                    {
                        textBox.Text = oldEquation;
                    }
                    else if (textBox.Equals(DescriptionMemoEdit))
                    {
                        textBox.Text = oldDescription;
                    }

                    // Caret goes to the end of the restored text.
                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
            
            // Enter is swallowed in every editor except the description, which keeps line breaks;
            // while IntelliSense is active Enter is left to the provider.
            if(sender != DescriptionMemoEdit && e.KeyCode == Keys.Return && !intelliSenseProviderAccessor.IntelliSenseProvider.IsActive)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;

                return;
            }
        }

        /// <summary>
        /// While the popup is open, Tab is made an input key so it reaches KeyDown instead of
        /// moving focus to the next control.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && intelliSenseProviderAccessor.IntelliSenseProvider.IsActive)
            {
                e.IsInputKey = true;
            }
        }

        private void DescriptionMemoEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var rtb = sender as TextBox;
                // The show button is enabled only for non-blank text in an enabled editor; the
                // editor-state handler changes Enabled without raising TextChanged, which is why
                // it hides the buttons separately.
                if (rtb != null && !string.IsNullOrWhiteSpace(rtb.Text) && rtb.Enabled)
                {
                    descriptionButton.Enabled = true;
                }
                else
                {
                    descriptionButton.Enabled = false;
                }
            }
            catch { }
        }

        private void LogicalExprMemoEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var rtb = sender as TextBox;
                // Same rule for the logical expression button.
                if (rtb != null && !string.IsNullOrWhiteSpace(rtb.Text) && rtb.Enabled)
                {
                    expressionButton.Enabled = true;
                }
                else
                {
                    expressionButton.Enabled = false;
                }
            }
            catch { }
        }

        private void EquationMemoEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var rtb = sender as TextBox;
                // Same rule for the equation button; linked conditions enable it too, because
                // their editor shows the target's equation.
                if (rtb != null && !string.IsNullOrWhiteSpace(rtb.Text) && rtb.Enabled)
                {
                    equationButton.Enabled = true;
                }
                else
                {
                    equationButton.Enabled = false;
                }
            }
            catch { }
        }

        #endregion Private Methods
    }
}
