/*
 * Shows one calculation as a page: a main graph for the focused tree node sits on the left, and on
 * the right its neighbor view sits above a tabbed properties area, with a vertical and a
 * horizontal splitter between them. The constructor builds the designer layout. OpenGraph then
 * creates the two GraphView controls, and InitializeControls loads icons, adds the properties grid
 * and places the splitters from positions kept in Manager.Instance. Resize and splitter events
 * keep each splitter as a fraction of the available size. Close saves the positions back, detaches
 * from the main window, releases children and images, and can switch to the generic calculator
 * before disposing.
 */
#region Namespaces

using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using Logging = BRARANIX.LabCalc.Environment.Logging;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    ///     Class that represents the Browse Calculation page of the calculation tracker.
    /// </summary>
    public class BrowseCalculation : XtraUserControl
    {
        #region Attributes

        /// <summary>
        ///     Tree node containing the information of the calculation to brow.
        /// </summary>
        private TreeListNode focusedNode;

        /// <summary>
        ///     Temporal vertical splitter position.
        /// </summary>
        private double tempVerticalSplitterPosition = 0;

        /// <summary>
        ///     Temporal horizontal splitter position.
        /// </summary>
        private double tempHorizontalSplitterPosition = 0;

        /// <summary>
        ///     Main window of the application.
        /// </summary>
        private MainForm mainForm;

        /// <summary>
        ///     Graph control which represents the calculation selected.
        /// </summary>
        private GraphView mainGraphControl;

        /// <summary>
        ///     Graph control which represents the neighbor view of the calculation selected.
        /// </summary>
        private GraphView neighborViewControl;

        /// <summary>
        ///     Determine if horizontal slide was changed by user.
        /// </summary>
        private bool horizontalSplitterPositionChanged = false;

        /// <summary>
        ///     required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        ///     Store the properties control of the element selected.
        /// </summary>
        private GeneralPropertiesControl propertiesControlValue;

        /// <summary>
        ///     Component for the vertical slide between the left and right panels.
        /// </summary>
        private SplitContainerControl verticalSplitter;

        /// <summary>
        ///     Container for the graph view and the header.
        /// </summary>
        private PanelControl panelLeft;

        /// <summary>
        ///     Scrollable control where the graph is loaded.
        /// </summary>
        private XtraScrollableControl xtraScrollableControl1;

        /// <summary>
        ///     PanelControl that contains the header, including the section title label and the button up.
        /// </summary>
        private PanelControl panelLeftTopHeader;

        /// <summary>
        ///     Label of the section.
        /// </summary>
        private LabelControl sectionLabel;

        /// <summary>
        ///     imageList for pngs with 16x16 px.
        /// </summary>
        private ImageList imageList16x16;

        /// <summary>
        ///     imageList for the general icons.
        /// </summary>
        private ImageList imageList;

        /// <summary>
        ///     Container for the neighbor view, properties and dependencies panels.
        /// </summary>
        private PanelControl panelRight;

        /// <summary>
        ///     Layout control which contains all controls.
        /// </summary>
        private LayoutControl layoutControl1;

        /// <summary>
        ///     Scrollable control where the neighbor view is loaded.
        /// </summary>
        private XtraScrollableControl xtraScrollableControl2;

        /// <summary>
        ///     Root group of the layout control.
        /// </summary>
        private LayoutControlGroup layoutControlGroup1;

        /// <summary>
        ///     Tabbed group 2. This group contains only the neighbor tab page.
        /// </summary>
        private TabbedControlGroup tabbedControlGroup2;

        /// <summary>
        ///     Tab page for the neighbor view. This is the fist page.
        /// </summary>
        private LayoutControlGroup tabNeighbors;

        /// <summary>
        ///     Component for the horizontal splitter between the neighbor view and the properties and dependencies panels.
        /// </summary>
        private SplitterItem horizontalSplitter;

        /// <summary>
        ///     Tabbed group 1. This group contains the tab pages for the properties and dependencies panels..
        /// </summary>
        private TabbedControlGroup tabbedControlGroup1;

        /// <summary>
        ///     Tab page for the properties panel. This is the second page.
        /// </summary>
        private LayoutControlGroup tabProperties;

        /// <summary>
        ///     Tab page for the dependencies panel. This is the last page.
        /// </summary>
        private LayoutControlGroup tabDependencies;

        /// <summary>
        ///     Layout control item which contains the neighbor view scrollable control.
        /// </summary>
        private LayoutControlItem layoutControlItem1;

        /// <summary>
        ///     Button showing the icon of the section.
        /// </summary>
        private SimpleButton sectionButton;

        /// <summary>
        ///     Button that returns to the calculation tree.
        /// </summary>
        private SimpleButton buttonUp;

        /// <summary>
        ///     imageList for pngs with the default icon.
        /// </summary>
        private ImageList defaultIcons;

        /// <summary>
        ///     Panel control which contains the properties control.
        /// </summary>
        private PanelControl propertiesLayout;

        /// <summary>
        ///     Layout control item which contains the panel properties layput.
        /// </summary>
        private LayoutControlItem layoutControlItem2;

        /// <summary>
        ///     Panel control which contains the dependencies controls.
        /// </summary>
        private PanelControl dependenciesLayout;

        /// <summary>
        ///     Layout control item which contains the panel dependencies layput.
        /// </summary>
        private LayoutControlItem layoutControlItem3;

        #endregion Attributes

        #region Properties

        /// <summary>
        ///     Gets or sets the properties control of the element selected.
        /// </summary>
        public GeneralPropertiesControl PropertiesControl
        {
            get
            {
                return propertiesControlValue;
            }

            // Close disposes the control held here and then sets it to null through this setter.
            set
            {
                propertiesControlValue = value;
            }
        }

        /// <summary>
        ///     Gets true if the graph control is in closing process.
        /// </summary>
        public bool IsClosing{ get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="focusedNode">The focused node tree.</param>
        public BrowseCalculation(TreeListNode focusedNode)
        {
            // Any exception during set-up is logged and swallowed, so the caller always receives
            // an instance, possibly only partly built.
            try
            {
                // With a null node nothing is set up, not even the designer controls, and the page
                // stays empty.
                if (focusedNode != null)
                {
                    // Builds the designer controls that OpenGraph and InitializeControls then fill
                    // in.
                    InitializeComponent();

                    // The first open form is taken as the main window; if it is not a MainForm the
                    // cast yields null and the next line throws into the catch below.
                    this.mainForm = Application.OpenForms[0] as MainForm;
                    // FormActive gates the resize handlers, which do nothing while it is false.
                    mainForm.FormActive = true;
                    this.focusedNode = focusedNode;

                    // OpenGraph must run after InitializeComponent, which creates the scrollable
                    // hosts, and after focusedNode is stored, since the main graph is built from
                    // it.
                    OpenGraph();

                    // Runs last because it reads the node's Tag and sizes splitters around
                    // controls that must already exist.
                    InitializeControls();
                }
            }
            catch (Exception exception)
            {
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, exception.ToString());
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///     This method loads the main and neighbors views.
        /// </summary>
        public void OpenGraph()
        {
            // Exceptions are logged and swallowed; a failure can leave one or both graph fields
            // null, which Close handles through its null-conditional calls.
            try
            {
                this.mainGraphControl = new GraphView(focusedNode)
                {
                    Dock =
                                            DockStyle.Fill
                };
                xtraScrollableControl1.Controls.Add(mainGraphControl);
                mainGraphControl.Dock = DockStyle.Fill;
                // Back-reference so the graph can reach this page.
                mainGraphControl.BrowseCalculationControl = this;

                // The neighbor view is obtained from the main graph rather than built here, so it
                // can only be created after the main graph exists.
                this.neighborViewControl = mainGraphControl.GetNeighborView();
                // Sets a floor of 10 by 10 pixels on the neighbor view's size inside its docked
                // host.
                neighborViewControl.MinimumSize = new Size(10, 10);
                xtraScrollableControl2.Controls.Add(neighborViewControl);
                neighborViewControl.Dock = DockStyle.Fill;
                neighborViewControl.BrowseCalculationControl = this;
            }
            catch (Exception exception)
            {
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, exception.ToString());
            }
        }

        /// <summary>
        ///     Close and dispose this control with his children.
        /// </summary>
        /// <param name="openGenericCalculator">If true Generic calculator page will be open. Otherwise, monitor PageType.</param>
        public void Close(bool openGenericCalculator)
        {
            // The flag makes repeated calls, for example a button click followed by
            // Ctrl+Backspace, do nothing after the first.
            if (!IsClosing)
            {
                try
                {
                    // Set first so that anything triggered during clean-up already sees the page
                    // as closing.
                    this.IsClosing = true;
                    // The vertical position is saved unconditionally; InitializeControls reads it
                    // back when the next page is built.
                    Manager.Instance.BrowseCalculationVerticalSplitterPosition = verticalSplitter.SplitterPosition;
                    // The horizontal position is saved only when it was centred at start-up,
                    // rescaled on resize or touched with the mouse; otherwise the stored value is
                    // left as it was.
                    if (horizontalSplitterPositionChanged)
                    {
                        // The Y of the layout splitter item is stored, the same coordinate
                        // InitializeControls later assigns back to its Location.
                        Manager.Instance.BrowseCalculationHorizontalSplitterPosition =
                            horizontalSplitter.Location.Y;
                    }

                    if (mainForm != null)
                    {
                        // Detaching the handlers keeps the main window from calling into this page
                        // after it is disposed.
                        mainForm.ResizeBegin -= MainForm_ResizeBegin;
                        mainForm.ResizeEnd -= MainForm_ResizeEnd;
                        mainForm.Resize -= MainForm_Resize;
                    }

                    // The child graphs are closed before their references are dropped below.
                    this.neighborViewControl?.Close();
                    mainGraphControl?.Close();

                    // Images are cleared before disposal; both lists were also created with the
                    // components container that Dispose releases.
                    imageList?.Images?.Clear();
                    imageList?.Dispose();
                    imageList16x16?.Images?.Clear();
                    imageList16x16?.Dispose();

                    imageList = null;
                    imageList16x16 = null;
                    mainGraphControl = null;
                    neighborViewControl = null;

                    // The properties grid is disposed through the property and then removed from
                    // its host panel.
                    PropertiesControl?.Dispose();
                    PropertiesControl = null;
                    propertiesLayout?.Controls.Clear();
                    focusedNode = null;
                }
                catch (Exception)
                {
                }

                // Runs outside the try, so navigation happens even when clean-up threw.
                if (openGenericCalculator)
                {
                    mainForm?.StartPageSelecting(PageType.GenericCalculator);
                }

                // The main window reference is cleared before disposal; Dispose then releases the
                // designer components and, through the base class, the child controls still
                // attached.
                mainForm = null;
                Dispose(true);
            }
        }

        /// <summary>
        ///     This method initializes control dimensions and locations.
        /// </summary>
        private void InitializeControls()
        {
            // Any failure is logged with a localized header naming this page, and every step after
            // the failing one is skipped.
            try
            {
                // These subscriptions are removed again in Close.
                mainForm.ResizeBegin += MainForm_ResizeBegin;
                mainForm.ResizeEnd += MainForm_ResizeEnd;
                mainForm.Resize += MainForm_Resize;

                // Icon files are resolved relative to the application's base directory.
                string applicationPath = AppDomain.CurrentDomain.BaseDirectory;
                // The list covers the Ok, Failed and Warning variants of the section icon plus the
                // not-found and level-up icons, so whichever variant the node's result selects
                // below is present.
                string[] fileNames =
                {
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound],
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.BrowseCalculation],
                    ProjectConstants.FailedGeneralIconsByGeneralIconType[GeneralIconType.BrowseCalculation],
                    ProjectConstants.WarningGeneralIconsByGeneralIconType[GeneralIconType.BrowseCalculation],
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.BrowseCalculation],
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ArrowLevelUp]
                };
                // The same files go into both lists; only imageList16x16 is used for the buttons
                // here.
                UIImageLoader.DynamicImageListLoad(applicationPath, fileNames, imageList);
                UIImageLoader.DynamicImageListLoad(applicationPath, fileNames, imageList16x16);
                // The section icon follows the node's tracker context result: the outer dictionary
                // is keyed by that result, the inner one by icon type. The node's Tag must be a
                // TreeNodeModel, otherwise this line throws and the rest of the method is skipped.
                sectionButton.ImageOptions.Image = this.GetImage(
                    ProjectConstants.GeneralIconsDictionaryByContextResult[
                       (focusedNode.Tag as TreeNodeModel).Context
                       .TrackerContextResult][GeneralIconType.BrowseCalculation], imageList16x16);
                // GetImage falls back to the not-found icon from defaultIcons when a key is
                // missing.
                buttonUp.ImageOptions.Image = this.GetImage(
                    ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.ArrowLevelUp], imageList16x16);
                buttonUp.ToolTip = Strings.BrowseCalculation_ReturnToTree;
                // The grid fills propertiesLayout; its Location and Size are overridden by docking
                // once it is added.
                this.propertiesControlValue = new GeneralPropertiesControl
                {
                    Cursor =
                                            Cursors.Hand,
                    Dock =
                                            DockStyle.Fill,
                    Location =
                                            new Point(2, 2),
                    Name =
                                            "propertyGridControl",
                    Size =
                                            new Size(454, 355),
                    TabIndex =
                                            0,
                    Padding =
                                            new Padding(0),
                    Margin =
                                            new Padding(0),
                    BorderStyle =
                                            DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                    RecordWidth =
                                            100
                };
                // NoSort keeps rows in the order they are added instead of sorting them.
                propertiesControlValue.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
                propertiesLayout.Controls.Add(propertiesControlValue);
                // Sizing to the main window first makes the Height and Width reads below reflect
                // the window rather than the designer's 990 by 450.
                Size = mainForm.Size;
                verticalSplitter.Size = this.Size;
                this.horizontalSplitter.Size = Size;
                // Reset so that only the branches below decide whether the horizontal position is
                // saved on Close.
                horizontalSplitterPositionChanged = false;
                // A negative stored value means no position has been saved yet.
                if (Manager.Instance.BrowseCalculationHorizontalSplitterPosition < 0)
                {
                    // Example: a height of 800 puts the splitter at Y 400.
                    int verticalCenterPosition = Height / 2;
                    horizontalSplitter.Location = new Point(this.horizontalSplitter.X, verticalCenterPosition);
                    // Marked as changed so the computed centre is saved on Close and reused next
                    // time.
                    horizontalSplitterPositionChanged = true;
                }
                else
                {
                    horizontalSplitter.Location = new Point(this.horizontalSplitter.X,
                                                            Manager.Instance.BrowseCalculationHorizontalSplitterPosition
                                                           );
                }

                // The splitter is remembered as a fraction of the layout root's height. For
                // example, Y 216 in a 446 pixel group gives about 0.484, which MainForm_Resize
                // multiplies back.
                this.tempHorizontalSplitterPosition =
                    (double)this.horizontalSplitter.Y / (double)this.layoutControlGroup1.Height;

                if (Manager.Instance.BrowseCalculationVerticalSplitterPosition < 0)
                {
                    // The default puts the vertical splitter at 65 percent of the width, so a
                    // width of 1000 gives 650.
                    int horizontalCenterPosition = (int)(Width * 0.65);
                    verticalSplitter.SplitterPosition = horizontalCenterPosition;
                }
                else
                {
                    verticalSplitter.SplitterPosition = Manager.Instance.BrowseCalculationVerticalSplitterPosition;
                }

                // Stored as a fraction: 650 / 1000 = 0.65, so a later width of 1200 moves the
                // splitter to 780.
                this.tempVerticalSplitterPosition = verticalSplitter.SplitterPosition / (double)Width;
                // Replaces the designer's fixed texts with localized strings.
                Localize();
            }
            catch (Exception exception)
            {
                string exceptionMessage = exception.ToString();
                // The header fills a localized template with the page name, and the exception text
                // is appended after it.
                string exceptionHeader =
                    string.Format(Strings.CalculationTracker_ExceptionOccurredDuring0Initialization,
                                  Strings.CalculationTracker_PageBrowseCalculation);
                string message = string.Format("{0} {1}", exceptionHeader, exceptionMessage);
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, message);
            }
        }

        /// <summary>
        ///     This method translates form label and messages
        /// </summary>
        private void Localize()
        {
            this.sectionLabel.Text = Strings.CalculationTracker_BrowseCalculation;
            this.tabNeighbors.Text = Strings.CalculationTracker_TabNeighbors;
            this.tabProperties.Text = Strings.CalculationTracker_TabProperties;
            this.tabDependencies.Text = Strings.CalculationTracker_TabDependencies;
        }

        /// <summary>
        ///     Update splitter position and mouse up position on resize panels.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Runs for every size change of the main window, not only during a user drag.
            try
            {
                // Skipped while the main window reports itself inactive.
                if (mainForm.FormActive)
                {
                    // Reapplies the stored fraction to the new width: 0.65 with a new width of
                    // 1200 gives 780.
                    verticalSplitter.SplitterPosition = (int)(tempVerticalSplitterPosition * Width);
                    // The horizontal splitter is scaled the same way: 0.484 of a 600 pixel group
                    // gives 290 after truncation.
                    horizontalSplitter.Y = (int)(tempHorizontalSplitterPosition *
                                                 this.layoutControlGroup1.Height);
                    // A resize counts as a change, so Close saves the rescaled horizontal
                    // position.
                    horizontalSplitterPositionChanged = true;
                }
            }
            catch (Exception exception)
            {
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, exception.ToString());
            }
        }

        /// <summary>
        ///     Handles the end of the main form resizing.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     Update de mouse up position .
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void MainForm_ResizeBegin(object sender, EventArgs e)
        {
            // Captures the current fractions before resizing starts, so positions the user set
            // since the last capture become the base that MainForm_Resize scales.
            try
            {
                if (mainForm.FormActive)
                {
                    this.tempVerticalSplitterPosition = this.verticalSplitter.SplitterPosition / (double)Width;
                    this.tempHorizontalSplitterPosition = this.horizontalSplitter.Y / (double)this.layoutControlGroup1.Height;
                }
            }
            catch (Exception exception)
            {
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, exception.ToString());
            }
        }

        /// <summary>
        ///     Gets an specific image of an image list
        /// </summary>
        /// <param name="iconKey">The icon's key name.</param>
        /// <param name="imageList">The image list where search.</param>
        private Image GetImage(string iconKey, ImageList imageList)
        {
            // The catch below logs and returns the first image of the given list, or null when
            // that lookup fails too, for example on an empty list.
            try
            {
                // IndexOfKey returns -1 when no image has that key.
                int imageIndex = imageList.Images.IndexOfKey(iconKey);
                if (imageIndex == -1 || imageIndex == -1)
                {
                    // A missing key falls back to the not-found icon looked up in defaultIcons.
                    return GetImage(ProjectConstants.OkGeneralIconsByGeneralIconType[GeneralIconType.NotFound],
                                    defaultIcons);
                }
                else
                {
                    return imageList.Images[imageIndex];
                }
            }
            catch (Exception exception)
            {
                Core.Instance.Logger.WriteLogMessage(Logging.LogMessageType.BROWSE_CALCULATION_INIT,
                                                     Logging.LogLevel.ERROR, exception.ToString());

                try
                {
                    return imageList.Images[0];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///     This method closes this control. 
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void ButtonUp_Click(object sender, EventArgs e)
        {
            // Closing with true returns the main window to the generic calculator page.
            Close(true);
        }

        /// <summary>
        ///     Hendles the key down event.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void BrowseCalculation_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Backspace does the same as the up button; the designer wires this handler to
            // the page and several child controls, so the shortcut works from whichever one has
            // focus.
            if (e.Control && e.KeyCode == Keys.Back)
            {
                Close(true);
            }
        }

        /// <summary>
        ///     Marks the horizontal splitter position as changed by the user.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void HorizontalSplitter_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing the splitter already marks it changed, so even a click without movement
            // leads Close to save its position.
            horizontalSplitterPositionChanged = true;
        }

        /// <summary>
        ///     When a horizontal slider is drag, this method updates mouse up position.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void HorizontalSplitter_MouseUp(object sender, MouseEventArgs e)
        {
            horizontalSplitterPositionChanged = true;
            // Recomputes the fraction after the drag so the next resize scales from the new
            // position.
            this.tempHorizontalSplitterPosition =
                (double)this.horizontalSplitter.Y / (double)this.layoutControlGroup1.Height;
        }

        /// <summary>
        ///     When a vertical slider is drag, this method updates splitter position.
        /// </summary>
        /// <param name="sender">Sender corresponds to the button written.</param>
        /// <param name="e">The arguments.</param>
        private void VerticalSplitter_SplitterMoved(object sender, EventArgs e)
        {
            // Unlike the horizontal splitter, the vertical position is written to Manager.Instance
            // on every move, not only on Close.
            Manager.Instance.BrowseCalculationVerticalSplitterPosition = verticalSplitter.SplitterPosition;
            // Keeps the fraction in step with the move; a position of 400 in a 1000 pixel page
            // gives 0.4.
            this.tempVerticalSplitterPosition = verticalSplitter.SplitterPosition / (double)Width;
        }

        /// <summary>
        ///     Handles the load event of the page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The arguments.</param>
        private void BrowseCalculation_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     Handles resources dispose.
        /// </summary>
        /// <param name="disposing">True if disposing specified, False otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the image lists created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The base call disposes the child controls still attached to this page.
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Generated Code

        /// <summary>
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(BrowseCalculation));
            this.verticalSplitter = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelLeft = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelLeftTopHeader = new DevExpress.XtraEditors.PanelControl();
            this.buttonUp = new DevExpress.XtraEditors.SimpleButton();
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.sectionButton = new DevExpress.XtraEditors.SimpleButton();
            this.sectionLabel = new DevExpress.XtraEditors.LabelControl();
            this.panelRight = new DevExpress.XtraEditors.PanelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.propertiesLayout = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.dependenciesLayout = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup2 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.tabNeighbors = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.horizontalSplitter = new DevExpress.XtraLayout.SplitterItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.tabDependencies = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.defaultIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).BeginInit();
            this.verticalSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeft)).BeginInit();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).BeginInit();
            this.panelLeftTopHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRight)).BeginInit();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dependenciesLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNeighbors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalSplitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabDependencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // verticalSplitter
            // 
            this.verticalSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verticalSplitter.Location = new System.Drawing.Point(0, 0);
            this.verticalSplitter.Name = "verticalSplitter";
            // 
            // verticalSplitter.Panel1
            // 
            this.verticalSplitter.Panel1.Controls.Add(this.panelLeft);
            this.verticalSplitter.Panel1.Text = "PanelLeft";
            // 
            // verticalSplitter.Panel2
            // 
            this.verticalSplitter.Panel2.Controls.Add(this.panelRight);
            this.verticalSplitter.Panel2.Text = "PanelRight";
            this.verticalSplitter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.verticalSplitter.Size = new System.Drawing.Size(990, 450);
            this.verticalSplitter.SplitterPosition = 300;
            this.verticalSplitter.TabIndex = 1;
            this.verticalSplitter.Text = "splitContainerControl1";
            this.verticalSplitter.SplitterMoved += new System.EventHandler(this.VerticalSplitter_SplitterMoved);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.xtraScrollableControl1);
            this.panelLeft.Controls.Add(this.panelLeftTopHeader);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.MinimumSize = new System.Drawing.Size(60, 60);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(300, 450);
            this.panelLeft.TabIndex = 1;
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.xtraScrollableControl1.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.FireScrollEventOnMouseWheel = true;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(2, 35);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(296, 413);
            this.xtraScrollableControl1.TabIndex = 5;
            this.xtraScrollableControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseCalculation_KeyDown);
            // 
            // panelLeftTopHeader
            // 
            this.panelLeftTopHeader.Controls.Add(this.buttonUp);
            this.panelLeftTopHeader.Controls.Add(this.sectionButton);
            this.panelLeftTopHeader.Controls.Add(this.sectionLabel);
            this.panelLeftTopHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLeftTopHeader.Location = new System.Drawing.Point(2, 2);
            this.panelLeftTopHeader.Name = "panelLeftTopHeader";
            this.panelLeftTopHeader.Size = new System.Drawing.Size(296, 33);
            this.panelLeftTopHeader.TabIndex = 1;
            // 
            // buttonUp
            // 
            this.buttonUp.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.buttonUp.Appearance.Options.UseBackColor = true;
            this.buttonUp.Appearance.Options.UseImage = true;
            this.buttonUp.AutoSize = true;
            this.buttonUp.ImageOptions.ImageIndex = 0;
            this.buttonUp.ImageOptions.ImageList = this.imageList16x16;
            this.buttonUp.Location = new System.Drawing.Point(144, 6);
            this.buttonUp.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.buttonUp.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.buttonUp.Size = new System.Drawing.Size(24, 22);
            this.buttonUp.TabIndex = 8;
            this.buttonUp.TabStop = false;
            this.buttonUp.Click += new System.EventHandler(this.ButtonUp_Click);
            this.buttonUp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseCalculation_KeyDown);
            // 
            // imageList16x16
            // 
            this.imageList16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16x16.ImageStream")));
            this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16x16.Images.SetKeyName(0, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(1, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(2, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(3, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(4, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(5, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(6, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(7, "NotFound.ico");
            this.imageList16x16.Images.SetKeyName(8, "NotFound.ico");
            // 
            // sectionButton
            // 
            this.sectionButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.sectionButton.Appearance.Options.UseBackColor = true;
            this.sectionButton.Appearance.Options.UseImage = true;
            this.sectionButton.AutoSize = true;
            this.sectionButton.ImageOptions.ImageIndex = 0;
            this.sectionButton.ImageOptions.ImageList = this.imageList16x16;
            this.sectionButton.Location = new System.Drawing.Point(7, 6);
            this.sectionButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.sectionButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sectionButton.Name = "sectionButton";
            this.sectionButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.sectionButton.Size = new System.Drawing.Size(24, 22);
            this.sectionButton.TabIndex = 7;
            this.sectionButton.TabStop = false;
            this.sectionButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseCalculation_KeyDown);
            // 
            // sectionLabel
            // 
            this.sectionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sectionLabel.Appearance.Options.UseFont = true;
            this.sectionLabel.Location = new System.Drawing.Point(32, 9);
            this.sectionLabel.Name = "sectionLabel";
            this.sectionLabel.Size = new System.Drawing.Size(106, 13);
            this.sectionLabel.TabIndex = 2;
            this.sectionLabel.Text = "Browse Calculation";
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.layoutControl1);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(0, 0);
            this.panelRight.Margin = new System.Windows.Forms.Padding(0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(685, 450);
            this.panelRight.TabIndex = 2;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.propertiesLayout);
            this.layoutControl1.Controls.Add(this.xtraScrollableControl2);
            this.layoutControl1.Controls.Add(this.dependenciesLayout);
            this.layoutControl1.CustomizationMode = DevExpress.XtraLayout.CustomizationModes.Quick;
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(2, 2);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize =
                new System.Drawing.Rectangle(900, 295, 650, 400);
            this.layoutControl1.OptionsView.RightToLeftMirroringApplied = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(681, 446);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // propertiesLayout
            // 
            this.propertiesLayout.Location = new System.Drawing.Point(3, 246);
            this.propertiesLayout.Margin = new System.Windows.Forms.Padding(0);
            this.propertiesLayout.Name = "propertiesLayout";
            this.propertiesLayout.Size = new System.Drawing.Size(675, 197);
            this.propertiesLayout.TabIndex = 5;
            // 
            // xtraScrollableControl2
            // 
            this.xtraScrollableControl2.Location = new System.Drawing.Point(3, 25);
            this.xtraScrollableControl2.Margin = new System.Windows.Forms.Padding(0);
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            this.xtraScrollableControl2.Size = new System.Drawing.Size(675, 188);
            this.xtraScrollableControl2.TabIndex = 4;
            this.xtraScrollableControl2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseCalculation_KeyDown);
            // 
            // dependenciesLayout
            // 
            this.dependenciesLayout.Location = new System.Drawing.Point(3, 246);
            this.dependenciesLayout.Margin = new System.Windows.Forms.Padding(0);
            this.dependenciesLayout.Name = "dependenciesLayout";
            this.dependenciesLayout.Size = new System.Drawing.Size(675, 197);
            this.dependenciesLayout.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup2,
            this.horizontalSplitter,
            this.tabbedControlGroup1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(681, 446);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabbedControlGroup2
            // 
            this.tabbedControlGroup2.AllowCustomizeChildren = false;
            this.tabbedControlGroup2.CustomizationFormText = "tabbedControlGroup1";
            this.tabbedControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup2.Name = "tabbedControlGroup2";
            this.tabbedControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabbedControlGroup2.SelectedTabPage = this.tabNeighbors;
            this.tabbedControlGroup2.SelectedTabPageIndex = 0;
            this.tabbedControlGroup2.Size = new System.Drawing.Size(681, 216);
            this.tabbedControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, -4, 0, -4);
            this.tabbedControlGroup2.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabNeighbors});
            this.tabbedControlGroup2.Text = "tabbedControlGroup1";
            // 
            // tabNeighbors
            // 
            this.tabNeighbors.CustomizationFormText = "Neighbors";
            this.tabNeighbors.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.tabNeighbors.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.tabNeighbors.Location = new System.Drawing.Point(0, 0);
            this.tabNeighbors.Name = "tabNeighbors";
            this.tabNeighbors.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabNeighbors.Size = new System.Drawing.Size(679, 192);
            this.tabNeighbors.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabNeighbors.Text = "Neighbors";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.xtraScrollableControl2;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(679, 192);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // horizontalSplitter
            // 
            this.horizontalSplitter.AllowHotTrack = true;
            this.horizontalSplitter.CustomizationFormText = "splitterItem2";
            this.horizontalSplitter.FixedStyle = DevExpress.XtraLayout.SplitterItemFixedStyles.LeftTop;
            this.horizontalSplitter.Location = new System.Drawing.Point(0, 216);
            this.horizontalSplitter.Name = "horizontalSplitter";
            this.horizontalSplitter.Size = new System.Drawing.Size(681, 5);
            this.horizontalSplitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HorizontalSplitter_MouseDown);
            this.horizontalSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HorizontalSplitter_MouseUp);
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.AllowCustomizeChildren = false;
            this.tabbedControlGroup1.CustomizationFormText = "tabbedControlGroup2";
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 221);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabbedControlGroup1.SelectedTabPage = this.tabDependencies;
            this.tabbedControlGroup1.SelectedTabPageIndex = 1;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(681, 225);
            this.tabbedControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, -4, 0, -4);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabProperties,
            this.tabDependencies});
            this.tabbedControlGroup1.Text = "tabbedControlGroup2";
            // 
            // tabDependencies
            // 
            this.tabDependencies.CustomizationFormText = "Dependencies";
            this.tabDependencies.GroupBordersVisible = false;
            this.tabDependencies.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.tabDependencies.Location = new System.Drawing.Point(0, 0);
            this.tabDependencies.Name = "tabDependencies";
            this.tabDependencies.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabDependencies.Size = new System.Drawing.Size(679, 201);
            this.tabDependencies.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabDependencies.Text = "Dependencies";
            this.tabDependencies.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.dependenciesLayout;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(679, 201);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // tabProperties
            // 
            this.tabProperties.CustomizationFormText = "Properties";
            this.tabProperties.GroupBordersVisible = false;
            this.tabProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.tabProperties.Location = new System.Drawing.Point(0, 0);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabProperties.Size = new System.Drawing.Size(679, 201);
            this.tabProperties.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabProperties.Text = "Properties";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.propertiesLayout;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(679, 201);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "CalculatorGeneric_Ok.ico");
            // 
            // defaultIcons
            // 
            this.defaultIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultIcons.ImageStream")));
            this.defaultIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultIcons.Images.SetKeyName(0, "NotFound.ico");
            // 
            // BrowseCalculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.verticalSplitter);
            this.Name = "BrowseCalculation";
            this.Size = new System.Drawing.Size(990, 450);
            this.Tag = "Browse Calculation";
            this.Load += new System.EventHandler(this.BrowseCalculation_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BrowseCalculation_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).EndInit();
            this.verticalSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelLeft)).EndInit();
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelLeftTopHeader)).EndInit();
            this.panelLeftTopHeader.ResumeLayout(false);
            this.panelLeftTopHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRight)).EndInit();
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertiesLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dependenciesLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNeighbors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalSplitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabDependencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Generated Code
    }
}
