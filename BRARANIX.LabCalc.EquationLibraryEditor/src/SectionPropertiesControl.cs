/*
 * Shows and edits the properties of the equation section attached to a tree node. SetModel reads
 * the node's Tag into the name, section control vector (SCV), description and URI fields, and
 * records the shown name and SCV text in oldName and oldScv. The Validating handlers send each
 * edit to ELReusableOperations.UpdateProperties as a one-entry update and check the returned error
 * map. On success they reload the fields through SetModel and mark the tree as changed. On failure
 * an OK/Cancel box either reverts to the recorded text or keeps focus for more editing. Key
 * handlers share the IntelliSense accessor with the SCV box, and the editor state from Manager
 * enables or disables every field.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.IntelliSenseProvider;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.DataModel;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class SectionPropertiesControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Fields

        /// <summary>
        /// The position of an entry in this list is the value GetNodeIconId hands to the title
        /// label as its ImageIndex. Reordering the entries therefore changes which image is shown.
        /// The same order is used for the file names given to the image loader.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes,string>>() 
        { 
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.InvalidStatus, "InvalidStatus.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Section, "EquationSection.ico"), 
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SectionWithScv, "EquationSectionSCV.ico"), 
        };

        /// <summary>
        /// Set from the node's Tag with an "as" cast, so it is null when the Tag is not an
        /// EquationSection. It is also null after SetModel receives no node. Every Validating
        /// handler returns early while it is null.
        /// </summary>
        private EquationSection equationSection;
        private EquationEntityTreeListNode equationNode;

        /// <summary>
        /// Checked by all three Validating handlers, which write nothing to the model while it is
        /// true.
        /// </summary>
        private bool isReadOnly;
        /// <summary>
        /// Created once here. SetModel replaces its IntelliSenseProvider on every call. The key
        /// handlers reach the provider through ?. so they do nothing before a provider has been
        /// set.
        /// </summary>
        private IntelliSenseProviderAccessor intelliSenseProviderAccessor;

        /// <summary>
        /// Text of the name box when it was last loaded or committed. Escape and the Cancel button
        /// of the error box restore it.
        /// </summary>
        private string oldName;
        /// <summary>
        /// Last loaded or committed SCV text in the "Father:Name" display form.
        /// SCVTextEdit_Validating compares against it rather than the model because the model value
        /// is not shown in that form.
        /// </summary>
        private string oldScv;

        /// <summary>
        /// Typed as object because it mixes WinForms TextBoxes and DevExpress editors.
        /// OnEditorStateChanged_EventHandler uses dynamic to set Enabled on each of them.
        /// </summary>
        private List<object> controls;

        /// <summary>
        /// One argument object is shared by the name and SCV error boxes; only its Text is set for
        /// each use.
        /// </summary>
        private XtraMessageBoxArgs messageBoxArgs = new XtraMessageBoxArgs();

        #endregion

        #region Constructor

        public SectionPropertiesControl()
        {
            this.InitializeComponent();
            messageBoxArgs.Caption = Strings.ValidationError + " - " + Strings.LibraryEditor;
            messageBoxArgs.Icon = SystemIcons.Question;
            // OK keeps the rejected text for further editing, while Cancel reverts it; the
            // Validating handlers give this meaning to the two buttons.
            messageBoxArgs.Buttons = new DialogResult[]{DialogResult.OK, DialogResult.Cancel};
            messageBoxArgs.Showing += MB_Args_Showing;

            intelliSenseProviderAccessor = new IntelliSenseProviderAccessor();
            // Only the SCV box forwards key presses to IntelliSense; the name box shares only the
            // KeyDown and PreviewKeyDown handlers.
            SCVTextEdit.KeyPress += this.intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress;
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string[] images = new string[this.icons.Count];
            // Renames the key of slot 0, the image that comes from the designer's resource stream.
            SectionIconImageList.Images.SetKeyName(0, "NotFound.ico");
            // Builds the file-name array in the same order as the icons list, so each file name
            // lines up with its icon type.
            for (int i = 0; i < this.icons.Count; i++)
             {
                 images[i] = icons[i].Item2;
             }
            UIImageLoader.DynamicImageListLoad(baseDirectory, images, SectionIconImageList);

            TitleLabelControl.Text = Strings.EquationSectionLabel;
            NameLayoutControlItem.Text = Strings.NameLabel;
            DescriptionLayoutControlItem.Text = Strings.DescriptionLabel;
            SCVLayoutControl.Text = Strings.SCVLabel;
            UriLayoutControlItem.Text = Strings.UriLabelCaption;

            // Makes the plain TextBoxes look like the DevExpress TextEdit used for the URI.
            NameTextEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            NameTextEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            SCVTextEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            SCVTextEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            
            this.controls = new List<object>() { NameTextEdit, DescriptionMemoEdit, SCVTextEdit, UriTextEdit};

            Manager.Instance.OnEditorStateChanged += this.OnEditorStateChanged_EventHandler;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The URI field stays read-only whatever this property says, because this setter never
        /// changes it.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                isReadOnly = value;
                SuspendLayout();
                // When the value is false, OptionsView.IsReadOnly goes back to Default rather than
                // being set to False.
                LayoutControl.OptionsView.IsReadOnly = value ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.Default;
                NameTextEdit.ReadOnly = isReadOnly;
                DescriptionMemoEdit.ReadOnly = isReadOnly;
                SCVTextEdit.ReadOnly = isReadOnly;
                ResumeLayout();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null argument, node or Tag clears the fields and returns. In that case equationNode
        /// keeps the previous node, and the title icon and SCV caption keep their last values.
        /// </summary>
        public void SetModel(EntityNodeEventArgs e)
        {
            if (e != null && e.Node != null && e.Node.Tag != null)
            {
                this.equationNode = e.Node;
                this.equationSection = e.Node.Tag as EquationSection;
            }
            else
            {
                this.equationSection = null;
                this.ClearControls();
                return;
            }

            // The Validating handlers pass this control's own accessor back in, so after a commit
            // the provider is assigned to itself.
            intelliSenseProviderAccessor.IntelliSenseProvider = e.IntelliSenseProvider.IntelliSenseProvider;

            SuspendLayout();
            TitleLabelControl.Appearance.ImageIndex = GetNodeIconId(TreeViewIconsManager.GetSectionIconType(equationSection));
            NameTextEdit.Text = equationSection.Name;
            // Recorded after the text is assigned, so oldName holds exactly what the box shows.
            oldName = this.NameTextEdit.Text;

            // The SCV is shown only when it has a parent. For example, a vector named "Speed"
            // whose parent is "Bus" shows as "Bus:Speed", and the caption adds its data type and
            // unit in brackets.
            if (equationSection.SectionControlVector != null && equationSection.SectionControlVector.Father != null)
            {
                SCVLayoutControl.Text = Strings.SectionControlVector + "[" + equationSection.SectionControlVector.DataType.ToString() + "][" +
                                    equationSection.SectionControlVector.Unit.ToString() + "]:";
                SCVTextEdit.Text =  equationSection.SectionControlVector.Father.Name + ":" + equationSection.SectionControlVector.Name;
            }
            else
            {
                SCVLayoutControl.Text = Strings.SectionControlVector;
                SCVTextEdit.Text = string.Empty;
            }

            oldScv = this.SCVTextEdit.Text;
            DescriptionMemoEdit.Text = equationSection.Description;
            UriTextEdit.Text = equationSection.Uri;
            ResumeLayout();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Normal enables every field and SelectionChannels disables them all; any other state
        /// leaves them as they are.
        /// </summary>
        private void OnEditorStateChanged_EventHandler(object sender, EventArgs e)
        {
            EditorState state = Manager.Instance.EditorState;
            switch (state)
            {
                case EditorState.Normal:
                    foreach (var c in this.controls)
                    {
                        ((dynamic)c).Enabled = true;
                    }

                    break;
                case EditorState.SelectionChannels:
                    foreach (var c in this.controls)
                    {
                        ((dynamic)c).Enabled = false;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does not reset oldName or oldScv, so Escape after clearing still brings back the
        /// previous section's text.
        /// </summary>
        private void ClearControls()
        {
            NameTextEdit.Text = string.Empty;
            SCVTextEdit.Text = string.Empty;
            DescriptionMemoEdit.Text = string.Empty;
            UriTextEdit.Text = string.Empty;
        }

        /// <summary>
        /// Returns -1 when the icon type is not in the list.
        /// </summary>
        private int GetNodeIconId(TreeViewIconTypes iconType)
        {
            return this.icons.FindIndex(item => item.Item1 == iconType);
        }

        /// <summary>
        /// Bolds the message and removes the control box, so the dialog closes only through OK or
        /// Cancel.
        /// </summary>
        private void MB_Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            e.Form.Appearance.FontStyleDelta = FontStyle.Bold;
            e.Form.ControlBox = false;
        }

        /// <summary>
        /// Returns without writing when the text equals the model's name, while the IntelliSense
        /// list is active, or while read-only.
        /// </summary>
        private void NameTextEdit_Validating(object sender, CancelEventArgs e)
        {
            TextBox nameTextEdit = sender as TextBox;
            if (nameTextEdit == null || this.equationSection == null || nameTextEdit.Text == this.equationSection.Name
                || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || this.isReadOnly)
            {
                return;
            }

            Storage.EquationPropertyValue[] epv = new EquationPropertyValue[1];
            epv[0] = new Storage.EquationPropertyValue("Name", false, DataType.String, nameTextEdit.Text);
            Dictionary<EquationStorageEntity, EquationPropertyValue[]> toUpdate = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>();
            toUpdate.Add(this.equationSection, epv);
            Dictionary<EquationStorageEntity, string> errorMap = new Dictionary<EquationStorageEntity, string>();
            // The out parameter replaces the dictionary created on the line above. Success is
            // judged only by whether the section appears in the returned map as a key.
            ELReusableOperations.UpdateProperties(toUpdate, out errorMap);

            if (!errorMap.ContainsKey(this.equationSection))
            {
                e.Cancel = false; 
                // Reloads every field from the model, so the box shows the name as it was stored.
                this.SetModel(new EntityNodeEventArgs(this.equationNode, this.intelliSenseProviderAccessor));
                (this.equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                this.equationNode.TreeList.Invalidate();
                this.oldName = this.NameTextEdit.Text;

                // The IntelliSense data is rebuilt only when the section's parent is an
                // EquationStorage.
                if (equationSection.Father is EquationStorage)
                {
                    intelliSenseProviderAccessor.ReloadIntelliSenseProviderData(equationSection.Father as EquationStorage);
                }
            }
            else
            {
                // The error text stays empty when the map holds an empty or null message for the
                // section.
                string errorMessage = string.Empty;
                if (errorMap.ContainsKey(this.equationSection) && !string.IsNullOrEmpty(errorMap[this.equationSection]))
                {
                    errorMessage = errorMap[this.equationSection];
                }

                messageBoxArgs.Text = Strings.ContinueRenameOperation + "\n\n" + errorMessage;
                // Cancel restores oldName and lets focus leave the box. OK keeps the rejected
                // text, puts the caret at its end and cancels validation, so focus stays in the
                // box.
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.Cancel)
                {
                    nameTextEdit.Focus();
                    nameTextEdit.Text = this.oldName;
                    e.Cancel = false;
                }
                else
                {
                    nameTextEdit.Focus();
                    nameTextEdit.SelectionStart = nameTextEdit.Text.Length;
                    e.Cancel = true;
                }
            }
            // Redraws the first-column cell whether the rename succeeded or not.
            equationNode.TreeList.RefreshCell(equationNode, equationNode.TreeList.Columns[0]);
        }

        /// <summary>
        /// Unlike the name and SCV handlers, this one shows no error box and never cancels
        /// validation. It marks the tree as changed whenever the text differs from the model,
        /// whatever the error map holds.
        /// </summary>
        private void DescriptionMemoEdit_Validating(object sender, CancelEventArgs e)
        {
            MemoEdit descriptionMemoEdit = sender as MemoEdit;
            if (descriptionMemoEdit == null || this.equationSection == null || descriptionMemoEdit.Text == this.equationSection.Description ||
                this.isReadOnly)
            {
                return;
            }

            Storage.EquationPropertyValue[] epv = new EquationPropertyValue[1];
            epv[0] = new Storage.EquationPropertyValue("Description", false, DataType.String, descriptionMemoEdit.Text);
            Dictionary<EquationStorageEntity, EquationPropertyValue[]> toUpdate = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>();
            toUpdate.Add(this.equationSection, epv);
            Dictionary<EquationStorageEntity, string> errorMap = new Dictionary<EquationStorageEntity, string>();
            ELReusableOperations.UpdateProperties(toUpdate, out errorMap);
            (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
        }

        private void SCVTextEdit_Validating(object sender, CancelEventArgs e)
        {
            TextBox scvTextEdit = sender as TextBox;
            // The text is compared with oldScv, not with the model, because the box holds the
            // "Father:Name" form built by SetModel.
            if (scvTextEdit == null || this.equationSection == null || scvTextEdit.Text.Equals(this.oldScv)
                || intelliSenseProviderAccessor.IntelliSenseProvider.IsActive || this.isReadOnly)
            {
                return;
            }

            EquationPropertyValue[] epv = new EquationPropertyValue[1];
            // Sends the text exactly as typed, for example "Bus:Speed", as the "Scv" property.
            epv[0] = new EquationPropertyValue("Scv", false, DataType.String, scvTextEdit.Text);
            Dictionary<EquationStorageEntity, EquationPropertyValue[]> toUpdate = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>();
            toUpdate.Add(this.equationSection, epv);
            Dictionary<EquationStorageEntity, string> errorMap = new Dictionary<EquationStorageEntity, string>();
            ELReusableOperations.UpdateProperties(toUpdate, out errorMap);

            if (!errorMap.ContainsKey(this.equationSection))
            {
                e.Cancel = false;
                // Reloads the fields, which rebuilds the caption and reformats the text from the
                // stored vector. Unlike the name handler, this one neither redraws the cell nor
                // reloads IntelliSense data.
                this.SetModel(new EntityNodeEventArgs(this.equationNode, this.intelliSenseProviderAccessor));
                (this.equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                this.equationNode.TreeList.Invalidate();
                this.oldScv = this.SCVTextEdit.Text;
            }
            else
            {
                string errorMessage = string.Empty;
                if (errorMap.ContainsKey(this.equationSection) && !string.IsNullOrEmpty(errorMap[this.equationSection]))
                {
                    errorMessage = errorMap[this.equationSection];
                }

                messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + errorMessage;
                // Cancel restores oldScv and lets focus go. OK keeps the text and holds focus by
                // cancelling validation.
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.Cancel)
                {
                    scvTextEdit.Focus();
                    scvTextEdit.Text = this.oldScv;
                    e.Cancel = false;
                }
                else
                {
                    scvTextEdit.Focus();
                    scvTextEdit.SelectionStart = scvTextEdit.Text.Length;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// While IntelliSense is active, each key goes to it first. An Escape key is then marked
        /// handled and stops there, so it closes the list without reverting the field.
        /// </summary>
        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.intelliSenseProviderAccessor.IntelliSenseProvider?.IsActive == true)
            {
                intelliSenseProviderAccessor.IntelliSenceProvider_KeyDown(sender, e);
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    return;
                }
            }

            // DevExpress editors revert to their OldEditValue. The plain TextBoxes revert to
            // oldName or oldScv, because they have no such value.
            var editControl = sender as BaseEdit;
            if (editControl != null)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    // A null OldEditValue leaves the editor empty.
                    editControl.Text = editControl.OldEditValue?.ToString() ?? string.Empty;
                    if (sender is TextEdit)
                    {
                        (sender as TextEdit).SelectionStart = (sender as TextEdit).Text.Length;
                    }
                }
            }
            else
            {
                var textBox = sender as TextBox;

                if (textBox != null && e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    if (textBox.Equals(NameTextEdit))
                    {
                        textBox.Text = this.oldName;
                    }
                    else if (textBox.Equals(SCVTextEdit))
                    {
                        textBox.Text = this.oldScv;
                    }

                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// Marking Tab as an input key while the IntelliSense list is active lets Tab reach KeyDown
        /// instead of moving focus.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (this.intelliSenseProviderAccessor.IntelliSenseProvider?.IsActive == true)
                {
                    e.IsInputKey = true;
                }
            }
        }

        /// <summary>
        /// The argument is used as a case-insensitive regular expression, so characters such as '.'
        /// are pattern syntax. Only entries of the controls list that are RichTextBoxes are
        /// searched; each match is selected and given a yellow background.
        /// </summary>
        private void HighLightText(string textToHighLight)
        {
            if (string.IsNullOrEmpty(textToHighLight))
            {
                return;
            }

            foreach (var c in this.controls)
            {
                RichTextBox rtb = c as RichTextBox;
                if (rtb != null)
                {
                    MatchCollection mc = Regex.Matches(rtb.Text, textToHighLight, RegexOptions.IgnoreCase);
                    if (mc != null && mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            rtb.Select(m.Index, m.Length);
                            rtb.SelectionBackColor = Color.Yellow;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
