/*
 * Fills four read-only grids with the dependencies of the entity behind a tree-list node, and lets
 * the user jump from a grid row back to that tree or to a file's folder. SetDependencies checks
 * the node and its tagged entity, then dispatches by entity kind to one Show*DependenciesView
 * method. That method builds typed row lists, formats each group title with its row count, and
 * passes up to four caption/list pairs to SetDependencyGrid. SetDependencyGrid binds each list to
 * its grid, hides the group of any null list, and ends with BestFitColumns. The tree list stored
 * by SetDependencies is later read by the double-click handler NavigateToLink, so tree navigation
 * needs a prior call with a non-null node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.XtraGrid.Views.Base;
using System.Diagnostics;
using System.IO;
using BRARANIX.LabCalc.Equation.Library.Parsers;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class DependenciesControl : XtraUserControl
    {
        /// <summary>
        /// Holds the four grid views in layout order so BestFitColumns can size them in one loop;
        /// filled once in the constructor.
        /// </summary>
        private List<GridView> gridViews;
        /// <summary>
        /// Drawing surface created once in the constructor and reused by BestFitColumns to measure
        /// header text widths.
        /// </summary>
        private Graphics graphics;

        /// <summary>
        /// Tree list that owns the node last passed to SetDependencies; NavigateToLink searches it
        /// for the clicked channel. It stays null until the first call with a non-null node.
        /// </summary>
        private TreeList mainTreeList;

        public DependenciesControl()
        {
            InitializeComponent();

            // Default group titles; SetDependencyGrid replaces them with count-bearing captions
            // whenever a group is shown.
            LayoutControlGroup1.Text = Strings.DependsOnChannelInLogicalExprTitle;
            LayoutControlGroup2.Text = Strings.DependsOnChannelInEquation;
            LayoutControlGroup3.Text = Strings.PatternArgumentsTitle;
            LayoutControlGroup4.Text = Strings.DependsOnFuncTitle;

            // All four views share one handler, which tells them apart through its sender
            // argument.
            gridView1.MouseDown += NavigateToLink;
            gridView2.MouseDown += NavigateToLink;
            gridView3.MouseDown += NavigateToLink;
            gridView4.MouseDown += NavigateToLink;
           
            // Highlight the focused row as a whole rather than the single focused cell.
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView4.OptionsSelection.EnableAppearanceFocusedCell = false;

            gridView1.OptionsSelection.EnableAppearanceFocusedRow = true;
            gridView2.OptionsSelection.EnableAppearanceFocusedRow = true;
            gridView3.OptionsSelection.EnableAppearanceFocusedRow = true;
            gridView4.OptionsSelection.EnableAppearanceFocusedRow = true;

            gridView1.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            gridView2.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            gridView3.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            gridView4.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;

            gridViews = new List<GridView>();
            gridViews.Add(gridView1);
            gridViews.Add(gridView2);
            gridViews.Add(gridView3);
            gridViews.Add(gridView4);

            graphics = this.CreateGraphics();

        }

        #region Public Methods

        //===============================================================================
        //=   Public Methods
        //===============================================================================
        public string SetDependencies(EquationEntityTreeListNode node)
        {
            
            // Returns an error text instead of throwing; an empty string means the grids were
            // filled without a caught exception. A null node stops here, before the grids or the
            // stored tree list are touched.
            if (node == null)
            {
                return Strings.EntityIsNull;    
            }

            // Stored before the entity check, so the tree list is remembered even when the node
            // carries no usable entity.
            mainTreeList = node.TreeList;

            // A tag that is missing or is not an EquationStorageEntity yields the null-entity
            // message and leaves the grids as they were.
            var entity = node.Tag as EquationStorageEntity;
            if (entity == null)
            {
                return Strings.ELE_UI_Dependencies_NullEntity;
            }

            string errorMessage;

            // EntityType and the runtime class must agree: each case casts to its expected class
            // and, on a mismatch, returns the wrong-type message formatted with the expected type
            // and the reported EntityType.
            switch (entity.EntityType)
            {
                case Storage.EquationEntity.Storage:
                    EquationStorage equationStorage = entity as EquationStorage;
                    if (equationStorage == null)
                    {
                        return String.Format(Strings.ELE_UI_Dependency_WrongType, typeof(EquationStorage), entity.EntityType);
                    }
                    errorMessage = ShowStorageDependenciesView(equationStorage);
                    break;

                case Storage.EquationEntity.Section:

                    EquationSection equationSection = entity as EquationSection;
                    if (equationSection == null)
                    {
                        return String.Format(Strings.ELE_UI_Dependency_WrongType, typeof(EquationSection), entity.EntityType);
                    }

                    errorMessage = ShowSectionDependenciesView(equationSection);
                    break;

                case Storage.EquationEntity.Channel:

                    EquationChannel equationChannel = entity as EquationChannel;
                    if (equationChannel == null)
                    {
                        return String.Format(Strings.ELE_UI_Dependency_WrongType, typeof(EquationChannel), entity.EntityType);
                    }

                    errorMessage = ShowChannelDependenciesView(equationChannel);
                    break;

                case Storage.EquationEntity.Condition:

                    EquationCondition equationCondition = entity as EquationCondition;
                    if (equationCondition == null)
                    {
                        return String.Format(Strings.ELE_UI_Dependency_WrongType, typeof(EquationCondition), entity.EntityType);
                    }

                    errorMessage = ShowConditionDependenciesView(equationCondition);
                    break;

                default:
                    // An entity kind with no case returns the wrong-type text unformatted, without
                    // changing the grids.
                    return Strings.ELE_UI_Dependency_WrongType;
            }

            return errorMessage;
        }

        #endregion Public Methods

        /// <summary>
        /// Handles a left double-click on a data row. Rows built from channels carry a
        /// Section:Channel name, which is used to select that channel in the main tree. Rows built
        /// from functions carry an assembly path, whose folder is opened in Explorer. Failures are
        /// caught and ignored, so a click that cannot be resolved does nothing.
        /// </summary>
        private void NavigateToLink(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left &&  e.Clicks == 2)
                {
                    var grid = sender as GridView;
                    if (grid != null)
                    {
                        GridHitInfo info = grid.CalcHitInfo(e.X, e.Y);
                        // Double-clicks on headers, empty space or other non-row areas are
                        // ignored.
                        if (!info.InRow) return;

                        // The focused row's object is taken as the clicked item, and its class
                        // decides between channel and function navigation.
                        object focusedRow = grid.GetFocusedRow();

                        string channelName = null;
                        string clickedFilePath = null;

                        try
                        {
                            // Channel-type models expose the combined Section:Channel name built
                            // by the Show*DependenciesView methods, and function-type models
                            // expose the assembly path. Any other row type leaves both values
                            // null, and nothing happens.
                            if (focusedRow is ChannelDependencyModel)
                            {
                                channelName = (focusedRow as ChannelDependencyModel).Name;
                            }
                            else if (focusedRow is ReferencedByChannelsModel)
                            {
                                channelName = (focusedRow as ReferencedByChannelsModel).Name;
                            }
                            else if (focusedRow is PatternArgumentsModel)
                            {
                                channelName = (focusedRow as PatternArgumentsModel).Name;
                            }
                            else if (focusedRow is ChannelDependencyGroupingModel)
                            {
                                channelName = (focusedRow as ChannelDependencyGroupingModel).Name;
                            }
                            else if (focusedRow is FunctionDependencyModel)
                            {
                                clickedFilePath = (focusedRow as FunctionDependencyModel).Assembly;
                            }
                            else if (focusedRow is FunctionDependencyGroupingModel)
                            {
                                clickedFilePath = (focusedRow as FunctionDependencyGroupingModel).Assembly;
                            }
                        }
                        catch { }


                        if(channelName != null)
                        {
                            try
                            {
                                string columnData = string.Empty;
                                if (channelName != null)
                                {
                                    columnData = channelName;
                                }
                                else
                                {
                                    columnData = grid.GetFocusedDisplayText();
                                }

                                 // Splits at colons, then rejoins everything after the first colon
                                 // so that a channel name containing colons stays whole. Example:
                                 // "SecA:Ch:1" splits into SecA, Ch and 1. firstSetLength = 5 and
                                 // secondSetLength = 9 - 4 - 1 = 4, so Substring(5, 4) gives
                                 // "Ch:1". A name with no colon has no second element, and the
                                 // resulting exception is swallowed by a surrounding catch.
                                 string[] splittedString = columnData.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                if (splittedString.Length > 2)
                                {
                                    int firstSetLength = splittedString[0].Length + 1;
                                    int secondSetLength = columnData.Length - splittedString[0].Length - 1;
                                    splittedString[1] = columnData.Substring(firstSetLength, secondSetLength);
                                }

                                if (mainTreeList != null)
                                {
                                    try
                                    {
                                        TreeListNodes sectionNodes = mainTreeList.Nodes;

                                        // Scans the tree's node list for a section whose name
                                        // equals the part before the first colon and expands it.
                                        // Only that section's direct children are then checked for
                                        // a channel with the remaining name.
                                        foreach (TreeListNode sectionNode in mainTreeList.GetNodeList())
                                        {
                                            var section = sectionNode.Tag as EquationSection;
                                            if (section != null && section.Name == splittedString[0])
                                            {
                                                sectionNode.Expand();

                                                foreach (var childNode in sectionNode.Nodes)
                                                {
                                                    var treeListNode = childNode as EquationEntityTreeListNode;
                                                    var channel = treeListNode.Tag as EquationChannel;
                                                    if (channel != null && channel.Name == splittedString[1])
                                                    {
                                                        // Selecting and focusing the matching node moves the
                                                        // main tree to it; the return ends the search at the
                                                        // first match.
                                                        mainTreeList.SelectNode(treeListNode);
                                                        mainTreeList.SetFocusedNode(treeListNode);

                                                        mainTreeList.UnselectNode(mainTreeList.Selection[0]);

                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }

                        else if (clickedFilePath != null)
                        {
                            try
                            {
                                // The folder is opened only when the assembly file exists; a
                                // missing file does nothing.
                                if (File.Exists(clickedFilePath))
                                {
                                    string assemblyFolder = Path.GetDirectoryName(clickedFilePath);

                                     // The folder path is wrapped in quotes so that a path with
                                     // spaces reaches Explorer as one argument.
                                     Process.Start("explorer.exe", "\"" + assemblyFolder + "\"");
                                }

                            }
                            catch { }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// A storage has no listed dependencies. All lists are null, so SetDependencyGrid hides
        /// every group and the control is shown empty, and the returned text is always empty.
        /// </summary>
        private string ShowStorageDependenciesView(EquationStorage equationStorage)
        {
            // Hidden while the grids are rebuilt; SetDependencyGrid shows the control again.
            this.Hide();

            string errorMesage = string.Empty;

            SetDependencyGrid(null, null, null, null, null, null, null, null);

            return errorMesage;
        }

        /// <summary>
        /// Shows only the first group, holding the section's control-vector channel if one is set,
        /// so its list has zero or one row; the other three groups are hidden.
        /// </summary>
        private string ShowSectionDependenciesView(EquationSection equationSection)
        {
            this.Hide();

            string errorMesage = string.Empty;

            var sectionControlVectorChannelsTitle = String.Empty;
            List<ChannelDependencyModel> sectionControlVectorChannelsList = new List<ChannelDependencyModel>();

            try
            {
                EquationChannel sectionControlVectorChannel = equationSection.SectionControlVector;
                if (sectionControlVectorChannel != null)
                {
                    // Rows identify a channel as section name, a colon, then channel name;
                    // NavigateToLink relies on this format to find the channel again.
                    sectionControlVectorChannelsList.Add(new ChannelDependencyModel(null, sectionControlVectorChannel.Section.Name + ":" + sectionControlVectorChannel.Name, sectionControlVectorChannel.Unit, sectionControlVectorChannel.DataType, !sectionControlVectorChannel.IsDependent, sectionControlVectorChannel.IsPatterned));
                }
            }
            catch (Exception e)
            {
                // Exception messages are collected instead of thrown. The first one becomes the
                // text and later ones are appended after a newline, so "A" then "B" gives "A\nB".
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            // The count is taken after the try, so a failure still yields a title for whatever
            // rows were added before it.
            sectionControlVectorChannelsTitle = String.Format(Strings.ELUI_SCV, sectionControlVectorChannelsList.Count());

            try
            {
                SetDependencyGrid(sectionControlVectorChannelsTitle, sectionControlVectorChannelsList, null, null, null, null, null, null);
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            // Lets the user sort the first grid by its column headers; the other grids are not
            // changed here.
            gridView1.OptionsCustomization.AllowSort = true;

            return errorMesage;
        }

        /// <summary>
        /// Fills all four groups for a channel: the channels it uses, the channels that reference
        /// it, its pattern argument channels and the functions it calls. Each list is built in its
        /// own try block, so one failing source adds a message without stopping the others from
        /// being shown.
        /// </summary>
        private string ShowChannelDependenciesView(EquationChannel equationChannel)
        {
            this.Hide();

            string errorMesage = string.Empty;

            var childrenChannelsTitle = String.Empty;
            List<ChannelDependencyModel> childrenChannelsList = new List<ChannelDependencyModel>();

            var referencedByChannelsTitle = String.Empty;
            List<ReferencedByChannelsModel> referencedByChannelsList = new List<ReferencedByChannelsModel>();

            var patternChannelsTitle = String.Empty;
            List<PatternArgumentsModel> patternChannelsList = new List<PatternArgumentsModel>();

            var equationFunctionsTitle = String.Empty;
            List<FunctionDependencyModel> equationFunctionsList = new List<FunctionDependencyModel>();

            try
            {
                foreach (EquationChannel channel in equationChannel.ChildrenChannels)
                {
                    // Channels without a section are skipped; only channels with a section get a
                    // Section:Channel row.
                    if (channel.Section != null)
                    {
                        childrenChannelsList.Add(new ChannelDependencyModel(null, channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, !channel.IsDependent, channel.IsPatterned));
                    }
                }
            }
            catch (Exception e)
            {
                if(!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            childrenChannelsTitle = String.Format(Strings.DependsOnEquationChannels, childrenChannelsList.Count()); 

            try
            {
                // Channels that reference this one fill the second group.
                foreach (EquationChannel channel in equationChannel.ReferencedByChannels)
                {
                    if (channel.Section != null)
                    {
                        referencedByChannelsList.Add(new ReferencedByChannelsModel(null, channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, channel.IsPatterned));
                    }
                }
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }
            referencedByChannelsTitle = String.Format(Strings.DependsOnChannelInEquation, referencedByChannelsList.Count());

            try
            {
                foreach (EquationChannel channel in equationChannel.PatternChannels)
                {
                    if (channel.Section != null)
                    {
                        patternChannelsList.Add(new PatternArgumentsModel(channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, channel.IsPatterned));
                    }
                }
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }
            patternChannelsTitle = String.Format(Strings.PatternArguments, patternChannelsList.Count());

            try
            {
                foreach (Function function in equationChannel.ChildrenFunctions)
                {
                    try
                    {
                        // Function rows are labelled Namespace.Name and keep the assembly path
                        // that NavigateToLink opens.
                        equationFunctionsList.Add(new FunctionDependencyModel(function.Namespace + "." + function.Name, function.FunctionType, function.AssemblyPath));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            equationFunctionsTitle = String.Format(Strings.DependsOnFunctions, equationFunctionsList.Count());

            try
            {
                SetDependencyGrid(childrenChannelsTitle, childrenChannelsList, referencedByChannelsTitle, referencedByChannelsList, patternChannelsTitle, patternChannelsList, equationFunctionsTitle, equationFunctionsList);
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            gridView1.OptionsCustomization.AllowSort = true;

            return errorMesage;
        }
                
        /// <summary>
        /// For a condition, the second group is hidden. Channels from the condition's equation and
        /// from its logical expression are merged into one list, and each row is tagged with a
        /// TypesOfExpression value naming its source; functions are merged the same way.
        /// </summary>
        private string ShowConditionDependenciesView(EquationCondition equationCondition)
        {
            this.Hide();

            string errorMesage = string.Empty;

            var childrenChannelsTitle = String.Empty;
            List<ChannelDependencyGroupingModel> childrenChannelsList = new List<ChannelDependencyGroupingModel>();
            
            var patternChannelsTitle = String.Empty;
            List<PatternArgumentsModel> patternChannelsList = new List<PatternArgumentsModel>();

            var conditionFunctionsTitle = String.Empty;
            List<FunctionDependencyGroupingModel> conditionFunctionsList = new List<FunctionDependencyGroupingModel>();

            try
            {
                foreach (EquationChannel channel in equationCondition.EquationChildrenChannels)
                {
                    if (channel.Section != null)
                    {
                        childrenChannelsList.Add(new ChannelDependencyGroupingModel(null, channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, !channel.IsDependent, channel.IsPatterned, TypesOfExpression.Equation));
                    }
                }
                // Logical-expression channels are appended after the equation channels; this loop
                // does not run if the equation loop threw, but rows already added are kept.
                foreach (EquationChannel channel in equationCondition.LogicalExpressionChildrenChannels)
                {
                    if (channel.Section != null)
                    {
                        childrenChannelsList.Add(new ChannelDependencyGroupingModel(null, channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, !channel.IsDependent, channel.IsPatterned, TypesOfExpression.LogicalExpression));
                    }
                }
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            childrenChannelsTitle = String.Format(Strings.DependsOnEquationChannels, childrenChannelsList.Count());
            

            try
            {
                foreach (EquationChannel channel in equationCondition.PatternChannels)
                {
                    if (channel.Section != null)
                    {
                        patternChannelsList.Add(new PatternArgumentsModel(channel.Section?.Name + ":" + channel.Name, channel.Unit, channel.DataType, channel.IsPatterned));
                    }
                }
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            patternChannelsTitle = String.Format(Strings.PatternArguments, patternChannelsList.Count());

            try
            {
                foreach (Function function in equationCondition.EquationChildrenFunctions)
                {
                    conditionFunctionsList.Add(new FunctionDependencyGroupingModel(function.Namespace + "." + function.Name, function.FunctionType, function.AssemblyPath, TypesOfExpression.Equation));
                }

                foreach (Function function in equationCondition.LogicalExpressionChildrenFunctions)
                {
                    conditionFunctionsList.Add(new FunctionDependencyGroupingModel(function.Namespace + "." + function.Name, function.FunctionType, function.AssemblyPath, TypesOfExpression.LogicalExpression));
                }
            }
            catch(Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            conditionFunctionsTitle = String.Format(Strings.DependsOnFunctions, conditionFunctionsList.Count());

            try
            {
                // Passing null for the second pair hides the referenced-by group, which conditions
                // do not fill.
                SetDependencyGrid(childrenChannelsTitle, childrenChannelsList, null, null, patternChannelsTitle, patternChannelsList, conditionFunctionsTitle, conditionFunctionsList);
            }
            catch (Exception e)
            {
                if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else if (!string.IsNullOrEmpty(errorMesage))
                {
                    errorMesage += "\n" + e.Message;
                }
                else
                {
                    errorMesage = e.Message;
                }
            }

            gridView1.OptionsCustomization.AllowSort = true;

            return errorMesage;
        }
        

        /// <summary>
        /// Binds up to four lists to grids 1 to 4 in order. A null list hides its layout group. A
        /// non-null but empty list keeps the group visible with only its title. The lists are typed
        /// as object because each group takes a different row model.
        /// </summary>
        private void SetDependencyGrid(string caption1, object list1, string caption2, object list2, string caption3, object list3, string caption4, object list4)
        {
            // Columns are cleared first so that binding a list of another row model builds its own
            // columns instead of keeping those of the previous entity.
            gridView1.Columns.Clear();
            gridView2.Columns.Clear();
            gridView3.Columns.Clear();
            gridView4.Columns.Clear();

            this.Show();

            if (list1 != null)
            {
                LayoutControlGroup1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                LayoutControlGroup1.Text = caption1;

                gridControl1.DataSource = list1;

                try
                {
                    // When the bound list produced columns, the first column is sorted ascending
                    // and the first row is selected and focused. Errors here are ignored, so one
                    // grid cannot block the others.
                    if (gridView1.Columns != null && gridView1.Columns.Count > 0)
                    {
                        gridView1.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        gridView1.ClearSelection();
                        gridView1.SelectRow(0);
                        gridView1.MoveFirst();
                    }
                }
                catch
                { }
            }
            else
                this.LayoutControlGroup1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (list2 != null)
            {
                LayoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                LayoutControlGroup2.Text = caption2;

                gridControl2.DataSource = list2;

                try
                {
                    if (gridView2.Columns != null && gridView2.Columns.Count > 0)
                    {
                        gridView2.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        gridView2.ClearSelection();
                        gridView2.SelectRow(0);
                        gridView2.MoveFirst();
                    }
                }
                catch
                { }
            }
            else
                this.LayoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (list3 != null)
            {
                LayoutControlGroup3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                LayoutControlGroup3.Text = caption3;

                gridControl3.DataSource = list3;

                try
                {
                    if (gridView3.Columns != null && gridView3.Columns.Count > 0)
                    {
                        gridView3.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        gridView3.ClearSelection();
                        gridView3.SelectRow(0);
                        gridView3.MoveFirst();
                    }
                }
                catch
                { }
            }
            else
                this.LayoutControlGroup3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (list4 != null)
            {
                LayoutControlGroup4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                LayoutControlGroup4.Text = caption4;

                gridControl4.DataSource = list4;

                try
                {
                    if (gridView4.Columns != null && gridView4.Columns.Count > 0)
                    {
                        gridView4.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        gridView4.ClearSelection();
                        gridView4.SelectRow(0);
                        gridView4.MoveFirst();
                    }
                }
                catch
                { }
            }
            else
                this.LayoutControlGroup4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Column widths are recomputed after every binding, including in grids whose groups
            // are hidden.
            BestFitColumns();
        }

        /// <summary>
        /// Sizes the columns of each grid. The first column gets a minimum width equal to its
        /// name's width in the header font and is then best-fitted. Boolean columns get their best
        /// width. Every other column gets its best width plus 14, or half the first column's width
        /// if that sum exceeds it. Example: with a first column 200 wide, a best width of 250 gives
        /// 264, which is over 200, so the column gets 100; a best width of 80 gives 94.
        /// </summary>
        private void BestFitColumns()
        {
            try
            {
                if (gridViews != null && gridViews.Count > 0)
                {
                    for (int i = 0; i < gridViews.Count; i++)
                    {
                        // A failure for one view is swallowed, and the loop moves on to the next
                        // view.
                        try
                        {
                            // Measures the column's Name property with the header font; the int
                            // cast truncates the float width.
                            gridViews[i].Columns[0].MinWidth = (int)graphics.MeasureString(gridViews[i].Columns[0].Name, gridViews[i].Columns[0].AppearanceHeader.Font).Width;
                            gridViews[i].Columns[0].BestFit();
                            int columnWidth = 0;
                            for (int ii = 1; ii < gridViews[i].Columns.Count; ii++)
                            {
                                // Boolean columns take their exact best width, with no padding and
                                // no cap.
                                if (gridViews[i].Columns[ii].ColumnType.Name == "Boolean")
                                {
                                    gridViews[i].Columns[ii].Width = gridViews[i].Columns[ii].GetBestWidth();
                                }
                                else
                                {
                                    columnWidth = gridViews[i].Columns[ii].GetBestWidth() + 14;
                                    if (columnWidth > gridViews[i].Columns[0].Width)
                                    {
                                        columnWidth = gridViews[i].Columns[0].Width / 2;
                                    }
                                    gridViews[i].Columns[ii].Width = columnWidth;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
