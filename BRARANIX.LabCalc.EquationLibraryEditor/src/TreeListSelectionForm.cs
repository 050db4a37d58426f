/*
 * Lets the user tick equation channels in a library document's tree and then passes the ticked
 * set, as "Section:Channel" strings, to a calc-set or snippet view model. Both public constructors
 * first run the private one, which unchecks the tree and starts an empty marked list; the calc-set
 * constructor then pre-marks channels taken from its model. When shown, the dialog disables the
 * given bar and menu items, borrows the document's tree (checkboxes, filter, expand and check
 * handlers) and follows that form's activation. The marked list is the shared state: check events
 * update it, expanding a node restores ticks from it, and OK hands it to the model. Closing the
 * dialog unhooks everything and re-enables the items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
	public class TreeListSelectionForm : XtraForm
	{
		/// <summary>
		/// The value is never stored: Purpose derives it from the runtime type of Tag.
		/// </summary>
		public enum SelectionPurpose
		{
			NoPurpose,
			CreateCalcSet,
			CreateEquationLibrarySnippet
		}

		/// <summary>
		/// The document form whose TreeList is borrowed; it is set to null when that form closes,
		/// and the closing handler reads null as "skip the prompt and the unhooking".
		/// </summary>
		private DocumentForm assignedEquationLibraryForm;
		private List<BarButtonItem> barButtons;
		private List<BarButtonItem> menuButtons;
		private List<BarSubItem> menuSubButtons;
		/// <summary>
		/// Channel identifiers built as section name, a colon, then channel name, e.g. "A:x"; every
		/// Add is guarded by Contains, so entries stay unique.
		/// </summary>
		private List<string> markedChannels;
		private string libraryName;
		/// <summary>
		/// Cleared by OkClick so that the closing handler does not ask the user to confirm after a
		/// successful hand-off.
		/// </summary>
		private bool askToClose;
		/// <summary>
		/// Only passed on to CreateCalcSetForm when OK is pressed for a calc set.
		/// </summary>
		private ErrorPanelControl outputPanel;

		private System.ComponentModel.IContainer components;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private SimpleButton cancelButton;
		private SimpleButton okButton;
		private LayoutControlItem layoutControlItem1;
		private EmptySpaceItem emptySpaceItem1;
		private EmptySpaceItem emptySpaceItem2;
		private LayoutControlItem layoutControlItem2;
		private LabelControl labelControl1;
		private LayoutControlItem layoutControlItem3;
		private EmptySpaceItem emptySpaceItem3;
		private ImageList imageList1;

		public TreeListSelectionForm
			(DocumentForm form,
			CalcSetViewModel calcSetModel,
			DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel,
			List<BarButtonItem> barButtons,
			List<BarButtonItem> menuButtons,
			List<BarSubItem> menuSubButtons,
			ErrorPanelControl errorPanel) : this(form, lookAndFeel, barButtons, menuButtons, menuSubButtons, errorPanel)
		{
			// The chained private constructor has already run here, so the tree is already
			// unchecked when a null model throws.
			Tag = calcSetModel;
			if (calcSetModel == null)
			{
				throw new ArgumentNullException("calcSetModel", "TreeListSelectionForm");
			}

			// libraryName is available because the private constructor ran first through
			// this(...).
			Text = string.Format(Strings.TreeListSelection_FormCaption_CreateCalcSet, libraryName);
			labelControl1.Text = string.Format(
				Strings.TreeListSelection_AskToSelectChannelsWithinLibraryAndInstance + "\n" +
				Strings.TreeListSelection_Confirm,
				libraryName, form.Core.ApplicationSettings.KeyInstanceName);

			// Pre-marks roots first, then export channels not already present; e.g. roots ["A:x"]
			// and exports "A:x", "B:y" give ["A:x", "B:y"].
			if (calcSetModel.CalculationRoots.Count > 0 || calcSetModel.ExportChannels.Count > 0)
			{
				markedChannels.AddRange(calcSetModel.CalculationRoots);
				foreach (OutputChannel outputChannel in calcSetModel.ExportChannels)
				{
					if (!markedChannels.Contains(outputChannel.ChannelIndentifier))
					{
						markedChannels.Add(outputChannel.ChannelIndentifier);
					}
				}

				TreeList tree = assignedEquationLibraryForm.TreeList;
				if (markedChannels.Count > 0)
				{
					tree.Nodes.FirstNode.CheckState = CheckState.Indeterminate;
				}

				foreach (TreeListNode node in tree.Nodes.FirstNode.Nodes)
				{
					EquationEntityTreeListNode equationChannelEntityTreeListNodeSection = node as EquationEntityTreeListNode;
					EquationSection eqnSection = equationChannelEntityTreeListNodeSection.Tag as EquationSection;

					// A section counts as touched when any marked id has its name before the first
					// colon, e.g. "A:x" matches section "A".
					if (markedChannels.Find(c => c.Split(':')[0].Equals(eqnSection.Name)) != null)
					{
						equationChannelEntityTreeListNodeSection.CheckState = CheckState.Indeterminate;
					}

					// Only expanded sections get their channel nodes ticked now; collapsed ones
					// are ticked later by TreeList_BeforeExpand when they are opened.
					if (equationChannelEntityTreeListNodeSection.Expanded)
					{
						foreach (TreeListNode nodeChild in equationChannelEntityTreeListNodeSection.Nodes)
						{
							EquationEntityTreeListNode equationChannelEntityTreeListNodeChannel = nodeChild as EquationEntityTreeListNode;
							EquationChannel eqChannel = equationChannelEntityTreeListNodeChannel.Tag as EquationChannel;

							string channelIdentifier = eqChannel.Section.Name + ":" + eqChannel.Name;
							if (markedChannels.Contains(channelIdentifier))
							{
								equationChannelEntityTreeListNodeChannel.Checked = true;
								equationChannelEntityTreeListNodeSection.CheckState = CheckState.Indeterminate;
								tree.Nodes.FirstNode.CheckState = CheckState.Indeterminate;
							}
						}
					}
				}

				// The list is non-empty on this path, so OK is usable without any further tick.
				okButton.Enabled = true;
			}
		}

		/// <summary>
		/// No pre-marking here, so OK stays disabled, as the designer sets it, until the first
		/// tick.
		/// </summary>
		public TreeListSelectionForm
			(DocumentForm form,
			ELSnippetViewModel snippetELModel,
			DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel,
			List<BarButtonItem> barButtons,
			List<BarButtonItem> menuButtons,
			List<BarSubItem> menuSubButtons,
			ErrorPanelControl errorPanel) : this(form, lookAndFeel, barButtons, menuButtons, menuSubButtons, errorPanel)
		{
			Tag = snippetELModel;
			if (snippetELModel == null)
			{
				throw new ArgumentNullException("snippetELModel", "TreeListSelectionForm");
			}

			Text = string.Format(Strings.TreeListSelection_FormCaption_CreateELSnippet, libraryName);
			labelControl1.Text =
				string.Format(Strings.TreeListSelection_AskToSelectChannelsOfLibrary_0_UnderInstance_1_ForELSnippet + "\n" +
							  Strings.TreeListSelection_Confirm, libraryName,
					form.Core.ApplicationSettings.KeyInstanceName);
		}

		/// <summary>
		/// InitializeComponent must come before DynamicImageLoad, because it creates imageList1.
		/// </summary>
		private TreeListSelectionForm(DocumentForm form,
			DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel,
			List<BarButtonItem> barButtons,
			List<BarButtonItem> menuButtons,
			List<BarSubItem> menuSubButtons,
			ErrorPanelControl errorPanel)
		{
			this.InitializeComponent();
			this.DynamicImageLoad();

			assignedEquationLibraryForm = form;
			LookAndFeel.Assign(lookAndFeel);
			Tag = null;
			this.barButtons = barButtons;
			this.menuButtons = menuButtons;
			this.menuSubButtons = menuSubButtons;
			// Used in captions, e.g. a path ending in "Lib.xml" gives "Lib".
			libraryName = Path.GetFileNameWithoutExtension(form.FullFilePath);
			askToClose = true;
			outputPanel = errorPanel;
			Text = string.Empty;
			labelControl1.Text = string.Empty;

			form.TreeList.UncheckAll();
			markedChannels = new List<string>();

			MaximizeBox = false;
			MinimizeBox = false;

			cancelButton.Text = Strings.CancelButtonText;
			okButton.Text = Strings.OKButtonText;
		}

		/// <summary>
		/// CreateCalcSet for a CalcSetViewModel tag, CreateEquationLibrarySnippet for an
		/// ELSnippetViewModel tag, otherwise NoPurpose.
		/// </summary>
		public SelectionPurpose Purpose
		{
			get
			{
				if (Tag is CalcSetViewModel)
				{
					return SelectionPurpose.CreateCalcSet;
				}

				if (Tag is ELSnippetViewModel)
				{
					return SelectionPurpose.CreateEquationLibrarySnippet;
				}

				return SelectionPurpose.NoPurpose;
			}
		}

		private void TreeListSelectionFormShown(object sender, EventArgs e)
		{
			// If the document form is already gone, the dialog closes at once without hooking
			// anything.
			if (assignedEquationLibraryForm == null || assignedEquationLibraryForm.IsDisposed)
			{
				Close();
				return;
			}

			foreach (var barButton in barButtons)
			{
				barButton.Enabled = false;
			}

			foreach (BarButtonItem item in menuButtons)
			{
				item.Enabled = false;
			}

			foreach (var subButton in menuSubButtons)
			{
				subButton.Enabled = false;
			}

			// Every handler attached here is detached in TreeListSelectionFormFormClosing; adding
			// one here without removing it there leaves it on the document tree.
			assignedEquationLibraryForm.FormClosing += AssignedEquationLibraryFormFormClosing;
			assignedEquationLibraryForm.Activated += AssignedEquationLibraryFormActivated;
			assignedEquationLibraryForm.Deactivate += AssignedEquationLibraryFormDeactivated;

			assignedEquationLibraryForm.TreeList.BeforeExpand += TreeList_BeforeExpand;
			assignedEquationLibraryForm.TreeList.OptionsView.ShowCheckBoxes = true;
			assignedEquationLibraryForm.TreeList.AfterCheckNode += TreeListAfterCheckNode;
			assignedEquationLibraryForm.TreeList.CustomRowFilter += DocumentFormTreeListOnCustomRowFilter;

			// Re-runs filtering so DocumentFormTreeListOnCustomRowFilter takes effect straight
			// away.
			assignedEquationLibraryForm.TreeList.FilterNodes();
			TopLevel = true;
		}

		/// <summary>
		/// The dialog is shown and hidden together with the document form's activation.
		/// </summary>
		private void AssignedEquationLibraryFormActivated(object sender, EventArgs e)
		{
			Visible = true;
		}

		private void AssignedEquationLibraryFormDeactivated(object sender, EventArgs e)
		{
			Visible = false;
		}

		/// <summary>
		/// When the owning form closes with ticks in its tree, the user must confirm. Answering No
		/// cancels that form's close. Answering Yes, or having nothing ticked, clears the reference
		/// first, so this dialog's own closing handler neither asks again nor unhooks the tree.
		/// </summary>
		private void AssignedEquationLibraryFormFormClosing(object sender, FormClosingEventArgs e)
		{
			if (assignedEquationLibraryForm.TreeList.GetAllCheckedNodes().Count > 0)
			{
				if (XtraMessageBox.Show(Strings.TreeListSelection_AskCancelChannelsSelection,
					string.Format(Strings.TreeListSelection_Closing, libraryName), MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}

			assignedEquationLibraryForm = null;
			// With the reference now null, the closing handler skips the prompt and the unhooking
			// but still re-enables the bar and menu items.
			Close();
		}

		/// <summary>
		/// An empty selection shows a message and keeps the dialog open; otherwise the model
		/// receives the marked ids, its next form is shown, and the dialog closes without a prompt.
		/// With NoPurpose nothing is handed over, but the dialog still closes.
		/// </summary>
		private void OkClick(object sender, EventArgs e)
		{
			if (assignedEquationLibraryForm.TreeList == null)
			{
				return;
			}

			if (markedChannels.Count == 0)
			{
				XtraMessageBox.Show(Strings.TreeListSelection_AskSelectChannels,
				Strings.TreeListSelection_TreeSelectionFailed);
				return;
			}

			switch (Purpose)
			{
				case SelectionPurpose.CreateCalcSet:
					CalcSetViewModel calcSetModel = Tag as CalcSetViewModel;
					calcSetModel.SyncMarkedChannels(markedChannels);
					CreateCalcSetForm view = new CreateCalcSetForm(calcSetModel, LookAndFeel, outputPanel);
					view.DisplayForm(this);
					break;
				case SelectionPurpose.CreateEquationLibrarySnippet:
					ELSnippetViewModel el = Tag as ELSnippetViewModel;
					el.SyncMarkedChannels(markedChannels);
					el.DisplayForm(this);
					break;
			}

			// Must be set before Close so the closing handler does not ask to discard the ticks
			// just used.
			askToClose = false;
			Close();
		}

		private void CancelClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Asks for confirmation only while askToClose is set, the document form is still
		/// referenced and the tree has ticks; answering No cancels the close.
		/// </summary>
		private void TreeListSelectionFormFormClosing(object sender, FormClosingEventArgs e)
		{
			if (askToClose && assignedEquationLibraryForm != null)
			{
				if (assignedEquationLibraryForm.TreeList.GetAllCheckedNodes().Count > 0)
				{
					if (XtraMessageBox.Show(Strings.TreeListSelection_AskCancelChannelsSelection, Text, MessageBoxButtons.YesNo) !=
						DialogResult.Yes)
					{
						e.Cancel = true;
						return;
					}
				}
			}

			// Restores the document tree: removes checkboxes and handlers, re-filters so hidden
			// deeper levels reappear, and clears the ticks.
			if (assignedEquationLibraryForm != null && !assignedEquationLibraryForm.IsDisposed)
			{
				assignedEquationLibraryForm.TreeList.OptionsView.ShowCheckBoxes = false;
				assignedEquationLibraryForm.TreeList.CustomRowFilter -= DocumentFormTreeListOnCustomRowFilter;
				assignedEquationLibraryForm.TreeList.BeforeExpand -= TreeList_BeforeExpand;
				assignedEquationLibraryForm.TreeList.AfterCheckNode -= TreeListAfterCheckNode;
				assignedEquationLibraryForm.TreeList.FilterNodes();
				assignedEquationLibraryForm.TreeList.UncheckAll();
				assignedEquationLibraryForm.FormClosing -= AssignedEquationLibraryFormFormClosing;
				assignedEquationLibraryForm.Activated -= AssignedEquationLibraryFormActivated;
				assignedEquationLibraryForm.Deactivate -= AssignedEquationLibraryFormDeactivated;
			}

			// Re-enables the items disabled in TreeListSelectionFormShown, skipping null entries.
			foreach (BarButtonItem btn in barButtons)
			{
				if (btn != null)
				{
					btn.Enabled = true;
				}
			}

			foreach (BarButtonItem btn in menuButtons)
			{
				if (btn != null)
				{
					btn.Enabled = true;
				}
			}

			foreach (BarSubItem btn in menuSubButtons)
			{
				if (btn != null)
				{
					btn.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Nodes at level 3 or deeper are hidden while selecting; every other node keeps its own
		/// Visible state. Handled is set so this result replaces the tree's default filtering.
		/// </summary>
		private void DocumentFormTreeListOnCustomRowFilter(object sender, CustomRowFilterEventArgs customRowFilterEventArgs)
		{
			if (customRowFilterEventArgs.Node.Level > 2)
			{
				customRowFilterEventArgs.Visible = false;
				customRowFilterEventArgs.Handled = true;
				return;
			}

			customRowFilterEventArgs.Visible = customRowFilterEventArgs.Node.Visible;
			customRowFilterEventArgs.Handled = true;
		}

		/// <summary>
		/// Restores ticks from markedChannels as children are revealed. Opening a storage node
		/// marks sections that hold marked channels as indeterminate; opening a section ticks each
		/// channel that is marked or whose section node is checked. Either case also enables OK.
		/// Exceptions from missing or mistyped tags are swallowed and the tree is repainted.
		/// </summary>
		private void TreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			if (!(e.Node is EquationEntityTreeListNode))
			{
				return;
			}

			if (!(sender is EquationEntityTreeList))
			{
				return;
			}

			EquationStorageEntity storageEntity = e.Node.Tag as EquationStorageEntity;
			if (storageEntity != null)
			{
				try
				{
					switch (storageEntity.EntityType)
					{
						case EquationEntity.Storage:
						{
							if (markedChannels.Count > 0)
							{
								e.Node.RootNode.CheckState = CheckState.Indeterminate;
							}

							foreach (TreeListNode node in e.Node.Nodes)
							{
								EquationEntityTreeListNode equationChannelEntityTreeListNodeSection = node as EquationEntityTreeListNode;
								EquationSection eqnSection = equationChannelEntityTreeListNodeSection.Tag as EquationSection;

								if (markedChannels.Find(c => c.Split(':')[0].Equals(eqnSection.Name)) != null)
								{
									equationChannelEntityTreeListNodeSection.CheckState = CheckState.Indeterminate;
									okButton.Enabled = true;
								}
							}

							break;
						}

						case EquationEntity.Section:
						{
							foreach (TreeListNode node in e.Node.Nodes)
							{
								EquationEntityTreeListNode equationChannelEntityTreeListNodeChannel = node as EquationEntityTreeListNode;
								EquationChannel eqChannel = equationChannelEntityTreeListNodeChannel.Tag as EquationChannel;

								string channelIdentifier = eqChannel.Section.Name + ":" + eqChannel.Name;
								if (markedChannels.Contains(channelIdentifier) || e.Node.Checked)
								{
									equationChannelEntityTreeListNodeChannel.Checked = true;
									okButton.Enabled = true;
								}
							}

							break;
						}
					}
				}
				catch (Exception)
				{
				}
			}

			e.Node.TreeList.Invalidate();
		}
		/// <summary>
		/// Keeps markedChannels in step with user ticks. A checked storage adds every channel of
		/// every section, and an unchecked one clears the list. A section adds or removes its own
		/// channels, and a channel adds or removes itself. Afterwards OK reflects whether anything
		/// is marked.
		/// </summary>
		private void TreeListAfterCheckNode(object sender, NodeEventArgs e)
		{
			EquationEntityTreeListNode eqNode = e.Node as EquationEntityTreeListNode;
			if (eqNode == null)
			{
				return;
			}

			if (!(sender is EquationEntityTreeList))
			{
				return;
			}

			EquationStorageEntity storageEntity = e.Node.Tag as EquationStorageEntity;
			if (storageEntity != null)
			{
				try
				{
					switch (storageEntity.EntityType)
					{
						case EquationEntity.Storage:
						{
							EquationStorage eqStorage = storageEntity as EquationStorage;
							if (eqNode.Checked)
							{
								foreach (EquationSection section in eqStorage.Sections)
								{
									foreach (EquationChannel channel in section.Channels)
									{
										string channelIdentifier = channel.Section.Name + ":" + channel.Name;
										if (!markedChannels.Contains(channelIdentifier))
										{
											markedChannels.Add(channelIdentifier);
										}
									}
								}
							}
							else
							{
								// The storage node covers all channels, so unticking it empties
								// the whole list.
								markedChannels.Clear();
							}

							break;
						}

						case EquationEntity.Section:
						{
							EquationSection eqSection = storageEntity as EquationSection;
							if (eqNode.Checked)
							{
								foreach (EquationChannel channel in eqSection.Channels)
								{
									string channelIdentifier = channel.Section.Name + ":" + channel.Name;
									if (!markedChannels.Contains(channelIdentifier))
									{
										markedChannels.Add(channelIdentifier);
									}
								}
							}
							else
							{
								foreach (EquationChannel channel in eqSection.Channels)
								{
									string channelIdentifier = channel.Section.Name + ":" + channel.Name;
									if (markedChannels.Contains(channelIdentifier))
									{
										markedChannels.Remove(channelIdentifier);
									}
								}
							}

							break;
						}

						case EquationEntity.Channel:
						{
							EquationChannel eqChannel = storageEntity as EquationChannel;
							string channelIndentifier = eqChannel.Section.Name + ":" + eqChannel.Name;
							if (eqNode.Checked)
							{
								if (!markedChannels.Contains(channelIndentifier))
								{
									markedChannels.Add(channelIndentifier);
								}
							}
							else
							{
								if (markedChannels.Contains(channelIndentifier))
								{
									markedChannels.Remove(channelIndentifier);
								}
							}

							break;
						}
					}
				}
				catch (Exception)
				{
				}

				// E.g. unticking the only marked channel "A:x" leaves an empty list and disables
				// OK; this runs even when the switch threw.
				if (markedChannels.Count > 0)
				{
					okButton.Enabled = true;
				}
				else
				{
					okButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Names slot 0, lets UIImageLoader fill the list from the application base directory, and
		/// makes the window icon from image 0; any failure is ignored and the default icon stays.
		/// </summary>
		private void DynamicImageLoad()
		{
			imageList1.Images.SetKeyName(0, "NotFound.ico");
			BRARANIX.LabCalc.Environment.UIImageLoader.DynamicImageListLoad(AppDomain.CurrentDomain.BaseDirectory,
				new string[] { "CreateCalcSet.ico" }, imageList1);

			try
			{
				Bitmap bm = new Bitmap(imageList1.Images[0]);
				Icon = Icon.FromHandle(bm.GetHicon());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns imageList1.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the label-and-two-button layout, starts OK disabled and wires the Shown and
		/// FormClosing handlers that bracket the tree hooks.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeListSelectionForm));
			this.layoutControl1 = new LayoutControl();
			this.labelControl1 = new LabelControl();
			this.cancelButton = new SimpleButton();
			this.okButton = new SimpleButton();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.emptySpaceItem2 = new EmptySpaceItem();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem3 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.emptySpaceItem3 = new EmptySpaceItem();
			this.imageList1 = new ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			this.SuspendLayout();
			//
			// layoutControl1
			//
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.cancelButton);
			this.layoutControl1.Controls.Add(this.okButton);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(474, 148);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			//
			// labelControl1
			//
			this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.labelControl1.Location = new Point(12, 22);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(450, 77);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 6;
			this.labelControl1.Text = "labelControl1";
			//
			// cancelButton
			//
			this.cancelButton.Location = new Point(345, 114);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(117, 22);
			this.cancelButton.StyleController = this.layoutControl1;
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Click += new EventHandler(this.CancelClick);
			//
			// okButton
			//
			this.okButton.Enabled = false;
			this.okButton.Location = new Point(220, 114);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(121, 22);
			this.okButton.StyleController = this.layoutControl1;
			this.okButton.TabIndex = 4;
			this.okButton.Click += new EventHandler(this.OkClick);
			//
			// layoutControlGroup1
			//
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				this.layoutControlItem1,
				this.emptySpaceItem2,
				this.layoutControlItem2,
				this.layoutControlItem3,
				this.emptySpaceItem1,
				this.emptySpaceItem3});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new Size(474, 148);
			this.layoutControlGroup1.TextVisible = false;
			//
			// layoutControlItem1
			//
			this.layoutControlItem1.Control = this.okButton;
			this.layoutControlItem1.Location = new Point(208, 102);
			this.layoutControlItem1.MaxSize = new Size(125, 26);
			this.layoutControlItem1.MinSize = new Size(125, 26);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new Size(125, 26);
			this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			//
			// emptySpaceItem2
			//
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new Point(0, 102);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new Size(208, 26);
			this.emptySpaceItem2.TextSize = new Size(0, 0);
			//
			// layoutControlItem2
			//
			this.layoutControlItem2.Control = this.cancelButton;
			this.layoutControlItem2.Location = new Point(333, 102);
			this.layoutControlItem2.MaxSize = new Size(121, 26);
			this.layoutControlItem2.MinSize = new Size(121, 26);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new Size(121, 26);
			this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			//
			// layoutControlItem3
			//
			this.layoutControlItem3.Control = this.labelControl1;
			this.layoutControlItem3.Location = new Point(0, 10);
			this.layoutControlItem3.MinSize = new Size(67, 17);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new Size(454, 81);
			this.layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			//
			// emptySpaceItem1
			//
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(454, 10);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			//
			// emptySpaceItem3
			//
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new Point(0, 91);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new Size(454, 11);
			this.emptySpaceItem3.TextSize = new Size(0, 0);
			//
			// imageList1
			//
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			//
			// TreeListSelectionForm
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(474, 148);
			this.Controls.Add(this.layoutControl1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.FormClosing += new FormClosingEventHandler(this.TreeListSelectionFormFormClosing);
			this.Shown += new EventHandler(this.TreeListSelectionFormShown);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
