using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Equation.Library.UI {
    /// <summary> It represents a storage item tree list node. </summary>
    public sealed class EquationEntityTreeListNode : TreeListNode {
        #region Private members

        /// <summary> Kind of offset for the x-axes </summary>
        private const int OffsetX = 5;

        /// <summary> Kind of offset for the y-axes. </summary>
        private const int OffsetY = 2;

        /// <summary> A delimiter used to generate an array of spans from an agreggated one. </summary>
        private const string Delimiter = @"\D";

        /// <summary> A constant that represents the cut funtion's delimiter </summary>
        private const string Function = @"\F";

        /// <summary> A constant that represents the cut channel's delimiter </summary>
        private const string Channel = @"\C";

        /// <summary> A constant that represents the cut pattern channel's delimiter </summary>
        private const string Pattern = @"\P";

        #endregion Private members

        #region Public members

        /// <summary> A value indicating whether the node has been expanded before. </summary>
        public bool BeforeExpand { get; set; } = true;

        #endregion Public members

        #region Constructors

        /// <summary>
        ///   A constructor of a
        ///   <see cref="EquationEntityTreeListNode" /> instance.
        /// </summary>
        /// <param name="id">
        ///   The node identifier of the new
        ///   <see cref="EquationEntityTreeListNode" /> instance.
        /// </param>
        /// <param name="owner">
        ///   The node collection, which will keep the new
        ///   <see cref="EquationEntityTreeListNode" /> instance.
        /// </param>
        /// <param name="entityOfEl">
        ///   An tag item of the new
        ///   <see cref="EquationEntityTreeListNode" /> instance.
        /// </param>
        public EquationEntityTreeListNode(int id, TreeListNodes owner, EquationStorageEntity entityOfEl)
            : base(id, owner) {
            Tag = entityOfEl;
        }

        #endregion Constructors

        #region Public methods

        /// <summary> Gets or sets the tag. </summary>
        /// <value> The tag. </value>
        public override object Tag {
            get {
                return nodeEntity;
            }
            set {
                nodeEntity = value as EquationStorageEntity;
            }
        }

        /// <summary> Gets or sets a value indicating whether this instance is condition. </summary>
        /// <value> A value indicating whether this instance is condition. </value>
        public bool IsEquation {
            get; set;
        }

        /// <summary> Gets the display text. </summary>
        /// <param name="columnID"> The column identifier. </param>
        /// <returns>
        ///   The display text of the storage item. If it is a condition and not is an equation
        ///   expression then it will be rendered differently, In case of an exception, it
        ///   returns the text of the node.
        /// </returns>
        public override string GetDisplayText(object columnID) {
            try {
                if (IsEquation) {
                    return ((EquationCondition)nodeEntity).Equation;
                }
                return nodeEntity.Name;
            } catch {
                return base.GetDisplayText(columnID);
            }
        }

        /// <summary> Gets the value. </summary>
        /// <param name="columnID"> The column ID. </param>
        /// <returns>
        ///   The value of the node in this column.By default, the
        ///   <see cref="TreeListView.GetNodeDisplayValue"/> method
        ///   retrieves value via this method.In case of an exception, it   returns the value of the node.
        /// </returns>
        public override object GetValue(object columnID) {
            try {
                if (IsEquation) {
                    return ((EquationCondition)nodeEntity).Equation;
                }
                return nodeEntity.Name;
            } catch {
                return base.GetValue(columnID);
            }
        }

        /// <summary> Updates the node and tag image. </summary>
        /// <param name="nodeModel"> The associated node model. </param>
        public void UpdateNodeTagAndImage(EquationStorageEntity nodeModel) {
            // DELETE
            if (nodeModel.SynchronizationState == SynchronizationStatus.DeletedObject) {
                base.ParentNode.Nodes.Remove(this);
            }

            // UPDATE
            Tag = nodeModel;
            ImageIndex = GetNodeIconId();
            SelectImageIndex = GetNodeIconId();
        }

        /// <summary> Handles a custom drawning event between nodes cells and populate it's content on the tree list node. </summary>
        /// <param name="sender"> The owner of the event. </param>
        /// <param name="e">
        ///   An instance of
        ///   <see cref="CustomDrawNodeCellEventArgs" /> which
        ///   provides the backing index and drawing elements to
        ///   populate the content on the node.
        /// </param>
        /// <param name="instanceManager">
        ///   The library instance <see cref="Manager" /> used to
        ///   retrieve the information and the Intellisense colors
        ///   palette.
        /// </param>
        public void OnDrawNodeEventHandler(object sender, CustomDrawNodeCellEventArgs e, Manager instanceManager) {
            if (nodeEntity is null) {
                e.Handled = false;
                return;
            }

            if (e.Node.Focused) {
                System.Drawing.Size size = e.Bounds.Size;
                e.Graphics.DrawRectangle(focusedBoundsPen, e.Bounds.X - 1, e.Bounds.Y, size.Width - 1, size.Height - 1);
                e.Graphics.FillRectangle(focusedBrush, e.Bounds);
            } else if (e.Node.Selected) {
                e.Graphics.FillRectangle(selectedBrush, e.Bounds);
            }

            SolidBrush brush = Selected ? instanceManager.SelectedSolidBrush : instanceManager.FocusedSolidBrush;
            Font defaultfont = e.Appearance.Font;
            using Font customPatternedFont = new Font(defaultfont, FontStyle.Italic);
            switch (nodeEntity.EntityType) {
                case Storage.EquationEntity.Storage:
                    DrawStorageNodeText(e, brush);
                    break;
                case Storage.EquationEntity.Section:
                    EquationSection section = nodeEntity as EquationSection;
                    if (section is null) {
                        e.Handled = false;
                        return;
                    }

                    DrawSectionNodeText(section, e, brush, instanceManager);
                    break;
                case Storage.EquationEntity.Channel:
                    EquationChannel channel = nodeEntity as EquationChannel;
                    if (channel is null) {
                        e.Handled = false;
                        return;
                    }

                    if (channel.Valid) {
                        DrawChannelNodeText(channel, e, brush, customPatternedFont, instanceManager);
                    } else {
                        System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, channel.Name, defaultfont, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, channel.Name, new Rectangle(new System.Drawing.Point(e.Bounds.X, e.Bounds.Y + OffsetY), stringWidth), defaultfont, brush, e.Appearance.GetTextOptions().GetStringFormat());
                    }
                    break;
                case Storage.EquationEntity.Condition:
                    EquationCondition condition = nodeEntity as EquationCondition;
                    if (condition is null) {
                        e.Handled = false;
                        return;
                    }

                    if (HasChildren || isCondition) {                 // Is a logical condition or has logical sub equations
                        if (!isCondition) {
                            isCondition = true;
                        }

                        string name = condition.Name;
                        System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, name, defaultfont, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, name, new Rectangle(new System.Drawing.Point(e.Bounds.X + OffsetX, e.Bounds.Y + OffsetY), stringWidth), defaultfont, brush, e.Appearance.GetTextOptions().GetStringFormat());

                        if (instanceManager.RenderingFeatures.HasFlag(NodeRenderingFeatures.ShowProperties) && condition.ConditionType != EquationConditionType.Default && condition.EquationType != EquationExpressionType.EquationConstant) {
                            int x = stringWidth.Width + OffsetX;
                            name = "[";
                            stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                            e.Appearance.DrawString(e.Cache, name, new Rectangle(new System.Drawing.Point(e.Bounds.X + x, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
                            x += stringWidth.Width;

                            if (string.IsNullOrEmpty(oldNameValue)
                                || !oldNameValue.Equals(condition.LogicalExpression)
                                || equationDependencies is null
                                || logicalExpressionDependencies is null
                                || !CollectionsEqualByName(equationDependencies, condition.EquationChildrenChannels)
                                || !CollectionsEqualByName(logicalExpressionDependencies, condition.LogicalExpressionChildrenChannels)) {
                                // Generate attrbiutes for the expression
                                spans = GenerateSpansForEquation(condition, false);
                                oldNameValue = condition.LogicalExpression;
                            }

                            x = DrawConditionEquationNodeText(condition, false, e, brush, customPatternedFont, x, instanceManager) - OffsetX;

                            name = "]";
                            stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                            e.Appearance.DrawString(e.Cache, name, new Rectangle(new System.Drawing.Point(e.Bounds.X + x + OffsetX, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
                        }
                    } else {
                        EquationCondition equationCondition = condition;
                        if (condition.ConditionType != EquationConditionType.Default && condition.EquationType != EquationExpressionType.EquationConstant) {
                            if (string.IsNullOrEmpty(oldNameValue) || !oldNameValue.Equals(equationCondition.Equation) || equationDependencies is null || logicalExpressionDependencies is null
                                || !CollectionsEqualByName(equationDependencies, condition.EquationChildrenChannels) || !CollectionsEqualByName(logicalExpressionDependencies, condition.LogicalExpressionChildrenChannels)) {
                                // Generate attrbiutes for the expression
                                spans = GenerateSpansForEquation(equationCondition, true);
                                oldNameValue = equationCondition.Equation;
                            }

                            DrawConditionEquationNodeText(equationCondition, true, e, brush, customPatternedFont, OffsetX, instanceManager);
                        } else {
                            System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, condition.Equation, defaultfont, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                            e.Appearance.DrawString(e.Cache, condition.Equation, new Rectangle(new System.Drawing.Point(e.Bounds.X, e.Bounds.Y + OffsetY), stringWidth), defaultfont, brush, e.Appearance.GetTextOptions().GetStringFormat());
                        }
                    }
                    break;
            }

            UpdateNodeTagAndImage(nodeEntity);
            e.Handled = true;
        }

        #endregion Public methods

        #region Private members

        /// <summary> The node entity. </summary>
        private EquationStorageEntity nodeEntity;

        /// <summary> Spans strings of the near string </summary>
        private string[] spans;

        /// <summary> Is a condition </summary>
        private bool isCondition;

        /// <summary> Old name value. </summary>
        private string oldNameValue;

        /// <summary> List of equation dependencies </summary>
        private List<EquationChannel> equationDependencies;

        /// <summary> List of logical expression dependencies </summary>
        private List<EquationChannel> logicalExpressionDependencies;

        /// <summary> List of pattern channels </summary>
        private List<EquationChannel> patternChannels;

        /// <summary> List of icons to be associated with a type. </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>() {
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
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.MultipleSelection, "MultipleSelection.ico")
        };

        /// <summary> Kind of a color brush. </summary>
        private readonly SolidBrush colorBrush = new SolidBrush(Color.FromArgb(7, 232, 120));

        /// <summary> A focused background brush. </summary>
        private readonly SolidBrush focusedBrush = new SolidBrush(Color.FromArgb(30, 255, 165, 6));

        /// <summary> A focused bounds pen. </summary>
        private readonly Pen focusedBoundsPen = new Pen(Color.FromArgb(255, 165, 6), 1f);

        /// <summary> A selected background brush. </summary>
        private readonly SolidBrush selectedBrush = new SolidBrush(Color.FromArgb(254, 205, 60));

        /// <summary> Gets the icon identifier. </summary>
        /// <returns>
        ///   An identifier of the icon associated with the icon type.
        /// </returns>
        private int GetNodeIconId() {
            TreeViewIconTypes iconType;
            try {
                switch ((Tag as EquationStorageEntity)?.EntityType) {
                    case Storage.EquationEntity.Storage:
                        iconType = TreeViewIconsManager.GetStorageIconType(Tag as EquationStorage, false);
                        break;
                    case Storage.EquationEntity.Section:
                        iconType = TreeViewIconsManager.GetSectionIconType(Tag as EquationSection);
                        break;
                    case Storage.EquationEntity.Channel:
                        EquationChannel channel = Tag as EquationChannel;
                        iconType = TreeViewIconsManager.GetChannelIconType(channel);
                        break;
                    case Storage.EquationEntity.Condition:
                        if (IsEquation) {
                            iconType = TreeViewIconsManager.GetEquationIconType(Tag as EquationCondition, false);
                        } else {
                            iconType = TreeViewIconsManager.GetConditionIconType(Tag as EquationCondition);
                        }
                        break;
                    default:
                        iconType = TreeViewIconTypes.InvalidStatus;
                        break;
                }
            } catch {
                iconType = TreeViewIconTypes.InvalidStatus;
            }

            return icons.FindIndex(item => item.Item1 == iconType);
        }

        /// <summary> Draws a storage node with its content. </summary>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush"> The brush of the text. </param>
        private void DrawStorageNodeText(CustomDrawNodeCellEventArgs e, Brush brush) {
            string name = nodeEntity.Name;
            System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); // Right size for the string to create a rectagle.Size.
            e.Appearance.DrawString(e.Cache, name, new Rectangle(new Point(e.Bounds.X + OffsetX, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
            if (e.Node.TreeList is EquationEntityTreeList list && list.FilterTags.Count > 0) {
                int x = stringWidth.Width + OffsetX;
                name = " [ "
                    + string.Format(Strings.Filtered0, "{ " + string.Join(", ", list.FilterTags) + " }")
                    + " ]";
                stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); // Right size for the string to create a rectagle.Size.
                e.Appearance.DrawString(e.Cache, name, new Rectangle(new Point(e.Bounds.X + x, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
            }
        }

        /// <summary> Draws a section node with its content. </summary>
        /// <param name="section"> An equation section node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush"> The brush of the text. </param>
        /// <param name="instanceManager">
        ///   The library instance <see cref="Manager" /> used to
        ///   retrieve the information and the Intellisense colors
        ///   palette.
        /// </param>
        private void DrawSectionNodeText(EquationSection section, CustomDrawNodeCellEventArgs e, Brush brush, Manager instanceManager) {
            string name = section.Name;
            System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
            e.Appearance.DrawString(e.Cache, name, new Rectangle(new Point(e.Bounds.X + OffsetX, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
            if (instanceManager.RenderingFeatures.HasFlag(NodeRenderingFeatures.ShowProperties)) {
                if (!(section.SectionControlVector is null)) {
                    // Write the section control channel if exist.
                    int x = stringWidth.Width + OffsetX;

                    EquationChannel sectionControlChannel = section.SectionControlVector;
                    if (!(sectionControlChannel is null || sectionControlChannel.Father is null)) {
                        name = "[";
                        string closeName = "]";
                        stringWidth = TextUtils.GetStringSize(e.Graphics, name, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, name, new Rectangle(new Point(e.Bounds.X + x, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
                        x = x + stringWidth.Width;

                        // The channel's spans should be already generated
                        x = DrawChannelNodeText(sectionControlChannel, e, colorBrush, e.Appearance.Font, instanceManager, x, true);

                        stringWidth = TextUtils.GetStringSize(e.Graphics, closeName, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, closeName, new Rectangle(new Point(e.Bounds.X + x, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
                    }
                }
            }
        }

        /// <summary>
        ///   Gets the channel spans. including the channel datatype and unit information.
        /// </summary>
        /// <param name="channelSpans">
        ///   The array of strings that contains the pre-defined channel data.
        /// </param>
        /// <param name="channel">     The channel of the node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush">
        ///   The brush of the text using the values of
        ///   <see cref="Manager.SelectedSolidBrush" /> and
        ///   <see cref="Manager.FocusedSolidBrush" />.
        /// </param>
        /// <param name="customPatternedFont"> The custom patterned font. </param>
        /// <param name="instanceManager">
        ///   The library instance
        ///   <see cref="Manager" /> used to retrieve the
        ///   information and the Intellisense colors palette.
        /// </param>
        /// <param name="startWidth">          (Optional) The start width. </param>
        /// <param name="withSectionName">     (Optional) True to with section name. </param>
        /// <returns>   An int. </returns>
        private int DrawChannelNodeText(string[] channelSpans, EquationChannel channel, CustomDrawNodeCellEventArgs e, Brush brush, Font customPatternedFont, Manager instanceManager, int startWidth = OffsetX, bool withSectionName = false) {
            try {
                // NOT PATTERNED
                if (channel.IsPatterned is false) {
                    startWidth = DrawNotPatternedChannel(channel, e, brush, e.Appearance.Font, startWidth, withSectionName);
                } else {
                    // Is patterned
                    startWidth = DrawChannelSpans(channelSpans, channel, e, brush, customPatternedFont, instanceManager, startWidth);
                }

                // Draw the datatype information
                startWidth = DrawDataTypeAndUnit(channel, e, instanceManager, startWidth);
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }

            return startWidth;
        }

        /// <summary>
        ///   Gets the channel spans for a pattern chanel. including the channel datatype and unit
        ///   information.
        /// </summary>
        /// <param name="channel">            The channel of the node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush">
        ///   The brush of the text using the values of
        ///   <see cref="Manager.SelectedSolidBrush" /> and
        ///   <see cref="Manager.FocusedSolidBrush" />.
        /// </param>
        /// <param name="customPatternedFont"> The custom patterned font. </param>
        /// <param name="instanceManager">
        ///   The library instance
        ///   <see cref="Manager" /> used to retrieve the
        ///   information and the Intellisense colors palette.
        /// </param>
        /// <param name="startWidth">          (Optional) The start width. </param>
        /// <param name="withSectionName">     (Optional) True to with section name. </param>
        /// <returns>   An int. </returns>
        private int DrawChannelNodeText(EquationChannel channel, CustomDrawNodeCellEventArgs e, Brush brush, Font customPatternedFont, Manager instanceManager, int startWidth = OffsetX, bool withSectionName = false) {
            try {
                // NOT PATTERNED
                if (channel.IsPatterned is false) {
                    startWidth = DrawNotPatternedChannel(channel, e, brush, e.Appearance.Font, startWidth, withSectionName);
                } else {
                    // Is patterned

                    if (string.IsNullOrEmpty(oldNameValue) || !oldNameValue.Equals(channel.Name) || (channel.IsPatterned && patternChannels is null) || (channel.IsPatterned && !CollectionsEqualByName(patternChannels, channel.PatternChannels))) {
                        // Generate attrbiutes for the expression
                        spans = GenerateSpansForChannel(channel);
                        oldNameValue = channel.Name;
                    }

                    startWidth = DrawChannelSpans(spans, channel, e, brush, customPatternedFont, instanceManager, startWidth);
                }

                // Draw the datatype information
                startWidth = DrawDataTypeAndUnit(channel, e, instanceManager, startWidth);
            } catch (Exception ex) {
                e.Appearance.Reset();
                e.Handled = false;
                throw new Exception(ex.Message);
            }

            return startWidth;
        }

        /// <summary>
        ///   Draw a condition's or equation's node text. Including the highlighting features.
        /// </summary>
        /// <param name="condition">          A condition's equation library object. </param>
        /// <param name="isEquation">         True if it is an equation, false if it is a condition. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush">
        ///   The brush of the text using the values of
        ///   <see cref="Manager.SelectedSolidBrush" /> and
        ///   <see cref="Manager.FocusedSolidBrush" />.
        /// </param>
        /// <param name="customPatternedFont"> The custom patterned font. </param>
        /// <param name="startWidth">          The start width. </param>
        /// <param name="instanceManager">
        ///   The library instance
        ///   <see cref="Manager" /> used to retrieve the
        ///   information and the Intellisense colors palette.
        /// </param>
        /// <returns>   An int. </returns>
        private int DrawConditionEquationNodeText(EquationCondition condition, bool isEquation, CustomDrawNodeCellEventArgs e, Brush brush, Font customPatternedFont, int startWidth, Manager instanceManager) {
            try {
                System.Drawing.Size stringWidth;
                foreach (string span in spans) {
                    if (span.StartsWith(Channel)) {
                        int index = int.Parse(span.Remove(0, 2));
                        EquationChannel channel = isEquation ? condition.EquationChildrenChannels[index] : condition.LogicalExpressionChildrenChannels[index];
                        // The channel's spans should be generated with the section included
                        string[] channelSpans = GenerateSpansForChannel(channel, true);
                        startWidth = DrawChannelNodeText(channelSpans, channel, e, brush, customPatternedFont, instanceManager, startWidth, true);
                    } else if (span.StartsWith(Function)) {
                        int index = int.Parse(span.Remove(0, 2));
                        Function function = isEquation ? condition.EquationChildrenFunctions[index] : condition.LogicalExpressionChildrenFunctions[index];

                        stringWidth = TextUtils.GetStringSize(e.Graphics, function.Name, customPatternedFont, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, function.Name, new Rectangle(new System.Drawing.Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), customPatternedFont, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
                        startWidth = startWidth + stringWidth.Width;
                    } else {
                        stringWidth = TextUtils.GetStringSize(e.Graphics, span, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                        e.Appearance.DrawString(e.Cache, span, new Rectangle(new System.Drawing.Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
                        startWidth = startWidth + stringWidth.Width;
                    }
                }
            } catch (Exception ex) {
                throw new Exception(ex.Message);
            }

            return startWidth;
        }

        /// <summary>
        ///   Generates the spans of a channel's display text, marking the positions of its
        ///   pattern channels.
        /// </summary>
        /// <param name="channel">         The equation channel desired to generate the spans for. </param>
        /// <param name="withSectionName"> (Optional) True to prefix the channel with its section name. </param>
        /// <returns>   The generated spans, or null if there is no channel. </returns>
        private string[] GenerateSpansForChannel(EquationChannel channel, bool withSectionName = false) {
            if (channel is null) {
                return null;
            }
            // Generate spans that will be displayed
            string sectionName = withSectionName ? channel.Section.Name : string.Empty;
            string channelPath = string.IsNullOrEmpty(sectionName) ? channel.Name : sectionName + ":" + channel.Name;
            string[] spans;
            if (channel.IsPatterned) {
                string dependencyIdentifier;
                for (int i = 0; i < channel.PatternChannels.Count; i++) {
                    dependencyIdentifier = channel.PatternChannels[i].Section.Name + ":" + channel.PatternChannels[i].Name;
                    channelPath = channelPath.Replace(dependencyIdentifier, string.Format("{0}{1}{2}{0}", Delimiter, Pattern, i));
                }
                spans = channelPath.Split(new string[] { Delimiter }, StringSplitOptions.None);
                EquationChannel[] channelsCopy = new EquationChannel[channel.PatternChannels.Count];
                channel.PatternChannels.CopyTo(channelsCopy, 0);
                patternChannels = new List<EquationChannel>(channelsCopy);
            } else {
                spans = new string[] { channelPath };
            }

            return spans;
        }

        /// <summary>
        ///   Generates the display string and the positions of the channels and functions
        ///   The generated spans will be drawn.
        /// </summary>
        /// <param name="condition">          The condition desired to generate the spans for. </param>
        /// <param name="isEquation">         True if it is an equation, false if it is a condition. </param>
        /// <returns>   A result of all the spans including the formated string. </returns>
        private string[] GenerateSpansForEquation(EquationCondition condition, bool isEquation) {
            string result = isEquation ? condition.Equation : condition.LogicalExpression;
            if (result.Equals(Strings.InitCondition) || result.Equals(Strings.DefaultCondition)) {
                return new string[] { result };
            }

            IList<Function> functions = isEquation ? condition.EquationChildrenFunctions : condition.LogicalExpressionChildrenFunctions;
            int functionIndex = 0;
            foreach (Function function in functions) {
                List<string> allVariants = new List<string>(new string[] { function.Namespace + "." + function.Name, function.Name });
                foreach (string shortNamespace in function.ShortNamespaces) {
                    if (!string.IsNullOrEmpty(shortNamespace)) {
                        allVariants.Add(shortNamespace + "." + function.Name);
                    }
                }

                allVariants.Sort((string a, string b) => b.Length.CompareTo(a.Length));
                foreach (string variant in allVariants) {
                    result = Regex.Replace(result, variant, string.Format("{0}{1}{2}{0}", Delimiter, Function, functionIndex), RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                }

                functionIndex++;
            }

            IList<EquationChannel> dependencies = isEquation ? condition.EquationChildrenChannels : condition.LogicalExpressionChildrenChannels;
            string dependencyIdentifier;
            for (int i = 0; i < dependencies.Count; i++) {
                dependencyIdentifier = dependencies[i].Section.Name + ":" + dependencies[i].Name;
                if (result.Contains(dependencyIdentifier)) {
                    result = result.Replace(dependencyIdentifier, string.Format("{0}{1}{2}{0}", Delimiter, Channel, i));
                }
            }

            // Keep track of the dependencies
            EquationChannel[] equationDependenciesCopy = new EquationChannel[condition.EquationChildrenChannels.Count];
            EquationChannel[] logicalDependenciesCopy = new EquationChannel[condition.LogicalExpressionChildrenChannels.Count];
            condition.EquationChildrenChannels.CopyTo(equationDependenciesCopy, 0);
            condition.LogicalExpressionChildrenChannels.CopyTo(logicalDependenciesCopy, 0);
            logicalExpressionDependencies = new List<EquationChannel>(logicalDependenciesCopy);
            equationDependencies = new List<EquationChannel>(equationDependenciesCopy);

            return result.Split(new string[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>   Draw a not patterned channel and update the start width of the cell. </summary>
        /// <param name="channel">              The channel of the node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush">                The brush of the text using the values of <see cref="Manager.SelectedSolidBrush"/> and <see cref="Manager.FocusedSolidBrush"/>. </param>
        /// <param name="customFont">           The custom patterned font. </param>
        /// <param name="startWidth">           (Optional) The start width. </param>
        /// <param name="withSectionName">      (Optional) True to with section name. </param>
        /// <returns>   The updated start width. </returns>
        private int DrawNotPatternedChannel(EquationChannel channel, CustomDrawNodeCellEventArgs e, Brush brush, Font customFont, int startWidth = OffsetX, bool withSectionName = false) {
            if (channel is null) {
                return startWidth;
            }

            string sectionName = withSectionName ? channel?.Section?.Name : string.Empty;
            string channelPath = string.IsNullOrEmpty(sectionName) ? channel.Name : sectionName + ":" + channel.Name;
            System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, channelPath, customFont, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
            e.Appearance.DrawString(e.Cache, channelPath, new Rectangle(new System.Drawing.Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), customFont, brush, e.Appearance.GetTextOptions().GetStringFormat());
            return startWidth + stringWidth.Width;
        }

        /// <summary>   Draw a normal channel and update the start width of the cell. </summary>
        /// <param name="channelSpans">         The channel of the node. </param>
        /// <param name="channel">              The channel of the node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="brush">                The brush of the text using the values of <see cref="Manager.SelectedSolidBrush"/> and <see cref="Manager.FocusedSolidBrush"/>. </param>
        /// <param name="customPatternedFont">  The custom patterned font. </param>
        /// <param name="instanceManager">      The instance manager. </param>
        /// <param name="startWidth">           (Optional) The start width. </param>
        /// <returns>   The updated start width. </returns>
        private int DrawChannelSpans(string[] channelSpans, EquationChannel channel, CustomDrawNodeCellEventArgs e, Brush brush, Font customPatternedFont, Manager instanceManager, int startWidth = OffsetX) {
            foreach (string span in channelSpans) {
                if (span.StartsWith(Pattern)) {
                    // Will contain this section
                    EquationChannel dependencyChannel = null;
                    int index = int.Parse(span.Remove(0, 2));
                    string spanToWrite;
                    if (index < 0 || index >= channel.PatternChannels.Count) {
                        // a kind of its, its almost impossible
                        spanToWrite = channel.PatternChannelsIdentifier[index];
                    } else {
                        dependencyChannel = channel.PatternChannels[index];
                        spanToWrite = dependencyChannel.Section.Name + ":" + dependencyChannel.Name;
                    }

                    System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, spanToWrite, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                    e.Appearance.DrawString(e.Cache, spanToWrite, new Rectangle(new System.Drawing.Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), customPatternedFont, brush, e.Appearance.GetTextOptions().GetStringFormat());
                    startWidth = startWidth + stringWidth.Width;

                    // Need to write the dependencies datatype as well
                    if (!(dependencyChannel is null)) {
                        startWidth = DrawDataTypeAndUnit(dependencyChannel, e, instanceManager, startWidth);
                    }
                } else {
                    System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, span, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                    e.Appearance.DrawString(e.Cache, span, new Rectangle(new System.Drawing.Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, brush, e.Appearance.GetTextOptions().GetStringFormat());
                    startWidth = startWidth + stringWidth.Width;
                }
            }

            return startWidth;
        }

        /// <summary>   Draw the data type and unit associated to a channel and update the start width of the cell. </summary>
        /// <param name="channel">          The channel of the node. </param>
        /// <param name="e">
        ///   An a
        ///   <see cref="CustomDrawNodeCellEventArgs" /> that
        ///   represents the event parameters.
        /// </param>
        /// <param name="instanceManager">  The instance manager. </param>
        /// <param name="startWidth">       (Optional) The start width. </param>
        /// <returns>   The updated start width. </returns>
        private int DrawDataTypeAndUnit(EquationChannel channel, CustomDrawNodeCellEventArgs e, Manager instanceManager, int startWidth = OffsetX) {
            // Draw the datatype information
            if (instanceManager.RenderingFeatures.HasFlag(NodeRenderingFeatures.ShowDataType)) {
                string normalString = $"[{channel.DataType}]";
                System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, normalString, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                e.Appearance.DrawString(e.Cache, normalString, new Rectangle(new Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
                startWidth += stringWidth.Width;
            }

            // Draw the datatype Unit
            if (instanceManager.RenderingFeatures.HasFlag(NodeRenderingFeatures.ShowUnit)) {
                string normalString = "[" + channel.Unit + "]";
                System.Drawing.Size stringWidth = TextUtils.GetStringSize(e.Graphics, normalString, e.Appearance.Font, e.Appearance.GetTextOptions().GetStringFormat()); //right size for the string to create a rectagle.Size.
                e.Appearance.DrawString(e.Cache, normalString, new Rectangle(new Point(e.Bounds.X + startWidth, e.Bounds.Y + OffsetY), stringWidth), e.Appearance.Font, colorBrush, e.Appearance.GetTextOptions().GetStringFormat());
                startWidth += stringWidth.Width;
            }

            return startWidth;
        }

        /// <summary>
        ///   A method to intercepts if the collection of channels are equal by their names to each
        ///   other
        /// </summary>
        /// <param name="firstCollection"> . </param>
        /// <param name="secondCollection"> . </param>
        /// <returns>   Are the equation channels's names of one equal to the other. </returns>
        private bool CollectionsEqualByName(IList<EquationChannel> firstCollection, IList<EquationChannel> secondCollection) {
            try {
                if (firstCollection is null && secondCollection is null) {
                    return true;
                }

                if (firstCollection is null && !(secondCollection is null)) {
                    return false;
                }

                if (!(firstCollection is null) && secondCollection is null) {
                    return false;
                }

                if (firstCollection.Count != secondCollection.Count) {
                    return false;
                }

                for (int i = 0; i < firstCollection.Count; i++) {
                    if (string.IsNullOrEmpty(firstCollection[i]?.Name)) {
                        if (!string.IsNullOrEmpty(secondCollection[i]?.Name)) {
                            return false;
                        }
                    }

                    if (!string.IsNullOrEmpty(firstCollection[i]?.Name)) {
                        if (string.IsNullOrEmpty(secondCollection[i]?.Name)) {
                            return false;
                        }
                    }

                    if (string.IsNullOrEmpty(firstCollection[i]?.Name)) {
                        if (string.IsNullOrEmpty(secondCollection[i]?.Name)) {
                            return false;
                        }
                    }

                    if (!firstCollection[i].Name.Equals(secondCollection[i].Name)) {
                        return false;
                    }
                }

                return true;
            } catch (Exception) {
                return false;
            }
        }
        #endregion Private members
    }
}
