namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Edits a mapping model: its channels with their mappings on the left, the properties and
    /// vectors of the loaded .dat files on the right, the patterned channel panel below them, and
    /// the map file saved from the model.
    /// </summary>
    public class MappingEditorForm : XtraForm
    {
        private readonly MappingFileModel model;
        private readonly MappingTreeListControl mappingTree = new MappingTreeListControl { Dock = DockStyle.Fill };
        private readonly AddMappingTreeListControl datTree = new AddMappingTreeListControl { Dock = DockStyle.Fill };
        /// <summary>
        /// Hidden until a patterned channel node is focused; ShowNodeProperties switches it on and
        /// off.
        /// </summary>
        private readonly MappingEditorPatternedChannelPropertiesControl patternedChannelControl = new MappingEditorPatternedChannelPropertiesControl { Dock = DockStyle.Fill, Visible = false };
        private readonly ComboBox filterComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        /// <summary>
        /// Starts disabled. It is enabled only when the mapping tree reports a change and disabled
        /// again after a successful save.
        /// </summary>
        private readonly Button saveButton = new Button { Text = Strings.Save, AutoSize = true, Enabled = false };

        public MappingEditorForm(MappingFileModel mappingFileModel)
        {
            model = mappingFileModel;
            Text = $"{Strings.MappingFile} - {Strings.LibraryEditor}";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            var addButton = new Button { Text = Strings.AddMapping, AutoSize = true };
            addButton.Click += AddButtonClick;
            var deleteButton = new Button { Text = Strings.DeleteMappings, AutoSize = true };
            deleteButton.Click += DeleteButtonClick;
            // MapFileFullName is empty for a new file, so Save then opens the file dialog just as
            // Save As does.
            saveButton.Click += (s, e) => SaveMapFile(MapFileFullName);
            var saveAsButton = new Button { Text = Strings.SaveAs, AutoSize = true };
            // Passing null always opens the file dialog, even when the model already has a file.
            saveAsButton.Click += (s, e) => SaveMapFile(null);
            filterComboBox.Items.AddRange(new object[] { MappingTreeListFilter.All, MappingTreeListFilter.Input, MappingTreeListFilter.Export });
            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.AddRange(new Control[] { filterComboBox, addButton, deleteButton, saveButton, saveAsButton });
            var right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            right.Panel1.Controls.Add(datTree);
            right.Panel2.Controls.Add(patternedChannelControl);
            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(mappingTree);
            split.Panel2.Controls.Add(right);
            // The split is added before the top-docked toolbar, so the toolbar takes its strip
            // first and the filled split gets only the remaining area.
            Controls.Add(split);
            Controls.Add(tools);
            mappingTree.MappingForm = this;
            // These handlers are attached before InitializeTree, so changes raised while the tree
            // fills already reach the form.
            mappingTree.MappingChanged += changed => saveButton.Enabled = changed;
            mappingTree.FocusedNodeChanged += (s, e) => ShowNodeProperties(e.Node as MappingTreeListNode);
            mappingTree.InitializeTree(model);
            datTree.InitializeTree(model);
            // The initial selection is made before the handler is attached, so it does not trigger
            // a filter pass.
            filterComboBox.SelectedItem = MappingTreeListFilter.All;
            filterComboBox.SelectedIndexChanged += (s, e) => mappingTree.Filter((MappingTreeListFilter)filterComboBox.SelectedItem);
        }

        /// <summary>
        /// The map file the model was loaded from and is saved to; empty for a new one.
        /// </summary>
        public string MapFileFullName { get; set; }

        public XtraUserControl CurrentPropertiesControl => patternedChannelControl;

        private void ShowNodeProperties(MappingTreeListNode node)
        {
            // A null node or any other node type hides the panel. The panel itself ignores such
            // nodes and keeps its previous content.
            patternedChannelControl.Visible = node?.NodeType == MappingTreeListNodeType.PatternedChannel;
            patternedChannelControl.ShowNodeProperties(model, node);
        }

        /// <summary>
        /// Maps the focused channel to the focused .dat property or vector (a vector also maps its
        /// unit).
        /// </summary>
        private void AddButtonClick(object sender, EventArgs e)
        {
            var channelNode = mappingTree.FocusedNode as MappingTreeListNode;
            var datNode = datTree.FocusedNode as AddMappingTreeListNode;
            // Only a channel or permuted channel on the left and a non-header node on the right
            // can be mapped; any other focus does nothing.
            if (channelNode == null || datNode == null || datNode.NodeType == AddMappingTreeListNodeType.Header ||
                (channelNode.NodeType != MappingTreeListNodeType.Channel && channelNode.NodeType != MappingTreeListNodeType.PermutedChannel))
            {
                return;
            }

            // This is the same Section:Name form the patterned channel panel builds; section S and
            // channel C give "S:C".
            var channelId = $"{channelNode.Section}:{channelNode.Name}";
            var error = model.CreateMapping(channelId, datNode.MappingName, datNode.NodeType == AddMappingTreeListNodeType.Vector, out var mapItem);
            if (!string.IsNullOrEmpty(error))
            {
                XtraMessageBox.Show(string.Format(Strings.CouldNotAddMappingForChannel0Reason1, channelId, error), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The tree changes only after the model has accepted the mapping. The .dat tree is
            // then cleared and rebuilt from the model to reflect it.
            mappingTree.MappingTreeListControlAddNode(mapItem, channelNode);
            datTree.ClearNodes();
            datTree.InitializeTree(model);
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            var error = mappingTree.MappingTreeListControlDeleteMappingNode(mappingTree.FocusedNode as MappingTreeListNode);
            if (!string.IsNullOrEmpty(error))
            {
                XtraMessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            datTree.ClearNodes();
            datTree.InitializeTree(model);
        }

        /// <summary>
        /// Saves the model to the given map file, or to one chosen now when none is given.
        /// </summary>
        private void SaveMapFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                using (var save = new SaveFileDialog { Filter = "Map File (*.map)|*.map", FileName = MapFileFullName })
                {
                    if (save.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    fileName = save.FileName;
                }
            }

            var error = model.Save(fileName);
            if (!string.IsNullOrEmpty(error))
            {
                XtraMessageBox.Show(string.Format(Strings.CouldNotSaveMappingFile0Reason1, fileName, error), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only on success, so a failed save keeps the previous file name and leaves
            // Save enabled.
            MapFileFullName = fileName;
            saveButton.Enabled = false;
        }
    }
}
