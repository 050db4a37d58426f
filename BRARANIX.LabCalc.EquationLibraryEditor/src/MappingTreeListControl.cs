/*
 * Shows a mapping model as a DevExpress tree with four levels: a storage root, section nodes,
 * channel nodes and mapping leaves. Mappings whose section or channel has no node in the storage
 * are placed under gray virtual nodes. InitializeTree reads the model and builds the tree through
 * the AddNode overloads. Those overloads add mapping, error, warning and channel counts up to
 * every ancestor, and SetNodeIcons turns the counts into status images. Filter shows or hides
 * nodes by the input and export flags set when each node was created, then recomputes the section
 * and storage totals. Patterned channels get permuted child nodes from UpdatePermutedNodes, either
 * during initialization or, after the permute dialog, through PerformMassPermutation. The node
 * sets and section dictionaries are filled by InitializeTree, so InitializeTree must run before
 * the other methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using BRARANIX.LabCalc.Environment.Logging;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;


namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Class to show Mapping tree
    /// </summary>
    public class MappingTreeListControl : TreeList
    {
        #region Private memebers

        /// <summary>
        /// Hold all items contain Input mapping that actually found
        /// </summary>
        private HashSet<TreeListNode> inputNodes;

        /// <summary>
        /// Hold all items contain Export mapping that actually found
        /// </summary>
        private HashSet<TreeListNode> exportNodes;

        /// <summary>
        /// Every node appended through the add overloads. Filter and PerformMassPermutation iterate
        /// this set instead of walking the tree.
        /// </summary>
        private HashSet<MappingTreeListNode> allNodes;

        /// <summary>
        /// Entities that already have a node. The entity add overload returns null for any entity
        /// found here, so each storage, section or channel is added at most once.
        /// </summary>
        private HashSet<EquationStorageEntity> inputExportEntinites;

        /// <summary>
        /// Filled by GetInputExportSections in InitializeTree. The outer key is a section name, and
        /// the inner dictionaries are keyed by full "Section:Channel" names, as the channel branch
        /// of the entity add overload looks them up.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> allSections;

        /// <summary>
        /// Input subset of the sections. For the storage only its emptiness matters; for sections
        /// and channels the presence of the key decides the input flag.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> inputSections;

        /// <summary>
        /// Export subset, used exactly like the input dictionary to set each node's export flag.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> exportSections;

        /// <summary>
        /// Last filter passed to Filter. The constructor sets it to Input, and it is applied again
        /// after a mass permutation.
        /// </summary>
        private MappingTreeListFilter inputExportFilter;

        /// <summary>
        /// Assigned by InitializeTree. The mapping add overload, deletion and permutation all read
        /// it, so they need InitializeTree to have run first.
        /// </summary>
        private MappingFileModel model;

        /// <summary>
        /// A new manager is created each time the permute dialog is confirmed, and it shows the
        /// wait form while the tree is rebuilt.
        /// </summary>
        private SplashScreenManager splashScreen;

        /// <summary>
        /// Image list whose indexes SetNodeIcons takes from positions in the icons list.
        /// </summary>
        private ImageList imageList;

        private IContainer components;

        private ToolTipController toolTipController;

        private TreeListColumn colName;

        /// <summary>
        /// Pairs each icon type with its file name. SetNodeIcons turns a type into its position
        /// here with FindIndex and uses that position as the image index, and LoadImages passes the
        /// file names to the loader in this same order.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>()
                                                                        {
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.InvalidStatus, "InvalidStatus.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SingleFileStorage, "EquationStorageFile.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.MultipleFileStorage, "EquationStorageMultiFiles.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Section, "EquationSection.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.SectionWithScv, "EquationSectionSCV.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Channel, "EquationChannel.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.LeafChannel, "EquationChannelLeaf.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ScalarCondition, "EquationConditionScalar.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorCondition, "EquationConditionVector.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.EquationOfCondition, "EquationOfCondition.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.ConditionLinked, "EquationConditionLinked.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.EquationOfConditionLinked, "EquationOfConditionLinked.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.VectorConditionLinked, "VectorConditionLinked.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.MultipleSelection, "MultipleSelection.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Mapping, "Mapping.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Line, "Line.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Warning, "Warning.ico"),
                                                                            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.PermutedChannel,"PermutedChannel.ico"),
                                                                        };

        #endregion

        #region Events

        /// <summary>
        /// Raised with the model's IsChanged flag after a mapping node is added or a deletion is
        /// attempted. ShowPermuteChannelForm raises it with true after it changes permutation
        /// values.
        /// </summary>
        public event Action<bool> MappingChanged;

        /// <summary>
        /// Raised with the patterned channel node once UpdatePermutedNodes has rebuilt that node's
        /// children.
        /// </summary>
        public event Action<MappingTreeListNode> NodePropertiesUpdated;
        #endregion

        
        /// <summary>
        /// Default Consturctor for the tree
        /// </summary>
        public MappingTreeListControl()
        {
            // InitializeComponent must run first, because it creates the "name" column, the image
            // list and the tooltip controller used below.
            InitializeComponent();
            var mapNameCol = this.Columns["name"];
            // The hypertext label lets the name column draw the <b> and <color=gray> markup that
            // the add overloads write into node values.
            var hypertextLabel = new RepositoryItemHypertextLabel();
            hypertextLabel.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            RepositoryItems.Add(hypertextLabel);
            mapNameCol.ColumnEdit = hypertextLabel;

            // Input is only recorded as the current filter here; node visibility is not changed
            // until Filter is called.
            inputExportFilter = MappingTreeListFilter.Input;
            inputNodes = new HashSet<TreeListNode>();
            exportNodes = new HashSet<TreeListNode>();
            allNodes = new HashSet<MappingTreeListNode>();
            inputExportEntinites = new HashSet<EquationStorageEntity>();
            
            // Tooltips come from ToolTipController_GetActiveObjectInfo, which is wired in
            // InitializeComponent.
            this.ToolTipController = toolTipController;
            KeyDown += MappingTreeListControl_KeyDown;
            SelectImageList = imageList;
            // LoadImages fills the same image list assigned to SelectImageList and also makes it
            // the StateImageList.
            LoadImages();
        }

        /// <summary>
        /// Set Mapping form reference
        /// </summary>
        public MappingEditorForm MappingForm { get; set; }

        /// <summary>
        /// Current displayed filter under tree
        /// </summary>
        public MappingTreeListFilter CurrentInputExportFilter
        {
            get
            {
                return inputExportFilter;
            }
        }

        /// <summary>
        /// Set the tree to show all nodes, all input nodes or all export nodes
        /// </summary>
        /// <param name="filter">The filter to show input, export or all mapping in the tree</param>
        public void Filter(MappingTreeListFilter filter)
        {
            // The filter is stored first, so that ShowPermuteChannelForm can apply the same filter
            // again later through CurrentInputExportFilter.
            this.inputExportFilter = filter;
            // MappingForm is dereferenced without a check, so it must be assigned before Filter is
            // called.
            this.MappingForm.UseWaitCursor = true;
            switch (filter)
            {
                case MappingTreeListFilter.All:
                    // All makes every tracked node visible, including the gray virtual nodes.
                    foreach (var node in this.allNodes)
                    {
                        node.Visible = true;
                    }

                    break;

                case MappingTreeListFilter.Input:
                    this.inputExportFilter = MappingTreeListFilter.Input;
                    // Only nodes flagged as input stay visible. Virtual nodes always have both
                    // flags false, so they are hidden under Input and under Export.
                    foreach (MappingTreeListNode node in this.allNodes)
                    {
                        node.Visible = node.IsInputNode ? true : false;
                    }

                    break;

                // Export works like Input but uses the export flag set when each node was created.
                case MappingTreeListFilter.Export:
                    this.inputExportFilter = MappingTreeListFilter.Export;
                    foreach (MappingTreeListNode node in this.allNodes)
                    {
                        node.Visible = node.IsExportNode ? true : false;
                    }

                    break;
            }

            // Only real, visible section nodes are recounted. The storage node is taken as the
            // root of the first such section and reset below.
            var sections = this.allNodes.Where(n => n.NodeType == MappingTreeListNodeType.Section && !n.IsVirtualNode && n.Visible).ToList();
            if (sections.Count > 0)
            {
                MappingTreeListNode storageNode = sections[0].RootNode as MappingTreeListNode;
                // Storage totals are reset and rebuilt only from visible sections, so hidden
                // channels and mappings drop out of the root's numbers.
                storageNode.MappingsCount = 0;
                storageNode.MappingErrorsCount = 0;
                storageNode.MappingWarningsCount = 0;
                storageNode.ChannelsCount = 0;
                foreach (MappingTreeListNode sectNode in sections)
                {
                    sectNode.MappingErrorsCount = 0;
                    sectNode.MappingWarningsCount = 0;
                    sectNode.MappingsCount = 0;
                    sectNode.ChannelsCount = 0;
                    // Each section adds only its visible direct children. For example, channels
                    // holding 2 and 1 mappings, with the second hidden under Export, leave the
                    // section with MappingsCount 2. The channel counts themselves are not
                    // recomputed.
                    foreach (var xChild in sectNode.Nodes)
                    {
                        var node = xChild as MappingTreeListNode;
                        if (node.Visible)
                        {
                            sectNode.MappingsCount += node.MappingsCount;
                            sectNode.MappingErrorsCount += node.MappingErrorsCount;
                            sectNode.MappingWarningsCount += node.MappingWarningsCount;
                            sectNode.ChannelsCount += node.ChannelsCount;
                        }
                    }

                    // The section icon is refreshed because its warning and error image depends on
                    // the counts just recomputed.
                    SetNodeIcons(sectNode);

                    // The storage totals are added section by section after each section's own
                    // recount, so the root sums only visible children of visible sections.
                    storageNode.ChannelsCount += sectNode.ChannelsCount;
                    storageNode.MappingsCount += sectNode.MappingsCount;
                    storageNode.MappingErrorsCount += sectNode.MappingErrorsCount;
                    storageNode.MappingWarningsCount += sectNode.MappingWarningsCount;
                }

                // The storage icon is set once, after all sections have been added in.
                SetNodeIcons(storageNode);
            }
            this.MappingForm.UseWaitCursor = false;
        }

        /// <summary>
        /// Appends all tree nodes from Mapping model 
        /// </summary>
        /// <param name="model">ST Mapping model</param>
        public void InitializeTree(MappingFileModel model)
        {
            // The model is stored first because the mapping add overload reads it for traces,
            // property names and IsChanged.
            this.model = model;

            var errorsAccum = new List<string>();
            // Fills the three section dictionaries that the entity add overload uses to set input
            // and export flags, so this call must come before any node is added. If it returns an
            // error, the error is collected and the tree is still built.
            var inputExportErr = model.GetInputExportSections(out this.allSections, out this.inputSections, out this.exportSections);
            if (!string.IsNullOrEmpty(inputExportErr))
            {
                errorsAccum.Add(inputExportErr);
            }

            // The storage node becomes the root. Every section, and every virtual section made for
            // a mismatch, is appended under it.
            var storageNode = MappingTreeListControlAddNode(model.EquationStorage);
            MapItem[] mappings = null;

            foreach (var sect in model.Sections)
            {
                var sectNode = MappingTreeListControlAddNode(model.EquationStorage.Sections[sect], storageNode);
                // The entity overload marks every new node as having children; section and channel
                // nodes reset that flag here.
                sectNode.HasChildren = false;

                // Channels are chosen by the "Section:" prefix. The colon stops section "Eng" from
                // also taking channels of a section such as "Engine".
                IList<string> channels = model.RegularChannels.Where(c => c.Item1.StartsWith(sect + ":")).Select(i => i.Item1).ToList();
                // collect mapping for regular channels of the section
                model.ListMappingItems(channels.ToArray(), MappingFieldSelector.Fields_DatName_LabCalcName, out mappings);
                // ListMappingItems has filled mappings for all of this section's channels. Each
                // channel gets at most one mapping child: the first MapItem whose LabCalcName
                // equals the full channel name.
                foreach (var ch in channels)
                {
                    // A name that does not resolve to an EquationChannel is skipped without
                    // recording an error.
                    var chnl = BRARANIX.LabCalc.Environment.Utilities.ELReusableOperations.GetChannelByName(ch, model.EquationStorage) as EquationChannel;
                    if (chnl != null)
                    {
                        var chnlNode = MappingTreeListControlAddNode(chnl, sectNode);
                        chnlNode.HasChildren = false;

                        // Find this channel mapping item and draw the child node
                        var mapItem = mappings.Where(i => i.LabCalcName.Equals(ch)).FirstOrDefault(); 
                        // A regular channel without a mapping stays a leaf with ChannelsCount 1
                        // and no mapping count.
                        if (mapItem != null)
                        {
                            MappingTreeListControlAddNode(mapItem, chnlNode);
                        }
                    }
                }

                // Patterned channel names also use the section prefix; only Item1 of each tuple,
                // the full name, is read below.
                IList<Tuple<string, bool, bool>> patOrPermChnls = model.PatternedChannels.Where(c => c.Item1.StartsWith(sect + ":")).ToList();
                foreach (var patternedChannelNameAndState in patOrPermChnls)
                {
                    var chnl = BRARANIX.LabCalc.Environment.Utilities.ELReusableOperations.GetChannelByName(patternedChannelNameAndState.Item1, model.EquationStorage) as EquationChannel;
                    if (chnl != null)
                    {
                        // errPattern is reset for each patterned channel, so an error from one
                        // channel is not recorded again for the next.
                        string errPattern = string.Empty;

                        // The patterned channel node itself is added like a regular channel, but
                        // its ChannelsCount stays 0 until UpdatePermutedNodes counts its children.
                        var chnlNode = MappingTreeListControlAddNode(chnl, sectNode);
                        chnlNode.HasChildren = false;

                        // Fill in dictionary for patterned channel
                        var patternItemsArguments = new Dictionary<string, string[]>();
                        // Each pattern identifier takes its values from the model's permutation
                        // values when a case-insensitive match exists. Otherwise it takes
                        // constants parsed by GetConstValues.
                        foreach (var chName in chnl.PatternChannelsIdentifier)
                        {
                            // alwayes try to read values from pattern values first
                            var argKeyValPair = model.MappingPermutationValues.Where(a => a.Key.Equals(chName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                            // FirstOrDefault on KeyValuePair pairs returns the default pair when
                            // nothing matches, so comparing with default detects a missing entry.
                            if (argKeyValPair.Equals(default(KeyValuePair<string, List<string>>)))
                            {
                                List<string> constValues;
                                errPattern = GetConstValues(chName, out constValues);
                                // When no constants are found, errPattern is recorded and
                                // collection stops for this channel. The dictionary then lacks the
                                // remaining identifiers, and UpdatePermutedNodes reports them as
                                // not provided.
                                if (!string.IsNullOrEmpty(errPattern) || constValues.Count == 0)
                                {
                                    errorsAccum.Add(errPattern);
                                    break;
                                }
                                else
                                {
                                    argKeyValPair = new KeyValuePair<string, List<string>>(chName, constValues);
                                }
                            }

                            // Values are copied into arrays for UpdatePermutedNodes.
                            // Dictionary.Add throws if the same identifier appears twice.
                            patternItemsArguments.Add(argKeyValPair.Key, argKeyValPair.Value.ToArray());
                        }

                        // Builds the permuted child nodes of this channel and returns model and
                        // tree errors. Those errors are merged into the single report shown at the
                        // end.
                        var perErrors = UpdatePermutedNodes(chnlNode, patternItemsArguments);

                        if (perErrors.Length != 0)
                        {
                            errorsAccum.AddRange(perErrors);
                        }
                    }
                }                
            }

            // Collect mismatches
            var mesStr = this.model.GetMappingMismatches(MappingFieldSelector.Fields_DatName_LabCalcName, out Tuple<MapItem, string>[] mismatches);
            // The message from GetMappingMismatches is collected. Each mismatched MapItem returned
            // with it is placed below under virtual section and channel nodes.
            if (!string.IsNullOrEmpty(mesStr))
            {
                errorsAccum.Add(mesStr);
            }

            // Append unknow mapping node into the end of the tree
            // Each unknowing mapping node should contain section and channel node nested into the 
            foreach (var mismatch in mismatches)
            {
                // LabCalcName is split at its first colon only, so "S:Chan:x" yields section "S"
                // and channel "Chan:x".
                var sectionName = mismatch.Item1.LabCalcName.Split(new char[] { ':' }, 2)[0];
                var chnlName = mismatch.Item1.LabCalcName.Split(new char[] { ':' }, 2)[1];

                // The section is searched among the storage's children by Name,
                // case-insensitively, so a mismatch can attach under a real section or under a
                // virtual section made for an earlier mismatch.
                var existsSectUnknownMapping = storageNode.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(sectionName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() as MappingTreeListNode;
                if (existsSectUnknownMapping == null)
                {
                    // Mismatches might be because of patterned channel who's name contatins ':' like
                    // sector:Values:pat=56, so if it's the case mapping should be LabCalcName = sector:Values:pat=56:VALUE 
                    existsSectUnknownMapping = MappingTreeListControlAddNode(sectionName, storageNode);

                    // When the mapping has a pattern name, a virtual node for the pattern's
                    // channel part is reused or created first, and the channel node goes beneath
                    // it. For example, pattern "S:P" with name "S:P1" gives section S, pattern
                    // node P and channel node P1.
                    if (!string.IsNullOrWhiteSpace(mismatch.Item1.LabCalcPatternName))
                    {
                        var chnlPatName = mismatch.Item1.LabCalcPatternName.Split(new char[] { ':' }, 2)[1];
                        var existsChUnknownPatMapping = existsSectUnknownMapping.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(chnlPatName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existsChUnknownPatMapping == null)
                        {
                            existsChUnknownPatMapping = MappingTreeListControlAddNode(chnlPatName, existsSectUnknownMapping);
                        }

                        // The channel level is always a new virtual node, so two mismatches with
                        // the same channel name get two separate nodes.
                        var mUnknownMapping = MappingTreeListControlAddNode(chnlName, existsChUnknownPatMapping as MappingTreeListNode);
                        MappingTreeListControlAddNode(mismatch.Item1, mUnknownMapping);
                    }
                    else
                    {
                        // Without a pattern name, the virtual channel node hangs directly under
                        // the section, and the mapping leaf goes beneath it.
                        var mUnknownMapping = MappingTreeListControlAddNode(chnlName, existsSectUnknownMapping);
                        MappingTreeListControlAddNode(mismatch.Item1, mUnknownMapping);
                    }
                }
                else
                {
                    // The section already exists here, so only the pattern and channel levels are
                    // built, nested the same way as above.
                    if (!string.IsNullOrWhiteSpace(mismatch.Item1.LabCalcPatternName))
                    {
                        var chnlPatName = mismatch.Item1.LabCalcPatternName.Split(new char[] { ':' }, 2)[1];
                        var existsChUnknownPatMapping = existsSectUnknownMapping.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(chnlPatName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (existsChUnknownPatMapping == null)
                        {
                            existsChUnknownPatMapping = MappingTreeListControlAddNode(chnlPatName, existsSectUnknownMapping);
                        }

                        var mUnknownMapping = MappingTreeListControlAddNode(chnlName, existsChUnknownPatMapping as MappingTreeListNode);
                        MappingTreeListControlAddNode(mismatch.Item1, mUnknownMapping);
                    }
                    else
                    {
                        var mUnknownMapping = MappingTreeListControlAddNode(chnlName, existsSectUnknownMapping);
                        MappingTreeListControlAddNode(mismatch.Item1, mUnknownMapping);
                    }
                }
            }

            // All errors from building the tree are shown together in one warning dialog, whose
            // heading gives their count and the storage name.
            if (errorsAccum.Count > 0)
            {
                var errorsForm = new MessageForm(string.Format(Strings.ErrsOcuuredWhileInitMapModelForStor1, errorsAccum.Count, this.model.EquationStorage.Name))
                {
                    DetailsModel = errorsAccum,
                    Header = Strings.CreateMappingFile,
                    MessageIcon = IconSelector.Warning
                };
                errorsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Delete mapping node from the tree
        /// </summary>
        /// <param name="nodeToDelete">Mapping node ot detele</param>
        /// <returns>Description of error if any</returns>
        public string MappingTreeListControlDeleteMappingNode(MappingTreeListNode nodeToDelete)
        {
            // Stays empty on success and is then returned as the method's result.
            var returnError = string.Empty;
            if (nodeToDelete == null)
            {
                return Strings.CannotDeleteMappingNodeDoesNotExist;
            }

            // Only mapping leaves can be deleted. Other node types get a formatted message and
            // nothing changes.
            if (nodeToDelete.NodeType != MappingTreeListNodeType.Mapping)
            {
                return string.Format(Strings.CannotDeleteNode0TheNodeIsNotMapping, nodeToDelete.DisplayName);
            }

            MapItem mappingToRemove = nodeToDelete.MapItem;

            // The mapping is removed from the model before the tree is touched. MappingChanged is
            // raised even when the model reports an error, and in that case the tree is left as it
            // was.
            returnError = this.model.DeleteMapping(mappingToRemove);

            MappingChanged.Invoke(this.model.IsChanged);

            if (!string.IsNullOrWhiteSpace(returnError))
            {
                return returnError;
            }

            // The node is dropped from the tracking sets so that Filter and mass permutation no
            // longer see it.
            this.allNodes.Remove(nodeToDelete);

            // Remove from input and export node after mapping removed from the mapping model
            this.inputNodes.Remove(nodeToDelete);
            this.exportNodes.Remove(nodeToDelete);

            var sectNode = nodeToDelete.ParentNode as MappingTreeListNode;
            // The walk over ancestors below runs only when the deleted mapping is its parent's
            // only child.
            if (sectNode.Nodes.Count == 1)
            {
                try
                {
                    var parent = sectNode;
                    while (parent != null)
                    {
                        // Each ancestor loses the mapping's error and warning counts and one
                        // mapping, and its icon is redrawn. An ancestor whose mapping count
                        // reaches zero gets its plain DisplayName back, without the bold markup.
                        parent.MappingErrorsCount -= nodeToDelete.MappingErrorsCount;
                        parent.MappingWarningsCount -= nodeToDelete.MappingWarningsCount;
                        parent.MappingsCount--;
                        this.SetNodeIcons(parent);
                        if (parent.MappingsCount == 0)
                        {
                            parent.SetValue("name", parent.DisplayName);
                        }

                        // The walk steps to the parent before checking, so an emptied virtual node
                        // is removed from its own parent's collection. A gray channel holding only
                        // this mapping goes first, then its virtual section once that section's
                        // count also reaches zero.
                        var parentToCheck = parent;
                        parent = parent.ParentNode as MappingTreeListNode;
                        if (parentToCheck.IsVirtualNode && parentToCheck.MappingsCount == 0)
                        {
                            parent.Nodes.Remove(parentToCheck);
                        }
                    }

                    var newParent = sectNode;
                    // The direct parent's name is reset to its DisplayName, dropping any bold
                    // markup.
                    sectNode.SetValue("name", newParent.DisplayName);
                }
                catch (Exception ex)
                {
                    // A failure while updating ancestors is logged at info level, and the mapping
                    // node is still deleted below.
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.eOherInfo, LogLevel.INFO, ex.Message);
                }
            }

            // The node leaves the TreeList only after the counts and sets have been updated.
            this.DeleteNode(nodeToDelete);

            return returnError;
        }

        /// <summary>
        /// Add a node into the tree
        /// </summary>
        /// <param name="entity">Equation channel, section or storage</param>
        /// <param name="parent">Parent node to be appended</param>
        /// <returns>TreeList node</returns>
        public MappingTreeListNode MappingTreeListControlAddNode(EquationStorageEntity entity, TreeListNode parent = null)
        {
            // A null entity, or one that already has a node, gives null and adds nothing.
            if (entity == null || this.inputExportEntinites.Contains(entity))
            {
                return null;
            }

            var chnl = entity as EquationChannel;
            var nodeName = string.Empty;
            if (chnl != null)
            {
                // A channel is shown as "Name [Unit]", for example "Speed [rpm]"; storages and
                // sections are shown by name only.
                nodeName = $"{entity.Name} [{chnl.Unit}]";
            }
            else
            {
                nodeName = entity.Name;
            }

            // AppendNode creates the node through the CreateNode override, so the cast always
            // yields a MappingTreeListNode.
            var newNode = this.AppendNode(null, parent) as MappingTreeListNode;
            newNode.SetValue("name", nodeName);
            newNode.Name = entity.Name;
            newNode.DisplayName = nodeName;
            newNode.EquationStorageEntity = entity;
            SetNodeIcons(newNode);
            newNode.HasChildren = true;
            newNode.IsVirtualNode = false;

            this.inputExportEntinites.Add(entity);
            // Actualize tree's nodes list
            this.allNodes.Add(newNode);

            // The storage is flagged input or export when any input or export section exists, and
            // it returns before any channel handling.
            if (entity.EntityType == EquationEntity.Storage)
            {
                if (this.inputSections.Count > 0)
                {
                    this.inputNodes.Add(newNode);
                    newNode.IsInputNode = true;
                }

                if (this.exportSections.Count > 0)
                {
                    this.exportNodes.Add(newNode);
                    newNode.IsExportNode = true;
                }

                return newNode;
            }
            else if (entity.EntityType == EquationEntity.Section)
            {
                // A section is flagged by whether its name is a key of the input or export
                // dictionary.
                if (this.inputSections.ContainsKey(entity.Name))
                {
                    this.inputNodes.Add(newNode);
                    newNode.IsInputNode = true;
                }

                if (this.exportSections.ContainsKey(entity.Name))
                {
                    this.exportNodes.Add(newNode);
                    newNode.IsExportNode = true;
                }
            }
            else if (entity.EntityType == EquationEntity.Channel)
            {
                // This channel is not patterned, so
                // Set the channel count to 1
                if (!chnl.IsPatterned)
                {
                    newNode.ChannelsCount = 1;
                }

                newNode.Section = chnl.Section.Name;
                newNode.Unit = chnl.Unit;

                // The lookup needs both the section key and the full name. For example,
                // "Eng:Speed" is flagged input only if inputSections["Eng"] contains "Eng:Speed".
                var fullName = $"{chnl.Section.Name}:{entity.Name}";
                if (this.inputSections.ContainsKey(chnl.Section.Name) && this.inputSections[chnl.Section.Name].ContainsKey(fullName))
                {
                    this.inputNodes.Add(newNode);
                    newNode.IsInputNode = true;
                }

                if (this.exportSections.ContainsKey(chnl.Section.Name) && this.exportSections[chnl.Section.Name].ContainsKey(fullName))
                {
                    this.exportNodes.Add(newNode);
                    newNode.IsExportNode = true;
                }
            }

            return newNode;
        }

        /// <summary>
        /// Mapping tree add node
        /// </summary> 
        /// <param name="mapping">Mapping passed</param>
        /// <param name="parent">Parent tree node</param>
        /// <returns>Mapping tree node</returns>
        public TreeListNode MappingTreeListControlAddNode(MapItem mapping, TreeListNode parent = null)
        {
            if (mapping == null)
            {
                return null;
            }

            // A mapping node is named by its DAT name and shown as "DatName [DatUnit]".
            var newNode = this.AppendNode(null, parent) as MappingTreeListNode;
            newNode.Name = mapping.DatName;
            // Make a display name for node using channel name [unit] 
            newNode.DisplayName = $"{mapping.DatName} [{mapping.DatUnit}]";
            newNode.SetValue("name", newNode.DisplayName);
            newNode.MapItem = mapping;
            Tuple<string, string>[] results;

            // Traces are requested for this one mapping. A non-empty Item1 in the first result
            // counts as one error, and a non-empty Item2 counts as one warning.
            this.model.GetMappingTraces(new[] { mapping }, MappingMode.LabCalc, out results);

            newNode.MappingsCount = 1;
            newNode.IsVirtualNode = false;
            newNode.MappingErrorsCount = !string.IsNullOrEmpty(results[0].Item1) ? 1 : 0;
            newNode.MappingWarningsCount = !string.IsNullOrEmpty(results[0].Item2) ? 1 : 0;
            newNode.HasChildren = false;
            // The node is marked as a property mapping when its DAT name is among the model's
            // property names.
            newNode.IsPropertyMapping = this.model.PropertyNames.Contains(mapping.DatName);
            // Expands whichever node has focus, not necessarily the new node's parent, and needs a
            // focused node to exist.
            this.FocusedNode.Expanded = true;

            // Actuaize tree's nodes list
            this.allNodes.Add(newNode);
            SetNodeIcons(newNode);

            var parentNode = parent as MappingTreeListNode;
            // Every ancestor up to the root gains the mapping's errors, its warnings and one
            // mapping, gets a bold name and a new icon. A mapping with a warning under channel,
            // section and storage adds 1 mapping and 1 warning to all three.
            while (parentNode != null)
            {
                parentNode.MappingErrorsCount += newNode.MappingErrorsCount;
                parentNode.MappingWarningsCount += newNode.MappingWarningsCount;
                parentNode.MappingsCount++;
                var name = newNode.IsVirtualNode ? "<b><color=gray>" + parentNode.DisplayName + "</color></b>" : "<b>" + parentNode.DisplayName + "</b>";
                parentNode.SetValue("name", name);

                SetNodeIcons(parentNode);
                parentNode = parentNode.ParentNode as MappingTreeListNode;
            }

            // Check if this mapping is sherd by input or export
            if ((parent as MappingTreeListNode).IsInputNode)
            {
                this.inputNodes.Add(newNode);
                newNode.IsInputNode = true;
            }

            if ((parent as MappingTreeListNode).IsExportNode)
            {
                this.exportNodes.Add(newNode);
                newNode.IsExportNode = true;
            }

            // MappingChanged is raised for every mapping added, including each one added during
            // InitializeTree.
            MappingChanged.Invoke(this.model.IsChanged);

            return newNode;
        }

        /// <summary>
        /// Add permuted channel node
        /// </summary>
        /// <param name="nodeName">Channel full name Section:Channel</param>
        /// <param name="nodesSectionName">Section name</param>
        /// <param name="unit">Units</param>
        /// <param name="parent">Parent nodes</param>
        /// <returns>Permuted channel node</returns>
        public MappingTreeListNode MappingTreeListControlAddNode(string nodeName, string nodesSectionName, string unit, MappingTreeListNode parent = null)
        {
            // A null name or unit gives null. The parent must still be non-null, because its flags
            // are read below.
            if (nodeName == null || unit == null)
            {
                return null;
            }

            // Make a display name for node using channel name [unit] 
            var newNode = this.AppendNode(null, parent) as MappingTreeListNode;
            newNode.DisplayName = $"{nodeName} [{unit}]";
            newNode.SetValue("name", newNode.DisplayName);
            newNode.Name = nodeName;
            newNode.IsVirtualNode = false;

            newNode.Section = nodesSectionName;
            // A permuted channel counts as one channel, and each ancestor up to the root gains one
            // channel count.
            newNode.ChannelsCount = 1;
            newNode.Unit = unit;
            newNode.IsPermutedChannel = true;
            this.SetNodeIcons(newNode);

            // Permuted channel nodes start as leaves; a mapping found for them is appended
            // afterwards by UpdatePermutedNodes.
            newNode.HasChildren = false;
            this.FocusedNode.Expanded = true;

            var parentNode = newNode.ParentNode as MappingTreeListNode;
            while (parentNode != null)
            {
                parentNode.ChannelsCount++;
                this.SetNodeIcons(parentNode);
                parentNode = parentNode.ParentNode as MappingTreeListNode;
            }

            // Actuaize tree's nodes list
            this.allNodes.Add(newNode);

            // Check if this mapping is sherd by input or export
            if (parent.IsInputNode)
            {
                this.inputNodes.Add(newNode);
                newNode.IsInputNode = true;
            }

            if (parent.IsExportNode)
            {
                this.exportNodes.Add(newNode);
                newNode.IsExportNode = true;
            }

            return newNode;
        }

        public MappingTreeListNode MappingTreeListControlAddNode(string nodeName, MappingTreeListNode parent = null)
        {
            if (nodeName == null)
            {
                return null;
            }

            // Make a gray display name for node
            var newNode = this.AppendNode(null, parent) as MappingTreeListNode;
            // Virtual nodes are shown gray, and IsVirtualNode lets Filter, deletion and the icon
            // logic treat them apart.
            newNode.DisplayName = $"<color=gray>{nodeName}</color>";
            newNode.SetValue("name", newNode.DisplayName);
            newNode.Name = nodeName;
            newNode.IsVirtualNode = true;

            if (parent != null)
            {
                // The virtual type follows the parent: under the storage the node becomes a
                // section, and under a section, patterned channel or channel it becomes a channel.
                // Under a channel-type parent, Section takes that parent's Name, because
                // newNode.ParentNode is the parent itself.
                switch (parent.NodeType)
                {
                    case MappingTreeListNodeType.Storage:
                        newNode.Section = string.Empty;
                        newNode.SetVirtualNodeType(MappingTreeListNodeType.Section);
                        break;

                    case MappingTreeListNodeType.Section:
                        newNode.Section = parent.Name;
                        newNode.SetVirtualNodeType(MappingTreeListNodeType.Channel);
                        break;

                    case MappingTreeListNodeType.PatternedChannel:
                        newNode.Section = (newNode.ParentNode as MappingTreeListNode).Name;
                        newNode.SetVirtualNodeType(MappingTreeListNodeType.Channel);
                        break;

                    case MappingTreeListNodeType.Channel:
                        newNode.Section = (newNode.ParentNode as MappingTreeListNode).Name;
                        newNode.SetVirtualNodeType(MappingTreeListNodeType.Channel);
                        break;

                    // Any other parent type gives an Undefined virtual node with no section.
                    // Without a parent, no virtual type is set at all.
                    default:
                        newNode.Section = string.Empty;
                        newNode.SetVirtualNodeType(MappingTreeListNodeType.Undefined);
                        break;
                }
            }

            // This node is not a mapping by itself but a part of an exisitng mapping
            newNode.IsInputNode = false;
            // With both flags false, virtual nodes appear only under the All filter.
            newNode.IsExportNode = false;

            newNode.Unit = string.Empty;
            this.SetNodeIcons(newNode);

            newNode.HasChildren = false;
            this.FocusedNode.Expanded = true;

            // Actuaize tree's nodes list
            this.allNodes.Add(newNode);
            return newNode;
        }


        /// <summary>
        /// Show permute channel form
        /// </summary>
        /// <param name="node">The primary node</param>
        /// <param name="location">Dialog location</param>
        public bool ShowPermuteChannelForm(MappingTreeListNode node, Point location)
        {
            // The node must hold an EquationChannel, because its pattern identifiers are read
            // without a check.
            var nodeChnl = node.EquationStorageEntity as EquationChannel;

            // Collect all arguments and channels for permute channel form
            var arguments = new Dictionary<string, IList<string>>();
            // Argument values are gathered as in InitializeTree. On a failed constant lookup the
            // error goes to the standard error log and collection stops, so the dialog may offer
            // fewer arguments.
            foreach (var chName in nodeChnl.PatternChannelsIdentifier)
            {
                var argKeyValPair = this.model.MappingPermutationValues.Where(a => a.Key.Equals(chName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (argKeyValPair.Equals(default(KeyValuePair<string, List<string>>)))
                {
                    List<string> constValues;
                    var errPattern = GetConstValues(chName, out constValues);
                    if (!string.IsNullOrEmpty(errPattern) || constValues.Count == 0)
                    {
                        this.model.EquationStorage.Core.Logger.WriteStdError(errPattern);
                        break;
                    }
                    else
                    {
                        argKeyValPair = new KeyValuePair<string, List<string>>(chName, constValues);
                    }
                }

                arguments.Add(argKeyValPair.Key, argKeyValPair.Value.ToArray());
            }

            // The dialog receives the current values per identifier and opens at the given screen
            // location.
            var dialog = new PermuteChannelForm(arguments.ToArray(), location);
            dialog.ShowDialog();
            if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // The flag starts true only when the node has no permuted children, and the loop
                // can only set it false. So confirmation is asked whenever children exist, or
                // whenever an argument with current values differs in count or order from the
                // dialog's result.
                var permutationItemsChanged = node.Nodes.Count == 0;

                foreach (var permArg in dialog.ResultArguments)
                {
                    var currentArgsForChannel = arguments[permArg.Key];
                    if (currentArgsForChannel.Count > 0)
                    {
                        if (currentArgsForChannel.Count != permArg.Value.Length || !currentArgsForChannel.SequenceEqual(permArg.Value))
                        {
                            permutationItemsChanged = false;
                            break;
                        }
                    }
                }

                if (!permutationItemsChanged)
                {
                    if (XtraMessageBox.Show(Strings.PermutArgsWereChangedSomeOfMapWillBeLost,
                        Strings.PermutationCaption,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Answering No returns false before any model value or node is changed.
                        return false;
                    }
                }

                this.splashScreen = new SplashScreenManager(this.MappingForm, typeof(WaitForm), true, true);
                this.splashScreen.ShowWaitForm();
                this.splashScreen.SetWaitFormCaption(Strings.PleaseWait);
                this.splashScreen.SetWaitFormDescription(Strings.PermutingPatternedChannels);

                // Only arguments already present in MappingPermutationValues are updated, by
                // clearing and refilling their existing lists. Values that came from constants are
                // not stored in the model.
                foreach (var item in dialog.ResultArguments)
                {
                    var arg = this.model.MappingPermutationValues.Where(p => p.Key.Equals(item.Key)).FirstOrDefault();
                    if (!arg.Equals(default(KeyValuePair<string, List<string>>)))
                    {
                        arg.Value.Clear();
                        arg.Value.AddRange(item.Value);
                    }
                }
                // Notify property changed
                this.MappingChanged.Invoke(true);
                // Perform a mass permutation chagne, notify something went wrong after it done
                var massPermutes = this.PerformMassPermutation(dialog.ResultArguments.ToDictionary(a => a.Key, a => a.Value));
                
                // The filter is applied again so that new nodes get the right visibility and the
                // section and storage totals are recomputed.
                this.Filter(this.inputExportFilter);

                // The wait form is closed before any error dialog, so the two never overlap.
                if (this.splashScreen.IsSplashFormVisible)
                {
                    this.splashScreen.CloseWaitForm();
                }

                if (massPermutes.Length != 0)
                {
                    MessageForm errorsForm = new MessageForm(string.Format(Strings.CanNotPerformPermOf0Ch,massPermutes.Length))
                    {
                        DetailsModel = massPermutes.ToList(),
                        Header = Strings.PermutationCaption,
                        MessageIcon = IconSelector.Warning
                    };
                    errorsForm.ShowDialog();
                }
            }

            // True is also returned when the dialog is cancelled; false comes only from declining
            // the confirmation.
            return true;
        }

        /// <summary>
        /// Handle double click of the row
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">On row action happen</param>
        /// <returns>True if double click was performed</returns>
        public bool HandleRowDoubleClickEvent(object sender, RowClickEventArgs e)
        {
            // Vlidate mouse event
            var node = e.Node as MappingTreeListNode;
            // Only a left double click on a patterned channel node opens the permute dialog;
            // anything else returns false at once.
            if (e.Button != MouseButtons.Left || e.Clicks != 2 || node.NodeType != MappingTreeListNodeType.PatternedChannel)
            {
                return false;
            }

            // The dialog opens at the screen position of the patterns grid. This requires the
            // form's current properties control to be the patterned channel properties control.
            var patternedChannelsGrid = this.MappingForm.CurrentPropertiesControl as MappingEditorPatternedChannelPropertiesControl;
            var p = patternedChannelsGrid.PatternsGrid.RectangleToScreen(patternedChannelsGrid.PatternsGrid.Bounds).Location;

            return this.ShowPermuteChannelForm(node, p);
        }

        /// <summary>
        /// Delegate for treeListNode to create custom TreeListNode
        /// </summary>
        /// <param name="nodeId">Node's id</param>
        /// <param name="owner">Parent collection</param>
        /// <param name="tag">Node content</param>
        /// <returns>Current node</returns>
        protected override TreeListNode CreateNode(int nodeId = 0, TreeListNodes owner = null, object tag = null)
        {
            // Every node created by AppendNode becomes a MappingTreeListNode, which is what the
            // casts in the add overloads rely on. The tag argument is ignored.
            return new MappingTreeListNode(nodeId, owner);
        }

        /// <summary>
        /// Update all mismatched nodes of the selected channel
        /// Mismatch is considered when pattern of the channel in mapping is not equal to patterns of channel from model
        /// Warning: Important this function does not contain any permutation functionality
        /// </summary>
        /// <param name="patternedNode">Patterned channel that will be updated by given arguments </param>
        /// <param name="arguments">Pattern values</param>
        /// <returns>Error description and deleted nodes list</returns>
        private string[] UpdatePermutedNodes(MappingTreeListNode patternedNode, IDictionary<string, string[]> arguments)
        {
            // mapping receives the result of ReadMapping for each permuted channel that is
            // inserted.
            MapItem mapping = null;
            var deletedNodesListener = new List<string>();

            #region Validate input

            // Validation failures return a single message and leave the model and the tree
            // unchanged.
            if (patternedNode == null || arguments == null)
            {
                return new[] { Strings.PermutationReferenceToMappingNodeCantBeNull };
            }

            if (patternedNode.NodeType != MappingTreeListNodeType.PatternedChannel)
            {
                return new[] { string.Format(Strings.Channel0IsNotPatterned, patternedNode.DisplayName) };
            }

            var channel = patternedNode.EquationStorageEntity as EquationChannel;
            var chnlId = channel.Section.Name + ":" + channel.Name;
            var error = string.Empty;
            // Check arguments is the same as channel pattern
            foreach (var arg in channel.PatternChannelsIdentifier)
            {
                if (!arguments.ContainsKey(arg))
                {
                    error += $" '{arg}',";
                }
            }

            if (!string.IsNullOrWhiteSpace(error))
            {
                error = error.Remove(error.LastIndexOf(','));
                return new[] { string.Format(Strings.CouldNtPermCh0ValFor1NotProvided, chnlId, error) };
            }
            #endregion
       
            string[] removedNodesRes = new string[0];
            // Create permutation for provided channel with defferent arguments
            var errors = this.model.PermutePatternedChannel(chnlId, arguments.ToArray(), channel.PermutationType, out removedNodesRes);
            if (errors.Length != 0)
            {
                deletedNodesListener.AddRange(errors);
            }

            try
            {                
                var toBeDeletedNodes = new List<MappingTreeListNode>();
                // Collect all nodes to be deleted and delete it after
                foreach (var n in patternedNode.Nodes)
                {
                    // Each child is compared with the part after the first colon of every entry.
                    // The comparison is case-sensitive, and a child with no match is queued for
                    // deletion.
                    var resItem = removedNodesRes.Where(c => c.Split(new char[] { ':' }, 2)[1].Equals((n as MappingTreeListNode).Name));
                    if (resItem.FirstOrDefault() == null)
                    {
                        toBeDeletedNodes.Add(n as MappingTreeListNode);
                    }
                }

                var sectionNode = patternedNode.ParentNode as MappingTreeListNode;
                // Virtual channel nodes in the same section whose names match an entry
                // case-insensitively are queued as well. This way, placeholders made for
                // mismatched mappings are replaced by real permuted nodes.
                if (sectionNode != null && sectionNode.NodeType == MappingTreeListNodeType.Section)
                {
                    foreach (var chPerm in removedNodesRes)
                    {
                        var channelName = chPerm.Split(new char[] { ':' }, 2)[1];
                        var chVirtNode = sectionNode.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(channelName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (chVirtNode != null && (chVirtNode as MappingTreeListNode).IsVirtualNode)
                        {
                            toBeDeletedNodes.Add(chVirtNode as MappingTreeListNode);
                        }
                    }
                }

                foreach (var toBeDeletedNode in toBeDeletedNodes)
                {
                    // Remove permutation items first
                    // If node is virtual node do not remove it remove from the tree only permutation items
                    if (toBeDeletedNode.Nodes.Count == 1 && !toBeDeletedNode.IsVirtualNode)
                    {
                        this.MappingTreeListControlDeleteMappingNode(toBeDeletedNode.Nodes[0] as MappingTreeListNode);
                    }

                    // Updated channels count
                    for (var parentToUpdate = toBeDeletedNode.ParentNode as MappingTreeListNode; parentToUpdate != null; parentToUpdate = parentToUpdate.ParentNode as MappingTreeListNode)
                    {
                        var m = parentToUpdate;
                        m.ChannelsCount = m.ChannelsCount - 1;
                    }

                    // Update mapping warnings count for sections and storage calculation
                    sectionNode.MappingWarningsCount = sectionNode.MappingWarningsCount - 1;
                    var storageNode = sectionNode.ParentNode as MappingTreeListNode;
                    storageNode.MappingWarningsCount = storageNode.MappingWarningsCount - 1;

                    // Remove mapping node only
                    toBeDeletedNode.Remove();
                }

                foreach (var chPerm in removedNodesRes)
                {
                    var chId = chPerm.Split(new char[] { ':' }, 2);
                    var chSect = channel.Unit;
                    var newChnlOrPermuted = sectionNode.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(chnlId[1])).FirstOrDefault();

                    // Move permutation to behind
                    if (newChnlOrPermuted != null)
                    {
                        patternedNode.Nodes.Add(newChnlOrPermuted);
                        // Removed from the section node
                        sectionNode.Nodes.Remove(sectionNode);
                    }
                    // Insert permutation mapping
                    else if (patternedNode.Nodes.Where(n => (n as MappingTreeListNode).Name.Equals(chId[1])).FirstOrDefault() == null)
                    {
                        // An entry with no child of that name becomes a permuted channel node that
                        // uses the patterned channel's unit. If the model reads a mapping for the
                        // full name without error, that mapping is hung beneath the new node.
                        var newNode = this.MappingTreeListControlAddNode(chId[1], chId[0], chSect, patternedNode);
                        if (string.IsNullOrEmpty(this.model.ReadMapping(chPerm, string.Empty, out mapping)) && mapping != MapItem.NullItem)
                        {
                            this.MappingTreeListControlAddNode(mapping, newNode);
                        }
                    }
                }

                // Re-calculate patterned channel nodes
                patternedNode.ChannelsCount = patternedNode.Nodes.Count;
                this.NodePropertiesUpdated?.Invoke(patternedNode);
            }
            catch (Exception ex)
            {
                // An exception returns only its message; model errors collected before it are not
                // returned.
                return new string[] { ex.Message };
            }

            return deletedNodesListener.ToArray();
        }

        /// <summary>
        /// Try permuting ALL of the given channels with given patterns list
        /// </summary>
        /// <param name="arguments">The patterns anmes and list of values used to patter</param>
        /// <returns>List of error that appear during permutation</returns>
        private string[] PerformMassPermutation(IDictionary<string, string[]> arguments)
        {
            // A null or empty argument set returns an empty array without touching any node.
            if (arguments == null || arguments.Count == 0)
            {
                return new string[] { };
            }

            var listener = new List<string>();
            try
            {
                // Get all patterned channels from the tree
                var patternedNodes = this.allNodes.Where(n => n.NodeType == MappingTreeListNodeType.PatternedChannel);
                var links = new Dictionary<MappingTreeListNode, IDictionary<string, string[]>>();
                foreach (var patNode in patternedNodes)
                {
                    var nodeChannel = patNode.EquationStorageEntity as EquationChannel;
                    // A channel whose identifiers exactly match the dialog's keys uses the
                    // dialog's arguments unchanged.
                    if (nodeChannel.PatternChannelsIdentifier.Count == arguments.Count)
                    {
                        if (nodeChannel.PatternChannelsIdentifier.All(arguments.Keys.Contains))
                        {
                            links.Add(patNode, arguments);
                            continue;
                        }
                    }

                    var argumentsToPassDict = new Dictionary<string, string[]>();
                    foreach (var name in nodeChannel.PatternChannelsIdentifier)
                    {
                        // Each other identifier takes its value from the dialog if present, else
                        // from the model (matched case-sensitively here), else from constants. For
                        // example, a channel with A and B, where the dialog gives A and the model
                        // holds B, is included. A channel sharing no identifier with the dialog is
                        // still included when all its values resolve.
                        if (arguments.ContainsKey(name))
                        {
                            argumentsToPassDict.Add(name, arguments[name]);
                        }
                        else
                        {
                            // Get arguments from mapping model
                            var argKeyValPair = this.model.MappingPermutationValues.Where(i => i.Key.Equals(name)).FirstOrDefault();
                            if (!argKeyValPair.Equals(default(KeyValuePair<string, List<string>>)))
                            {
                                argumentsToPassDict.Add(argKeyValPair.Key, argKeyValPair.Value.ToArray());
                            }
                            else
                            {
                                List<string> constValues;
                                this.GetConstValues(name, out constValues);
                                if (constValues.Count > 0)
                                {
                                    argumentsToPassDict.Add(name, constValues.ToArray());
                                }
                                // Fill in dictionary for patterned channel  
                            }
                        }
                    }

                    // A channel is re-permuted only when every identifier received values;
                    // otherwise it is skipped without an error.
                    if (argumentsToPassDict.Count == nodeChannel.PatternChannelsIdentifier.Count)
                    {
                        links.Add(patNode, argumentsToPassDict);
                    }
                }
               
                // Errors from every channel are collected, and processing continues with the
                // remaining channels.
                foreach (var link in links)
                {
                    var channelErrors = this.UpdatePermutedNodes(link.Key, link.Value);
                    if (channelErrors.Length != 0)
                    {
                        listener.AddRange(channelErrors);
                    }
                }               
            }
            catch (Exception ex)
            {
                // Any exception stops the whole run and is reported as one formatted message.
                return new string[] { string.Format(Strings.PermutationInterruptedWithMes0, ex.Message) };
            }

            return listener.ToArray();
        }

        /// <summary>
        /// Load icons for tree nodes
        /// </summary>
        private void LoadImages()
        {
            // Icon files are loaded from the application's base directory.
            var appPath = AppDomain.CurrentDomain.BaseDirectory;
            var iconFileNameExt = new string[this.icons.Count];
            // Names the image at index 0, which the image list already holds from the resource
            // stream loaded in InitializeComponent.
            this.imageList.Images.SetKeyName(0, "NotFound.ico");

            for (var i = 0; i < this.icons.Count; i++)
            {
                iconFileNameExt[i] = this.icons[i].Item2;
            }

            // File names are passed in the order of the icons list, which SetNodeIcons uses as
            // image positions.
            UIImageLoader.DynamicImageListLoad(appPath, iconFileNameExt, this.imageList);

            // The state image shows the node's kind, while the select image list, the same list,
            // shows its status.
            this.StateImageList = this.imageList;
        }

        private void SetNodeIcons(MappingTreeListNode node)
        {
            // A node type is checked first: a mapping node gets the Mapping icon. Otherwise an
            // entity is looked at, then the permuted channel type, then virtual nodes. Anything
            // left unmatched keeps InvalidStatus.
            var iconType = TreeViewIconTypes.InvalidStatus;
            var entity = node.EquationStorageEntity;
            if (node.NodeType == MappingTreeListNodeType.Mapping)
            {
                iconType = TreeViewIconTypes.Mapping;
            }
            else if (entity != null)
            {
                try
                {
                    switch (entity?.EntityType)
                    {
                        case EquationEntity.Storage:
                            var storage = node.EquationStorageEntity as EquationStorage;
                            // For a storage, the icon also depends on whether its provider's stack
                            // of patches is non-empty.
                            iconType = TreeViewIconsManager.GetStorageIconType(storage, storage.Provider.StackOfPatches.Length != 0);
                            break;

                        case EquationEntity.Section:
                            iconType = TreeViewIconsManager.GetSectionIconType(node.EquationStorageEntity as EquationSection);
                            break;

                        case EquationEntity.Channel:
                            var channel = node.EquationStorageEntity as EquationChannel;
                            iconType = TreeViewIconsManager.GetChannelIconType(channel);
                            break;

                        default:
                            iconType = TreeViewIconTypes.InvalidStatus;
                            break;
                    }
                }
                catch
                {
                    // Any exception while reading the entity falls back to the InvalidStatus icon.
                    iconType = TreeViewIconTypes.InvalidStatus;
                }
            }
            else if (node.NodeType == MappingTreeListNodeType.PermutedChannel)
            {
                iconType = TreeViewIconTypes.PermutedChannel;
            }
            else if (node.IsVirtualNode)
            {
                // A virtual section or channel gets the plain Section or Channel icon; other
                // virtual types keep InvalidStatus.
                switch (node.NodeType)
                {
                    case MappingTreeListNodeType.Section:
                        iconType = TreeViewIconTypes.Section;
                        break;
                    case MappingTreeListNodeType.Channel:
                        iconType = TreeViewIconTypes.Channel;
                        break;
                }
            }

            // The state image index is the type's position in the icons list. The status image
            // starts as Line, becomes Warning when there are warnings, and becomes InvalidStatus
            // when there are errors, so a node with 1 warning and 1 error shows InvalidStatus.
            node.StateImageIndex = this.icons.FindIndex(item => item.Item1 == iconType);
            node.ImageIndex = node.SelectImageIndex = this.icons.FindIndex(i => i.Item1 == TreeViewIconTypes.Line);
            if (node.MappingWarningsCount > 0)
            {
                node.ImageIndex = node.SelectImageIndex = this.icons.FindIndex(i => i.Item1 == TreeViewIconTypes.Warning);
            }

            if (node.MappingErrorsCount > 0)
            {
                node.ImageIndex = node.SelectImageIndex = this.icons.FindIndex(i => i.Item1 == TreeViewIconTypes.InvalidStatus);
            }

            if (node.StateImageIndex >= 0)
            {
                // IconName is stored only when the type was found, because FindIndex gives -1
                // otherwise.
                node.IconName = this.icons.Where(item => item.Item1 == iconType).FirstOrDefault().Item2;
            }
        }

        /// <summary>
        /// Get Const values for patterned channel mapping 
        /// </summary>
        /// <param name="channelId">Patterned channel</param>
        /// <param name="values">Values found in the channel</param>
        /// <returns>Error string while read pattern.</returns>
        private string GetConstValues(string channelId, out List<string> values)
        {
            // values is always a new, non-null list, and every path returns an empty string. So
            // callers learn of failure only through an empty list.
            values = new List<string>();
            var channel = BRARANIX.LabCalc.Environment.Utilities.ELReusableOperations.GetChannelByName(channelId, this.model.EquationStorage);
            // Constants are read only from an independent channel with exactly one condition that
            // has no nested conditions, and that condition must be Default with a non-blank
            // equation.
            if (channel != null && !channel.IsDependent && 
                channel.Conditions.Count == 1 && 
                channel.Conditions[0].Conditions.Count == 0)
            {
                if (channel.Conditions[0].ConditionType == EquationConditionType.Default 
                    || channel.Conditions[0].ConditionType == EquationConditionType.Default)
                {
                    if (!string.IsNullOrWhiteSpace(channel.Conditions[0].Equation))
                    {
                        // Read vector with pattern values from Equation
                        var argKeyValPair = channel.Conditions[0].Equation.Trim(new char[] { '{', '}' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (argKeyValPair.Length != 0)
                        {
                            foreach (var pat in argKeyValPair)
                            {
                                values.Add(pat.Trim(new char[] { '\"', ' ' }));
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Event to create a tooltip for the grid
        /// </summary>
        /// <param name="sender">Tool tip controller</param>
        /// <param name="e">Mouse event</param>
        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Tooltips apply only to TreeList controls and are suppressed while a mouse button is
            // held down on the tree.
            var curTree = e.SelectedControl as TreeList;
            if (curTree != null)
            {
                if (curTree.State == TreeListState.MouseDown)
                {
                    return;
                }

                TreeListHitInfo curHitInfo = curTree.CalcHitInfo(e.ControlMousePosition);
                // Over a cell, the tooltip text is the node's display text in the "name" column.
                if (curHitInfo.HitInfoType == HitInfoType.Cell)
                {
                    TreeListCellToolTipInfo info = new TreeListCellToolTipInfo(curHitInfo.Node, curHitInfo.Column, null);
                    string tooltip = curHitInfo.Node.GetDisplayText("name");
                    e.Info = new ToolTipControlInfo(info, tooltip);
                }
            }
        }

        /// <summary>
        /// Handle tab and enter keys at spesific way
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">On key down passed params</param>
        private void MappingTreeListControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored when no node has focus or the mouse is down, and Ctrl combinations
            // pass through untouched.
            if (this.FocusedNode == null || this.State == TreeListState.MouseDown)
            {
                return;
            }

            if (!e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        // Left on a collapsed root does nothing. On an expanded node it collapses
                        // the node; otherwise it moves focus to the parent.
                        if (this.IsRootNode(this.FocusedNode) && !this.FocusedNode.Expanded)
                        {
                            return;
                        }
                        else if (this.FocusedNode.Expanded)
                        {
                            this.FocusedNode.Expanded = false;
                        }
                        else
                        {
                            this.FocusedNode = this.FocusedNode.ParentNode;
                        }

                        break;
                    case Keys.Right:
                        // Right expands a collapsed node that has children; otherwise it moves
                        // focus to the next node.
                        if (!this.FocusedNode.Expanded && this.FocusedNode.HasChildren)
                        {
                            this.FocusedNode.Expanded = true;
                        }
                        else
                        {
                            this.MoveNext();
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the image list and the tooltip controller, so disposing it releases
            // both.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the single "name" column, sorted ascending, loads the image list from resources
        /// and wires the tooltip handler. The BeginInit and EndInit pair keeps the tree from
        /// updating its layout while it is being set up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MappingTreeListControl));
            this.colName = new TreeListColumn();
            this.imageList = new ImageList(this.components);
            this.toolTipController = new ToolTipController(this.components);
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // MappingTreeListControl
            // 
            this.Columns.AddRange(new TreeListColumn[] { this.colName });
            this.UseDisabledStatePainter = false;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "name";
            this.colName.Name = "colName";
            this.colName.SortOrder = SortOrder.Ascending;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, string.Empty);
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController_GetActiveObjectInfo);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
