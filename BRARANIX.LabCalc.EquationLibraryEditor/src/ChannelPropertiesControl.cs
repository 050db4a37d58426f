/*
 * Shows and edits the properties of one equation channel picked in a tree. SetModel keeps the node
 * and its channel, and FillControls loads the name, unit list, data type, permutation choices,
 * storage layers and URI into the editors; when there is no node, the editors are cleared instead.
 * Each editor's Validating handler sends a one-entry property change for the channel to
 * ELReusableOperations.UpdateProperties. Name, data type and permutation edits then either reload
 * the control through SetModel and mark the tree changed, or, if a message comes back for the
 * channel, ask whether to keep editing. Key handlers pass keys to the IntelliSense provider while
 * it is active, and Escape restores old values. The description box highlights parsed hashtags,
 * and the Manager editor-state event enables or disables all listed editors together.
 */
using BRARANIX.LabCalc.Environment;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.UI.Models;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using static BRARANIX.LabCalc.Environment.Settings.Constants;
using static BRARANIX.LabCalc.Environment.Settings.Constants.EL;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.DataModel;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class ChannelPropertiesControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The channel being edited. It is null after SetModel gets no node, and every Validating
        /// handler checks it before writing anything.
        /// </summary>
        private EquationChannel equationChannel;
        /// <summary>
        /// The tree node of the last channel loaded. It is not cleared when SetModel gets no node.
        /// The handlers use it to rebuild the model after an edit and to reach the tree list so
        /// they can mark it changed.
        /// </summary>
        private EquationEntityTreeListNode equationNode;
        /// <summary>
        /// Brush that TagsTokenEditPropertiesCustomDrawTokenBackground uses to fill unchecked
        /// tokens.
        /// </summary>
        private readonly Brush tokenTextBackGroundColor = Brushes.LightSkyBlue;
        /// <summary>
        /// Backing field for IsReadOnly. The Validating handlers and Edit_KeyDown read it directly.
        /// </summary>
        private bool isReadOnly = false;
        /// <summary>
        /// GetNodeIconId returns a position in this list, and that position becomes the title
        /// label's ImageIndex. InitializeControls passes the file names to the loader in this same
        /// order, so reordering the entries changes which icon appears.
        /// </summary>
        private readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>
        {
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.InvalidStatus, "InvalidStatus.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.Channel, "EquationChannel.ico"),
            new Tuple<TreeViewIconTypes, string>(TreeViewIconTypes.LeafChannel, "EquationChannelLeaf.ico")
        };

        /// <summary>
        /// One set of prompt arguments shared by the name, data type and permutation prompts. Text
        /// is overwritten before each Show. Yes keeps the user in the editor and No restores the
        /// stored value.
        /// </summary>
        private XtraMessageBoxArgs messageBoxArgs = new XtraMessageBoxArgs
        {
            Caption = Strings.ValidationError + " - " + Strings.LibraryEditor,
            Icon = SystemIcons.Question,
            Buttons = new DialogResult[] { DialogResult.Yes, DialogResult.No }
        };

        /// <summary>
        /// Set to true by an opening square bracket and to false by a closing one. While it is
        /// true, NameTextEdit_KeyPress passes keys to IntelliSense. FillControls, Escape in the
        /// name box and a No answer to the rename prompt also reset it.
        /// </summary>
        bool canIntellisenseNameTextEdit = false;
        /// <summary>
        /// Created without a provider. SetModel assigns the provider of each node it loads.
        /// </summary>
        private IntelliSenseProviderAccessor intelliSenseProviderAccessor;
        /// <summary>
        /// Held as objects and used through dynamic, because the editors are of unrelated types
        /// (TextBox, RichTextBox, ComboBoxEdit, GridControl, TextEdit) that all have an Enabled
        /// property.
        /// </summary>
        private List<object> controls;

        /// <summary>
        /// Constructor for the designer.
        /// </summary>
        public ChannelPropertiesControl()
        {
            // Must run first, because every following line uses controls created by the designer.
            InitializeComponent();
            messageBoxArgs.Showing += MB_Args_Showing;
            intelliSenseProviderAccessor = new IntelliSenseProviderAccessor(null);
            // Fills the data type list, loads the icons and sets all captions before any channel
            // is shown.
            InitializeControls();
            controls = new List<object> {NameTextEdit, rTBox, UnitComboBoxEdit, DataTypeComboBoxEdit,
                PermutationTypeComboBoxEdit, LayersGridControl, fullNameEdit, UriTextEdit};

            // Subscribes to the singleton Manager, so editor-state changes reach this control
            // whether or not a channel is loaded.
            Manager.Instance.OnEditorStateChanged += OnEditorStateChanged_EventHandler;
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            set
            {
                isReadOnly = value;
                SuspendLayout();
                // Switching off uses DefaultBoolean.Default rather than False, so the layout
                // control falls back to its default.
                LayoutControl.OptionsView.IsReadOnly = value ? DefaultBoolean.True : DefaultBoolean.Default;
                NameTextEdit.ReadOnly = isReadOnly;
                rTBox.ReadOnly = isReadOnly;
                UnitComboBoxEdit.ReadOnly = isReadOnly;
                DataTypeComboBoxEdit.ReadOnly = isReadOnly;
                // FillControls and NameTextEdit_Validating set the permutation box's ReadOnly
                // again by themselves, based on whether the channel is patterned.
                PermutationTypeComboBoxEdit.ReadOnly = isReadOnly;
                ResumeLayout();
            }
        }

        public void SetModel(EntityNodeEventArgs e, string error)
        {
            // The node, and also its Tag, must be present. A Tag that is not an EquationChannel
            // still passes this check, but the as-cast below yields null.
            if (e != null && e.Node != null && e.Node.Tag != null)
            {
                equationNode = e.Node;
                equationChannel = e.Node.Tag as EquationChannel;
            }
            else
            {
                // The title label is left as it was. Only the editors are emptied.
                equationChannel = null;
                ClearControls();
                return;
            }

            // The provider is replaced on every load, so the key and Validating handlers always
            // query the provider of the current node.
            intelliSenseProviderAccessor.IntelliSenseProvider = e.IntelliSenseProvider.IntelliSenseProvider;

            FillControls();
        }

        private void OnEditorStateChanged_EventHandler(object sender, System.EventArgs e)
        {
            // Only Normal and SelectionChannels are handled. Any other state leaves every editor's
            // Enabled value unchanged.
            EditorState state = Manager.Instance.EditorState;
            switch (state)
            {
                case EditorState.Normal:
                    foreach (dynamic control in controls)
                    {
                        control.Enabled = true;
                    }
                    break;

                case EditorState.SelectionChannels:
                    foreach (dynamic control in controls)
                    {
                        control.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Clean all the controls.
        /// </summary>
        private void ClearControls()
        {
            NameTextEdit.Text = string.Empty;
            UnitComboBoxEdit.EditValue = null;
            DataTypeComboBoxEdit.EditValue = null;
            PermutationTypeComboBoxEdit.EditValue = null;
            rTBox.Clear();
            fullNameEdit.Text = string.Empty;
            // BeginUpdate and EndUpdate bracket the data source change, so the grid redraws once
            // with no rows.
            LayersGridControl.BeginUpdate();
            LayersGridControl.DataSource = null;
            LayersGridControl.EndUpdate();
            UriTextEdit.Text = string.Empty;
        }

        /// <summary>
        /// Fill all the controls with the channel values.
        /// </summary>
        private void FillControls()
        {
            // Precondition: equationChannel is not null. SetModel only calls this after a node
            // with a Tag was found.
            SuspendLayout();
            // Without a section, the full name box keeps whatever text it showed for the previous
            // channel.
            if (equationChannel.Section != null)
                fullNameEdit.Text = equationChannel.Section.Name + ":" + equationChannel.Name;
            // If the channel's icon type is not in icons, GetNodeIconId returns -1.
            TitleLabelControl.Appearance.ImageIndex =
                GetNodeIconId(TreeViewIconsManager.GetChannelIconType(equationChannel));
            NameTextEdit.Text = equationChannel.Name;

            // NameTextEdit_Validating commits a rename only when the text differs from this value,
            // and Escape in the name box restores it.
            oldName = NameTextEdit.Text;
            // A non-blank message is written both to the output panel and to the logger as a
            // warning. The returned family list is still used.
            string message = equationChannel.Core.UnitProvider.GetInitialUnitList(string.Empty, out var keyValue_Family_List);
            if (!string.IsNullOrWhiteSpace(message))
            {
                Manager.Instance.OutputPanel.WriteLog(message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Environment, LogLevel.Warning, message);
            }

            // sort the Tuples by Key i.e. Family name
            List<Tuple<string, string[]>> tempList = keyValue_Family_List.ToList();
            // Families are ordered by ordinal comparison, so "Length" comes before "Time" ('L' 76
            // < 'T' 84), and any uppercase name comes before a lowercase one.
            tempList.Sort(delegate (Tuple<string, string[]> a, Tuple<string, string[]> b)
            {
                return string.CompareOrdinal(a.Item1, b.Item1);
            });
            // The item list is rebuilt on every load, so units from the previous channel never
            // remain.
            UnitComboBoxEdit.Properties.Items.Clear();
            // sort the Values array of each Tuple into alphabetical order.
            for (int index = 0; index < tempList.Count; index++)
            {
                // Sorts each family's array in place, then appends it. With families Length [m,
                // km] and Time [s, h], the list reads km, m, h, s: grouped by family, with no
                // headings.
                Array.Sort(tempList[index].Item2);
                UnitComboBoxEdit.Properties.Items.AddRange(tempList[index].Item2);
            }
            // A unit that matches a list item is selected. Any other unit, such as one missing
            // from the provider's list, is still shown as typed text through EditValue.
            var indx = UnitComboBoxEdit.Properties.Items.IndexOf(equationChannel.Unit);
            if (indx != -1)
                UnitComboBoxEdit.SelectedItem = UnitComboBoxEdit.Properties.Items[indx];
            else
                UnitComboBoxEdit.EditValue = equationChannel.Unit;

            // The data type items are DataType enum values, added in InitializeDataTypeComboBox.
            DataTypeComboBoxEdit.SelectedItem = equationChannel.DataType;
            rTBox.Text = equationChannel.Description;

            // A patterned channel offers OneToOne and All, and the box is editable unless the
            // control is read-only. Any other channel gets only None, and the box is always
            // read-only.
            if (equationChannel.IsPatterned)
            {
                PermutationTypeComboBoxEdit.Properties.Items.BeginUpdate();
                PermutationTypeComboBoxEdit.Properties.Items.Clear();
                PermutationTypeComboBoxEdit.Properties.Items.Add(PatternPermutationType.OneToOne);
                PermutationTypeComboBoxEdit.Properties.Items.Add(PatternPermutationType.All);
                PermutationTypeComboBoxEdit.Properties.Items.EndUpdate();
                PermutationTypeComboBoxEdit.ReadOnly = isReadOnly;
            }
            else
            {
                PermutationTypeComboBoxEdit.Properties.Items.BeginUpdate();
                PermutationTypeComboBoxEdit.Properties.Items.Clear();
                PermutationTypeComboBoxEdit.Properties.Items.Add(PatternPermutationType.None);
                PermutationTypeComboBoxEdit.Properties.Items.EndUpdate();
                PermutationTypeComboBoxEdit.ReadOnly = true;
            }
            PermutationTypeComboBoxEdit.SelectedItem = equationChannel.PermutationType;
            // Reads the channel's storage stack from its provider and refills the layers grid.
            SetLayers();

            UriTextEdit.Text = equationChannel.Uri;
            ResumeLayout();
            // Clears any bracket state left from typing, so the freshly loaded name does not start
            // in IntelliSense mode.
            canIntellisenseNameTextEdit = false;
        }

        /// <summary>
        /// Fills the data type box with the types a channel can hold.
        /// </summary>
        private void InitializeDataTypeComboBox()
        {
            // The list is fixed to these four types, in this order.
            DataTypeComboBoxEdit.Properties.Items.Clear();
            DataTypeComboBoxEdit.Properties.Items.AddRange(new object[] { DataType.Boolean, DataType.Int32, DataType.Double, DataType.String });
        }

        /// <summary>
        /// Set the initialization parameters for all the controls.
        /// </summary>
        private void InitializeControls()
        {
            InitializeDataTypeComboBox();

            // Both boxes accept only values from their lists. The unit box is not restricted here,
            // so the user can type a unit that is not listed.
            PermutationTypeComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            DataTypeComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string[] icoFiles = new string[icons.Count];
            // Renames the key of image 0, which the designer loads from resources.
            ImageList.Images.SetKeyName(0, "NotFound.ico");
            for (int index = 0; index < icons.Count; index++)
            {
                icoFiles[index] = icons[index].Item2;
            }
            // Loads the icon files from the application's base directory into ImageList, in the
            // order of icons.
            UIImageLoader.DynamicImageListLoad(path, icoFiles, ImageList);

            TitleLabelControl.Text = Strings.EquationChannelLabel;
            NameLayoutControlItem.Text = Strings.NameLabel;
            UnitLayoutControlItem.Text = Strings.UnitLabel;
            DescrLayoutControlItem.Text = Strings.DescriptionLabel;
            descrLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            descrLabel.ForeColor = Color.DarkGray;
            descrLabel.Text = Strings.ChannelDescriptionLabel;
            DataTypeLayoutControlItem.Text = Strings.DataTypeLabel;
            PermutationTypeLayoutControlItem.Text = Strings.PermuteLabel;
            LayersLayoutControlItem.Text = Strings.LayersLabel;
            fullNameLayoutControl.Text = Strings.ChannelFullName;
            UriLayoutControlItem.Text = Strings.UriLabelCaption;
            // KeyPress is wired here rather than in the designer. The name box's other key and
            // validation events come from InitializeComponent.
            NameTextEdit.KeyPress += NameTextEdit_KeyPress;
            NameTextEdit.BackColor = Manager.Instance.TextBoxToTextEditColor;
            NameTextEdit.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;

            // Clicks in the layers grid go to LinkedToExplorerGeneric.NavigateToLink.
            LayersGridView.MouseDown += LinkedToExplorerGeneric.NavigateToLink;

            // Restyles the plain RichTextBox to match the NameTextEdit colours set just above.
            rTBox.BackColor = Manager.Instance.TextBoxToTextEditColor;
            rTBox.BorderStyle = Manager.Instance.TextBoxToTextEditBorderStyle;
            rTBox.ScrollBars = RichTextBoxScrollBars.Vertical;
        }

        private void SetLayers()
        {
            // Only the file names from the provider are used. The method's return value is
            // ignored.
            equationChannel.Provider.GetStackOfStorages(equationChannel.Uri, out var fileNames);
            List<LayerModel> layers = GenerateLayerModels.GetLayeredModel(fileNames);
            LayersGridControl.BeginUpdate();
            try
            {
                // Reverses the provider order in place, so [a, b, c] is shown as c, b, a. Sorting
                // is switched off so that this order stays.
                layers.Reverse();
                LayersGridView.OptionsCustomization.AllowSort = false;
                LayersGridControl.DataSource = layers;
                // Assumes the data source produced at least one column. Any exception in this
                // block ends the method quietly, and finally still calls EndUpdate.
                LayersGridView.Columns[0].GroupFormat.FormatType = FormatType.None;
                LayersGridView.Columns[0].SortMode = ColumnSortMode.Custom;
                LayersGridView.Columns[0].SortOrder = ColumnSortOrder.None;
                LayersGridView.OptionsCustomization.AllowSort = false;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                LayersGridControl.EndUpdate();
            }
        }

        /// <summary>
        /// Get the node icon index in the Icons list.
        /// </summary>
        /// <param name="iconType">The type of icon</param>
        /// <returns>The index of the icon. If it does not exist, it returns -1.</returns>
        private int GetNodeIconId(TreeViewIconTypes iconType)
        {
            // Returns -1 when no entry has this type.
            return icons.FindIndex((item) => item.Item1 == iconType);
        }

        private string oldName;

        /// <summary>
        /// This event occurs when the NameTextCtrl textbox loses focus
        /// </summary>
        private void NameTextEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Commits only when the text differs from oldName, IntelliSense is closed and the
            // control is editable. While a suggestion popup is open, losing focus commits nothing.
            var ctrl = sender as TextBox;
            if (ctrl != null && (equationChannel != null) && !ctrl.Text.Equals(oldName) && intelliSenseProviderAccessor.IntelliSenseProvider.IsActive == false && !isReadOnly)
            {
                Dictionary<EquationStorageEntity, EquationPropertyValue[]> propertiesToBeChanged =
                    new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
                {
                    {
                        equationChannel, new EquationPropertyValue[]
                        {
                            new EquationPropertyValue("Name", false, DataType.String, ctrl.Text)
                        }
                    },
                };

                Dictionary<EquationStorageEntity, string> messages = new Dictionary<EquationStorageEntity, string>();
                // Success means that messages has no entry for the channel. The returned parse
                // error is only passed on to SetModel.
                var parseError = ELReusableOperations.UpdateProperties(propertiesToBeChanged, out messages);
                if (!messages.ContainsKey(equationChannel))
                {
                    e.Cancel = false;
                    // Reloads every editor from the node, which also resets oldName and the
                    // permutation list, before the tree is marked changed and repainted.
                    SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor), parseError);
                    (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
                    equationNode.TreeList.Invalidate();
                    oldName = NameTextEdit.Text;
                    // A channel directly under a section of a storage is added to IntelliSense as
                    // section and name. Section "Power" with name "Vout" gives "Power:Vout", with
                    // ":" passed as the separator.
                    var section = equationChannel.Father as EquationSection;
                    if (section != null && section.Father is EquationStorage)
                    {
                        intelliSenseProviderAccessor.IntelliSenseProvider.AddItem(section.Name + ":" + oldName, ":");
                    }

                    // After a rename, the box shows OneToOne or None no matter which value
                    // FillControls just loaded from the channel.
                    if (equationChannel.IsPatterned)
                    {
                        PermutationTypeComboBoxEdit.ReadOnly = false;
                        PermutationTypeComboBoxEdit.EditValue = PatternPermutationType.OneToOne;
                    }
                    else
                    {
                        PermutationTypeComboBoxEdit.ReadOnly = true;
                        PermutationTypeComboBoxEdit.EditValue = PatternPermutationType.None;
                    }
                }
                else
                {
                    string message = string.Empty;
                    if (messages.ContainsKey(equationChannel) &&
                        !string.IsNullOrEmpty(messages[equationChannel])){
                        message = messages[equationChannel];
                    }

                    messageBoxArgs.Text = Strings.ContinueRenameOperation + "\n\n" + message;
                    // No restores the channel's current name and lets focus leave. Yes keeps the
                    // typed text, puts the caret at its end and cancels validation, so focus stays
                    // in the box.
                    if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                    {
                        ctrl.Focus();
                        ctrl.Text = equationChannel.Name;
                        e.Cancel = false;
                        canIntellisenseNameTextEdit = false;
                    }
                    else
                    {
                        ctrl.Focus();
                        ctrl.SelectionStart = ctrl.Text.Length;
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// This event occurs when the Description textbox loses focus
        /// </summary>
        private void DescriptionEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var ctrl = sender as RichTextBox;
            // Compares against the stored description, so leaving the box unchanged writes
            // nothing.
            if ((ctrl != null) && (equationChannel != null) && (ctrl.Text != equationChannel?.Description) &&
               (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive == false) && !(isReadOnly))
            {
                Dictionary<EquationStorageEntity, EquationPropertyValue[]> propertiesToBeChanged =
                    new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
                {
                    {
                        equationChannel, new EquationPropertyValue[]
                        {
                            new EquationPropertyValue("Description", false, DataType.String, ctrl.Text)
                        }
                    },
                };

                Dictionary<EquationStorageEntity, string> messages = new Dictionary<EquationStorageEntity, string>();
                // The returned messages are not checked. The tree is always marked changed and its
                // node filter is run again, with no reload through SetModel.
                ELReusableOperations.UpdateProperties(propertiesToBeChanged, out messages);
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;

                equationNode.TreeList.FilterNodes();
            }
        }

        /// <summary>
        /// This event occurs when the Unit textbox loses focus
        /// </summary>
        private void UnitComboBoxEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var ctrl = sender as ComboBoxEdit;
            // Only the unit box itself qualifies. Its text is compared with the stored unit, and
            // the new value is taken from EditValue, not Text.
            if ((ctrl == UnitComboBoxEdit) && (equationChannel != null) && (ctrl.Text != equationChannel.Unit) &&
               (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive == false) && !(isReadOnly))
            {
                Dictionary<EquationStorageEntity, EquationPropertyValue[]> propertiesToBeChanged =
                    new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
                    {
                        {
                            equationChannel, new EquationPropertyValue[]
                            {
                                new EquationPropertyValue("Unit", false, DataType.String, UnitComboBoxEdit.EditValue.ToString())
                            }
                        },
                    };

                Dictionary<EquationStorageEntity, string> messages = new Dictionary<EquationStorageEntity, string>();
                // Like the description edit, this neither checks messages nor reloads the control.
                // It only repaints the tree and marks it changed.
                ELReusableOperations.UpdateProperties(propertiesToBeChanged, out messages);
                equationNode.TreeList.Invalidate();
                (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;
            }
        }

        /// <summary>
        /// This event occurs when the DataType combo box loses focus.
        /// </summary>
        private void DataTypeComboBoxEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var ctrl = sender as ComboBoxEdit;
            // Compares against OldEditValue, the box's value before this edit, not the value
            // stored on the channel.
            if ((ctrl != null) && (equationChannel != null) && (ctrl.Text != ctrl.OldEditValue?.ToString()) &&
                (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive == false) && !(isReadOnly))
            {
                Dictionary<EquationStorageEntity, EquationPropertyValue[]> propertiesToBeChanged =
                    new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
                {
                    {
                        equationChannel, new EquationPropertyValue[]
                        {
                            new EquationPropertyValue("DataType", false, DataType.String, ctrl.Text)
                        }
                    },
                };

                Dictionary<EquationStorageEntity, string> messages = new Dictionary<EquationStorageEntity, string>();
                // Uses the same success-or-prompt pattern as the name edit. The DataType is sent
                // as its display text.
                var parseError = ELReusableOperations.UpdateProperties(propertiesToBeChanged, out messages);
                if (!messages.ContainsKey(equationChannel))
                {
                    e.Cancel = false;
                    SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor), parseError);
                    (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;

                    equationNode.TreeList.Invalidate();

                }
                else
                {
                    string message = string.Empty;
                    if (messages.ContainsKey(equationChannel) &&
                        !string.IsNullOrEmpty(messages[equationChannel]))
                    {
                        message = messages[equationChannel];
                    }

                    messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + message;
                    // No puts the channel's stored type back and lets focus leave. Yes cancels
                    // validation so the user can choose again.
                    if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                    {
                        ctrl.Focus();
                        ctrl.EditValue = equationChannel.DataType;
                        e.Cancel = false;
                    }
                    else
                    {
                        ctrl.Focus();
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// This event occurs when the PermutationType combo box loses focus.
        /// </summary>
        private void PermutationTypeComboBoxEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var ctrl = sender as ComboBoxEdit;
            if ((ctrl != null) && (equationChannel != null) && (ctrl.Text != ctrl.OldEditValue?.ToString()) &&
                (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive == false) && !(isReadOnly))
            {
                // The property is sent under the name "Permute", and the value is the combo's
                // display text.
                Dictionary<EquationStorageEntity, EquationPropertyValue[]> propertiesToBeChanged =
                    new Dictionary<EquationStorageEntity, EquationPropertyValue[]>
                    {
                        {
                            equationChannel, new EquationPropertyValue[]
                            {
                                new EquationPropertyValue("Permute", false, DataType.String, ctrl.Text)
                            }
                        },
                    };

                Dictionary<EquationStorageEntity, string> messages = new Dictionary<EquationStorageEntity, string>();
                var parseError = ELReusableOperations.UpdateProperties(propertiesToBeChanged, out messages);
                if (!messages.ContainsKey(equationChannel))
                {
                    e.Cancel = false;
                    SetModel(new EntityNodeEventArgs(equationNode, intelliSenseProviderAccessor), parseError);
                    (equationNode.TreeList as EquationEntityTreeList).IsChanged = true;

                    equationNode.TreeList.Invalidate();
                }
                else
                {
                    string message = string.Empty;
                    if (messages.ContainsKey(equationChannel) &&
                        !string.IsNullOrEmpty(messages[equationChannel]))
                    {
                        message = messages[equationChannel];
                    }

                    messageBoxArgs.Text = Strings.ContinuePropEdit + "\n\n" + message;
                    // No restores the channel's stored permutation type. Yes keeps focus in the
                    // box by cancelling validation.
                    if (XtraMessageBox.Show(messageBoxArgs) == DialogResult.No)
                    {
                        ctrl.Focus();
                        ctrl.EditValue = equationChannel.PermutationType;
                        e.Cancel = false;
                    }
                    else
                    {
                        ctrl.Focus();
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applied to every prompt shown with messageBoxArgs: bold text and a visible control box.
        /// </summary>
        private void MB_Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            e.Form.Appearance.FontStyleDelta = FontStyle.Bold;
            e.Form.ControlBox = true;
        }

        /// <summary>
        /// Handles the key presses (Escape, IntelliSense) in the edit controls.
        /// </summary>
        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            // In read-only mode every key is swallowed, including Escape.
            if (isReadOnly)
            {
                e.Handled = true;
                return;
            }

            // The active IntelliSense provider sees each key first. Escape is consumed there, so
            // it only dismisses IntelliSense and does not also revert the text.
            if (intelliSenseProviderAccessor.IntelliSenseProvider.IsActive)
            {
                intelliSenseProviderAccessor.IntelliSenceProvider_KeyDown(sender, e);
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    return;
                }
            }

            // The DevExpress combos derive from TextEdit, so Escape restores the value they had
            // before editing.
            var ctrl = sender as TextEdit;
            if (ctrl != null)
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        {
                            ctrl.Text = ctrl.OldEditValue?.ToString();
                            ctrl.SelectionStart = ctrl.Text.Length;
                            break;
                        }
                }
            }
            else
            {
                // Of the plain TextBoxes, only the name box reverts, and it goes back to oldName
                // rather than to the channel's current name.
                var txt = sender as TextBox;
                if (txt != null)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            {
                                if (txt.Equals(NameTextEdit))
                                {
                                    txt.Text = oldName;
                                    canIntellisenseNameTextEdit = false;
                                }

                                txt.SelectionStart = txt.Text.Length;
                                break;
                            }
                    }
                }
                else if (sender == rTBox)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            {
                                rTBox.Text = equationChannel.Description;
                                break;
                            }
                    }
                }
            }
        }

        private void NameTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The opening bracket itself is passed on. The closing bracket clears the flag before
            // the check below, so it is not. Typing a[b]c passes only '[' and 'b'.
            if (e.KeyChar == Symbols.OpeningSquareBracket)
            {
                canIntellisenseNameTextEdit = true;
            }
            else if (e.KeyChar == Symbols.ClosingSquareBracket)
            {
                canIntellisenseNameTextEdit = false;
            }

            if (canIntellisenseNameTextEdit)
            {
                intelliSenseProviderAccessor.IntelliSenceProvider_KeyPress(sender, e);
            }
        }

        private void TagsTokenEditValidateToken(object sender, TokenEditValidateTokenEventArgs e)
        {
            // Accepts every token without checking it.
            e.IsValid = true;
        }

        private void TagsTokenEditPropertiesCustomDrawTokenBackground(object sender,
            TokenEditCustomDrawTokenBackgroundEventArgs e)
        {
            // Checked tokens return without any fill. All other tokens get their bounds filled
            // with the LightSkyBlue brush.
            var tokenEdit = sender as TokenEdit;
            foreach (object checkedItem in tokenEdit.CheckedItems)
            {
                if (e.Info.Token.Equals(checkedItem))
                {
                    return;
                }
            }

            e.Graphics.FillRectangle(tokenTextBackGroundColor, e.Info.Bounds);
        }

        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // While IntelliSense is active, Tab counts as an input key, so it reaches KeyDown and
            // the provider instead of moving focus.
            if (e.KeyCode == Keys.Tab && intelliSenseProviderAccessor.IntelliSenseProvider.IsActive)
                e.IsInputKey = true;
        }

        private void LayersGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                fullNameEdit.Focus();
            }

            // KeyCode excludes modifiers, so Shift+Tab first matches the check above and focuses
            // fullNameEdit, then moves focus to rTBox here.
            if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.Shift)
            {
                rTBox.Focus();
            }
        }

        private void RTBox_TextChanged(object sender, EventArgs e)
        {
            // Blank text is skipped, so clearing the box leaves the highlights as they were.
            if (sender == rTBox && !string.IsNullOrWhiteSpace(rTBox.Text))
            {
                int selectionStart = rTBox.SelectionStart;

                // Resets the background of the whole text before the tags are marked again, so
                // highlights of removed tags disappear.
                rTBox.Select(0, rTBox.Text.Length);
                rTBox.SelectionBackColor = Manager.Instance.TextBoxToTextEditColor;

                HashtagParser.Parse(rTBox?.Text, out var tags, out var indexes);

                if (indexes?.Length > 0)
                {
                    for (int index = 0; index < indexes.Length; index++)
                    {
                        // Each range begins one character before the parsed start and is one
                        // character longer. Start 5 with length 3 selects characters 4 to 7.
                        rTBox?.Select(indexes[index].Item1 - 1, indexes[index].Item2 + 1);
                        rTBox.SelectionBackColor = Color.CornflowerBlue;
                    }
                }

                // Puts the caret back where it was and sets the background colour of the empty
                // selection, so newly typed text is not shown highlighted.
                rTBox.SelectionStart = selectionStart;
                rTBox.SelectionLength = 0;
                rTBox.SelectionBackColor = Manager.Instance.TextBoxToTextEditColor;
            }
        }
    }
}
