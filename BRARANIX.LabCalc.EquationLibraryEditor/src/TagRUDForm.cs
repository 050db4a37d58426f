/*
 * Presents a modal tag picker over an equation storage, and offers static helpers that delete or
 * rename hashtags in every channel description of such a storage. The constructor records the mode
 * and the preselection, builds the designer controls, then fills a two-level tree: one root node
 * with one child per tag from the storage's UsedTags. Check-box edits in the tree and typing in
 * the new-name box both rerun GetResultDataFromControls. That method rebuilds SelectedTags,
 * NewTagsName and DeleteHashChars, and those values decide per mode whether OK is enabled. The
 * dialog itself changes no storage; after it closes, its properties hold the chosen tags, name and
 * flag, the same inputs DeleteHashTags and RenameHashTags take.
 */
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PublicLocalizationStrings = BRARANIX.LabCalc.Environment.Localizaton.Strings;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// A <see cref="TagRUDForm"/> form.
    /// </summary>
    public class TagRUDForm : XtraForm
    {
        /// <inheritdoc/>
        /// <param name="document">document whose storage provides the tags.</param>
        /// <param name="uiMode">dialog operation mode. The mode determines which functionalities are enabled.</param>
        public TagRUDForm(DocumentForm document, TagOperations uiMode)
            : this(document, uiMode, new List<string>()) { }

        /// <inheritdoc/>
        /// <param name="document">document whose storage provides the tags.</param>
        /// <param name="uiMode">dialog operation mode. The mode determines which functionalities are enabled.</param>
        /// <param name="preselectedTags">a list of tags, that are already selected, and will be preselected when used dialog is shown.</param>
        public TagRUDForm(DocumentForm document, TagOperations uiMode, List<string> preselectedTags)
        {
            // UIMode and SelectedTags must be set before InitializeControls below, which switches
            // on the mode and marks preselected tags; a null preselection becomes an empty list so
            // Contains never runs on null.
            UIMode = uiMode;
            SelectedTags = preselectedTags ?? new List<string>();
            NewTagsName = string.Empty;
            DeleteHashChars = false;
            // InitializeComponent creates every control and must run before InitializeControls
            // touches them; a null document or null Storage reaches InitializeControls as null and
            // leaves the tree empty.
            InitializeComponent();
            InitializeControls(document?.Storage);
        }

        /// <summary>
        /// Gets the UI mode of the dialog.
        /// </summary>
        public TagOperations UIMode { get; }

        /// <summary>
        /// Gets a list of tags, selected by user.
        /// </summary>
        public List<string> SelectedTags { get; private set; }

        /// <summary>
        /// Gets a new name tags, in case of renaming the selected tags.
        /// </summary>
        public string NewTagsName { get; private set; }

        /// <summary>
        /// Gets hash chars of the selected tags should be deleted only (do not delete tags).
        /// </summary>
        public bool DeleteHashChars { get; private set; }

        /// <summary>
        /// Removes tags from the <see cref="EquationStorage"/>.
        /// This is the backend supporting function for <see cref="TagRUDForm"/>.
        /// </summary>
        /// <param name="whereToDelete">Where the tags will be deleted.</param>
        /// <param name="tagsToDelete">a list of tags to be deleted.</param>
        /// <param name="deleteHashCharsOnly">hash chars of the selected tags should be deleted only (do not delete tags).</param>
        /// <returns>If the deletion works, this string will be empty. If operation is protected (e.g. storage is a CalcSet), a description of the problem.</returns>
        public static string DeleteHashTags(EquationStorage whereToDelete, List<string> tagsToDelete, bool deleteHashCharsOnly)
        {
            // Checks run in this order: null inputs, then an empty tag list, which returns the
            // success value without touching anything, then a CalcSet storage, then a provider
            // with a non-empty patch stack. A null StackOfPatches makes the lifted comparison
            // false, so it counts as unpatched.
            if (whereToDelete is null || tagsToDelete is null)
            {
                return PublicLocalizationStrings.TagRUD_DeleteTags_Null;
            }
            else
            {
                if (tagsToDelete.Count == 0)
                {
                    return string.Empty;
                }
                else
                {
                    if (whereToDelete.IsCalcSet)
                    {
                        return PublicLocalizationStrings.TagRUD_DeleteTags_CalcSet;
                    }
                    else if ((whereToDelete.Provider is not null) && (whereToDelete.Provider.StackOfPatches?.Length > 0))
                    {
                        return PublicLocalizationStrings.TagRUD_DeleteTags_PatchedEL;
                    }
                }
            }
            // Every channel of every section is passed through HashtagParser.DeleteTags; the out
            // flag reports whether the parser changed that description, and only then is the new
            // text written back, so other channels keep their Description unassigned.
            bool patched = false;
            foreach (EquationSection eqt in whereToDelete.Sections)
            {
                foreach (EquationChannel eqc in eqt.Channels)
                {
                    string description = HashtagParser.DeleteTags(eqc.Description, tagsToDelete, deleteHashCharsOnly, out patched);
                    if (patched)
                    {
                        eqc.Description = description;
                    }
                }
            }
            // An empty string means success, the same value returned for an empty tag list, so a
            // caller cannot tell a no-op from a completed deletion.
            return string.Empty;
        }

        /// <summary>
        /// Renames tags in the <see cref="EquationStorage"/>.
        /// This is the backend supporting function for <see cref="TagRUDForm"/>.
        /// </summary>
        /// <param name="whereToRename">Where the tags will be renamed.</param>
        /// <param name="tagsToRename">a list of tags to be renamed.</param>
        /// <param name="newTagName">a new name, which will replace the old names.</param>
        /// <returns>If the renaming works, this string will be empty. If operation is protected (e.g. storage is a CalcSet), a description of the problem.</returns>
        public static string RenameHashTags(EquationStorage whereToRename, List<string> tagsToRename, string newTagName)
        {
            // Same guard chain as DeleteHashTags, returning the same localized messages; in
            // addition, a null or empty newTagName ends the call with the empty success value and
            // no change.
            if (whereToRename is null || tagsToRename is null)
            {
                return PublicLocalizationStrings.TagRUD_DeleteTags_Null;
            }
            else
            {
                if (tagsToRename.Count == 0 || string.IsNullOrEmpty(newTagName))
                {
                    return string.Empty;
                }
                else
                {
                    if (whereToRename.IsCalcSet)
                    {
                        return PublicLocalizationStrings.TagRUD_DeleteTags_CalcSet;
                    }
                    else if ((whereToRename.Provider is not null) && (whereToRename.Provider.StackOfPatches?.Length > 0))
                    {
                        return PublicLocalizationStrings.TagRUD_DeleteTags_PatchedEL;
                    }
                }
            }
            // Each channel description goes through HashtagParser.RenameTagsWithNewTag and is
            // reassigned only when the out flag says the parser changed it.
            bool patched = false;
            foreach (EquationSection eqt in whereToRename.Sections)
            {
                foreach (EquationChannel eqc in eqt.Channels)
                {
                    string description = HashtagParser.RenameTagsWithNewTag(eqc.Description, tagsToRename, newTagName, out patched);
                    if (patched)
                    {
                        eqc.Description = description;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets <see cref="TagRUDForm"/> results from the Controls of the form.
        /// </summary>
        private void GetResultDataFromControls()
        {
            // The list is rebuilt from scratch on each call, so SelectedTags reflects the tree at
            // that moment rather than accumulating earlier picks.
            List<string> resultTags = new List<string>();
            foreach (TreeListNode n in treeListTagCollection.GetNodeList())
            {
                // Level 0 is the root node, whose name is a localized caption; only its children
                // carry tag names. The cast to bool relies on AddNode having stored a bool in
                // every Select cell.
                if (n.Level != 0)
                {
                    object o = n.GetValue(treeListColumnName);
                    if ((bool)n.GetValue(treeListColumnSelect))
                    {
                        resultTags.Add((string)o);
                    }
                }
            }
            SelectedTags = resultTags;
            // The text is copied as typed; its format is checked separately in
            // TextEditNewTagName_Validating.
            NewTagsName = textEditNewTagName.Text;
            DeleteHashChars = checkEditDeleteHashChar.Checked;
        }

        /// <summary>
        /// This happens when data selection is accepted. We need additional confirmation if no tags are selected.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void SimpleButtonOK_Click(object sender, System.EventArgs e)
        {
            // The designer gives this button DialogResult OK, so the dialog ends as accepted
            // unless this handler overrides it; results are captured first so the confirmation can
            // quote the count.
            GetResultDataFromControls();
            // Filter mode is the default here: no selection means switching the tag filter off,
            // otherwise the count is formatted into the text, e.g. 3 selected tags give the
            // message with 3. Rename and Delete replace both text and caption below.
            string deleteCommmandText = SelectedTags.Count == 0 ?
                                        PublicLocalizationStrings.EquationLibraryEditor_ConfirmationFilter_Off_Tags :
                                        string.Format(PublicLocalizationStrings.EquationLibraryEditor_ConfirmationFilter_0_Tags, SelectedTags.Count);
            string caption = PublicLocalizationStrings.TagRUD_SelectToFilter;
            switch (UIMode)
            {
                case TagOperations.Rename:
                    deleteCommmandText = string.Format(PublicLocalizationStrings.EquationLibraryEditor_ConfirmationRename_0_Tags, SelectedTags.Count);
                    caption = PublicLocalizationStrings.TagRUD_SelectToRename;
                    break;
                case TagOperations.Delete:
                    deleteCommmandText = string.Format(PublicLocalizationStrings.EquationLibraryEditor_ConfirmationDelete_0_Tags, SelectedTags.Count);
                    caption = PublicLocalizationStrings.TagRUD_SelectToDelete;
                    break;
            }
            // Declining the confirmation overrides the button's OK result, so the dialog ends as
            // cancelled; unlike the Cancel button, SelectedTags and the other results keep the
            // values just read.
            DialogResult res = XtraMessageBox.Show(deleteCommmandText, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res == DialogResult.Cancel)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// This happens when data selection is cancelled. The results are reset.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void SimpleButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Resets the results so a caller reading them after a cancel gets an empty selection;
            // the form's CancelButton setting also routes the Escape key to this button.
            SelectedTags = new List<string>();
            NewTagsName = string.Empty;
            DeleteHashChars = false;
        }

        /// <summary>
        /// Initializes controls.
        /// </summary>
        /// <param name="currentStorage">Equation storage.</param>
        private void InitializeControls(EquationStorage currentStorage)
        {
            // Layout is suspended while nodes, captions and visibility change, and resumed with an
            // immediate layout pass at the end.
            SuspendLayout();
            if (currentStorage is not null)
            {
                // The root node starts unchecked even when tags are preselected; it is synced only
                // once the user edits a cell. Preselection uses List.Contains, so names must match
                // exactly, including case.
                TreeListNode rootNode = AddNode(PublicLocalizationStrings.TagRUD_RootNodeName, false, null);
                foreach (string s in currentStorage.UsedTags)
                {
                    AddNode(s, SelectedTags.Contains(s), rootNode);
                }
                treeListTagCollection.ExpandAll();
            }
            simpleButtonCancel.Text = PublicLocalizationStrings.CancelButtonText;
            simpleButtonOK.Text = PublicLocalizationStrings.OKButtonText;
            treeListColumnName.Caption = PublicLocalizationStrings.TagRUD_HeaderColumnName;
            treeListColumnSelect.Caption = PublicLocalizationStrings.TagRUD_HeaderColumnSelect;
            // The designer starts with OK disabled and both optional rows hidden. Filter enables
            // OK at once because an empty selection is a valid answer meaning no filter; Delete
            // and Rename leave it disabled until the tree or the name box enables it.
            switch (UIMode)
            {
                case TagOperations.Filter:
                    {
                        Text = PublicLocalizationStrings.TagRUD_SelectToFilter;
                        layoutControlItemDeleteHashChar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        layoutControlItemNewTagName.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        simpleButtonOK.Enabled = true;
                    }
                    break;
                case TagOperations.Delete:
                    {
                        Text = PublicLocalizationStrings.TagRUD_SelectToDelete;
                        checkEditDeleteHashChar.Text = PublicLocalizationStrings.TagRUD_CheckEditToDeleteHashChar;
                        layoutControlItemDeleteHashChar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                        layoutControlItemNewTagName.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    }
                    break;
                case TagOperations.Rename:
                    {
                        Text = PublicLocalizationStrings.TagRUD_SelectToRename;
                        layoutControlItemNewTagName.Text = PublicLocalizationStrings.TagRUD_NewTagNameToRename;
                        layoutControlItemDeleteHashChar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        layoutControlItemNewTagName.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    }
                    break;
            }
            // Attached here in code after the tree is filled; together with the name box handler
            // it is what enables OK for Delete and Rename.
            treeListTagCollection.CellValueChanging += TreeListTagCollection_CellValueChanging;
            ResumeLayout(true);
        }

        /// <summary>
        /// This event is used to trigger <see cref="simpleButtonOK"/> recheck functionalities,
        /// as user possible enters the <see cref="textEditNewTagName"/> the white space, which is also
        /// the condition to activate <see cref="simpleButtonOK"/>.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void TextEditNewTagName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Only Rename uses the name box; results are re-read so OK is enabled only with at
            // least one tag selected and a non-empty name.
            if (UIMode == TagOperations.Rename)
            {
                GetResultDataFromControls();
                bool forwardingConditions = SelectedTags.Count > 0;
                simpleButtonOK.Enabled = forwardingConditions && !string.IsNullOrEmpty(NewTagsName);
            }
        }

        /// <summary>
        /// Validate <see cref="textEditNewTagName"/>.
        /// </summary>
        /// <param name="sender">object, that calls the event.</param>
        /// <param name="e">event arguments.</param>
        private void TextEditNewTagName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A name containing a hash character is refused; setting Cancel keeps focus in the
            // editor while ErrorText is shown.
            string newTag = (sender as TextEdit).Text;
            if (newTag.Contains('#'))
            {
                (sender as TextEdit).ErrorText = PublicLocalizationStrings.TagRUD_NewTagNameValidationErrorHashChar;
                e.Cancel = true;
                return;
            }
            // Split() with no arguments breaks on any whitespace and keeps empty pieces, and the
            // count is taken over those pieces: "pH value" gives 2 and is rejected, " pH" with a
            // leading space gives 2, while "pH" or an empty box gives 1 and passes.
            char[] punctuation = newTag.Where(char.IsPunctuation).Distinct().ToArray();
            if (newTag.Split().Select(x => x.Trim(punctuation)).Count() != 1)
            {
                (sender as TextEdit).ErrorText = PublicLocalizationStrings.TagRUD_NewTagNameValidationError;
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// This event is used to trigger <see cref="simpleButtonOK"/> recheck functionalities,
        /// when the data of <see cref="treeListTagCollection"/> changes.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">arguments.</param>
        private void TreeListTagCollection_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            // This event fires before the edit is committed, so the new value is written into the
            // node first; otherwise GetResultDataFromControls below would read the old check
            // state.
            e.Node.SetValue(e.Column, e.Value);
            // Toggling the root applies the same value to its direct children, which are all the
            // tags because the tree has only two levels.
            if (e.Node.Level == 0)
            {
                foreach (object node in e.Node.Nodes)
                {
                    (node as TreeListNode).SetValue(e.Column, e.Value);
                }
            }
            // After the mode check, the root's check is set to whether any tag is selected:
            // checking one child checks the root, and unchecking the root clears every child so
            // the count is 0 and the root ends unchecked.
            GetResultDataFromControls();
            bool forwardingConditions = SelectedTags.Count > 0;
            // Filter accepts any selection, Delete needs at least one tag, and Rename needs a tag
            // plus a non-empty name.
            switch (UIMode)
            {
                case TagOperations.Filter:
                    simpleButtonOK.Enabled = true;
                    break;
                case TagOperations.Rename:
                    simpleButtonOK.Enabled = forwardingConditions && !string.IsNullOrEmpty(NewTagsName);
                    break;
                case TagOperations.Delete:
                    simpleButtonOK.Enabled = forwardingConditions;
                    break;
            }
            //if any node has been changed, we need to change the state of the topmost node to match by setting it and bubbling changes to the rootnode
            treeListTagCollection.Nodes?.FirstNode?.SetValue(e.Column, forwardingConditions);
        }

        /// <summary>
        /// Creates new <see cref="TreeListNode"/>.
        /// </summary>
        /// <param name="nodeName">node name.</param>
        /// <param name="selectedStatus">node selection status.</param>
        /// <param name="parent">node parent.</param>
        /// <returns><see cref="TreeListNode"/> result of the operation.</returns>
        private TreeListNode AddNode(string nodeName, bool selectedStatus, TreeListNode parent)
        {
            // AppendNode with a null parent creates a top-level node; with the root as parent it
            // creates a tag row. HasChildren is set explicitly so the root can expand and tag rows
            // cannot.
            TreeListNode newNode = treeListTagCollection.AppendNode(null, parent);
            if (parent is null)
            {
                newNode.HasChildren = true;
            }
            else
            {
                newNode.HasChildren = false;
            }
            newNode.SetValue(treeListColumnName, nodeName);
            // Select always receives a bool here, which GetResultDataFromControls casts without a
            // null check.
            newNode.SetValue(treeListColumnSelect, selectedStatus);
            return newNode;
        }

        /// <summary>
        /// Used by designer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the form. Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed, otherwise false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base call handles the form and its
            // controls.
            if (disposing && (components is not null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Method for designer support - do not modify the contents of this method with the code form.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.treeListTagCollection = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditDeleteHashChar = new DevExpress.XtraEditors.CheckEdit();
            this.textEditNewTagName = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemDeleteHashChar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemNewTagName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemTagCollection = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListTagCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeleteHashChar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewTagName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteHashChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNewTagName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTagCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.treeListTagCollection);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.simpleButtonOK);
            this.layoutControl1.Controls.Add(this.checkEditDeleteHashChar);
            this.layoutControl1.Controls.Add(this.textEditNewTagName);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(8);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1416, 19, 1438, 1222);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1341, 928);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // treeListTagCollection
            // 
            this.treeListTagCollection.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnSelect});
            this.treeListTagCollection.Location = new System.Drawing.Point(12, 12);
            this.treeListTagCollection.Name = "treeListTagCollection";
            this.treeListTagCollection.OptionsNavigation.UseBandsAdvHorzNavigation = false;
            this.treeListTagCollection.OptionsNavigation.UseBandsAdvVertNavigation = false;
            this.treeListTagCollection.OptionsView.ShowIndicator = false;
            this.treeListTagCollection.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.treeListTagCollection.Size = new System.Drawing.Size(1317, 739);
            this.treeListTagCollection.TabIndex = 8;
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.FieldName = "treeListColumnName";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowEdit = false;
            this.treeListColumnName.OptionsFilter.AllowFilter = false;
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            this.treeListColumnName.Width = 971;
            // 
            // treeListColumnSelect
            // 
            this.treeListColumnSelect.Caption = "Select";
            this.treeListColumnSelect.ColumnEdit = this.repositoryItemCheckEdit1;
            this.treeListColumnSelect.FieldName = "treeListColumnSelect";
            this.treeListColumnSelect.Name = "treeListColumnSelect";
            this.treeListColumnSelect.OptionsFilter.AllowFilter = false;
            this.treeListColumnSelect.Visible = true;
            this.treeListColumnSelect.VisibleIndex = 1;
            this.treeListColumnSelect.Width = 341;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(1120, 862);
            this.simpleButtonCancel.Margin = new System.Windows.Forms.Padding(8);
            this.simpleButtonCancel.MaximumSize = new System.Drawing.Size(209, 54);
            this.simpleButtonCancel.MinimumSize = new System.Drawing.Size(209, 54);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(209, 54);
            this.simpleButtonCancel.StyleController = this.layoutControl1;
            this.simpleButtonCancel.TabIndex = 4;
            this.simpleButtonCancel.Text = "&Cancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.SimpleButtonCancel_Click);
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonOK.Enabled = false;
            this.simpleButtonOK.Location = new System.Drawing.Point(907, 862);
            this.simpleButtonOK.Margin = new System.Windows.Forms.Padding(8);
            this.simpleButtonOK.MaximumSize = new System.Drawing.Size(209, 54);
            this.simpleButtonOK.MinimumSize = new System.Drawing.Size(209, 54);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(209, 54);
            this.simpleButtonOK.StyleController = this.layoutControl1;
            this.simpleButtonOK.TabIndex = 5;
            this.simpleButtonOK.Text = "&OK";
            this.simpleButtonOK.Click += new System.EventHandler(this.SimpleButtonOK_Click);
            // 
            // checkEditDeleteHashChar
            // 
            this.checkEditDeleteHashChar.Location = new System.Drawing.Point(12, 809);
            this.checkEditDeleteHashChar.Name = "checkEditDeleteHashChar";
            this.checkEditDeleteHashChar.Properties.Caption = "Delete hash chars only";
            this.checkEditDeleteHashChar.Size = new System.Drawing.Size(1317, 49);
            this.checkEditDeleteHashChar.StyleController = this.layoutControl1;
            this.checkEditDeleteHashChar.TabIndex = 6;
            // 
            // textEditNewTagName
            // 
            this.textEditNewTagName.Location = new System.Drawing.Point(187, 755);
            this.textEditNewTagName.Name = "textEditNewTagName";
            this.textEditNewTagName.Size = new System.Drawing.Size(1142, 50);
            this.textEditNewTagName.StyleController = this.layoutControl1;
            this.textEditNewTagName.TabIndex = 7;
            this.textEditNewTagName.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.TextEditNewTagName_EditValueChanging);
            this.textEditNewTagName.Validating += new System.ComponentModel.CancelEventHandler(this.TextEditNewTagName_Validating);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCancel,
            this.layoutControlItemOK,
            this.emptySpaceItem2,
            this.layoutControlItemDeleteHashChar,
            this.layoutControlItemNewTagName,
            this.layoutControlItemTagCollection});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1341, 928);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.simpleButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(1108, 850);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(213, 58);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.Control = this.simpleButtonOK;
            this.layoutControlItemOK.Location = new System.Drawing.Point(895, 850);
            this.layoutControlItemOK.Name = "layoutControlItemOK";
            this.layoutControlItemOK.Size = new System.Drawing.Size(213, 58);
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 850);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(895, 58);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemDeleteHashChar
            // 
            this.layoutControlItemDeleteHashChar.Control = this.checkEditDeleteHashChar;
            this.layoutControlItemDeleteHashChar.Location = new System.Drawing.Point(0, 797);
            this.layoutControlItemDeleteHashChar.Name = "layoutControlItemDeleteHashChar";
            this.layoutControlItemDeleteHashChar.Size = new System.Drawing.Size(1321, 53);
            this.layoutControlItemDeleteHashChar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDeleteHashChar.TextVisible = false;
            this.layoutControlItemDeleteHashChar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemNewTagName
            // 
            this.layoutControlItemNewTagName.Control = this.textEditNewTagName;
            this.layoutControlItemNewTagName.Location = new System.Drawing.Point(0, 743);
            this.layoutControlItemNewTagName.Name = "layoutControlItemNewTagName";
            this.layoutControlItemNewTagName.Size = new System.Drawing.Size(1321, 54);
            this.layoutControlItemNewTagName.Text = "New tag name";
            this.layoutControlItemNewTagName.TextSize = new System.Drawing.Size(172, 33);
            this.layoutControlItemNewTagName.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemTagCollection
            // 
            this.layoutControlItemTagCollection.Control = this.treeListTagCollection;
            this.layoutControlItemTagCollection.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTagCollection.Name = "layoutControlItemTagCollection";
            this.layoutControlItemTagCollection.Size = new System.Drawing.Size(1321, 743);
            this.layoutControlItemTagCollection.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTagCollection.TextVisible = false;
            // 
            // TagRUDForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(1341, 928);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1200, 650);
            this.Name = "TagRUDForm";
            this.Text = "Select tags to filter EL entities";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListTagCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDeleteHashChar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNewTagName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteHashChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNewTagName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTagCollection)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        /// <summary>
        /// The designer sets it disabled with DialogResult OK; InitializeControls and the change
        /// handlers toggle Enabled per mode.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Visible only in Delete mode; its Checked state becomes DeleteHashChars.
        /// </summary>
        private CheckEdit checkEditDeleteHashChar;
        /// <summary>
        /// Visible only in Rename mode; its text becomes NewTagsName.
        /// </summary>
        private TextEdit textEditNewTagName;
        /// <summary>
        /// Hidden by the designer; InitializeControls shows it only for Delete.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDeleteHashChar;
        /// <summary>
        /// Hidden by the designer; InitializeControls shows it only for Rename.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemNewTagName;
        /// <summary>
        /// Holds one root node and one child per tag, with a read-only Name column and an editable
        /// Select column.
        /// </summary>
        private TreeList treeListTagCollection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemTagCollection;
        private TreeListColumn treeListColumnName;
        /// <summary>
        /// Edited through repositoryItemCheckEdit1; its cells hold bool values written by AddNode
        /// or the change handler.
        /// </summary>
        private TreeListColumn treeListColumnSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
