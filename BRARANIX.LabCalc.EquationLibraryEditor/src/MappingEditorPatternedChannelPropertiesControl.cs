/*
 * Shows the properties of a patterned equation channel in the mapping editor: read-only name and
 * unit boxes, mapping count labels and a two-column grid of pattern arguments. ShowNodeProperties
 * stores the model and node and fills these controls. SetLabCalcPatterns builds the grid rows by
 * looking up each pattern identifier of the channel in the model's permutation values; when none
 * is stored, it reads a constant channel's values through GetConstValues. The result dictionary
 * and patternArguments are rebuilt on each load and exposed through ResultArguments and the grid.
 * The Edit button opens the tree list's permute form and reloads when it returns true, while
 * NodeChanged keeps the count labels current.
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
using BRARANIX.LabCalc.Equation.Library.StorageXML;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Handles only nodes of type PatternedChannel; calls for other nodes leave the display
    /// unchanged.
    /// </summary>
    public class MappingEditorPatternedChannelPropertiesControl : XtraUserControl, IMappingEditorPropertyControl
    {
        /// <summary>
        /// It will contain Id of the constant channel as Key and the array of constant as Value.
        /// </summary>
        private Dictionary<string, string[]> result = new Dictionary<string, string[]>();

        /// <summary>
        /// It will contain Name of the constant channel and it's values as array of string for binding in grid.
        /// </summary>
        private List<object> patternArguments;

        /// <summary>
        /// Contains names of the icons, that will be used in the mapping.
        /// </summary>
        private string[] iconNames = new string[] { "NotFound.ico",
                "EquationChannel.ico"};

        /// <summary>
        /// Model and node from the last accepted ShowNodeProperties call; PermuteButton_Click and
        /// NodeChanged rely on them, so they are null until then.
        /// </summary>
        private MappingFileModel model;
        private MappingTreeListNode node;

        /// <summary>
        /// Grid columns bind by field name, so these must match the Argument and Values properties
        /// of the anonymous rows built in SetLabCalcPatterns.
        /// </summary>
        private const string PATTERNNAMECOLUMN = "Argument";
        private const string PATTERNVALUECOLUMN = "Values";

        public MappingEditorPatternedChannelPropertiesControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it sets captions and flags on controls
            // created there and loads icons into imageList.
            InitializeControls();
        }

        public DevExpress.XtraGrid.GridControl PatternsGrid
        {
            get
            {
                return labCalcPatternsGrid;
            }
        }

        /// <summary>
        /// Set from result.ToArray() at the end of SetLabCalcPatterns; the new array is unaffected
        /// when result is cleared later.
        /// </summary>
        public KeyValuePair<string, string[]>[] ResultArguments { get; private set; }

        public void ShowNodeProperties(MappingFileModel model, MappingTreeListNode node)
        {
            // A null or non-patterned node returns early and keeps the previous node's display.
            if (node == null || node.NodeType != MappingTreeListNodeType.PatternedChannel)
            {
                return;
            }

            this.model = model;
            this.node = node;

            // The grid is detached before its list is cleared; RefreshDataSource rebinds it at the
            // end of SetLabCalcPatterns.
            labCalcPatternsGrid.DataSource = null;
            result.Clear();
            patternArguments.Clear();

            // IndexOfKey gives -1 when the node's icon name was not loaded, leaving the title
            // without an image.
            titleLabel.Appearance.ImageIndex = imageList.Images.IndexOfKey(node.IconName);
            string title = node.Section;

            labCalcNameTextEdit.Text = $"{title}:{node.Name}";
            labCalcUnitTextEdit.Text = node.Unit;
            SetLabCalcPatterns(model, node);

            editPatternValuesButton.Text = $"{Strings.Edit}...";

            MappingTreeListControl mappingTreeList = node.TreeList as MappingTreeListControl;
            if (mappingTreeList != null)
            {
                // Added on each call whose tree list is a MappingTreeListControl; NodeChanged
                // compares nodes, so only updates for the shown node change the labels.
                mappingTreeList.NodePropertiesUpdated += NodeChanged;
            }

            mappingLabel.Text = string.Format(Strings.Mappings01, node.MappingsCount, node.ChannelsCount);
            mappingErrorsLabel.Text = string.Format(Strings.MappingErrors0, node.MappingErrorsCount);
            mappingWarningsLabel.Text = string.Format(Strings.MappingWarnings0, node.MappingWarningsCount);
        }

        private void SetLabCalcPatterns(MappingFileModel model, MappingTreeListNode node)
        {
            result.Clear();
            EquationChannel channel = node.EquationStorageEntity as EquationChannel;
            // Identifier is section and channel name joined by a colon, e.g. section A and channel
            // Speed give "A:Speed".
            string channelId = channel.Section.Name + ":" + channel.Name;

            // Get permutation values, if not exist then get constant now ( if constant)!!
            var patternedChannel = model.PatternedChannels.Where(c => c.Item1.Equals(channelId, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            var permList = new Dictionary<string, IList<string>>();

            foreach (string patternChannel in channel.PatternChannelsIdentifier)
            {
                // Case-insensitive match, first hit wins; with no hit FirstOrDefault yields a
                // default pair with a null key, which the Equals test below detects.
                var perm = model.MappingPermutationValues.Where(a => a.Key.Equals(patternChannel, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                if (perm.Equals(default(KeyValuePair<string, List<string>>)))
                {
                    // check if channel is a constant, if yes then use it's values
                    List<string> channelValues;

                    string error = GetConstValues(patternChannel, out channelValues);

                    // With no constant values the error is logged and the loop stops, so
                    // identifiers after this one get no grid row.
                    if (!string.IsNullOrEmpty(error) || channelValues.Count == 0)
                    {
                        model.EquationStorage.Core.Logger.WriteStdError(error);
                        break;
                    }

                    perm = new KeyValuePair<string, List<string>>(patternChannel, channelValues);
                }

                // A repeated identifier makes Add throw, since permList uses default
                // case-sensitive key comparison.
                permList.Add(perm.Key, perm.Value.ToArray() as IList<string>);
            }

            // convert all lists from PermList to array
            var permListArray = permList.ToArray();

            ResultArguments = new KeyValuePair<string, string[]>[] { };
            // A new list replaces the one cleared in ShowNodeProperties rather than reusing it.
            patternArguments = new List<object>();

            foreach (KeyValuePair<string, IList<string>> kp in permListArray)
            {
                result.Add(kp.Key, kp.Value.ToArray());
                string str = string.Empty;

                // Values are quoted and comma-joined, with braces only for more than one value: a
                // and b give {"a","b"}, a single x gives "x", none gives an empty string.
                foreach (string s in kp.Value)
                {
                    str += "\"" + s + "\",";
                }

                if (str.EndsWith(","))
                {
                    str = str.Remove(str.Length - 1, 1);
                }

                if (kp.Value.Count > 1)
                {
                    str = "{" + str + "}";
                }

                patternArguments.Add(new { Argument = kp.Key, Values = str });
            }

            ResultArguments = result.ToArray();
            RefreshDataSource();
        }

        private void InitializeControls()
        {
            // Loads the icons named in iconNames from the application base directory into
            // imageList, used by the title label.
            UIImageLoader.DynamicImageListLoad(AppDomain.CurrentDomain.BaseDirectory, iconNames, imageList);
            result = new Dictionary<string, string[]>();
            // Fresh instances here matter because ShowNodeProperties calls Clear on
            // patternArguments before SetLabCalcPatterns runs.
            patternArguments = new List<object>();

            titleLabel.Text = Strings.PatternedEquationChannel;
            labCalcNameLabel.Text = $"{Strings.LabCalcName}:";
            labCalcUnitLabel.Text = $"{Strings.LabCalcUnit}:";
            labCalcPatternsGridLabel.Text = $"{Strings.LabCalcPatterns}:";

            PatrnNameCol.Caption = Strings.PatternName;
            PatrnValCol.Caption = Strings.PatternValues;

            // Name and unit are display-only; the grid's name column is not editable either.
            labCalcNameTextEdit.ReadOnly = true;
            labCalcUnitTextEdit.ReadOnly = true;
        }

        private void RefreshDataSource()
        {
            // Rebinding and refreshing makes the grid reread the rows after the list was replaced.
            labCalcPatternsGrid.DataSource = patternArguments;
            labCalcPatternsGrid.RefreshDataSource();
        }

        /// <summary>
        /// Gets the constant values from a "channel"
        /// (less strict equation constraint - include all constants)
        /// </summary>
        /// <param name="channelId">Id of the constant channel</param>
        /// <param name="values">Values of the constant</param>
        /// <returns>Error message, empty if none</returns>
        private string GetConstValues(string channelId, out List<string> values)
        {
            values = new List<string>();

            EquationChannel channel = ELReusableOperations.GetChannelByName(channelId, model.EquationStorage);

            // A channel counts as constant only when it exists, is not dependent and has exactly
            // one condition with no sub-conditions, of type Default, with a non-blank equation.
            if (channel != null && !channel.IsDependent && channel.Conditions.Count == 1 && channel.Conditions[0].Conditions.Count == 0)
            {
                if (channel.Conditions[0].ConditionType == EquationConditionType.Default ||
                    channel.Conditions[0].ConditionType == EquationConditionType.Default)
                {
                    if (!string.IsNullOrWhiteSpace(channel.Conditions[0].Equation))
                    {
                        // Outer braces are stripped and the text split on commas, then each part
                        // loses surrounding quotes and spaces: {"1", "2"} gives 1 and 2. A comma
                        // inside a quoted value splits it too.
                        string[] constantValues = channel.Conditions[0].Equation.Trim(new char[] { '{', '}' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        if (constantValues.Length > 0)
                        {
                            foreach (string str in constantValues)
                            {
                                values.Add(str.Trim(new char[] { '"', ' ' }));
                            }
                        }
                    }
                }
            }

            // The message is empty on every path; a non-constant channel appears as an empty list,
            // which the caller logs and stops on.
            return string.Empty;
        }

        /// <summary>
        /// Opens the permute channel form and reloads the patterns when it was confirmed
        /// </summary>
        private void PermuteButton_Click(object sender, EventArgs e)
        {
            // Screen point computed from the grid, given to ShowPermuteChannelForm for placing the
            // form.
            System.Drawing.Point bPos = labCalcPatternsGrid.RectangleToScreen(labCalcPatternsGrid.Bounds).Location;

            // Patterns reload only when the form returns true, using the model and node from the
            // last ShowNodeProperties call.
            if ((node.TreeList as MappingTreeListControl).ShowPermuteChannelForm(node, bPos))
            {
                SetLabCalcPatterns(model, node);
            }
        }

        private void NodeChanged(MappingTreeListNode node)
        {
            // Reference comparison; updates raised for any other node are ignored.
            if (node != null && node == this.node)
            {
                mappingLabel.Text = string.Format(Strings.Mappings01, node.MappingsCount, node.ChannelsCount);
                mappingErrorsLabel.Text = string.Format(Strings.MappingErrors0, node.MappingErrorsCount);
                mappingWarningsLabel.Text = string.Format(Strings.MappingWarnings0, node.MappingWarningsCount);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns imageList before the base class disposes the
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: title, name and unit boxes, pattern grid, Edit button wired to
        /// PermuteButton_Click, and the three count labels. Captions set here are replaced by
        /// localized strings in InitializeControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingEditorPatternedChannelPropertiesControl));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.editPatternValuesButton = new DevExpress.XtraEditors.SimpleButton();
            this.labCalcPatternsGrid = new DevExpress.XtraGrid.GridControl();
            this.labCalcPatternsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PatrnNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PatrnValCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mappingWarningsLabel = new DevExpress.XtraEditors.LabelControl();
            this.mappingErrorsLabel = new DevExpress.XtraEditors.LabelControl();
            this.mappingLabel = new DevExpress.XtraEditors.LabelControl();
            this.labCalcUnitTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labCalcNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.titleLabel = new DevExpress.XtraEditors.LabelControl();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.labCalcNameLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.labCalcUnitLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.labCalcPatternsGridLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcUnitTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcUnitLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGridLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            //
            // layoutControl1
            //
            this.layoutControl1.Controls.Add(this.editPatternValuesButton);
            this.layoutControl1.Controls.Add(this.labCalcPatternsGrid);
            this.layoutControl1.Controls.Add(this.mappingWarningsLabel);
            this.layoutControl1.Controls.Add(this.mappingErrorsLabel);
            this.layoutControl1.Controls.Add(this.mappingLabel);
            this.layoutControl1.Controls.Add(this.labCalcUnitTextEdit);
            this.layoutControl1.Controls.Add(this.labCalcNameTextEdit);
            this.layoutControl1.Controls.Add(this.titleLabel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(660, 228, 650, 400);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(296, 507);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            //
            // editPatternValuesButton
            //
            this.editPatternValuesButton.Location = new System.Drawing.Point(174, 340);
            this.editPatternValuesButton.Name = "editPatternValuesButton";
            this.editPatternValuesButton.Size = new System.Drawing.Size(120, 22);
            this.editPatternValuesButton.StyleController = this.layoutControl1;
            this.editPatternValuesButton.TabIndex = 24;
            this.editPatternValuesButton.Text = "Edit...";
            this.editPatternValuesButton.Click += new System.EventHandler(this.PermuteButton_Click);
            //
            // labCalcPatternsGrid
            //
            this.labCalcPatternsGrid.Location = new System.Drawing.Point(2, 136);
            this.labCalcPatternsGrid.MainView = this.labCalcPatternsGridView;
            this.labCalcPatternsGrid.MaximumSize = new System.Drawing.Size(0, 200);
            this.labCalcPatternsGrid.Name = "labCalcPatternsGrid";
            this.labCalcPatternsGrid.Size = new System.Drawing.Size(292, 200);
            this.labCalcPatternsGrid.TabIndex = 6;
            this.labCalcPatternsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.labCalcPatternsGridView});
            //
            // labCalcPatternsGridView
            //
            this.labCalcPatternsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.PatrnNameCol,
            this.PatrnValCol});
            this.labCalcPatternsGridView.GridControl = this.labCalcPatternsGrid;
            this.labCalcPatternsGridView.Name = "labCalcPatternsGridView";
            this.labCalcPatternsGridView.OptionsView.ShowGroupPanel = false;
            this.labCalcPatternsGridView.OptionsView.ShowIndicator = false;
            //
            // PatrnNameCol
            //
            this.PatrnNameCol.Caption = "Pattern Name";
            this.PatrnNameCol.FieldName = PATTERNNAMECOLUMN;
            this.PatrnNameCol.Name = "PatrnNameCol";
            this.PatrnNameCol.OptionsColumn.AllowEdit = false;
            this.PatrnNameCol.OptionsFilter.AllowAutoFilter = false;
            this.PatrnNameCol.OptionsFilter.AllowFilter = false;
            this.PatrnNameCol.Visible = true;
            this.PatrnNameCol.VisibleIndex = 0;
            //
            // PatrnValCol
            //
            this.PatrnValCol.Caption = "Pattern Values";
            this.PatrnValCol.FieldName = PATTERNVALUECOLUMN;
            this.PatrnValCol.Name = "PatrnValCol";
            this.PatrnValCol.Visible = true;
            this.PatrnValCol.VisibleIndex = 1;
            //
            // mappingWarningsLabel
            //
            this.mappingWarningsLabel.Location = new System.Drawing.Point(2, 406);
            this.mappingWarningsLabel.Name = "mappingWarningsLabel";
            this.mappingWarningsLabel.Size = new System.Drawing.Size(105, 13);
            this.mappingWarningsLabel.StyleController = this.layoutControl1;
            this.mappingWarningsLabel.TabIndex = 23;
            this.mappingWarningsLabel.Text = "Mapping Warnings (0)";
            //
            // mappingErrorsLabel
            //
            this.mappingErrorsLabel.Location = new System.Drawing.Point(2, 387);
            this.mappingErrorsLabel.Name = "mappingErrorsLabel";
            this.mappingErrorsLabel.Size = new System.Drawing.Size(89, 13);
            this.mappingErrorsLabel.StyleController = this.layoutControl1;
            this.mappingErrorsLabel.TabIndex = 22;
            this.mappingErrorsLabel.Text = "Mapping Errors (0)";
            //
            // mappingLabel
            //
            this.mappingLabel.Location = new System.Drawing.Point(2, 368);
            this.mappingLabel.Name = "mappingLabel";
            this.mappingLabel.Size = new System.Drawing.Size(71, 13);
            this.mappingLabel.StyleController = this.layoutControl1;
            this.mappingLabel.TabIndex = 21;
            this.mappingLabel.Text = "Mapping (0/0):";
            //
            // labCalcUnitTextEdit
            //
            this.labCalcUnitTextEdit.Location = new System.Drawing.Point(2, 96);
            this.labCalcUnitTextEdit.Name = "labCalcUnitTextEdit";
            this.labCalcUnitTextEdit.Size = new System.Drawing.Size(292, 20);
            this.labCalcUnitTextEdit.StyleController = this.layoutControl1;
            this.labCalcUnitTextEdit.TabIndex = 20;
            //
            // labCalcNameTextEdit
            //
            this.labCalcNameTextEdit.Location = new System.Drawing.Point(2, 56);
            this.labCalcNameTextEdit.Name = "labCalcNameTextEdit";
            this.labCalcNameTextEdit.Size = new System.Drawing.Size(292, 20);
            this.labCalcNameTextEdit.StyleController = this.layoutControl1;
            this.labCalcNameTextEdit.TabIndex = 19;
            //
            // titleLabel
            //
            this.titleLabel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(133)))), ((int)(((byte)(133)))));
            this.titleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Appearance.ImageList = this.imageList;
            this.titleLabel.Appearance.Options.UseBackColor = true;
            this.titleLabel.Appearance.Options.UseFont = true;
            this.titleLabel.Appearance.Options.UseImageList = true;
            this.titleLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.titleLabel.Location = new System.Drawing.Point(2, 2);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.titleLabel.Size = new System.Drawing.Size(292, 34);
            this.titleLabel.StyleController = this.layoutControl1;
            this.titleLabel.TabIndex = 10;
            //
            // imageList
            //
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "NotFound.ico");
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.labCalcNameLabel,
            this.labCalcUnitLabel,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.labCalcPatternsGridLabel,
            this.layoutControlItem5,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(296, 507);
            this.layoutControlGroup1.TextVisible = false;
            //
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.titleLabel;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 38);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(4, 38);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(296, 38);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            //
            // labCalcNameLabel
            //
            this.labCalcNameLabel.Control = this.labCalcNameTextEdit;
            this.labCalcNameLabel.Location = new System.Drawing.Point(0, 38);
            this.labCalcNameLabel.MaxSize = new System.Drawing.Size(0, 40);
            this.labCalcNameLabel.MinSize = new System.Drawing.Size(104, 40);
            this.labCalcNameLabel.Name = "labCalcNameLabel";
            this.labCalcNameLabel.Size = new System.Drawing.Size(296, 40);
            this.labCalcNameLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.labCalcNameLabel.Text = "LabCalc Name:";
            this.labCalcNameLabel.TextLocation = DevExpress.Utils.Locations.Top;
            this.labCalcNameLabel.TextSize = new System.Drawing.Size(85, 13);
            //
            // labCalcUnitLabel
            //
            this.labCalcUnitLabel.Control = this.labCalcUnitTextEdit;
            this.labCalcUnitLabel.Location = new System.Drawing.Point(0, 78);
            this.labCalcUnitLabel.MaxSize = new System.Drawing.Size(0, 40);
            this.labCalcUnitLabel.MinSize = new System.Drawing.Size(104, 40);
            this.labCalcUnitLabel.Name = "labCalcUnitLabel";
            this.labCalcUnitLabel.Size = new System.Drawing.Size(296, 40);
            this.labCalcUnitLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.labCalcUnitLabel.Text = "LabCalc Unit:";
            this.labCalcUnitLabel.TextLocation = DevExpress.Utils.Locations.Top;
            this.labCalcUnitLabel.TextSize = new System.Drawing.Size(85, 13);
            //
            // layoutControlItem2
            //
            this.layoutControlItem2.Control = this.mappingLabel;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 364);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(296, 19);
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 0);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            //
            // layoutControlItem3
            //
            this.layoutControlItem3.Control = this.mappingErrorsLabel;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 383);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(296, 19);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            //
            // layoutControlItem4
            //
            this.layoutControlItem4.Control = this.mappingWarningsLabel;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 402);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(296, 105);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 0);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            //
            // labCalcPatternsGridLabel
            //
            this.labCalcPatternsGridLabel.Control = this.labCalcPatternsGrid;
            this.labCalcPatternsGridLabel.Location = new System.Drawing.Point(0, 118);
            this.labCalcPatternsGridLabel.MaxSize = new System.Drawing.Size(0, 220);
            this.labCalcPatternsGridLabel.MinSize = new System.Drawing.Size(104, 40);
            this.labCalcPatternsGridLabel.Name = "labCalcPatternsGridLabel";
            this.labCalcPatternsGridLabel.Size = new System.Drawing.Size(296, 220);
            this.labCalcPatternsGridLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.labCalcPatternsGridLabel.Text = "LabCalc Patterns:";
            this.labCalcPatternsGridLabel.TextLocation = DevExpress.Utils.Locations.Top;
            this.labCalcPatternsGridLabel.TextSize = new System.Drawing.Size(85, 13);
            //
            // layoutControlItem5
            //
            this.layoutControlItem5.Control = this.editPatternValuesButton;
            this.layoutControlItem5.Location = new System.Drawing.Point(172, 338);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(124, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(124, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(124, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Text = "Edit Pattern Values";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            //
            // emptySpaceItem1
            //
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 338);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(172, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            //
            // MappingEditorPatternedChannelPropertiesControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "MappingEditorPatternedChannelPropertiesControl";
            this.Size = new System.Drawing.Size(296, 507);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcUnitTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcUnitLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labCalcPatternsGridLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// components owns imageList and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LabelControl titleLabel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.TextEdit labCalcUnitTextEdit;
        private DevExpress.XtraEditors.TextEdit labCalcNameTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem labCalcNameLabel;
        private DevExpress.XtraLayout.LayoutControlItem labCalcUnitLabel;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.LabelControl mappingWarningsLabel;
        private DevExpress.XtraEditors.LabelControl mappingErrorsLabel;
        private DevExpress.XtraEditors.LabelControl mappingLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.GridControl labCalcPatternsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView labCalcPatternsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn PatrnNameCol;
        private DevExpress.XtraGrid.Columns.GridColumn PatrnValCol;
        private DevExpress.XtraLayout.LayoutControlItem labCalcPatternsGridLabel;
        private DevExpress.XtraEditors.SimpleButton editPatternValuesButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
