/*
 * Builds a three-level tree of tests, sections and calculations from the first generic-calculator
 * section of the opened tracker file, and shows the focused node's properties in a property grid.
 * The constructor runs InitializeControls, which creates the test dictionary and the grid, so it
 * must run before any tree is built. On Load, InitializeTree clears the tree and calls
 * ConvertTrackerToTree, which sorts the contexts and fills the shared tests dictionary; tree nodes
 * are then appended from that dictionary. Focus changes go through TreeList1_SelectionChanged,
 * which sets allowBrowseCalculation. That flag gates the browse button, the context menu item and
 * the Enter key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Menu;
using System.IO;
using System.Text;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using DevExpress.XtraVerticalGrid;
using DevExpress.Utils.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
	public partial class GenericCalculator : XtraUserControl
	{
		/// <summary>
		/// Set to true only by Close, which uses it to run its teardown a single time.
		/// </summary>
		public bool IsClosing
		{
			get;
			private set;
		}
		/// <summary>
		/// True only while the focused node is a calculation without a section reference;
		/// TreeList1_SelectionChanged keeps it and simpleButton2.Enabled in step.
		/// </summary>
		bool allowBrowseCalculation;
		MainForm mainForm;
		/// <summary>
		/// Keyed by test name; being sorted, it fixes the order of the root nodes and of the
		/// exported JSON.
		/// </summary>
		SortedDictionary<string, TreeNodeModelTest> tests;
		/// <summary>
		/// Ordered tests, then sections, then channel calculations, then condition calculations;
		/// ConvertTrackerToTree also hands this list to the Manager.
		/// </summary>
		List<TrackerContext> calcContextSorted;
		/// <summary>
		/// The tracker file whose tree is currently shown, compared in InitializeTree to skip a
		/// rebuild.
		/// </summary>
		public Tracker.File.TrackerFile LastInitialized
		{
			get; set;
		}
		/// <summary>
		/// Fills this.tests from the contexts of the first GenericCalculator section and returns
		/// early if there is no such section or it has no contexts. Parents are handled before
		/// children, so sections find their test and calculations find their section.
		/// </summary>
		public void ConvertTrackerToTree()
		{
			// If Sections is not a List<TrackerSection>, the empty fallback list makes the method
			// return at the count check.
			var rets = (Manager.Instance.CurrentlyOpenedTrackerFile.Sections as List<TrackerSection> ?? new List<TrackerSection>()).FindAll(arr0 => arr0.SectionType == SectionType.GenericCalculator);

			if (rets.Count == 0)
				return;

			var ret = Enumerable.FirstOrDefault(rets);

			// Reads the whole slice, from index 0 for ContextSize entries; any later section of
			// the same type is ignored.
			IList<TrackerContext> contexes = null;
			if(ret != null)
				ret.GetContextSlice(0, ret.ContextSize, out contexes);
			if (contexes == null || contexes.Count <= 0)
				return;
			//fill context by contesttype
			var tests = new List<TrackerContext>();
			List<TrackerContext> sections = new List<TrackerContext>(), services = new List<TrackerContext>(), 
				calculations = new List<TrackerContext>();
			// Buckets each context by type; any other context type is dropped here.
			foreach (var serviceContext in contexes)
				try
				{
					switch (serviceContext.ContextType)
					{
						case ContextType.TestCalculation:
							tests.Add(serviceContext);
							break;
						case ContextType.SectionCalculation:
							sections.Add(serviceContext);
							break;
						case ContextType.ChannelCalculation:
							calculations.Add(serviceContext);
							break;
						case ContextType.ConditionCalculation:
							services.Add(serviceContext);
							break;
					}
				}
				catch
				{
				}
			// Test contexts keep their file order, and the other buckets are sorted by URI so that
			// each group is visited in a stable order.
			sections = sections.OrderBy(x => x.ContextUri).ToList();
			calculations = calculations.OrderBy(x => x.ContextUri).ToList();
			services = services.OrderBy(x => x.ContextUri).ToList();
			calcContextSorted = new List<TrackerContext>();
			calcContextSorted.AddRange(tests);
			calcContextSorted.AddRange(sections);
			calcContextSorted.AddRange(calculations);
			calcContextSorted.AddRange(services);
			// Condition contexts go into this list but no branch below turns them into tree nodes.
			Manager.Instance.ListOfTrackerContexts = calcContextSorted;
			// Walks the ordered list, so by the time a section or calculation is reached, its test
			// node already exists in this.tests.
			foreach (var context in calcContextSorted)
			{
				var cUri = UriHandler.Create(context.ContextUri);
				cUri.RecognazeEntity(cUri.CurrentUri);

				if (context.ContextType == ContextType.TestCalculation)
				{
					try
					{
						// The test name is the name of the test entity URI, or the whole context
						// URI when no test part is found.
						var testUri = cUri.GetEntityUri(Entity.Test);
						var testName = context.ContextUri;
						if (!string.IsNullOrWhiteSpace(testUri))
							testName = UriHandler.Create(testUri).Name;
						TreeNodeModelTest testNode = null;
						// A second context for the same test name is merged into the existing node
						// instead of adding a duplicate.
						if (this.tests.TryGetValue(testName, out testNode))
						{
							testNode.MergeContext(context);
						}
						else
						{
							testNode = new TreeNodeModelTest(context) { Name = testName };
							this.tests.Add(testName, testNode);
						}
					}
					catch
					{
					}
				}
				else if (context.ContextType == ContextType.SectionCalculation)
				{
					try
					{
						// A section is keyed by the section URI's own name and looked up under its
						// parent's name. When the context URI is blank, the parent name stays
						// empty and the placeholder path below is taken.
						var parentUri = cUri.GetEntityUri(Entity.Section);
						var parentName = string.Empty;
						var sectionName = context.ContextUri;
						if (!string.IsNullOrWhiteSpace(sectionName))
						{
							parentName = UriHandler.Create(parentUri).Parent.Name;
							sectionName = UriHandler.Create(parentUri).Name;
						}
						TreeNodeModelTest testNode = null;
						// When no test node matches the parent name, a placeholder test without a
						// context is created under the test name. Both are the part one level above
						// the section, so the next section of that test finds the placeholder.
						if (!this.tests.TryGetValue(parentName, out testNode))
						{
							// If a test with this name already exists under another key, Add
							// throws and the catch drops this section context.
							string testName = UriHandler.Create(cUri.GetEntityUri(Entity.Test)).Name;
							testNode = new TreeNodeModelTest(null) { Name = testName };
							this.tests.Add(testName, testNode);
						}
						TreeNodeModelSection sectionNode = null;
						// Only the first context for a given section name builds the node; later
						// ones with the same name are ignored.
						if (!testNode.Sections.TryGetValue(sectionName, out sectionNode))
						{
							string nameCalculation = string.Empty;
							string description = string.Empty;
							// Reads the section description and SCV from the tagged messages; if a
							// tag repeats, the last message wins.
							if (context.StandardTaggedMessages != null && context.StandardTaggedMessages.Count > 0)
							{
								foreach (var message in context.StandardTaggedMessages)
								{
									if (message.Item1 == MessageTag.SectionDescription)
										description = message.Item2;
									else if (message.Item1 == MessageTag.SectionScv)
										nameCalculation = message.Item2;
								}
							}
							// With testNode given, CreateOrGetSectionNode already stores the node
							// in testNode.Sections, so the check below only adds it when it is
							// still missing.
							var sectionNodeByName = this.CreateOrGetSectionNode(sectionName, description, nameCalculation, context, testNode);

							if (!testNode.Sections.Keys.Contains(sectionName))
								testNode.Sections.Add(sectionName, sectionNodeByName);
						}
					}
					catch
					{
					}
				}
				else if (context.ContextType == ContextType.ChannelCalculation)
				{
					try
					{
						// The channel entity URI supplies all three names. For a URI whose
						// grandparent is A, parent is B and own name is C, the calculation C goes
						// under test A, section B.
						var testUri = cUri.GetEntityUri(Entity.Channel);
						var sectionName = string.Empty;
						var channelName = string.Empty;
						var calculationName = context.ContextUri;
						var channelUri = UriHandler.Create(context.ContextUri);
						if (!string.IsNullOrWhiteSpace(calculationName))
						{
							sectionName = UriHandler.Create(testUri).Parent.Parent.Name;
							channelName = UriHandler.Create(testUri).Parent.Name;
							calculationName = UriHandler.Create(testUri).Name;
						}
						TreeNodeModelTest testNode = null;
						// The lookup key is two levels above the calculation (grandparent of
						// the channel URI), the same part the fallback test node is keyed by.
						if (!this.tests.TryGetValue(sectionName, out testNode))
						{
							string testName = UriHandler.Create(cUri.GetEntityUri(Entity.Test)).Name;
							testNode = new TreeNodeModelTest(null) { Name = testName };
							this.tests.Add(testName, testNode);
						}
						TreeNodeModelSection sectionNode = null;
						// When the section node is missing, the calculation is dropped; nothing
						// creates a section from a channel context.
						if (testNode.Sections.TryGetValue(channelName, out sectionNode))
						{
							TreeNodeModel calculationNodeByName = null;
							if (!sectionNode.Channels.TryGetValue(calculationName, out calculationNodeByName))
							{
								calculationNodeByName = new TreeNodeModel(calculationName, sectionNode);
								// The node gets its own context plus the full slice, so it can
								// find related contexts in that slice.
								calculationNodeByName.InitializeContext(context, contexes);
								sectionNode.Channels.Add(calculationName, calculationNodeByName);
							}
						}
					}
					catch
					{
					}
				}
			}
		}
		/// <summary>
		/// Failures during construction are logged, not thrown, which can leave the control partly
		/// set up.
		/// </summary>
		public GenericCalculator()
		{
			try
			{
				InitializeComponent();
				InitializeControls();
				var fileContextPath = AppDomain.CurrentDomain.BaseDirectory;
				string[] strs = new string[]
				{
					"ExporterASCII_Ok.ico", "ImporterDAT_Ok.ico", "ExporterDAT_Ok.ico",
					"CalculatorGeneric_Ok.ico", "Properties_Ok.ico", "FileContent_Ok.ico", "GenericCalculationTree.ico", 
					"ArrowLevelUp.ico", "Section_Ok.ico",
					"Section_Failed.ico", "Channel_Ok.ico", "Channel_Failed.ico", "Section_Warning.ico", "Channel_Warning.ico",
					"Test_Failed.ico", "Test_Ok.ico", "Test_Warning.ico", "Test_Undefined.ico"
				};
				// Both image lists are loaded with the same icon file names, which later serve as
				// the keys looked up by GetImageIndex.
				BRARANIX.LabCalc.Environment.UIImageLoader.DynamicImageListLoad(fileContextPath, strs, imageList1);
				BRARANIX.LabCalc.Environment.UIImageLoader.DynamicImageListLoad(fileContextPath, strs, imageList16x16);
				// Takes the first open form; if that is not a MainForm, the field is null and the
				// browse calls log an exception.
				mainForm = Application.OpenForms[0] as MainForm;
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}

		/// <summary>
		/// Rebuilds the tree for the currently opened tracker file, adding test roots with sections
		/// and calculations below them. Each node's Tag holds its model object.
		/// </summary>
		public void InitializeTree()
		{
			try
			{
				// Skips the rebuild when the same file is already shown, so repeated Load events
				// keep the current tree and focus.
				if (LastInitialized == Manager.Instance.CurrentlyOpenedTrackerFile)
					return;
				propertyGridControl1.SelectedObject = null;
				LastInitialized = Manager.Instance.CurrentlyOpenedTrackerFile;
				// The tree and dictionary are cleared before the null check, so closing the file
				// leaves an empty tree. Because LastInitialized becomes null, a file opened later
				// is rebuilt.
				treeList1.ClearNodes();
				this.tests.Clear();
				treeList1.BeforeExpand += TreeList1_BeforeExpand;
				treeList1.AfterExpand += TreeList1_AfterExpand;
				if (Manager.Instance.CurrentlyOpenedTrackerFile == null)
					return;
				ConvertTrackerToTree();
				foreach (var test in this.tests)
				{
					var node = treeList1.AppendNode(null, null);
					node.SetValue("name", test.Value.Name);
					node.Tag = test.Value;
					try
					{

						// The status selects an icon key for the test level. A missing dictionary
						// entry throws and is skipped, leaving the default image; a missing key
						// gives index -1.
						node.ImageIndex = GetImageIndex(ProjectConstants
							.TreeIconsDictionaryByContextResult[test.Value.Status][
								ContextType.TestImportExport], imageList16x16);
						node.SelectImageIndex = node.ImageIndex;
					}
					catch
					{
					}
					foreach (var section in test.Value.Sections)
					{
						var nodeSection = treeList1.AppendNode(null, node);
						nodeSection.SetValue("name", section.Value.Name);
						nodeSection.Tag = section.Value;
						try
						{
							nodeSection.ImageIndex = GetImageIndex(ProjectConstants
								.TreeIconsDictionaryByContextResult[section.Value.Status][
									ContextType.SectionImportExport], imageList16x16);
							nodeSection.SelectImageIndex = nodeSection.ImageIndex;
						}
						catch
						{
						}
						foreach (var channel in section.Value.Channels)
						{
							var nodeChannel = treeList1.AppendNode(null, nodeSection);
							nodeChannel.SetValue("name", channel.Value.Name);
							nodeChannel.Tag = channel.Value;
							try
							{
								// Calculation nodes use the channel icon set, as the
								// calculation level shows as channels in the tree.
								nodeChannel.ImageIndex = GetImageIndex(ProjectConstants
									.TreeIconsDictionaryByContextResult[channel.Value.Status][
										ContextType.ChannelImportExport], imageList16x16);
								nodeChannel.SelectImageIndex = nodeChannel.ImageIndex;
							}
							catch
							{
							}

						}
					}
				}

				// Focuses the first test. The direct call updates the grid and the browse button
				// for that node whether or not the focus change raised an event.
				if (treeList1.Nodes.Count > 0)
				{
					treeList1.FocusedNode = treeList1.Nodes[0];
					TreeList1_SelectionChanged(treeList1, null);
				}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Writes the dictionary as {"tests":[...]}, one ToJson object per test in sorted name
		/// order. An empty dictionary gives {"tests":[]}. The file is overwritten, and I/O errors
		/// reach the caller because nothing here catches them.
		/// </summary>
		public void ExportTree(string filePath)
		{
			StringBuilder sb = new StringBuilder(1024);
			sb.Append("{\"tests\":[");
			bool isFirst = true;
			foreach (var item in tests)
			{
				// The flag puts a comma before every entry except the first, so the array stays
				// valid JSON.
				if (isFirst)
					isFirst = false;
				else
					sb.Append(",");
				item.Value.ToJson(sb);
			}
			sb.Append("]}");
			var jsonText = sb.ToString();
			System.IO.File.WriteAllText(filePath, jsonText, Encoding.UTF8);
		}
		private void TreeList1_AfterExpand(object sender, NodeEventArgs e)
		{

		}
		private void TreeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{

		}

		/// <summary>
		/// Parses each tagged message as comma-separated key=value pairs and creates a section for
		/// every message that has a name. Keys are name, scv and description, matched without
		/// regard to case.
		/// </summary>
		private void SetSectionInformation(TrackerContext serviceContext)
		{
			try
			{
				List<Tuple<MessageTag, string, ContextResult>> sortedList =
					new List<Tuple<MessageTag, string, ContextResult>>(serviceContext.StandardTaggedMessages);
				// Works on a sorted copy, ordered by message text ignoring case, so the message
				// list itself is not reordered. A null message list throws here and is logged.
				sortedList.Sort((a, b) => String.Compare(a.Item2, b.Item2, StringComparison.InvariantCultureIgnoreCase));
				foreach (var message in sortedList)
				{
					string name = string.Empty;
					string description = string.Empty;
					string scv = string.Empty;
					if (!string.IsNullOrWhiteSpace(message.Item2))
					{
						// Example: "name=A,description=B" gives a section A with description B.
						// Empty pieces from ",," are removed.
						var parts = message.Item2.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string parameter in parts)
						{
							if (!string.IsNullOrWhiteSpace(parameter))
							{
								// A piece must split into exactly two parts; "a=b=c" or a piece
								// with no '=' is treated as malformed.
								var namevalue = parameter.Split('=');
								if (null != namevalue && namevalue.Length == 2)
								{
									if (string.IsNullOrWhiteSpace(namevalue[0]))
									{
										continue;
									}
									switch (namevalue[0].ToLower())
									{
										case "name":
											name = SpecialSymbols.FromSpecialSymbols(namevalue[1]);
											break;
										case "scv":
											scv = SpecialSymbols.FromSpecialSymbols(namevalue[1]);
											break;
										case "description":
											description = SpecialSymbols.FromSpecialSymbols(namevalue[1]);
											break;
									}
								}
								else
								{
									// A malformed piece records an error on a section named after
									// the whole message text, then stops parsing that message. A
									// name read before the bad piece still creates its section
									// below.
									var itemtagname = message.Item2 != null ? message.Item2 : String.Empty;
									CreateOrGetSectionNode(itemtagname, String.Empty, String.Empty, serviceContext)
										.AddError("Wrong section information: " + itemtagname);
									break;
								}
							}
						}
					}

					if (!string.IsNullOrWhiteSpace(name))
						CreateOrGetSectionNode(name, description, scv, serviceContext);
				}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}

		/// <summary>
		/// Returns the section stored under nameSection in the given test's sections, creating and
		/// storing it when absent. Returns null when no test is available or on error.
		/// </summary>
		private TreeNodeModelSection CreateOrGetSectionNode(string nameSection, string description, string scv,
			Tracker.File.TrackerContext context, TreeNodeModelTest testNode = null)
		{
			try
			{
				TreeNodeModelSection node = null;
				string nameIndex = nameSection;
				IDictionary<string, TreeNodeModelSection> nodes = null;
				// Without a testNode, the first root tree node tagged as a test receives the
				// section; during ConvertTrackerToTree the tree is still empty, so callers there
				// pass the test.
				if (testNode != null)
					nodes = testNode.Sections;
				else
				{
					foreach (var elem in treeList1.Nodes)
					{
						var node1 = elem as TreeListNode;
						if (node1 != null)
						{
							testNode = node1.Tag as TreeNodeModelTest;
							if (testNode != null)
							{
								nodes = testNode.Sections;
								break;
							}
						}
					}
				}
				if (nodes == null)
					return null;
				// An existing node is returned as is, and the description, SCV and context passed
				// in are not applied to it.
				if (nodes.ContainsKey(nameIndex))
					node = nodes[nameIndex];
				if (node == null)
				{
					node = new TreeNodeModelSection(nameSection, description, scv, context, testNode);
					node.Context = context;
					nodes[nameIndex] = node;
				}
				return node;
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
				return null;
			}
		}
		/// <summary>
		/// Runs from the constructor. It must create this.tests and the property grid before
		/// InitializeTree or TreeList1_SelectionChanged touch them.
		/// </summary>
		private void InitializeControls()
		{
			try
			{
				tests = new SortedDictionary<string, TreeNodeModelTest>();
				allowBrowseCalculation = false;
				simpleButton2.Enabled = allowBrowseCalculation;

				// The grid is created here, not by InitializeComponent, and hosted in
				// panelControl1 on the Properties tab.
				this.propertyGridControl1 = new GeneralPropertiesControl
				{
					Cursor = System.Windows.Forms.Cursors.Default,
					Dock = System.Windows.Forms.DockStyle.Fill,
					Location = new System.Drawing.Point(2, 2),
					Name = "propertyGridControl1",
					Size = new System.Drawing.Size(454, 333),
					TabIndex = 0,
					ToolTipController = this.toolTipController1,
				};
				// NoSort shows properties in the order the selected object exposes them rather
				// than alphabetically.
				propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
				panelControl1.Controls.Add(propertyGridControl1);
				Localize();
			}
			catch (Exception ex)
			{
				var innerMessage = ex.ToString();
				var message = String.Format(Strings.CalculationTracker_ExceptionOccurredDuring0Initialization,
					Strings.CalculationTracker_PageGenericCalculator);
				var messageToLog = string.Format("{0} {1}", message, innerMessage);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, messageToLog);
			}
		}
		/// <summary>
		/// Replaces the designer's fixed header text with the localized strings and sets the browse
		/// button's tooltip.
		/// </summary>
		void Localize()
		{
			labelControl1.Text = Strings.CalculationTracker_PageGenericCalculator;
			this.simpleButton2.ToolTip = Strings.CalculationTracker_PageBrowseCalculation;
		}
		private void GenericCalculator_Load(object sender, EventArgs e)
		{
			try
			{
				InitializeTree();
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Draws each node's text itself: an orange fill for the focused node and a lighter fill
		/// for selected ones. The text is black when the node is selected and white otherwise.
		/// </summary>
		private void TreeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			try
			{
				// The dynamic tag lets tag.Text bind at run time for any of the three model types.
				// If the tag is none of them, tag.Text throws, the exception is logged, and
				// because e.Handled stays false the default drawing is used.
				dynamic tag = null;
				if (e.Node.Tag is TreeNodeModel)
					tag = (TreeNodeModel)e.Node.Tag;
				else if (e.Node.Tag is TreeNodeModelSection)
					tag = (TreeNodeModelSection)e.Node.Tag;
				else if (e.Node.Tag is TreeNodeModelTest)
					tag = (TreeNodeModelTest)e.Node.Tag;
				if (e.Node.Focused)
				{
					var gradientBrush = new SolidBrush(Color.FromArgb(255, 165, 6));
					e.Graphics.FillRectangle(gradientBrush, e.Bounds);
				}
				else if (e.Node.Selected)
				{
					var gradientBrush = new SolidBrush(Color.FromArgb(254, 205, 60));
					e.Graphics.FillRectangle(gradientBrush, e.Bounds);
				}

				int indent = 5;
				SolidBrush nodeBrush = null;
				if (e.Node.Selected)
				{
					nodeBrush = new SolidBrush(Color.Black);
				}
				else
				{
					nodeBrush = new SolidBrush(Color.White);
				}

				var font = e.Appearance.Font;
				// The text is drawn 5 px in from the left and 2 px down, in a rectangle sized to
				// the measured string.
				var sizeNode = TextUtils.GetStringSize(e.Graphics, tag.Text, font,
					e.Appearance.GetTextOptions().GetStringFormat());
				Rectangle rect = new Rectangle(new Point(e.Bounds.X + indent, e.Bounds.Y + 2), (Size)sizeNode);
				e.Appearance.DrawString(e.Cache, tag.Text, rect, font, nodeBrush, e.Appearance.GetTextOptions().GetStringFormat());
				e.Handled = true;
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Shows a calculation node's Trace as the tooltip for its cell; other cells and node types
		/// get none. The designer keeps it up for 30 seconds.
		/// </summary>
		private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			try
			{
				if (e.SelectedControl is TreeList)
				{
					TreeListHitInfo info = (e.SelectedControl as TreeList).CalcHitInfo(e.ControlMousePosition);
					if ((info.HitInfoType == HitInfoType.Cell))
					{
						TreeNodeModel calcNode = info.Node.Tag as TreeNodeModel;
						if (null == calcNode)
							return;
						// Tying the tooltip to the node and column makes it refresh when the mouse
						// moves to another cell.
						TreeListCellToolTipInfo toolTipInfo = new TreeListCellToolTipInfo(info.Node, info.Column, null);
						var trace = calcNode.Trace;
						e.Info = new ToolTipControlInfo(toolTipInfo, trace);
					}
					}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Adds a browse-calculation item to the node menu, only for calculation nodes.
		/// </summary>
		private void TreeList1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			try
			{
				if (e.Menu is TreeListNodeMenu)
				{
					TreeListNode node = (e.Menu as TreeListNodeMenu).Node;
					if (!(node.Tag is TreeNodeModel))
						return;
					// With fewer than two nodes selected, a right-click replaces the selection; a
					// multi-selection is kept.
					if (treeList1.Selection.Count < 2)
					{
						treeList1.Selection.UnselectAll();
					}
					// Focusing first raises FocusedNodeChanged, which updates
					// allowBrowseCalculation for the clicked node before Visible reads it.
					treeList1.FocusedNode = node;
					DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem(Strings.CalculationTracker_BrowseCalculation,
						new EventHandler(BrowseCalculation_ItemClick))
					{
						BeginGroup = false,
						Visible = allowBrowseCalculation
					};
					e.Menu.Items.Add(menuItem);
				}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// The sender must be a DXMenuItem; any other sender makes the Caption access throw.
		/// </summary>
		private void HandlerEmpty_ItemClick(object sender, EventArgs e)
		{
			XtraMessageBox.Show(string.Format(Strings.CalculationTracker_You_pressed_0_button_on_context_menu, (sender as DevExpress.Utils.Menu.DXMenuItem).Caption));
		}
		/// <summary>
		/// Used by the header button and the context menu. It stores the focused node in the
		/// Manager for the browse page, then asks the main form to switch to that page.
		/// </summary>
		private void BrowseCalculation_ItemClick(object sender, EventArgs e)
		{
			try
			{
				Manager.Instance.CurrentlyFocusedTreeListNode = treeList1.FocusedNode;
				mainForm.StartPageSelecting(PageType.BrowseCalculation);
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Copies the named descriptor from source to target; a name not found in the source is
		/// skipped.
		/// </summary>
		private void AddIfPropertyExist(PropertyDescriptorCollection sourceCollection,
			PropertyDescriptorCollection targetCollection, string name)
		{
			try
			{
				var property = sourceCollection[name];
				if (property == null)
					return;
				targetCollection.Add(property);
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Shows the focused node in the grid, refreshes the values viewer, and decides whether
		/// browsing is allowed. With no focused node, the access below throws and is logged.
		/// </summary>
		private void TreeList1_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				var tree = sender as TreeList;
				if (tree == null)
					return;
				var focused = tree.FocusedNode;
				var selectedTag = focused.Tag as TreeNodeModel;
				// Test and section nodes, and untagged ones, disable browsing and show "not
				// available []" in the viewer; the grid shows the tag, or null.
				if (selectedTag == null)
				{
					string valueName = Strings.TrackerUI_not_available;
					string valueUnit = string.Empty;
					Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", valueName, valueUnit), new List<String>());
					allowBrowseCalculation = false;
					simpleButton2.Enabled = allowBrowseCalculation;
					if (focused.Tag as TreeNodeModelSection != null)
					{
						propertyGridControl1.SelectedObject = (TreeNodeModelSection)focused.Tag;
					}
					else if (focused.Tag as TreeNodeModelTest != null)
					{
						propertyGridControl1.SelectedObject = (TreeNodeModelTest)focused.Tag;
					}
					else
					{
						propertyGridControl1.SelectedObject = selectedTag;
					}
					return;
				}
				// A calculation that refers to a section shows that section in the grid, and
				// browsing is disabled for it.
				if (selectedTag.ReferenceToSection != null)
				{
					if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
					{
						string valueName = Strings.TrackerUI_not_available;
						string valueUnit = string.Empty;
						Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", valueName, valueUnit), new List<String>());
					}
					propertyGridControl1.SelectedObject = selectedTag.ReferenceToSection;
					allowBrowseCalculation = false;
					simpleButton2.Enabled = allowBrowseCalculation;
					return;
				}
				// Only a plain calculation enables browsing. The inner try keeps the grid and
				// button updated even if filling the viewer fails.
				allowBrowseCalculation = true;
				simpleButton2.Enabled = allowBrowseCalculation;
				propertyGridControl1.SelectedObject = selectedTag;
				try
				{
					if (Manager.Instance.ValuesViewer != null && Manager.Instance.ValuesViewer.Visible)
					{
						// The viewer title is "Name [Unit]": a calculation named Speed with unit
						// km/h gives "Speed [km/h]", and a blank unit gives "Speed []".
						string valueName = String.IsNullOrWhiteSpace(selectedTag.Name)
							? Strings.TrackerUI_not_available
							: selectedTag.Name;
						string valueUnit = String.IsNullOrWhiteSpace(selectedTag.TargetUnit)
							? string.Empty
							: selectedTag.TargetUnit;
						Manager.Instance.ValuesViewer.FillGrid(string.Format("{0} [{1}]", valueName, valueUnit),
							selectedTag.GetDumpValues());
					}
				}
				catch (Exception ex)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
				}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Routes focus changes through the selection handler, passing treeList1 because that
		/// handler reads the sender's focused node.
		/// </summary>
		private void TreeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			try
			{
				TreeList1_SelectionChanged(treeList1, null);
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Enter on a focused node opens the browse page under the same rule as the button.
		/// </summary>
		private void TreeList1_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if ((allowBrowseCalculation) && (treeList1.FocusedNode != null) && (e.KeyCode == Keys.Return))
				{
					Manager.Instance.CurrentlyFocusedTreeListNode = treeList1.FocusedNode;
					mainForm.StartPageSelecting(PageType.BrowseCalculation);
				}
			}
			catch (Exception ex)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.System, LogLevel.Error, ex.ToString());
			}
		}
		/// <summary>
		/// Maps an icon key to its index in the list; a key that is not present gives -1.
		/// </summary>
		private int GetImageIndex(string iconKey, ImageList imageList)
		{
			return imageList.Images.IndexOfKey(iconKey);
		}
		/// <summary>
		/// Runs once. It clears the Manager's focused node and the sorted context list, disposes
		/// the grid and its panel contents, then disposes the control.
		/// </summary>
		public void Close()
		{
			if (!IsClosing)
			{
				IsClosing = true;
				Manager.Instance.CurrentlyFocusedTreeListNode = null;
				calcContextSorted?.Clear();
				propertyGridControl1?.Dispose();
				panelControl1?.Controls?.Clear();
				Dispose(true);
			}
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
