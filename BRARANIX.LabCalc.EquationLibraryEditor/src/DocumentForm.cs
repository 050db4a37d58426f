/*
 * Shows one equation library as a tree (storage, sections, channels, conditions, and an equation
 * leaf under a condition) and lets the user edit it. Each tree node keeps its model entity in Tag,
 * and child nodes are only created the first time a node is expanded. Before the context menu
 * opens, and when Delete is pressed, EnableMenuItems recomputes the Menu*Enabled flags from the
 * focused node, the selection and the mode. Create, rename, delete, copy, cut, paste and
 * break-link go through ELReusableOperations or the entity clipboard helpers, and then the
 * affected tree nodes are patched by hand. Focus and selection changes are reported through
 * CurrentNodeChanged and MultipleNodesSelected. Closing the form offers to save; a document stored
 * under the temp folder must be saved to a new path and its temp file is then deleted.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Environment;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.XtraTreeList.ViewInfo;
using BRARANIX.LabCalc.TestData.Cache;
using System.Linq;
using System;
using DevExpress.XtraSplashScreen;
using BRARANIX.LabCalc.TestData.DataModel;
using Trace = System.Diagnostics.Trace;
using DevExpress.XtraBars;
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using System.ComponentModel;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class DocumentForm : XtraForm
    {
        /// <summary>
        /// Core whose Logger receives this form's warnings and errors. The first constructor takes
        /// the application-wide instance; the second takes it from the storage.
        /// </summary>
        private Environment.Core core;
        /// <summary>
        /// Source of the library. Its Connection is the document's file path, and it provides Save,
        /// Flatten, EncryptFile, the patch stack and the property list read by IsChanged.
        /// </summary>
        private IEquationAccessor accessor;
        /// <summary>
        /// Created in code by InitializeComponents, not by the designer. Every handler and public
        /// member works on this one instance, so it must exist before any handler is attached.
        /// </summary>
        private EquationEntityTreeList treeList;
        /// <summary>
        /// Distinct entities of the current multi-selection. HandleMultipleNodesSelection rebuilds
        /// it from scratch on each call and passes it to MultipleNodesSelected.
        /// </summary>
        private List<EquationStorageEntity> entityCollection;
        /// <summary>
        /// Maps each icon kind to an icon file name. InitializeComponents passes the names to the
        /// image loader in this order, and GetIconId returns a kind's position in this list, which
        /// the context menu uses as an index into imageList, so the order of the entries matters.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>
        {
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.InvalidStatus, "InvalidStatus.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SingleFileStorage,"EquationStorageFile.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.MultipleFileStorage,"EquationStorageMultiFiles.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Section, "EquationSection.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SectionWithScv,"EquationSectionSCV.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Channel,"EquationChannel.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.LeafChannel, "EquationChannelLeaf.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ScalarCondition, "EquationConditionScalar.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorCondition, "EquationConditionVector.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.EquationOfCondition, "EquationOfCondition.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ConditionLinked, "EquationConditionLinked.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.EquationOfConditionLinked, "EquationOfConditionLinked.ico"),
              new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorConditionLinked, "VectorConditionLinked.ico"),
              new Tuple<TreeViewIconTypes,string>(TreeViewIconTypes.MultipleSelection, "MultipleSelection.ico")
            };

        /// <summary>
        /// Wait form shown while delete, copy and paste run. Each of those paths closes it again in
        /// a finally block if it is still visible.
        /// </summary>
        private SplashScreenManager splashScreen;
        /// <summary>
        /// One argument object reused for the delete confirmation and the validation prompts.
        /// Caption, text and buttons are overwritten before each show, and its Showing handler
        /// makes the text bold and hides the control box.
        /// </summary>
        private XtraMessageBoxArgs messageBoxArgs;
        /// <summary>
        /// Only its caption is set, in TreeList_DeleteNodes.
        /// </summary>
        private XtraDialogArgs dialogArgs;
        private EquationStorage storage;
        /// <summary>
        /// Set in InitializeTree to true when the accessor has at least one patch in its stack.
        /// </summary>
        private bool isMultipleFileStorage;
        /// <summary>
        /// Logical expression given to the next entity created from a placeholder node.
        /// TreeList_CreateNewNode stores its argument here, and AssignNodeTag passes it to
        /// MakeNewEquatioEntity when the editor commits the new name.
        /// </summary>
        private string logicalExpression = Environment.Settings.Constants.EL.ExpressionIf;
        /// <summary>
        /// Completion data for the editors. It is reloaded from the storage after structural
        /// changes and passed along with every CurrentNodeChanged event.
        /// </summary>
        private IntelliSenseProviderAccessor intelliSenseProvider;
        /// <summary>
        /// Changed only by SetReadOnlyMode. While true, editing, renaming and most menu commands
        /// are limited to nodes that IsNodeEditable accepts.
        /// </summary>
        private bool isReadOnlyMode;
        /// <summary>
        /// URIs of entities that stay editable in read-only mode. Channels added while a tag filter
        /// is active and entities created through the editor are added here. InitializeTree clears
        /// it.
        /// </summary>
        private HashSet<string> editableNodeUris = new HashSet<string>();

        /// <summary>
        /// True when every selected entity has the same EntityType. HasCopy and the Delete menu
        /// depend on it. It is reset to false when a selection change starts and when the form
        /// closes, and it is false while only the root is selected.
        /// </summary>
        public bool EntityOfSameType { get; private set; } = true;

        /// <summary>
        /// Raised with the current node, the completion provider and whether at most one node is
        /// selected. This happens after init, focus, selection, rename, break-link and URI
        /// navigation.
        /// </summary>
        public event EventHandler<EntityNodeEventArgs> CurrentNodeChanged;
        /// <summary>
        /// Raised by HandleMultipleNodesSelection only when more than one tree node is selected.
        /// The list holds distinct entities, so it can contain a single entity.
        /// </summary>
        public event Action<List<EquationStorageEntity>> MultipleNodesSelected;

        /// <summary>
        /// The bool is true for Tab and false for Shift+Tab, and the form itself is passed as the
        /// second argument.
        /// </summary>
        public event Action<bool /* is TAB pressed */, DocumentForm> TabKeyPressed;

        public DocumentForm(IEquationAccessor accessor)
        {
            this.accessor = accessor;
            // The core is the application-wide instance, which is also given to the storage.
            this.core = Environment.Core.Instance;
            // Builds the storage model over the given accessor. The tree itself is not filled
            // until InitializeTree runs.
            this.storage = EquationStorage.GetEquationStorage(this.accessor, Environment.Core.Instance);
            InitializeComponents();
            // treeList only exists once InitializeComponents has run, so the cell-style handler is
            // attached after that call. In read-only mode the handler shows locked nodes in bold
            // italic.
            treeList.NodeCellStyle += TreeList_NodeCellStyle;
        }

        public DocumentForm(EquationStorage storage)
        {
            if (storage == null)
            {
                XtraMessageBox.Show("EquationStorage can not be null.", "Argument error.",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Accessor and core come from the storage, so this form and the storage always share
            // the same connection and logger.
            accessor = storage.Provider;
            core = storage.Core;
            this.storage = storage;
            InitializeComponents();
            treeList.NodeCellStyle += TreeList_NodeCellStyle;
        }

        public TreeList TreeList => treeList;

        /// <summary>
        /// Live list owned by the tree. TreeFilterChange replaces its contents, and
        /// TreeList_AddNode reads it to hide channels that do not match.
        /// </summary>
        public List<string> FilterTags => treeList.FilterTags;

        public EquationStorage Storage => storage;

        /// <summary>
        /// Dirty state of the document. A null accessor means not changed. If the accessor returns
        /// any properties for the empty name, the value of the one named DirtyFlag decides;
        /// otherwise the tree's own IsChanged flag is used.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (accessor == null)
                {
                    return false;
                }

                accessor.GetProperties(string.Empty, PropertyKind.All, out var properties);

                if (properties != null && properties.Length > 0)
                {
                    return (bool)Array.Find(properties, p => p.Name == "DirtyFlag").Value;
                }
                else
                {
                    return treeList.IsChanged;
                }
            }
        }

        /// <summary>
        /// A document counts as temporary when its connection path contains the system temp path
        /// anywhere, for example a library under the folder returned by Path.GetTempPath. A null
        /// accessor also counts as temporary.
        /// </summary>
        public bool IsTempFile
        {
            get
            {
                if (accessor == null)
                {
                    return true;
                }

                return accessor.Connection.Contains(Path.GetTempPath());
            }
        }

        /// <summary>
        /// Tab caption. InitializeTree sets it, and TreeFilterChange builds the window text from
        /// it.
        /// </summary>
        public string DocName { get; private set; }

        /// <summary>
        /// All Menu*Enabled flags are written only by EnableMenuItems (and some are reset on
        /// close). Default, Else and BreakLink are set only for some entity kinds, so for other
        /// kinds they keep their previous value.
        /// </summary>
        public bool MenuElseEnabled { get; private set; }

        public bool MenuNewEnabled { get; private set; }

        public bool MenuDefaultEnabled { get; private set; }

        public bool MenuIfEnabled { get; private set; }

        public bool MenuDeleteEnabled { get; private set; }

        public bool MenuCopyEnabled { get; private set; }

        public bool MenuCutEnabled { get; private set; }

        public bool MenuPasteEnabled { get; private set; }

        public bool MenuBreakLinkEnabled { get; private set; }

        public IEquationAccessor EquationAccessor => accessor;

        /// <summary>
        /// Shown in the save prompt when the form closes.
        /// </summary>
        public string FullFilePath => EquationAccessor.Connection;

        public Environment.Core Core => core;

        public bool IsReadOnlyMode => isReadOnlyMode;

        /// <summary>
        /// Once a flatten has set this, XtraTreeListFormFormClosing returns at once without asking
        /// whether to save.
        /// </summary>
        private bool SavedAs { get; set; }

        /// <summary>
        /// Initializes the tree view and draws tree. 
        /// </summary>
        /// <param name="documentName">The tab caption.</param>
        /// <returns>Returns non-empty string message if error occured.</returns>
        public string InitializeTree(string documentName)
        {
            string initResult = string.Empty;
            List<string> errMsgs = new List<string>();

            try
            {
                // A second call on a tree that already has nodes returns a localized error and
                // changes nothing.
                if (treeList.Nodes.Count > 0)
                {
                    return Environment.Localizaton.Strings.ELUI_TreeAlreadyInitialized;
                }

                // Editable URIs belong to the previous tree and are rebuilt as nodes are added.
                editableNodeUris.Clear();
                this.DocName = documentName;
                this.Text = DocName;

                // Dependency problems are collected rather than thrown. They are logged further
                // down, and the caller gets one summary message that points to the trace folder.
                storage.InitializeDependencies(out errMsgs);
                // Any patch in the accessor's stack marks the document as built from multiple
                // files.
                isMultipleFileStorage = accessor.StackOfPatches.Length > 0;

                // Tree changes are bracketed by BeginUpdate and EndUpdate, so the tree repaints
                // only once after they are done.
                treeList.BeginUpdate();

                // A calc set is fully read-only in the tree. EnableMenuItems and HasPaste also
                // check IsCalcSet to turn off the editing commands.
                if (storage.IsCalcSet)
                {
                    treeList.OptionsBehavior.ReadOnly = true;
                }

                treeList.ToolTipController = this.toolTipController;
                treeList.ClearNodes();

                // Only the root node is created here. TreeList_AddNode marks it as having
                // children, so its sections are created later by TreeList_BeforeExpand when the
                // user first expands it.
                var node = TreeList_AddNode(storage) as EquationEntityTreeListNode;
                treeList.EndUpdate();
                // Completions are rebuilt from the freshly initialized storage, before listeners
                // get the root node.
                intelliSenseProvider.ReloadIntelliSenseProviderData(storage);
                // Listeners receive the root as the current node. The third argument is true
                // unless more than one node is selected.
                CurrentNodeChanged?.Invoke(treeList, new EntityNodeEventArgs(node, intelliSenseProvider, treeList.Selection.Count <= 1, null));

                treeList.OptionsClipboard.AllowCopy = DefaultBoolean.True;

                // Each dependency message goes to the log. The return value only names the trace
                // folder where they can be read.
                if (errMsgs.Count > 0)
                {
                    foreach (string msg in errMsgs)
                    {
                        Core.Logger.WriteLogMessage(LogMessageType.LIB_EL_QUERY, LogLevel.Error, msg);
                    }

                    initResult = string.Format(Environment.Localizaton.Strings.TreeInitErrors,
                        Deployment.GetPathToTraceFolder(Environment.Core.Instance.ApplicationSettings.KeyInstanceName));
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is returned as text rather than thrown; the method does not show it
                // to the user.
                initResult = ex.Message;
            }

            return initResult;
        }

        /// <summary>
        /// Replaces the filter tags, re-filters the nodes and changes the colours and caption to
        /// show whether a filter is active. A null or empty list removes the filter.
        /// </summary>
        public void TreeFilterChange(List<string> tagsToFilter)
        {
            treeList.FilterTags.Clear();

            if (tagsToFilter != null)
            {
                treeList.FilterTags.AddRange(tagsToFilter);
            }

            // The row and empty-area background use one colour while any tag filter is active and
            // a grey when none is.
            Color color = treeList.FilterTags.Count > 0 ?
                Color.FromArgb(26, 89, 133) :
                Color.FromArgb(100, 100, 100);

            // Filters the nodes already in the tree. Channels created later by lazy expansion are
            // filtered in TreeList_AddNode instead.
            treeList.FilterNodes();
            treeList.Appearance.Empty.BackColor = color;
            treeList.Appearance.Row.BackColor = color;
            // With a filter active the caption is DocName put into the BracedFiltered0 format
            // string; without one it is DocName alone.
            this.Text = treeList.FilterTags.Count > 0 ?
                string.Format(Environment.Localizaton.Strings.BracedFiltered0, DocName) :
                DocName;

            treeList.Invalidate();
        }

        /// <summary>
        /// Compare equation accessor with <paramref name="obj"/>.
        /// </summary>
        /// <param name="obj">Equation accessor.</param>
        /// <returns>Returns:
        /// - true if equation accessors are the same;
        /// - false if equation accessors are different.</returns>
        public bool CompareEquationAccessors(object obj)
        {
            var document = obj as DocumentForm;

            if (document == null)
            {
                return false;
            }

            // Two documents count as the same when the hashes built from their patch connections
            // and main connection are equal. Because the hash depends on order, the same patches
            // in a different order give a different result.
            if (GetEquationAccessorHash() != document.GetEquationAccessorHash())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recomputes the Menu*Enabled flags from the focused node, the selection, read-only mode
        /// and calc-set state. Without a focused entity it returns at once and the flags keep their
        /// old values.
        /// </summary>
        public void EnableMenuItems()
        {
            EquationEntityTreeListNode focusedNode = treeList.FocusedNode as EquationEntityTreeListNode;
            if (focusedNode == null || focusedNode.Tag == null)
            {
                return;
            }

            bool editable = IsNodeEditable();
            bool isNewAllowed = IsNewAllowed();
            // New needs a single selected node and a document that is not a calc set, in addition
            // to IsNewAllowed.
            MenuNewEnabled = isNewAllowed && !(treeList?.Selection?.Count > 1) && !storage.IsCalcSet;            
            // Delete also needs all selected entities to be of one type, and it is never offered
            // for the root storage.
            MenuDeleteEnabled = !storage.IsCalcSet && editable && EntityOfSameType
                && (!(focusedNode.Tag is EquationStorage));
            MenuIfEnabled = !storage.IsCalcSet && editable;
            // Copy is allowed for any non-root entity while the selection is of one type. Cut adds
            // the editable and calc-set checks.
            MenuCopyEnabled = HasCopy(focusedNode.Tag as EquationStorageEntity);
            MenuCutEnabled = !storage.IsCalcSet && editable && HasCopy(focusedNode.Tag as EquationStorageEntity);
            // Paste depends on whether the entity type on the clipboard can become a child of the
            // focused entity (see HasPaste).
            MenuPasteEnabled = editable && HasPaste(focusedNode.Tag as EquationStorageEntity);
            // A channel can have at most one Default and one Else condition. For example, a
            // channel with If and Else children gets Default enabled and Else disabled.
            if (focusedNode.Tag is EquationChannel channel)
            {
                if (channel.Conditions.Count > 0)
                {
                    List<EquationConditionType> types = new List<EquationConditionType>();
                    foreach (var condition in channel.Conditions)
                    {
                        types.Add(condition.ConditionType);
                    }

                    MenuDefaultEnabled = !storage.IsCalcSet && editable && !types.Contains(EquationConditionType.Default);
                    MenuElseEnabled = !storage.IsCalcSet && editable && !types.Contains(EquationConditionType.Else);
                }
                else
                {
                    MenuElseEnabled = !storage.IsCalcSet && editable;
                    MenuDefaultEnabled = !storage.IsCalcSet && editable;
                }
            }

            // Default is never offered below a condition.
            if (focusedNode.Tag is EquationCondition condition1)
            {
                MenuDefaultEnabled = false;

                // A Default condition cannot get child conditions. The early return leaves the
                // Else and BreakLink flags from the previous call unchanged.
                if (condition1.ConditionType == EquationConditionType.Default)
                {
                    MenuNewEnabled = false;
                    return;
                }

                // A linked condition can have its link broken, but it cannot get new child
                // conditions while it is linked.
                if (condition1.LinkedTo != null)
                {
                    MenuBreakLinkEnabled = !storage.IsCalcSet;
                    MenuNewEnabled = false;
                }
                else
                {
                    MenuBreakLinkEnabled = false;
                    MenuNewEnabled = !storage.IsCalcSet && editable;
                }

                List<EquationConditionType> types = new List<EquationConditionType>();

                // As with channels, a condition can get an Else child only if it has none yet.
                if (condition1.Conditions.Count > 0)
                {
                    foreach (var c in condition1.Conditions)
                    {
                        types.Add(c.ConditionType);
                    }

                    MenuElseEnabled = !storage.IsCalcSet && editable && !types.Contains(EquationConditionType.Else);
                }
                else
                {
                    MenuElseEnabled = !storage.IsCalcSet && editable;
                }
            }
        }

        /// <summary>
        /// Adds a placeholder node under the focused entity, with a generated name, and opens its
        /// editor. The model entity is created only when the editor is validated: ValidatingEditor
        /// sees a node without a Tag and calls AssignNodeTag. The expression decides which kind of
        /// condition is created; the empty default is used for sections and channels.
        /// </summary>
        public void TreeList_CreateNewNode(string expression = "")
        {
            EquationEntityTreeListNode currentNode = treeList.FocusedNode as EquationEntityTreeListNode;
            if (currentNode == null) return;

            EquationStorageEntity focusedNode = currentNode.Tag as EquationStorageEntity;
            if (focusedNode == null) return;

            // Expanding first loads the existing children lazily, so the new node is added after
            // them. Clearing BeforeExpand then stops a later expand from loading those children a
            // second time.
            currentNode.Expand();
            currentNode.BeforeExpand = false;

            string itemName;
            // The child kind follows from the parent: storage gives a section, section gives a
            // channel, and channel or condition gives a condition. CreateItemName derives the name
            // from the parent and the localized base word.
            switch (focusedNode.EntityType)
            {
                case EquationEntity.Storage:
                    itemName = ELReusableOperations.CreateItemName(focusedNode, Environment.Localizaton.Strings.Section);
                    break;

                case EquationEntity.Section:
                    itemName = ELReusableOperations.CreateItemName(focusedNode, Environment.Localizaton.Strings.Channel);
                    break;

                case EquationEntity.Channel:
                    itemName = ELReusableOperations.CreateItemName(focusedNode, Environment.Localizaton.Strings.Condition);
                    break;

                case EquationEntity.Condition:
                    itemName = ELReusableOperations.CreateItemName(focusedNode, Environment.Localizaton.Strings.Condition);
                    break;

                default:
                    itemName = Environment.Localizaton.Strings.NewItem;
                    break;
            }

            // Must be stored before the node is added, because AssignNodeTag reads it when the
            // edit is committed.
            logicalExpression = expression;
            var node = treeList.AppendNode(new object[] { itemName }, currentNode);

            if (node != null)
            {
                // The placeholder is enabled for editing, focused and selected, so that
                // ShownEditor and ValidatingEditor work on this node.
                treeList.AllowShowingEditor = true;
                treeList.SetFocusedNode(node);
                treeList.SelectNode(node);
                treeList.ShowEditor();
            }
        }

        /// <summary>
        /// Deletes the focused node, or the whole selection, after a confirmation that counts the
        /// channel references that will be affected. Entities that ELReusableOperations.Deletion
        /// fails to delete are kept in the tree and listed in a message form. The remaining nodes
        /// are removed from the tree, and condition nodes left without children get their equation
        /// leaf back.
        /// </summary>
        public void TreeList_DeleteNodes()
        {
            try
            {
                dialogArgs.Caption = $"{Environment.Localizaton.Strings.Delete} - {Environment.Localizaton.Strings.LibraryEditor}";
                messageBoxArgs.Caption = $"{Environment.Localizaton.Strings.Delete} - {Environment.Localizaton.Strings.LibraryEditor}";

                List<TreeListNode> nodesToDelete = new List<TreeListNode>();
                List<EquationStorageEntity> parentsToDelete = new List<EquationStorageEntity>();

                // With at most one node selected only the focused node is deleted; otherwise every
                // selected node is.
                if (treeList.Selection.Count <= 1)
                {
                    nodesToDelete.Add(treeList.FocusedNode);
                }
                else
                {
                    nodesToDelete.AddRange(treeList.Selection);
                }

                int splClSection = 0;

                var sb = new System.Text.StringBuilder();
                // The message names the type of the first node only, and it assumes that node's
                // Tag is an entity.
                EquationEntity firstEntityType = (nodesToDelete[0].Tag as EquationStorageEntity).EntityType;

                foreach (var nodeToDelete in nodesToDelete)
                {
                    var tag = nodeToDelete.Tag as EquationStorageEntity;
                    if (tag == null)
                    {
                        continue;
                    }

                    // An equation leaf has the same Tag as its condition, so selecting both still
                    // lists the entity only once.
                    if (parentsToDelete.Contains(tag))
                    {
                        continue;
                    }

                    EquationEntity ese = tag.EntityType;
                    switch (ese)
                    {
                        // Linked conditions are put at the front of the list and unlinked ones at
                        // the end, so Deletion receives all linked conditions first.
                        case EquationEntity.Condition:
                            if ((tag as EquationCondition).LinkedTo != null)
                            {
                                parentsToDelete.Insert(0, tag);
                            }
                            else
                            {
                                parentsToDelete.Add(tag);
                            }
                            break;
                        // Channels without references go to the front. A referenced channel goes
                        // to the end, and its reference count is added to the total; for example,
                        // a channel used by 3 other channels adds 3 and one detail line.
                        case EquationEntity.Channel:
                            EquationChannel eCond = tag as EquationChannel;
                            if (eCond.ReferencedByChannels.Count == 0)
                            {
                                parentsToDelete.Insert(0, eCond);
                            }
                            else
                            {
                                var spCond = eCond.ReferencedByChannels.Count;
                                splClSection += spCond;

                                sb.AppendLine(string.Format(Environment.Localizaton.Strings.dependenciesforthechannel12, spCond, eCond.Section.Name, eCond.Name));

                                parentsToDelete.Add(eCond);
                            }

                            break;
                        // A section's count is the sum over its channels. For example, channels
                        // with 1 and 2 references give 3 for that section and one detail line.
                        case EquationEntity.Section:
                            parentsToDelete.Add(tag);

                            EquationSection eSection = tag as EquationSection;

                            int splCl = 0;
                            foreach (EquationChannel ch in eSection.Channels)
                            {
                                int z = ch.ReferencedByChannels.Count;
                                splCl += z;
                                splClSection += z;
                            }

                            if (splCl > 0)
                            {
                                sb.AppendLine(string.Format(Environment.Localizaton.Strings.dependenciesforthesection1, splCl, eSection.Name));
                            }

                            break;
                    }
                }
                string message;
                // Format arguments: number of entities, name of the first entity type, and total
                // references. The detail lines are added only when that total is above zero.
                message = string.Format(Environment.Localizaton.Strings.DeleteNodes, parentsToDelete.Count, firstEntityType.ToString(), splClSection.ToString());
                if (splClSection > 0)
                {
                    message = message + "\r\n\r\n" + sb.ToString();
                }

                messageBoxArgs.Text = message;
                messageBoxArgs.Icon = System.Drawing.SystemIcons.Question;
                messageBoxArgs.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };

                // Only OK deletes. Cancel goes straight on to the selection reset below.
                if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.OK)
                {
                    splashScreen.ShowWaitForm();
                    splashScreen.SetWaitFormCaption(Environment.Localizaton.Strings.PleaseWait);
                    splashScreen.SetWaitFormDescription(Environment.Localizaton.Strings.Delete);

                    // Returns error text, plus a map from each entity that could not be deleted to
                    // its reason.
                    var err = ELReusableOperations.Deletion(parentsToDelete, out var deletionResult);

                    if (splashScreen.IsSplashFormVisible)
                    {
                        splashScreen.CloseWaitForm();
                    }

                    if (!string.IsNullOrEmpty(err))
                    {
                        // Nodes whose entity could not be deleted are dropped from the removal
                        // list, so they stay in the tree. j is not incremented after a removal,
                        // because the next node has moved into index j.
                        if (deletionResult != null && deletionResult.Count > 0)
                        {
                            foreach (var kvp in deletionResult)
                            {
                                for (int j = 0; j < nodesToDelete.Count;)
                                {
                                    var toDeleteNode = nodesToDelete[j].Tag as EquationStorageEntity;
                                    if (toDeleteNode != null)
                                    {
                                        if (kvp.Key != null)
                                        {
                                            if (toDeleteNode.Equals(kvp.Key))
                                            {
                                                nodesToDelete.Remove(nodesToDelete[j]);
                                                continue;
                                            }
                                        }
                                    }

                                    j++;
                                }
                            }
                        }

                        // Every failure reason becomes a detail line in one error dialog.
                        if (deletionResult != null && deletionResult.Count > 0)
                        {
                            MessageForm messageForm = new MessageForm(err);
                            foreach (KeyValuePair<EquationStorageEntity, string> kvp in deletionResult)
                            {
                                messageForm.DetailsModel.Add(kvp.Value.ToString());
                            }

                            messageForm.MessageIcon = IconSelector.Error;
                            messageForm.Text = Environment.Localizaton.Strings.Delete;
                            messageForm.ShowDialog();
                        }
                    }

                    if (nodesToDelete.Count > 0)
                    {
                        for (int hh = 0; hh < nodesToDelete.Count; hh++)
                        {
                            EquationEntityTreeListNode ollNode = null;
                            var toRemoveNode = nodesToDelete[hh] as EquationEntityTreeListNode;
                            var parentNode = toRemoveNode?.ParentNode as EquationEntityTreeListNode;

                            // A node without a parent, such as the root, ends the whole method
                            // here. The finally block still closes the wait form and repaints.
                            if(parentNode == null)
                            {
                                return;
                            }

                            treeList.BeginDelete();

                            // The node is removed on its own when its parent is being deleted as
                            // well, or when it has its own entity. An equation leaf has the same
                            // Tag as its condition, so the else branch removes both the leaf and
                            // the condition node.
                            if (nodesToDelete.Contains(parentNode) || nodesToDelete[hh].Tag != parentNode.Tag)
                            {
                                treeList.DeleteNode(nodesToDelete[hh]);
                                if (parentNode.Tag is EquationCondition)
                                {
                                    ollNode = parentNode;
                                }
                            }
                            else
                            {
                                ollNode = parentNode.ParentNode as EquationEntityTreeListNode;
                                treeList.DeleteNode(toRemoveNode);
                                treeList.DeleteNode(parentNode);
                            }

                            treeList.EndDelete();

                            // A parent left with no child nodes gets its equation leaf rebuilt. If
                            // that node is not a condition, the cast gives null and
                            // FillConditionEquation does nothing.
                            if (ollNode != null)
                            {
                                if (ollNode.Nodes.Count < 1)
                                {
                                    FillConditionEquation(ollNode.Tag as EquationCondition, ollNode);
                                }
                            }
                        }

                        // Names of deleted sections and channels must disappear from the
                        // completions.
                        intelliSenseProvider.ReloadIntelliSenseProviderData(storage);
                    }
                }

                // Runs after both OK and Cancel. Calling the selection handler directly updates
                // EntityOfSameType and notifies listeners about the new current node.
                treeList.Selection.UnselectAll();
                treeList.Invalidate();
                TreeList_SelectionChanged(TreeList, EventArgs.Empty);
                return;
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user gets no message.
                Core.Logger.WriteStdError("DocumentForm.TreeList_DeleteNodes: Error while deleting nodes. Exception: " + ex.Message);
            }
            finally
            {
                if (splashScreen.IsSplashFormVisible)
                {
                    splashScreen.CloseWaitForm();
                }

                treeList.Invalidate();
            }
        }

        /// <summary>
        /// Follows the path encoded in the URI. For each element it expands the node at the current
        /// parent URI, so lazy children are created, then extends the parent URI and looks for the
        /// target URI in the tree. The first time the target is found it is focused, selected and
        /// reported together with the text to highlight, and the loop stops.
        /// </summary>
        public void FocusNodeByUri(string uri, string textToHighlight)
        {
            try
            {
                var equationUri = new UriELHandler(uri);
                var uriElements = UriELHandler.Parse2(uri);

                string parentUri = Storage.Uri;

                foreach (var element in uriElements)
                {
                    var currentNode =
                        treeList.FindNode(n => n.Tag != null && (n.Tag as EquationStorageEntity).Uri == parentUri);
                    if (currentNode != null && !currentNode.Expanded)
                    {
                        currentNode.Expand();
                    }

                    // Adds the next path element to the parent URI, so the next pass expands one
                    // level deeper.
                    parentUri = equationUri.CombineWithParentUri(element, parentUri);
                    var nextNode = treeList.FindNode(n => n.Tag != null && (n.Tag as EquationStorageEntity).Uri == uri);

                    // The target only appears once its parent has been expanded, so the loop moves
                    // on to the next level.
                    if (nextNode == null) continue;

                    treeList.FocusedNode = nextNode;
                    treeList.ClearSelection();
                    treeList.SelectNode(nextNode);
                    CurrentNodeChanged?.Invoke(this,
                                               new EntityNodeEventArgs(nextNode as EquationEntityTreeListNode,
                                                                        intelliSenseProvider,
                                                                        oneNodeSelected: true,
                                                                        textToHighlight: textToHighlight));
                    break;
                }
            }
            catch (Exception ex)
            {
                // Parse or search errors are logged as warnings and also shown to the user.
                Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.GUI,
                                                                 LogLevel.Warning,
                                                                 ex.Message);
                XtraMessageBox.Show(ex.Message, Environment.Localizaton.Strings.EquationLibraryEditorName,
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns an empty string on success or error text on failure. With ask set, the user
        /// picks a file in SaveLibraryForm and the library is flattened there; otherwise the
        /// accessor saves in place. newFileName is the written path on success, the current
        /// connection when the dialog is cancelled, and empty on failure.
        /// </summary>
        public string SaveDocument(out string newFileName, bool ask = false)
        {
            newFileName = string.Empty;
            string saveResults = string.Empty;

            if (EquationAccessor == null)
            {
                return Environment.Localizaton.Strings.EmptyAccessor;
            }

            try
            {
                if (ask)
                {
                    var saveLibraryForm = new SaveLibraryForm(EquationAccessor);

                    if (saveLibraryForm != null)
                    {
                        saveLibraryForm.ShowInTaskbar = false;

                        if ((saveLibraryForm.ShowDialog(this) == DialogResult.OK) && !string.IsNullOrWhiteSpace(saveLibraryForm.File))
                        {
                            // The dirty flag and the new name change only when flattening
                            // succeeds.
                            saveResults = FlattenAll(saveLibraryForm.File);
                            if (string.IsNullOrWhiteSpace(saveResults))
                            {
                                treeList.IsChanged = false;
                                newFileName = saveLibraryForm.File;
                            }
                        }
                        else
                        {
                            // Cancelling gives an empty result together with the unchanged
                            // connection. XtraTreeListFormFormClosing checks for exactly this pair
                            // to detect the cancel.
                            newFileName = EquationAccessor.Connection;
                            return string.Empty;
                        }
                    }
                }
                else
                {
                    // Saves in place. The tree's dirty flag is cleared only when no error text
                    // comes back.
                    saveResults = EquationAccessor.Save();

                    if (string.IsNullOrWhiteSpace(saveResults))
                    {
                        treeList.IsChanged = false;
                        newFileName = EquationAccessor.Connection;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception becomes the returned text, with an empty file name.
                newFileName = string.Empty;
                saveResults = ex.Message;
            }

            return saveResults;
        }

        /// <summary>
        /// Returns EmptyAccessor text when there is no accessor; otherwise it returns the
        /// accessor's Flatten result unchanged. allowOverride is passed straight through.
        /// </summary>
        public string FlattenAll(string path, bool allowOverride = true)
        {
            if (EquationAccessor == null)
            {
                return Environment.Localizaton.Strings.EmptyAccessor;
            }

            string result = EquationAccessor.Flatten(path, allowOverride);
            // SavedAs is set only when Flatten succeeds. After that, closing the form never asks
            // to save.
            if (string.IsNullOrWhiteSpace(result))
            {
                SavedAs = true;
            }

            return result;
        }

        /// <summary>
        /// Calls the same accessor Flatten as FlattenAll. Unlike FlattenAll, it sets SavedAs
        /// whatever the result.
        /// </summary>
        public string FlattenSelected(string path, bool allowOverride = true)
        {
            if (EquationAccessor == null)
            {
                return Environment.Localizaton.Strings.EmptyAccessor;
            }

            string result = EquationAccessor.Flatten(path, allowOverride);
            SavedAs = true;

            return result;
        }

        /// <summary>
        /// Rebuilds the list of distinct selected entities, decides whether they all share the
        /// first one's EntityType, and raises MultipleNodesSelected when more than one tree node is
        /// selected. For example, a condition and its equation leaf give one entity but two nodes,
        /// so the event is raised with a one-element list.
        /// </summary>
        public void HandleMultipleNodesSelection()
        {
            entityCollection = new List<EquationStorageEntity>();


            if (treeList.Selection == null)
            {
                return;
            }

            for (int i = 0; i < treeList.Selection.Count; i++)
            {
                var tag = treeList.Selection[i].Tag as EquationStorageEntity;

                if (tag != null && !entityCollection.Contains(tag))
                {
                    entityCollection.Add(tag);
                }
            }

            // With no entities selected, EntityOfSameType keeps its previous value.
            if (entityCollection.Count > 0)
            {
                foreach (var entityNode in entityCollection)
                {
                    if (entityNode.EntityType != entityCollection[0].EntityType)
                    {
                        EntityOfSameType = false;
                        break;
                    }
                    else
                    {
                        EntityOfSameType = true;
                    }
                }
            }

            if (treeList.Selection.Count > 1)
            {
                MultipleNodesSelected?.Invoke(entityCollection);
            }
        }

        /// <summary>
        /// Entry point for the toolbar and for Ctrl+C, which passes a null e. Copying happens only
        /// when HasCopy accepts the focused entity, and failures are logged rather than shown.
        /// </summary>
        public void CopyTreeListNodeEventHandler(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (HasCopy(this.treeList?.FocusedNode?.Tag as EquationStorageEntity))
                {
                    CopyEquationEntityEventHandler(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                Environment.Core.Instance.Logger.WriteLogMessage(
                   LogMessageType.GUI, LogLevel.Warning, string.Format(Environment.Localizaton.Strings.CopyToClipboardFailed, ex.Message));
            }
        }

        /// <summary>
        /// Entry point for the toolbar and for Ctrl+V. HasPaste checks the clipboard contents
        /// against the focused entity before anything is pasted.
        /// </summary>
        public void PasteTreeListNodeEventHandler(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (HasPaste(this.treeList?.FocusedNode?.Tag as EquationStorageEntity))
                {
                    PasteEquationEntityEventHandler(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                Environment.Core.Instance.Logger.WriteLogMessage(
                   LogMessageType.GUI, LogLevel.Warning, string.Format(Environment.Localizaton.Strings.PasteFromClipboardFailed, ex.Message));
            }
        }

        /// <summary>
        /// Entry point for the toolbar and for Ctrl+X. Besides the copy check, cut is refused for
        /// calc sets because it deletes the source.
        /// </summary>
        public void CutTreeListNodeEventHandler(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (HasCopy(this.treeList?.FocusedNode?.Tag as EquationStorageEntity) && !storage.IsCalcSet)
                {
                    CutEquationEntityEventHandler(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                Environment.Core.Instance.Logger.WriteLogMessage(
                   LogMessageType.GUI, LogLevel.Warning, string.Format(Environment.Localizaton.Strings.PasteFromClipboardFailed, ex.Message));
            }
        }

        /// <summary>
        /// Returns EmptyAccessor text without an accessor; otherwise it returns the accessor's
        /// result for encrypting the source file to the destination.
        /// </summary>
        internal string EncryptFile(string sourcePath, string destinationPath)
        {
            if (EquationAccessor == null)
            {
                return Environment.Localizaton.Strings.EmptyAccessor;
            }

            return EquationAccessor.EncryptFile(sourcePath, destinationPath);
        }

        /// <summary>
        /// Only stores the flag. Menus, cell styles and editor checks read it the next time they
        /// run.
        /// </summary>
        internal void SetReadOnlyMode(bool isReadOnly)
        {
            isReadOnlyMode = isReadOnly;
        }

        /// <summary>
        /// A new section goes under the storage only outside read-only mode; a new channel goes
        /// under any section; a new condition only under an editable node.
        /// </summary>
        private bool IsNewAllowed()
        {
            // Without a focused entity this is null and the decision falls through to
            // IsNodeEditable.
            var currentEntity = treeList.FocusedNode?.Tag as EquationStorageEntity;
            if (currentEntity is EquationStorage)
            {
                return !isReadOnlyMode;
            }

            return currentEntity is EquationSection || IsNodeEditable();
        }

        /// <summary>
        /// Outside read-only mode every node is editable. In read-only mode a node is editable when
        /// its URI is in editableNodeUris, or when its ReadOnly text, trimmed and ignoring case,
        /// equals "false". For example, " FALSE " makes it editable, while null or "true" does only
        /// if the URI is listed. With no focused entity the result is false.
        /// </summary>
        private bool IsNodeEditable()
        {
            if (!isReadOnlyMode)
            {
                return true;
            }

            var currentEntity = treeList.FocusedNode?.Tag as EquationStorageEntity;
            if (currentEntity != null)
            {
                bool isEditable = editableNodeUris.Contains(currentEntity.Uri);
                bool isOverrideInvalid = !(currentEntity.ReadOnly?.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ?? false);
                return isEditable || !isOverrideInvalid;
            }

            return false;
        }

        /// <summary>
        /// Generates equation accessor hash based on the connections of the accessors in <see cref="IEquationAccessor.StackOfPatches"/>
        /// (if any) and of the main accessor.
        /// </summary>
        /// <returns>Returns equation accessor hash.</returns>
        private int GetEquationAccessorHash()
        {
            // Starts at 13 and, for each connection, multiplies by 19 and adds that connection's
            // hash code. For one patch with hash p and main connection hash m the result is
            // (13*19+p)*19+m. Patches with a null or empty connection are skipped, and a null
            // patch stack returns 13 without looking at the main connection.
            int hash = 13;

            var stackOfPatches = EquationAccessor?.StackOfPatches;
            if (stackOfPatches == null)
            {
                return hash;
            }

            if (stackOfPatches.Length > 0)
            {
                foreach (var patchItem in stackOfPatches)
                {
                    if (patchItem != null && !string.IsNullOrEmpty(patchItem.Connection))
                        hash = hash * 19 + patchItem.Connection.GetHashCode();
                }
            }
            hash = hash * 19 + EquationAccessor.Connection.GetHashCode();

            return hash;
        }

        #region Event handlers

        /// <summary>
        /// Handles Enter for both the tree and the form. Only a sender of the tree's type gets past
        /// the check, so the form's own Enter does nothing. The handler re-announces the focused
        /// node, so panels that show it catch up when the tree gets focus again.
        /// </summary>
        private void TreeViewControlEnter(object sender, EventArgs e)
        {
            EquationEntityTreeList treeList = sender as EquationEntityTreeList;
            if (treeList == null) return;

            CurrentNodeChanged?.Invoke(this.treeList,
                new EntityNodeEventArgs(treeList.FocusedNode as EquationEntityTreeListNode, intelliSenseProvider,
                    this.treeList.Selection.Count <= 1));
            this.treeList?.Refresh();
        }

        /// <summary>
        /// Handles event on focused node changed.
        /// </summary>
        private void TreeListFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // An open editor is closed before anything else, which runs its validation handlers;
            // failures while closing are ignored. Menu flags are then recomputed, and the new node
            // is announced except while a drag is in progress.
            if (e.Node == null) return;

            if (e.Node.TreeList.State == TreeListState.Editing)
            {
                try
                {
                    e.Node.TreeList.CloseEditor();
                }
                catch
                {
                }
            }

            EnableMenuItems();

            if (e.Node.Tag is EquationStorageEntity && e.Node.TreeList.State != TreeListState.Dragging)
            {
                CurrentNodeChanged?.Invoke(this.treeList,
                                            new EntityNodeEventArgs(this.treeList.FocusedNode as EquationEntityTreeListNode,
                                            intelliSenseProvider, this.treeList.Selection.Count <= 1));
            }
            e.Node.TreeList.Invalidate();
        }

        /// <summary>
        /// Does nothing while the editor is in channel-selection mode. If a cell editor is open,
        /// right-clicking only closes it. Otherwise it adds Expand or Collapse, Cut, Copy, Paste,
        /// Delete, Break link or Rename, and a New submenu whose child kinds depend on the clicked
        /// entity, with each item enabled from the Menu*Enabled flags.
        /// </summary>
        private void TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
            {
                return;
            }

            EquationEntityTreeList treeList = sender as EquationEntityTreeList;

            EnableMenuItems();

            if (treeList == null)
            {
                return;
            }

            if (treeList.State == TreeListState.Editing && treeList.ActiveEditor != null)
            {
                try
                {
                    treeList.CloseEditor();
                }
                catch
                {
                }
            }
            else
            {
                var menu = e.Menu as TreeListNodeMenu;
                if (menu != null)
                {
                    EquationEntityTreeListNode node = menu.Node as EquationEntityTreeListNode;

                    if (node == null)
                    {
                        return;
                    }

                    EnableMenuItems();


                    EquationStorageEntity entity = node.Tag as EquationStorageEntity;

                    // A placeholder node whose name has not been committed yet has no entity, so
                    // it only gets Delete.
                    if (entity == null)
                    {
                        e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.Delete, DeleteClick) { BeginGroup = true, Enabled = MenuDeleteEnabled });
                        return;
                    }

                    // The right-clicked node is focused, and the selection is adjusted, so every
                    // command acts on that node. A node that is already part of the selection
                    // keeps the selection as it is.
                    treeList.FocusedNode = node;
                    UpdateSelection(treeList);

                    // Equation leaves cannot have children, so New is disabled for them.
                    DXSubMenuItem item = new DXSubMenuItem(Environment.Localizaton.Strings.New) { BeginGroup = true, Enabled = (MenuNewEnabled) && !node.IsEquation };

                    var expandCollapseText = Environment.Localizaton.Strings.Expand;
                    if (node.Expanded)
                    {
                        expandCollapseText = Environment.Localizaton.Strings.Collapse;
                    }

                    // The label follows the node's current state. The handler expands or collapses
                    // all selected nodes.
                    e.Menu.Items.Add(new DXMenuItem(expandCollapseText, ExpandOrCollapseClick) { BeginGroup = true, Enabled = (!node.IsEquation) });
                    e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.ELE_ContextMenu_CutItems, CutEquationEntityEventHandler) { BeginGroup = true, Enabled = MenuCutEnabled });
                    e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.ELE_ContextMenu_CopyItems, CopyEquationEntityEventHandler) { Enabled = MenuCopyEnabled });
                    e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.ELE_ContextMenu_PasteItems, PasteEquationEntityEventHandler) { Enabled = MenuPasteEnabled });

                    if (!(entity is EquationStorage))
                    {
                        e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.Delete, DeleteClick) { BeginGroup = true, Enabled = MenuDeleteEnabled });

                        if (entity is EquationCondition)
                        {
                            e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.BreakLink, BreakLinkHandler) { BeginGroup = false, Enabled = MenuBreakLinkEnabled });
                        }
                        else
                        {
                            // Renaming is offered for sections and channels only when New is
                            // allowed, the node is not an equation leaf and the node is editable.
                            e.Menu.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.Rename, TreeList_EditNodeNameHandler) { Enabled = MenuNewEnabled && (!node.IsEquation) && IsNodeEditable() });
                        }
                    }

                    if (entity is EquationStorage)
                    {
                        // GetIconId gives the position in the icons list, which is used as the
                        // index into imageList.
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.Section, CreateNewNodeHandler, imageList.Images[GetIconId(TreeViewIconTypes.Section)]) { Enabled = MenuNewEnabled });
                    }


                    if (entity is EquationSection)
                    {
                        var chanSign = imageList.Images[GetIconId(TreeViewIconTypes.Channel)];
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.Channel, CreateNewNodeHandler, chanSign) { Enabled = MenuNewEnabled });
                    }

                    var condSign = imageList.Images[GetIconId(TreeViewIconTypes.ScalarCondition)];
                    // A channel offers Else, If and Default conditions, each enabled by its own
                    // flag.
                    if (entity is EquationChannel)
                    {
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.ElseCondition, CreateNewInitConditionNodeHandler, condSign) { Enabled = MenuElseEnabled });
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.IfCondition, CreateNewIfConditionNodeHandler, condSign) { Enabled = MenuIfEnabled });
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.StringDefaultCondition, CreateNewDefaultConditionNodeHandler, condSign) { Enabled = MenuDefaultEnabled });
                    }

                    // A condition node, but not its equation leaf, offers Else, If scalar and
                    // Default; Default is always disabled below a condition.
                    if (entity is EquationCondition && !node.IsEquation)
                    {
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.ElseCondition, CreateNewInitConditionNodeHandler, condSign) { Enabled = MenuElseEnabled });
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.IfScalar, CreateNewIfScalarConditionNodeHandler, imageList.Images[GetIconId(TreeViewIconTypes.ScalarCondition)]) { Enabled = MenuIfEnabled });
                        item.Items.Add(new DXMenuItem(Environment.Localizaton.Strings.StringDefaultCondition, CreateNewDefaultConditionNodeHandler, condSign) { Enabled = MenuDefaultEnabled });
                    }

                    e.Menu.Items.Add(item);
                }

                this.treeList.Invalidate();
            }
        }

        /// <summary>
        /// In read-only mode, locked nodes are drawn in bold italic. It uses the same test as
        /// IsNodeEditable, so the marked nodes are exactly the ones that editing refuses.
        /// </summary>
        private void TreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (!isReadOnlyMode)
            {
                return;
            }

            var entity = e.Node.Tag as EquationStorageEntity;
            if (entity == null)
            {
                return;
            }

            bool isEditable = editableNodeUris.Contains(entity.Uri);
            bool isOverrideInvalid = !(entity.ReadOnly?.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ?? false);
            if (!isEditable && isOverrideInvalid)
            {
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | FontStyle.Italic);
                e.Appearance.Options.UseFont = true;
            }
        }

        #region DXMenuItem handlers

        /// <summary>
        /// The direction comes from the focused node: if it is expanded, all selected nodes
        /// collapse; otherwise they all expand. A failure on one node is ignored, and the rest are
        /// still handled.
        /// </summary>
        private void ExpandOrCollapseClick(object sender, EventArgs e)
        {
            try
            {
                var clicked = sender as DXMenuItem;
                if (clicked == null)
                {
                    return;
                }

                var focusedNode = treeList?.FocusedNode;
                if (focusedNode == null)
                {
                    return;
                }

                List<TreeListNode> nodesSelection = new List<TreeListNode>();

                if (treeList.Selection.Count <= 1)
                {
                    nodesSelection.Add(treeList.FocusedNode);
                }
                else
                {
                    nodesSelection.AddRange(treeList.Selection);
                }

                try
                {
                    if (focusedNode.Expanded)
                    {
                        foreach (var node in nodesSelection)
                        {
                            try
                            {
                                node.Collapse();
                            }
                            catch
                            {
                            }
                        }

                        treeList.FocusedNode.Collapse();
                    }
                    else
                    {
                        foreach (var node in nodesSelection)
                        {
                            try
                            {
                                node.Expand();
                            }
                            catch
                            {
                            }

                        }

                        treeList.FocusedNode.Expand();
                    }
                }
                catch
                {
                }

                treeList.Invalidate();
            }
            catch (System.Exception ex)
            {
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Copies first and then deletes. The delete asks for confirmation, so if the user
        /// declines, the entities stay on the clipboard and in the tree.
        /// </summary>
        private void CutEquationEntityEventHandler(object sender, EventArgs e)
        {
            CopyEquationEntityEventHandler(sender, e);
            DeleteClick(sender, e);
        }

        /// <summary>
        /// Puts detached copies of the selected sections, channels or conditions on the clipboard,
        /// together with the URIs of the originals. Channels and conditions are wrapped in new
        /// section copies and, where needed, a shared stub storage. Nothing is copied when the
        /// selection mixes entity types; the wait form is still closed in finally.
        /// </summary>
        private void CopyEquationEntityEventHandler(object sender, EventArgs e)
        {
            try
            {
                splashScreen.ShowWaitForm();
                splashScreen.SetWaitFormCaption(Environment.Localizaton.Strings.PleaseWait);
                splashScreen.SetWaitFormDescription($"{Environment.Localizaton.Strings.ELE_ContextMenu_CopyItems} operation is processing.");

                if (!EntityOfSameType)
                {
                    return;
                }

                List<TreeListNode> listOfNode = new List<TreeListNode>();

                if (treeList.Selection.Count <= 1)
                {
                    listOfNode.Add(treeList.FocusedNode);
                }
                else
                {
                    listOfNode.AddRange(treeList.Selection);
                }

                List<EquationSection> eSectionListToCopy = new List<EquationSection>();

                Dictionary<EquationStorageEntity, List<EquationStorageEntity>> conditionStrutureRelation
                                = new Dictionary<EquationStorageEntity, List<EquationStorageEntity>>();

                List<string> listOfUri = new List<string>();
                EquationStorage eStorageStub;
                // Sections are passed as they are, without being cloned.
                if (listOfNode[0].Tag is EquationSection)
                {
                    foreach (var node in listOfNode)
                    {
                        var sect = node.Tag as EquationSection;
                        if (sect != null)
                        {
                            eSectionListToCopy.Add(sect);
                            listOfUri.Add(sect.Uri);
                        }
                    }
                }
                else if (listOfNode[0].Tag is EquationChannel)
                {
                    foreach (var node in listOfNode)
                    {
                        var eChan = node.Tag as EquationChannel;

                        if (eChan != null)
                        {
                            EquationChannel eCh = new EquationChannel(eChan.Name, eChan.Core);
                            eCh.Description = eChan.Description;
                            eCh.DataType = eChan.DataType;
                            eCh.Unit = eChan.Unit;

                            try
                            {
                                // If the permutation type cannot be set, this is logged and the
                                // copy goes on without it.
                                eCh.PermutationType = eChan.PermutationType;
                            }
                            catch (Exception ex)
                            {
                                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, ex.Message);
                            }

                            foreach (EquationCondition cond in eChan.Conditions)
                            {
                                EquationCondition condition = CopyChildrenConditionsRecursive(cond);
                                if (condition != null)
                                {
                                    eCh.Conditions.Add(condition);
                                }
                            }

                            if (!conditionStrutureRelation.ContainsKey(eChan.Father))
                            {
                                conditionStrutureRelation.Add(eChan.Father, new List<EquationStorageEntity> { eCh });
                            }
                            else
                            {
                                conditionStrutureRelation[eChan.Father].Add(eCh);
                            }

                            listOfUri.Add(eChan.Uri);
                        }
                    }

                    // Each group gets a new section with the original's name, description and
                    // control vector, holding the cloned channels.
                    foreach (KeyValuePair<EquationStorageEntity, List<EquationStorageEntity>> pair in conditionStrutureRelation)
                    {
                        var section = pair.Key as EquationSection;
                        if (section != null)
                        {
                            EquationSection newSection = new EquationSection(section.Name, section.Core);
                            newSection.Description = section.Description;
                            newSection.SectionControlVector = section.SectionControlVector;

                            foreach (var ee in pair.Value)
                            {
                                newSection.Children.Add(ee);
                            }

                            eSectionListToCopy.Add(newSection);
                        }
                    }
                }
                else if (listOfNode[0].Tag is EquationCondition)
                {
                    foreach (var node in listOfNode)
                    {
                        var eCondition = node.Tag as EquationCondition;
                        if (eCondition?.Channel != null)
                        {
                            EquationCondition condition = CopyChildrenConditionsRecursive(eCondition);
                            if (condition != null)
                            {
                                if (!conditionStrutureRelation.ContainsKey(eCondition.Channel))
                                {
                                    conditionStrutureRelation.Add(eCondition.Channel, new List<EquationStorageEntity> { condition });
                                }
                                else
                                {
                                    conditionStrutureRelation[eCondition.Channel].Add(condition);
                                }

                                listOfUri.Add(eCondition.Uri);
                            }
                        }
                    }

                    Dictionary<EquationStorageEntity, List<EquationChannel>> tmpRelations
                                = new Dictionary<EquationStorageEntity, List<EquationChannel>>();

                    foreach (KeyValuePair<EquationStorageEntity, List<EquationStorageEntity>> pair in conditionStrutureRelation)
                    {
                        EquationChannel channel = null;
                        EquationChannel newChannel = null;
                        if (pair.Key is EquationChannel)
                        {
                            channel = pair.Key as EquationChannel;

                            // IsContains compares channels by name, so within one section each
                            // channel name is cloned only once.
                            if (tmpRelations.ContainsKey(channel.Father))
                            {
                                if (!IsContains(tmpRelations[channel.Father], channel))
                                {
                                    newChannel = new EquationChannel(channel.Name, channel.Core);
                                    newChannel.Description = channel.Description;
                                    newChannel.DataType = channel.DataType;
                                    newChannel.Unit = channel.Unit;

                                    try
                                    {
                                        newChannel.PermutationType = channel.PermutationType;
                                    }
                                    catch (Exception ex)
                                    {
                                        Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, ex.Message);
                                    }

                                    foreach (EquationCondition cond in channel.Conditions)
                                    {
                                        EquationCondition condition = CopyChildrenConditionsRecursive(cond);
                                        if (condition != null)
                                        {
                                            newChannel.Children.Add(condition);
                                        }
                                    }

                                    tmpRelations[channel.Father].Add(newChannel);
                                }
                            }
                            else
                            {
                                newChannel = new EquationChannel(channel.Name, channel.Core);
                                newChannel.Description = channel.Description;
                                newChannel.DataType = channel.DataType;
                                newChannel.Unit = channel.Unit;

                                try
                                {
                                    newChannel.PermutationType = channel.PermutationType;
                                }
                                catch (Exception ex)
                                {
                                    Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, ex.Message);
                                }

                                foreach (EquationCondition cond in channel.Conditions)
                                {
                                    EquationCondition condition = CopyChildrenConditionsRecursive(cond);
                                    if (condition != null)
                                    {
                                        newChannel.Children.Add(condition);
                                    }
                                }

                                tmpRelations.Add(channel.Father, new List<EquationChannel> { newChannel });
                            }
                        }
                    }

                    EquationSection eSection = null;
                    foreach (KeyValuePair<EquationStorageEntity, List<EquationChannel>> pair in tmpRelations)
                    {
                        var section = pair.Key as EquationSection;
                        if (section != null)
                        {
                            if (eSectionListToCopy.Contains(section))
                            {
                                foreach(var chan in pair.Value)
                                {
                                    if(!eSectionListToCopy[0].Channels.Contains(chan))
                                    {
                                        eSectionListToCopy[0].Channels.AddRange(pair.Value);
                                    }
                                }

                                continue;
                            }

                            // A new section with the original's name, description and control
                            // vector holds the cloned channels for that section.
                            eSection = new EquationSection(section.Name, section.Core);
                            eSection.Description = section.Description;
                            eSection.SectionControlVector = section.SectionControlVector;

                            eSection.Children.AddRange(pair.Value);

                            eSectionListToCopy.Add(eSection);
                        }
                    }
                }

                // Sections without a storage get one shared stub storage; sections copied straight
                // from the tree keep their own.
                eStorageStub = null;
                foreach (EquationSection section in eSectionListToCopy)
                {
                    if (section.EquationStorage == null)
                    {
                        eStorageStub = eStorageStub ?? new EquationStorage("CopyToCB", section.Core);
                        section.EquationStorage = eStorageStub;
                    }
                }

                // Returns error text, or an empty string on success. The text is only logged.
                string copyCBResult = EquationStorageEntity.CopyToClipBoard(eSectionListToCopy, listOfUri);

                if (!string.IsNullOrWhiteSpace(copyCBResult))
                {
                    Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, copyCBResult);
                }

                return;
            }
            catch (System.Exception ex)
            {
                string exceptionMsg = string.Format(Environment.Localizaton.Strings.CopyToClipboardFailed, ex.Message);
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, exceptionMsg);
            }
            finally
            {
                if (splashScreen.IsSplashFormVisible)
                {
                    splashScreen.CloseWaitForm();
                }
            }
        }

        /// <summary>
        /// Reads entities from the clipboard and adds them as new children of the focused entity.
        /// The finally block always reloads completions and rebuilds the focused node's child nodes
        /// from the model, so the tree shows whatever was actually added.
        /// </summary>
        private void PasteEquationEntityEventHandler(object sender, EventArgs e)
        {
            EquationEntityTreeListNode node = treeList.FocusedNode as EquationEntityTreeListNode;
            try
            {
                splashScreen.ShowWaitForm();
                splashScreen.SetWaitFormCaption(Environment.Localizaton.Strings.PleaseWait);
                splashScreen.SetWaitFormDescription($"{Environment.Localizaton.Strings.ELE_ContextMenu_PasteItems} operation is processing.");

                if (node.Tag is EquationStorageEntity)
                {
                    var eEntity = node.Tag as EquationStorageEntity;
                    List<EquationStorageEntity> listOfCopiedEntities;
                    // Any clipboard error is logged and ends the paste. The finally block still
                    // refreshes the node.
                    string copyCBResult = EquationStorageEntity.CopyFromClipBoard(out listOfCopiedEntities, Core);
                    if (!string.IsNullOrWhiteSpace(copyCBResult))
                    {
                        Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, copyCBResult);
                        return;
                    }

                    // The false argument is passed to CopyAsNewChildren as given.
                    copyCBResult = eEntity.CopyAsNewChildren(listOfCopiedEntities, false);

                    if (!string.IsNullOrWhiteSpace(copyCBResult))
                    {
                        Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, copyCBResult);
                    }

                    // After child conditions are pasted into a condition, its equation leaf is
                    // removed from the tree.
                    if (node.Tag is EquationCondition)
                    {
                        TreeListNode bufNode = null;
                        foreach (var elem in node.Nodes)
                        {
                            if (elem is EquationEntityTreeListNode)
                            {
                                EquationEntityTreeListNode tnode = elem as EquationEntityTreeListNode;
                                if (tnode.IsEquation)
                                {
                                    bufNode = tnode;
                                    break;
                                }
                            }
                        }
                        if (bufNode != null)
                        {
                            node.Nodes.Remove(bufNode);
                        }
                    }
                }
                else
                {
                    // A focused node without an entity cannot receive a paste. This is logged and
                    // also written to the trace output.
                    string inputMsg = string.Format(Environment.Localizaton.Strings.CopyFromClipboardFailed, Environment.Localizaton.Strings.Copy_EL_NoEquationTypeDefined);
                    Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, inputMsg);
                    Trace.WriteLine(inputMsg);
                }

                return;
            }
            catch (Exception ex)
            {
                string inputMsg = string.Format(Environment.Localizaton.Strings.CopyFromClipboardFailed, ex.Message);
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, inputMsg);
            }
            finally
            {
                intelliSenseProvider.ReloadIntelliSenseProviderData(storage);

                AddChildNodes(node);

                if (splashScreen.IsSplashFormVisible)
                {
                    splashScreen.CloseWaitForm();
                }
            }
        }

        /// <summary>
        /// Opens the cell editor on the focused node. TreeList_ShownEditor then fills it with the
        /// entity's name, or the equation text for a leaf.
        /// </summary>
        private void TreeList_EditNodeNameHandler(object sender, EventArgs e)
        {
            treeList.AllowShowingEditor = true;
            treeList.ShowEditor();
        }

        /// <summary>
        /// Handles delete click.
        /// </summary>
        private void DeleteClick(object sender, EventArgs e)
        {
            TreeList_DeleteNodes();
        }

        #endregion DXMenuItem handlers

        /// <summary>
        /// Handles event on xtra tree list form close:
        /// any UI clean-ups are performed here.
        /// </summary>
        private void XtraTreeListFormFormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets the main form ask its closing question again, resets the menu and selection
            // flags, and deletes the file if the document is temporary.
            Manager.Instance.AskAQuestionWhenTheMainFormIsClosing = true;
            MenuDefaultEnabled = false;
            MenuElseEnabled = false;
            MenuNewEnabled = false;
            EntityOfSameType = false;
            RemoveTempFile();
        }

        /// <summary>
        /// Handles event on xtra tree list form form closing.
        /// </summary>
        private void XtraTreeListFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // No prompt is shown when neither the accessor nor the tree is dirty, or after a
            // flatten has set SavedAs.
            if ((!IsChanged && !treeList.IsChanged) || SavedAs)
            {
                return;
            }

            string newPath = string.Empty;

            // The main form's own closing question is switched off while this prompt is handled.
            Manager.Instance.AskAQuestionWhenTheMainFormIsClosing = false;

            DialogResult result = XtraMessageBox.Show(
                                        string.Format(
                                            Environment.Localizaton.Strings.Wouldliketosavecurrentequationlibraries,
                                            FullFilePath),
                                        Environment.Localizaton.Strings.EquationLibraryEditorName,
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Question);

            switch (result)
            {
                case DialogResult.Yes:

                    string saveResult = string.Empty;
                    // A temporary document has to be saved to a new path chosen by the user.
                    // The temp file is removed only after a successful save.
                    if (IsTempFile)
                    {
                        saveResult = SaveDocument(out newPath, ask: true);
                        if (string.IsNullOrWhiteSpace(saveResult) && newPath == EquationAccessor.Connection)
                        {
                            // The save dialog was cancelled, so the form stays open.
                            e.Cancel = true;
                            break;
                        }

                        if (string.IsNullOrWhiteSpace(saveResult))
                        {
                            RemoveTempFile();
                        }
                    }
                    else
                    {
                        // A non-temporary document is saved in place.
                        saveResult = SaveDocument(out newPath);
                    }

                    // A failed save is shown and logged, and the form stays open.
                    if (!string.IsNullOrWhiteSpace(saveResult))
                    {
                        XtraMessageBox.Show(saveResult, Environment.Localizaton.Strings.SaveFileFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, saveResult);
                        e.Cancel = true;
                    }

                    break;

                case DialogResult.No:
                    // The changes are discarded: the dirty flag is cleared and a temporary file is
                    // deleted.
                    treeList.IsChanged = false;
                    RemoveTempFile();
                    break;

                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Handles tree list key down.
        /// </summary>
        private void TreeList_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard navigation and shortcuts for the tree. Keys are ignored while a cell editor
            // is open or nothing is focused, and the editing shortcuts do nothing in
            // channel-selection mode.
            TreeList treeList = sender as TreeList;

            if (treeList == null)
            {
                return;
            }

            if (treeList.FocusedNode == null)
            {
                return;
            }

            if (treeList.State == TreeListState.Editing)
            {
                return;
            }

            if (!e.Control)
            {
                switch (e.KeyCode)
                {
                    // Right expands a collapsed node that has children; otherwise it moves to the
                    // next node. A single-node selection is cleared first, so the selection then
                    // follows focus.
                    case Keys.Right:
                        if (treeList.Selection.Count < 2)
                        {
                            treeList.Selection.UnselectAll();
                        }

                        if (!treeList.FocusedNode.Expanded && treeList.FocusedNode.HasChildren)
                        {
                            treeList.FocusedNode.Expanded = true;
                        }
                        else
                        {

                            treeList.MoveNext();
                        }

                        return;

                    // Left collapses an expanded node, or otherwise moves to its parent. On a
                    // collapsed root it does nothing.
                    case Keys.Left:
                        if (treeList.IsRootNode(treeList.FocusedNode) && !treeList.FocusedNode.Expanded)
                        {
                            return;
                        }

                        if (this.treeList.Selection.Count < 2)
                        {
                            treeList.Selection.UnselectAll();
                        }

                        if (treeList.FocusedNode.Expanded)
                        {
                            treeList.FocusedNode.Expanded = false;
                        }
                        else
                        {
                            treeList.FocusedNode = treeList.FocusedNode.ParentNode;
                        }

                        return;

                    // F2 only allows the editor to be shown; the root storage cannot be renamed
                    // this way.
                    case Keys.F2:
                        if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
                        {
                            return;
                        }

                        if (treeList.FocusedNode.Tag is EquationStorage)
                        {
                            return;
                        }

                        this.treeList.AllowShowingEditor = true;

                        return;

                    case Keys.Delete:
                        if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
                        {
                            return;
                        }

                        // Delete follows the same rules as the Delete menu item.
                        EnableMenuItems();
                        if (MenuDeleteEnabled)
                        {
                            TreeList_DeleteNodes();
                        }

                        return;

                    case Keys.F5:
                        this.treeList.Invalidate();
                        return;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
                        {
                            return;
                        }

                        // Keyboard calls pass a null ItemClickEventArgs. The handlers do not read
                        // it.
                        CopyTreeListNodeEventHandler(sender, null);
                        return;

                    case Keys.V:
                        if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
                        {
                            return;
                        }

                        PasteTreeListNodeEventHandler(sender, null);
                        return;

                    case Keys.X:
                        if (Manager.Instance.EditorState.Equals(EditorState.SelectionChannels))
                        {
                            return;
                        }

                        CutTreeListNodeEventHandler(sender, null);
                        return;
                }
            }
        }

        /// <summary>
        /// Tab asks the host to move forward and Shift+Tab to move back. Any other modifier
        /// combination, such as Ctrl+Shift, counts as forward.
        /// </summary>
        private void DocumentForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (e.Modifiers == Keys.Shift)
                {
                    TabKeyPressed?.Invoke(false, this);
                }
                else
                {
                    TabKeyPressed?.Invoke(true, this);
                }
            }
        }

        /// <summary>
        /// Handles tree list before expand.
        /// </summary>
        private void TreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // Creates child nodes the first time a node is expanded, while its BeforeExpand flag
            // is still set, and then clears the flag so later expansions do not add them again.
            // HasChildren is reset first and set again only when a child is added, so an empty
            // entity loses its expand button. Errors while filling are ignored, and the wait
            // cursor is restored afterwards.
            EquationEntityTreeListNode node = e.Node as EquationEntityTreeListNode;

            if (node == null || !(sender is EquationEntityTreeList))
            {
                return;
            }

            var entity = e.Node.Tag as EquationStorageEntity;

            if (entity != null && node.BeforeExpand)
            {
                var cursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                node.BeforeExpand = false;
                e.Node.HasChildren = false;

                try
                {
                    switch (entity.EntityType)
                    {
                        case EquationEntity.Storage:
                            foreach (EquationSection section in (entity as EquationStorage).Sections)
                            {
                                e.Node.HasChildren = true;
                                TreeList_AddNode(section, e.Node);
                            }
                            break;

                        case EquationEntity.Section:
                            foreach (EquationChannel channel in (entity as EquationSection).Channels)
                            {
                                e.Node.HasChildren = true;
                                TreeList_AddNode(channel, e.Node);
                            }
                            break;

                        case EquationEntity.Channel:
                            var conditons = (entity as EquationChannel).Conditions;
                            FillConditions(conditons, e.Node);
                            break;

                        // A condition without child conditions shows its equation as a single
                        // leaf; otherwise its child conditions are shown.
                        case EquationEntity.Condition:

                            var condition = (EquationCondition)entity;
                            var conditionConditions = condition.Conditions;
                            if (conditionConditions.Count == 0)
                            {
                                FillConditionEquation(condition, node);
                            }
                            else
                            {
                                FillConditions(conditionConditions, node);
                            }

                            break;
                    }
                }
                catch (System.Exception)
                {
                }

                Cursor.Current = cursor;
            }

            e.Node.TreeList.Invalidate();
            // Re-evaluates EntityOfSameType and the multi-selection after the tree has grown.
            HandleMultipleNodesSelection();
        }

        private void CreateNewNodeHandler(object sender, EventArgs e)
        {
            // The empty expression is used for sections and channels.
            TreeList_CreateNewNode();
        }

        /// <summary>
        /// Breaks the focused condition's link. On success the affected nodes are re-tagged so
        /// their icons update: the condition's only equation leaf, or else a parent condition node.
        /// The document is then marked dirty and the node announced. On failure the error is shown
        /// with the last caption used by messageBoxArgs.
        /// </summary>
        private void BreakLinkHandler(object sender, EventArgs e)
        {
            var currentNode = treeList.FocusedNode as EquationEntityTreeListNode;
            var tag = currentNode?.Tag as EquationStorageEntity;
            var condition = tag as EquationCondition;
            if (condition != null)
            {
                string breakLinkError = ELReusableOperations.BreakLink(condition);
                if (string.IsNullOrEmpty(breakLinkError))
                {
                    // A condition whose only child is its equation leaf keeps its expand button
                    // after its icon has been refreshed.
                    if ((!currentNode.IsEquation) && (currentNode.Nodes.Count == 1))
                    {
                        var firstNode = currentNode.Nodes[0] as EquationEntityTreeListNode;
                        if ((firstNode != null) && firstNode.IsEquation)
                        {
                            firstNode.UpdateNodeTagAndImage(tag);
                        }

                        currentNode.HasChildren = true;
                    }
                    else
                    {
                        if (currentNode.ParentNode?.Tag is EquationCondition)
                        {
                            var pnode = currentNode.ParentNode as EquationEntityTreeListNode;

                            if (pnode != null)
                            {
                                pnode.UpdateNodeTagAndImage(pnode.Tag as EquationCondition);
                            }
                        }
                    }

                    currentNode.UpdateNodeTagAndImage(tag);

                    treeList.IsChanged = true;
                    CurrentNodeChanged?.Invoke(this.treeList,
                                                new EntityNodeEventArgs(currentNode, intelliSenseProvider, this.treeList.Selection.Count <= 1));
                }
                else
                {
                    XtraMessageBox.Show(breakLinkError, messageBoxArgs.Caption, MessageBoxButtons.OK);
                }
            }
        }

        private void CreateNewInitConditionNodeHandler(object sender, EventArgs e)
        {
            // The Else menu item creates a node with the Else expression.
            TreeList_CreateNewNode(Environment.Settings.Constants.EL.ExpressionElse);
        }

        private void CreateNewDefaultConditionNodeHandler(object sender, EventArgs e)
        {
            TreeList_CreateNewNode(Environment.Settings.Constants.EL.ExpressionDefault);
        }

        private void CreateNewIfConditionNodeHandler(object sender, EventArgs e)
        {
            TreeList_CreateNewNode(Environment.Settings.Constants.EL.ExpressionIf);
        }

        private void CreateNewIfScalarConditionNodeHandler(object sender, EventArgs e)
        {
            // The If scalar item uses the same If expression as the If item.
            TreeList_CreateNewNode(Environment.Settings.Constants.EL.ExpressionIf);
        }

        /// <summary>
        /// Runs before a cell edit is committed. In read-only mode a locked entity keeps the editor
        /// open. A placeholder without a Tag becomes a new entity through AssignNodeTag. An
        /// existing entity has its Name, or the Condition text for an equation leaf, updated
        /// through UpdateProperties. When the update fails, the user chooses between reverting to
        /// the model value (Cancel) and keeping the text (OK); in both cases the editor stays open
        /// for another try.
        /// </summary>
        private void ValidatingEditor(object sender, CancelEventArgs e)
        {
            var currentFocusedNode = treeList.FocusedNode?.Tag as EquationStorageEntity;
            if (isReadOnlyMode && currentFocusedNode != null)
            {
                if (!editableNodeUris.Contains(currentFocusedNode.Uri) &&
                    string.Compare(currentFocusedNode.ReadOnly, "false", true) != 0)
                {
                    e.Cancel = true;
                    return;
                }
            }

            TextEdit editor = sender as TextEdit;
            if (editor == null)
            {
                return;
            }

            EquationEntityTreeList tl = editor.Parent as EquationEntityTreeList;

            if (tl == null) return;

            EquationEntityTreeListNode currentNode = tl.FocusedNode as EquationEntityTreeListNode;

            if (currentNode == null)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            string res;
            var storageEntity = currentNode.Tag as EquationStorageEntity;

            messageBoxArgs.Caption = $"{Environment.Localizaton.Strings.ValidationError} - {Environment.Localizaton.Strings.LibraryEditor}";
            messageBoxArgs.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };

            if (storageEntity == null)
            {
                // The edited text becomes the name of the new entity. Its kind follows from the
                // parent and from logicalExpression.
                res = AssignNodeTag(currentNode, editor.Text);

                if (string.IsNullOrWhiteSpace(res))
                {
                    if (currentNode.ParentNode != null)
                    {
                        var evm = currentNode.ParentNode.Tag as EquationSection;
                        if (evm != null)
                        {
                            // Completion key for a new channel: the section name, the
                            // section/channel separator, then the typed name, for example section
                            // S1 and name Speed.
                            var vkey = evm.Name + Environment.Settings.Constants.EL.Separators.SectionAndChannel + editor.Text;
                            intelliSenseProvider.IntelliSenseProvider.AddItem(vkey, "symConstruction");
                        }
                    }

                    var eEnt = currentNode.Tag as EquationStorageEntity;
                    if (eEnt != null)
                    {
                        // A new entity is marked ReadOnly "false" and its URI is recorded, so the
                        // user can keep editing it in read-only mode.
                        if (isReadOnlyMode)
                        {
                            eEnt.ReadOnly = "false";
                        }

                        editableNodeUris.Add(eEnt.Uri);
                    }

                    e.Cancel = false;
                }
                else
                {
                    messageBoxArgs.Text = $"{Environment.Localizaton.Strings.ContinueRenameOperation}\n\n{res}";
                    if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.Cancel)
                    {
                        // Cancel in the prompt restores the previous text. Both answers keep the
                        // editor open for another try.
                        editor.EditValue = editor.OldEditValue;
                        editor.SelectionStart = editor.Text.Length;
                        e.Cancel = true;
                    }
                    else
                    {
                        editor.SelectionStart = editor.Text.Length;
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                // An unchanged value is accepted without updating the model.
                if (editor.EditValue == editor.OldEditValue)
                {
                    e.Cancel = false;
                    return;
                }

                var changedEntity = new Dictionary<EquationStorageEntity, EquationPropertyValue[]>();
                var failedUpdates = new Dictionary<EquationStorageEntity, string>();
                var strResnOfFailure = string.Empty;

                // A section, channel or condition node renames its entity. An equation leaf
                // instead writes the edited text into its condition's Condition property.
                if (!currentNode.IsEquation)
                {
                    EquationPropertyValue[] vRename = {
                        new EquationPropertyValue
                           {
                            Name = "Name",
                            IsArray = false,
                            Value = editor.Text
                           }
                    };

                    changedEntity.Add(storageEntity, vRename);
                    res = ELReusableOperations.UpdateProperties(changedEntity, out failedUpdates);

                    if (failedUpdates.ContainsKey(storageEntity) && !string.IsNullOrEmpty(failedUpdates[storageEntity]))
                    {
                        strResnOfFailure = failedUpdates[storageEntity];
                    }
                }
                else
                {
                    EquationPropertyValue[] vRename = {
                        new EquationPropertyValue
                           {
                               Name = "Condition",
                               IsArray = false,
                               Value = editor.Text
                           }
                    };

                    changedEntity.Add(storageEntity, vRename);
                    res = ELReusableOperations.UpdateProperties(changedEntity, out failedUpdates);

                    if (failedUpdates.ContainsKey(storageEntity) && !string.IsNullOrEmpty(failedUpdates[storageEntity]))
                    {
                        strResnOfFailure = failedUpdates[storageEntity];
                    }
                }

                messageBoxArgs.Text = $"{Environment.Localizaton.Strings.ContinueRenameOperation}\n\n{strResnOfFailure}";
                // The edit counts as failed only when there is error text and the entity appears
                // among the failed updates.
                if (!string.IsNullOrEmpty(res) && failedUpdates.ContainsKey(storageEntity))
                {
                    if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.Cancel)
                    {
                        if (!currentNode.IsEquation)
                        {
                            // Cancel restores the value stored in the model: the name, or the
                            // equation for a leaf.
                            editor.EditValue = storageEntity.Name;
                        }
                        else
                        {
                            editor.EditValue = (storageEntity as EquationCondition).Equation;
                        }
                        editor.SelectionStart = editor.Text.Length;
                        e.Cancel = true;
                    }
                    else
                    {
                        editor.SelectionStart = editor.Text.Length;
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = false;
                    // Section and channel names make up completion keys, so renaming them reloads
                    // the completions.
                    if ((currentNode.Tag is EquationSection) || (currentNode.Tag is EquationChannel))
                    {
                        intelliSenseProvider.ReloadIntelliSenseProviderData(storage);
                    }
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills the opened editor with the equation text for a leaf or the entity name otherwise,
        /// puts the caret at the end, and sets IsModified so validation runs even if nothing is
        /// typed. In read-only mode the editor is disabled for locked entities.
        /// </summary>
        private void TreeList_ShownEditor(object sender, EventArgs e)
        {
            var currentNode = treeList.FocusedNode?.Tag as EquationStorageEntity;
            if (isReadOnlyMode && currentNode != null)
            {
                if (!editableNodeUris.Contains(currentNode.Uri) &&
                    string.Compare(currentNode.ReadOnly, "false", true) != 0)
                {
                    this.treeList.ActiveEditor.Enabled = false;
                    return;
                }
            }

            EquationEntityTreeList tl = sender as EquationEntityTreeList;
            if (tl == null || tl.ActiveEditor == null)
            {
                return;
            }

            EquationEntityTreeListNode current = tl.FocusedNode as EquationEntityTreeListNode;

            if (current.Tag != null)
            {
                if (current.IsEquation)
                {
                    tl.ActiveEditor.Text = (current.Tag as EquationCondition).Equation;
                }
                else
                {
                    tl.ActiveEditor.Text = (current.Tag as EquationStorageEntity).Name;
                }
            }

            tl.ActiveEditor.DeselectAll();
            (tl.ActiveEditor as TextEdit).SelectionStart = tl.ActiveEditor.Text.Length;
            tl.ActiveEditor.IsModified = true;
            // These handlers are attached each time an editor is shown. Any earlier subscription
            // is removed first, so a reused editor holds one of each.
            tl.ActiveEditor.Validating -= (ValidatingEditor);
            tl.ActiveEditor.Validated -= (CellValueChanged);
            tl.ActiveEditor.Validating += (ValidatingEditor);
            tl.ActiveEditor.Validated += (CellValueChanged);
        }

        /// <summary>
        /// Runs after an edit passed validation: the node is announced again, the tree refreshed
        /// and the document marked dirty. A node that still has no entity is left alone.
        /// </summary>
        private void CellValueChanged(object sender, EventArgs e)
        {
            BaseEdit editor = sender as BaseEdit;
            if (editor == null)
            {
                return;
            }

            EquationEntityTreeList tl = editor.Parent as EquationEntityTreeList;

            if (tl == null) return;

            EquationEntityTreeListNode currentNode = tl.FocusedNode as EquationEntityTreeListNode;

            if (currentNode?.Tag is EquationStorageEntity storageEntity)
            {
                CurrentNodeChanged?.Invoke(this.treeList,
                                           new EntityNodeEventArgs(
                                                currentNode, intelliSenseProvider, this.treeList.Selection.Count <= 1));
                tl.Refresh();
                this.treeList.IsChanged = true;
            }
        }

        /// <summary>
        /// Prompts shown with messageBoxArgs have bold text and no control box, so the user must
        /// pick one of the buttons.
        /// </summary>
        private void MB_Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            e.Form.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            e.Form.ControlBox = false;
        }

        /// <summary>
        /// Reacts only to the form's own tree. UpdateSelection first adjusts the selection to the
        /// focused node. A single selected root gives EntityOfSameType false, which turns off copy
        /// and delete for it. Several nodes go to HandleMultipleNodesSelection. Otherwise the
        /// single node is announced; with an empty selection the index throws and is ignored.
        /// </summary>
        private void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            if (sender != treeList)
            {
                return;
            }

            EntityOfSameType = false;

            UpdateSelection(treeList);

            if ((treeList.Selection.Count == 1) && (treeList.IsRootNode(treeList.Selection[0])))
            {
                EntityOfSameType = false;
                CurrentNodeChanged?.Invoke(this.treeList,
                                           new EntityNodeEventArgs(
                                                    treeList.Selection[0] as EquationEntityTreeListNode,
                                                    intelliSenseProvider,
                                                    this.treeList.Selection.Count <= 1));
            }
            else if (treeList.Selection.Count > 1)
            {
                HandleMultipleNodesSelection();
            }
            else
            {
                try
                {
                    EntityOfSameType = true;
                    CurrentNodeChanged?.Invoke(this.treeList,
                                                new EntityNodeEventArgs(
                                                    treeList.Selection[0] as EquationEntityTreeListNode,
                                                    intelliSenseProvider,
                                                    this.treeList.Selection.Count <= 1));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Over a cell, and only while no editor is open, the tooltip shows the equation for a
        /// leaf, the entity name for other nodes, or the displayed text for a placeholder without
        /// an entity.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            var treeList = e.SelectedControl as TreeList;
            if (treeList != null && treeList.State != TreeListState.Editing)
            {
                TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    object info = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                    string toolTipText = string.Empty;
                    if (hitInfo.Node.Tag != null)
                    {
                        toolTipText = (hitInfo.Node as EquationEntityTreeListNode).IsEquation ? (hitInfo.Node.Tag as EquationCondition).Equation :
                                        (hitInfo.Node.Tag as EquationStorageEntity).Name;
                    }
                    else
                    {
                        toolTipText = hitInfo.Node.GetDisplayText(hitInfo.Node.TreeList.Columns[0]);
                    }

                    e.Info = new ToolTipControlInfo(info, toolTipText);
                }
            }
        }

        /// <summary>
        /// Initializes components.
        /// </summary>
        private void InitializeComponents()
        {
            // The designer part must run first, because it creates imageList and
            // toolTipController, which are used below.
            InitializeComponent();

            string workingFolder = AppDomain.CurrentDomain.BaseDirectory;
            var imageNames = new string[icons.Count];
            // Slot 0 of the image list is named NotFound.ico.
            imageList.Images.SetKeyName(0, "NotFound.ico");
            for (int i = 0; i < icons.Count; i++)
            {
                imageNames[i] = icons[i].Item2;
            }

            // Icon files are loaded from the application's base folder in the order of the icons
            // list.
            UIImageLoader.DynamicImageListLoad(workingFolder, imageNames, imageList);

            treeList = new EquationEntityTreeList();

            // Handlers are attached between BeginInit and EndInit, and the tree is then added to
            // the form's controls.
            this.treeList.BeginInit();
            treeList.ShownEditor += TreeList_ShownEditor;
            treeList.KeyDown += TreeList_KeyDown;
            treeList.FocusedNodeChanged += TreeListFocusedNodeChanged;
            treeList.BeforeExpand += TreeList_BeforeExpand;
            treeList.Enter += TreeViewControlEnter;
            treeList.SelectionChanged += TreeList_SelectionChanged;
            treeList.PopupMenuShowing += TreeList_PopupMenuShowing;
            treeList.SelectImageList = this.imageList;

            this.treeList.EndInit();
            this.Controls.Add(treeList);

            messageBoxArgs = new XtraMessageBoxArgs();
            dialogArgs = new XtraDialogArgs();

            // Wait form used by delete, copy and paste.
            splashScreen = new SplashScreenManager(this, typeof(WaitForm), true, true);
            messageBoxArgs.Showing += new EventHandler<XtraMessageShowingArgs>(MB_Args_Showing);
            // Placeholder caption until InitializeTree sets the document name.
            Text = Environment.Localizaton.Strings.Wait;
            intelliSenseProvider = new IntelliSenseProviderAccessor(new Environment.IntelliSenseProvider.IntelliSenseProvider());
        }

        /// <summary>
        /// Creates the model entity for a placeholder node under its parent's entity, using
        /// logicalExpression, and tags the node with it. It returns error text, or an empty string
        /// on success. With no parent entity it returns ParentEntityIsNull and creates nothing.
        /// </summary>
        private string AssignNodeTag(EquationEntityTreeListNode listNode, string name)
        {
            var parentListNode = listNode?.ParentNode?.Tag as EquationStorageEntity;
            string results = string.Empty;

            if (parentListNode == null)
            {
                return Environment.Localizaton.Strings.ParentEntityIsNull;
            }

            EquationStorageEntity newEquationStorageEntityTag;
            results = ELReusableOperations.MakeNewEquatioEntity(parentListNode, name,
                                                                out newEquationStorageEntityTag, logicalExpression);

            if (!string.IsNullOrWhiteSpace(results))
            {
                return results;
            }

            // Once a condition gets a child condition, the equation leaf beside it is removed from
            // the tree.
            if (parentListNode.EntityType == EquationEntity.Condition && listNode.ParentNode.Nodes.Count > 1)
            {
                EquationEntityTreeListNode lnode = null;
                for (int i = 0; i < listNode.ParentNode.Nodes.Count; i++)
                {
                    if (listNode.ParentNode.Nodes[i] != listNode)
                    {
                        lnode = listNode.ParentNode.Nodes[i] as EquationEntityTreeListNode;
                        if (lnode != null && lnode.IsEquation)
                        {
                            treeList.BeginDelete();
                            treeList.DeleteNode(listNode.ParentNode.Nodes[i]);
                            treeList.EndDelete();
                        }
                    }
                }
            }

            // The new node is marked as having children and gets the entity's Tag and icon.
            listNode.HasChildren = true;
            listNode.UpdateNodeTagAndImage(newEquationStorageEntityTag);

            return results;
        }

        /// <summary>
        /// Fills the conditions node with <paramref name="conditions"/>.
        /// </summary>
        /// <param name="conditions">Conditions collection to fill.</param>
        /// <param name="father">Condition parent node.</param>
        private void FillConditions(EquationCollection<EquationCondition> conditions, TreeListNode father)
        {
            // Each condition becomes a lazily expandable child node of the given node. A null
            // collection or parent does nothing.
            if ((conditions == null) || (father == null))
            {
                return;
            }

            foreach (var c in conditions)
            {
                father.HasChildren = true;
                TreeList_AddNode(c, father);
            }
        }

        /// <summary>
        /// Adds a leaf that shows the condition's equation text and whose Tag is the condition
        /// itself. TreeList_DeleteNodes and HandleMultipleNodesSelection rely on that shared Tag. A
        /// condition without an equation gets no leaf.
        /// </summary>
        private void FillConditionEquation(EquationCondition condition, TreeListNode conditionListNode)
        {
            if (!string.IsNullOrEmpty(condition?.Equation))
            {
                EquationEntityTreeListNode node =
                            treeList.AppendNode(new object[] { condition.Equation }, conditionListNode) as
                                    EquationEntityTreeListNode;
                if (node == null)
                {
                    return;
                }

                node.HasChildren = false;
                node.BeforeExpand = false;
                node.IsEquation = true;
                node.UpdateNodeTagAndImage(condition);
            }
        }

        /// <summary>
        /// Position of the icon kind in the icons list, or -1 if the kind is not listed.
        /// </summary>
        private int GetIconId(TreeViewIconTypes iconType)
        {
            return icons.FindIndex(item => item.Item1 == iconType);
        }

        /// <summary>
        /// Appends a node showing the entity's name and marks it as having children, so it can be
        /// expanded and filled lazily. While a tag filter is active, a channel stays visible only
        /// if it has at least one filter tag; for example, tags a and b with filter b stay visible,
        /// while null tags hide it. Such a channel is also marked editable.
        /// </summary>
        private TreeListNode TreeList_AddNode(EquationStorageEntity entity, TreeListNode parent = null)
        {
            if (entity == null)
            {
                return null;
            }

            TreeListNode node = treeList.AppendNode(new object[] { entity.Name }, parent);
            node.HasChildren = true;

            var tn = node as EquationEntityTreeListNode;
            tn.UpdateNodeTagAndImage(entity);
            if ((entity.EntityType == EquationEntity.Channel) && (treeList.FilterTags.Count > 0))
            {
                var channel = entity as EquationChannel;
                node.Visible = channel.Tags?.Intersect(treeList.FilterTags).Count() > 0;

                if (isReadOnlyMode)
                {
                    channel.ReadOnly = "false";
                }

                editableNodeUris.Add(channel.Uri);
            }

            return node;
        }

        private void SafeDisconnectFromEquationAccessor()
        {
            // Nothing to disconnect when there is no connection. A failure to disconnect is shown
            // to the user.
            if (string.IsNullOrEmpty(accessor?.Connection))
            {
                return;
            }

            try
            {
                accessor.Disconnect();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(string.Format(Environment.Localizaton.Strings.ELUI_DisconnectFailed, ex.Message));
            }
        }

        /// <summary>
        /// Works only when the connection names an existing file. It disconnects the accessor first
        /// and then deletes the file, but only if that file is under the temp folder. Delete errors
        /// are logged.
        /// </summary>
        private void RemoveTempFile()
        {
            FileInfo targetFile = null;
            if (File.Exists(EquationAccessor.Connection))
            {
                targetFile = new FileInfo(EquationAccessor.Connection);
            }
            else
            {
                return;
            }

            SafeDisconnectFromEquationAccessor();
            try
            {
                if ((targetFile != null) && IsTempFile)
                {
                    targetFile.Delete();
                }
            }
            catch (Exception exc)
            {
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, exc.Message);
            }
        }

        /// <summary>
        /// Adds the child nodes.
        /// </summary>
        /// <param name="parentnode">The parentnode.</param>
        private void AddChildNodes(EquationEntityTreeListNode parentnode)
        {
            // Replaces the node's children with fresh nodes built from the entity's current
            // Children, marks it as loaded, and expands it. Paste uses this to show what was
            // added.
            if ((parentnode == null) || (parentnode.Tag == null))
            {
                return;
            }

            EquationStorageEntity parentEntity = parentnode.Tag as EquationStorageEntity;

            parentnode.Nodes.Clear();

            foreach (var child in parentEntity.Children)
            {
                TreeList_AddNode(child, parentnode);
            }

            parentnode.BeforeExpand = false;

            if (!parentnode.Expanded)
            {
                parentnode.Expand();
            }
        }

        /// <summary>
        /// Deep-copies a condition: name, description, equation, logical expression and link
        /// target, then each child condition recursively. The link target is assigned, not cloned.
        /// If any level throws, that copy becomes null, is logged, and is left out by its parent.
        /// </summary>
        private EquationCondition CopyChildrenConditionsRecursive(EquationCondition condition)
        {
            EquationCondition cond = null;

            try
            {
                cond = new EquationCondition(condition.Name, condition.Core);
                cond.Description = condition.Description;
                cond.Equation = condition.Equation;
                cond.LogicalExpression = condition.LogicalExpression;
                cond.LinkedTo = condition.LinkedTo;

                foreach (var c in condition.Conditions)
                {
                    var childCondition = CopyChildrenConditionsRecursive(c);
                    if (childCondition != null)
                    {
                        cond.Conditions.Add(childCondition);
                    }
                }
            }
            catch (Exception exc)
            {
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, exc.Message);
                cond = null;
            }

            return cond;
        }

        /// <summary>
        /// Adjusts the selection after a click, using dynamic access to compare the Data.Uri of the
        /// focused node with each selected node. Without Ctrl: the selection is cleared when it
        /// does not contain the focused node and holds other than one node, or on a right click on
        /// a node outside a single selection; the focused node is then selected if nothing is. For
        /// example, right-clicking a third node while two others are selected leaves only that
        /// third node selected.
        /// </summary>
        private void UpdateSelection(EquationEntityTreeList list)
        {
            try
            {
                bool bFound = false;
                dynamic focusedNode = list.FocusedNode;
                foreach (TreeListNode node in list.Selection)
                {
                    try
                    {
                        if (((dynamic)node).Data.Uri == focusedNode.Data.Uri)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    catch { }
                }

                if ((Control.ModifierKeys != Keys.Control) && list.Selection.Count != 1 && !bFound)
                {
                    treeList.ClearSelection();
                }

                if (Control.MouseButtons == MouseButtons.Right && Control.ModifierKeys != Keys.Control && list.Selection.Count == 1 && !bFound)
                {
                    treeList.ClearSelection();
                }

                if ((Control.ModifierKeys != Keys.Control) && list.Selection.Count < 1)
                {
                    list.Selection.SelectNode(list.FocusedNode);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Case-sensitive name match. Blank names never match, so a nameless channel always counts
        /// as new.
        /// </summary>
        private bool IsContains(List<EquationChannel> collection, EquationChannel child)
        {
            if (collection == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(child.Name))
            {
                return false;
            }

            foreach (EquationChannel chan in collection)
            {
                if (string.IsNullOrWhiteSpace(chan.Name))
                {
                    continue;
                }

                if (chan.Name.Equals(child.Name))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copy needs a non-root entity and a selection whose entities all share one type.
        /// </summary>
        private bool HasCopy(EquationStorageEntity parentEntity)
        {
            try
            {
                if (parentEntity == null)
                {
                    return false;
                }

                if (parentEntity is EquationStorage)
                {
                    return false;
                }

                return EntityOfSameType;
            }
            catch (System.Exception ex)
            {
                string inputMsg = string.Format(Environment.Localizaton.Strings.CheckEnable_EL_NotAvailable, "Copy", ex.Message);
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, inputMsg);
                Trace.WriteLine(inputMsg);
            }

            return false;
        }

        /// <summary>
        /// Paste needs a single selected node, a document that is not a calc set, and clipboard
        /// data with at least one URI. The type of the first URI decides: a storage accepts
        /// sections, a section channels, a channel conditions, and a condition conditions unless
        /// its own expression is Default. For example, a copied channel can be pasted onto a
        /// section but not onto another channel.
        /// </summary>
        private bool HasPaste(EquationStorageEntity parentEntity)
        {
            try
            {
                if ((treeList.Selection != null && treeList.Selection.Count > 1) || (storage.IsCalcSet) || (parentEntity == null))
                {
                    return false;
                }

                IDataObject Idat = Clipboard.GetDataObject();
                if (Idat == null)
                {
                    return false;
                }

                if (!Idat.GetDataPresent(typeof(ClipBoardEquationLibraryStorage)))
                {
                    return false;
                }

                var listOfCopiedEntities = (Idat.GetDataPresent(typeof(ClipBoardEquationLibraryStorage))
                                            ? ((ClipBoardEquationLibraryStorage)Idat.GetData(
                                                typeof(ClipBoardEquationLibraryStorage))).UriCollection : null);
                if (listOfCopiedEntities == null)
                {
                    return false;
                }

                if (listOfCopiedEntities.Count == 0)
                {
                    return false;
                }

                EquationEntity toPaste = EquationEntity.Any;
                if (listOfCopiedEntities[0] != null)
                {
                    // Only the first clipboard URI is parsed; the rest are assumed to be the same
                    // type, as copy requires.
                    toPaste = UriELHandler.Create(listOfCopiedEntities[0]).ELType;
                }
                if (parentEntity.EntityType == EquationEntity.Any || toPaste == EquationEntity.Any)
                {
                    return false;
                }

                // Same-type pastes are refused except condition onto condition, which nests them.
                if (parentEntity.EntityType == toPaste && toPaste != EquationEntity.Condition)
                {
                    return false;
                }

                if ((parentEntity.EntityType == EquationEntity.Storage && toPaste == EquationEntity.Section)
                    || (parentEntity.EntityType == EquationEntity.Section && toPaste == EquationEntity.Channel)
                    || (parentEntity.EntityType == EquationEntity.Channel && toPaste == EquationEntity.Condition)
                    || (parentEntity.EntityType == EquationEntity.Condition && toPaste == EquationEntity.Condition))
                {
                    if ((parentEntity is EquationCondition) && (parentEntity as EquationCondition).LogicalExpression.Equals(Environment.Settings.Constants.EL.ExpressionDefault,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch (System.Exception ex)
            {
                string inputMsg = string.Format(Environment.Localizaton.Strings.CheckEnable_EL_NotAvailable, "Paste", ex.Message);
                Core.Logger.WriteLogMessage(LogMessageType.GUI, LogLevel.Warning, inputMsg);
                Trace.WriteLine(inputMsg);
                return false;
            }

            return false;
        }

        #endregion Event handlers

        #region Component Designer generated code

        /// <summary>
        /// Designer-owned components, disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.Utils.ToolTipController toolTipController;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void ClearErrorPanelHandler(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Designer setup: loads the image stream, attaches the tooltip lookup, and wires
        /// FormClosing, FormClosed, Enter and KeyDown to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRARANIX.LabCalc.Equation.Library.UI.DocumentForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
            // 
            // DocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 686);
            this.Name = "DocumentForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XtraTreeListFormFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.XtraTreeListFormFormClosed);
            this.Enter += new System.EventHandler(this.TreeViewControlEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocumentForm_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
