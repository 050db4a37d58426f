/*
 * Drives a find dialog over the equation storage open in a DocumentForm. The query lives in
 * searchString and is normalised as the user types. It reaches the storage only through
 * GetSearchResults, which runs when searchParamsChanged is set. That method keeps the
 * recent-request list in the shared Manager up to date, filters hits by the document's tags and
 * caches them as the sorted foundUris array. "Find next" walks that sorted array relative to the
 * focused tree node. "Find all" turns every hit into an HTML list item with icons and yellow
 * highlights. Selecting an item focuses its node back in the document.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.Utils;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Equip = BRARANIX.LabCalc.Equation.Library;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public partial class SearchForm : XtraForm
    {
        /// <summary>
        /// The order of this list matters: Load adds one image per entry in this order, so an
        /// entry's index here is also its image index in imageCollection1, which GetEntityIconId
        /// relies on.
        /// </summary>
        readonly List<Tuple<TreeViewIconTypes, string>> icons = new List<Tuple<TreeViewIconTypes, string>>()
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
          };

        /// <summary>
        /// Hits from the last completed search, kept sorted so FindNext can step through them in
        /// URI order; starts as an empty array so Length checks never see null.
        /// </summary>
        private string[] foundUris;

        private DocumentForm document;
        /// <summary>
        /// Created in Load and used only by FindAll, so "Find all" needs Load to have run first.
        /// </summary>
        private SplashScreenManager splashScreen;
        /// <summary>
        /// Height of the results list remembered while the results group is collapsed, so expanding
        /// it can grow the form back by the same amount.
        /// </summary>
        private int resultsHeight;
        /// <summary>
        /// Snapshot of searchString taken when "Find all" fills the list, so the header keeps
        /// naming the query the list was built for even after the box is edited.
        /// </summary>
        private string findAllSearchString;
        /// <summary>
        /// Normalised query text; it is set only by SearchBox_EditValueChanged and by Load from the
        /// most recent stored request.
        /// </summary>
        private string searchString;
        /// <summary>
        /// Set whenever the query or the match mode changes; GetSearchResults clears it only after
        /// a successful query, so an error makes the next click query again.
        /// </summary>
        private bool searchParamsChanged;

        /// <summary>
        /// The document supplies the storage to search, the tag filter, the tree list whose focus
        /// drives "Find next", and FocusNodeByUri for jumping to a hit.
        /// </summary>
        public SearchForm(DocumentForm document)
        {
            InitializeComponent();

            // Points the form's persistence behavior at a SearchForm.xml file in the application's
            // configuration folder, so the saved form settings are read from and written to that
            // file.
            SearchFormBehavior.GetBehavior<DevExpress.Utils.Behaviors.Common.PersistenceBehavior>(this).Properties.Path
                = System.IO.Path.Combine(BRARANIX.LabCalc.Environment.Deployment.GetPathToConfiguratonApplicationFolder("NoInstance"), "SearchForm.xml");

            LocalizeUI();

            this.document = document;
            // Starting with the flag set and an empty query means the first search always queries
            // the storage.
            this.foundUris = new string[] { };

            this.searchParamsChanged = true;
            this.searchString = string.Empty;
            this.findAllSearchString = string.Empty;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills the search box from the shared recent-request history, then rebuilds the icon
        /// collection from .ico files on disk and hands it to the list box for its HTML image tags.
        /// </summary>
        private void SearchForm_Load(object sender, EventArgs e)
        {
            if (Manager.Instance.LastSearchRequests.Count > 0)
            {
                searchBox.Properties.Items.AddRange(Manager.Instance.LastSearchRequests);
                // One drop-down row per stored request, so the whole history shows without
                // scrolling.
                searchBox.Properties.DropDownRows = Manager.Instance.LastSearchRequests.Count;

                // The most recent request becomes the current query and the selected box item.
                searchString = Manager.Instance.LastSearchRequests.First();
                searchBox.SelectedItem = searchString;
            }

            // Wait form shown by FindAll while a search and its list build run.
            splashScreen = new SplashScreenManager(this, typeof(WaitForm), true, true);

            var appPath = System.AppDomain.CurrentDomain.BaseDirectory;
            var imagesFolderPath = System.IO.Path.Combine(appPath, "Ico") + System.IO.Path.DirectorySeparatorChar;

            // The designer resource's first image is given a key and kept as the fallback shown
            // for any icon file that fails to load.
            this.imageCollection1.Images.SetKeyName(0, "NotFound.ico");
            var defaultImage = imageCollection1.Images[0];

            // The collection is emptied so the loop below can rebuild it with indexes that match
            // the icons list one for one.
            imageCollection1.Clear();

            for (int i = 0; i < icons.Count; ++i)
            {
                var imageFilePath = System.IO.Path.Combine(imagesFolderPath, icons[i].Item2);

                try
                {
                    // Each image is keyed by its file name, which FindAll later writes into
                    // <image=...> tags.
                    imageCollection1.Images.Add(System.Drawing.Image.FromFile(imageFilePath), icons[i].Item2);
                }
                catch
                {
                    // A missing or unreadable file still takes up a slot, so the indexes of the
                    // later icons do not shift.
                    imageCollection1.Images.Add(defaultImage);
                }
            }

            this.allResultsListBox.HtmlImages = imageCollection1;

            // With a query already filled in, focus goes to "Find next" so pressing Enter searches
            // at once.
            if (string.IsNullOrEmpty(searchBox.Text))
            {
                searchBox.Focus();
            }
            else
            {
                findNextButton.Focus();
            }
        }

        /// <summary>
        /// Starts with the results group collapsed and the list at zero height, so the dialog opens
        /// at its compact size until "Find all" expands it.
        /// </summary>
        private void SearchForm_Shown(object sender, EventArgs e)
        {
            allResultsListBox.Height = 0;
            listBoxLayoutGroup.Height = 10;
            listBoxLayoutGroup.Expanded = false;
        }

        private void LocalizeUI()
        {
            Text = Strings.Find;
            closeButton.Text = Strings.CloseButtonText;
            findNextButton.Text = Strings.FindNext;
            searchComboLayout.Text = Strings.FindWhat;
            MatchTextCheckBox.Text = Strings.MatchEntireText;

            // The header starts as "0 of 0" with an empty query; it is refreshed on each "Find
            // all" and on each change of list selection.
            listBoxLayoutGroup.Text = string.Format(Strings.Result0Of1For2, 0, 0, string.Empty);
        }

        /// <summary>
        /// Returns an empty string on success, or the storage's error text. The storage is queried
        /// only when searchParamsChanged is set; otherwise the cached foundUris stay as they are.
        /// On success foundUris holds the sorted, tag-filtered hits and the flag is cleared.
        /// </summary>
        private string GetSearchResults()
        {
            if (this.searchParamsChanged)
            {
                Cursor = Cursors.WaitCursor;

                // Keeps the history free of duplicates and most-recent-first: a repeated query
                // moves to the front instead of appearing twice.
                if (Manager.Instance.LastSearchRequests.Contains(searchString))
                {
                    Manager.Instance.LastSearchRequests.Remove(searchString);
                }

                Manager.Instance.LastSearchRequests.Insert(0, searchString);

                // Caps the history at five entries by dropping the oldest; for example, a sixth
                // distinct query pushes the fifth-oldest off the end.
                if (Manager.Instance.LastSearchRequests.Count > 5)
                {
                    Manager.Instance.LastSearchRequests.RemoveAt(Manager.Instance.LastSearchRequests.Count - 1);
                }

                // The drop-down is rebuilt from the shared history so it shows the new order at
                // once.
                searchBox.Properties.DropDownRows = Manager.Instance.LastSearchRequests.Count;

                searchBox.Properties.Items.Clear();
                searchBox.Properties.Items.AddRange(Manager.Instance.LastSearchRequests);

                string[] matchedUris;
                // The match-entire-text flag goes to the storage as well, so the storage decides
                // which entities count as hits.
                string error = this.document.Storage.Find(this.searchString, MatchTextCheckBox.Checked, out matchedUris);

                if (string.IsNullOrEmpty(error))
                {
                    // With no filter tags every hit is kept unchanged; with tags, each hit is
                    // resolved to its entity and checked.
                    if (this.document.FilterTags.Count > 0)
                    {
                        HashSet<string> filteredUris = new HashSet<string>();

                        // Hits are collected in a HashSet, so a URI reported twice is kept only
                        // once.
                        foreach (var uri in matchedUris)
                        {
                            // URIs that do not resolve to an entity are dropped from the results.
                            var entity = Equip.DataModel.EquationStorageEntity.GetInstanceByUri(uri, document.Storage.Provider, document.Core);
                            if (entity != null)
                            {
                                // A channel is kept only if it shares at least one tag with the
                                // document's filter.
                                if (entity.EntityType == Storage.EquationEntity.Channel)
                                {
                                    var channel = (entity as Equip.DataModel.EquationChannel);
                                    if (document.FilterTags.Intersect(channel.Tags).Count() > 0)
                                    {
                                        filteredUris.Add(uri);
                                    }
                                }
                                else if (entity.EntityType == Storage.EquationEntity.Condition)
                                {
                                    // A condition has no tags of its own here; it is judged by the
                                    // tags of the channel it belongs to.
                                    var channel = (entity as Equip.DataModel.EquationCondition).Channel;
                                    if (document.FilterTags.Intersect(channel.Tags).Count() > 0)
                                    {
                                        filteredUris.Add(uri);
                                    }
                                }
                                else
                                {
                                    // Entities other than channels and conditions, such as
                                    // storages and sections, always pass the tag filter.
                                    filteredUris.Add(uri);
                                }
                            }
                        }

                        this.foundUris = filteredUris.ToArray();
                    }
                    else
                    {
                        this.foundUris = matchedUris;
                    }

                    // Sorting with the default string comparison gives the same order that
                    // FindNext's CompareTo uses when it looks for the next URI.
                    System.Array.Sort(this.foundUris);

                    // The flag is cleared only on success; the cursor is reset here, inside the
                    // success branch.
                    searchParamsChanged = false;
                    Cursor = Cursors.Default;
                }
                else
                {
                    return error;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Moves the tree focus to the next hit after the focused node in URI order, going back to
        /// the first hit after the last. It queries the storage first if the query or match mode
        /// changed, and reports an empty query, a storage error or no hits in a message box.
        /// </summary>
        private void FindNextButton_Click(object sender, EventArgs e)
        {
            // Without a document or tree list there is nothing to navigate, so the click is
            // ignored silently.
            if (this.document == null || this.document.TreeList == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.searchString))
            {
                XtraMessageBox.Show(Strings.NothingToSearch, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string error = string.Empty;

            if (this.searchParamsChanged)
            {
                error = GetSearchResults();
                if (!string.IsNullOrEmpty(error))
                {
                    XtraMessageBox.Show(error, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // The "not found" message names the storage by casting the document's Storage to an
            // EquationStorageEntity for its Name.
            if (this.foundUris.Length == 0)
            {
                error = string.Format(Strings.NoEquationEntityContaining0WereFoundIn1, this.searchString, ((Equip.DataModel.EquationStorageEntity)this.document.Storage).Name);
                XtraMessageBox.Show(error, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Default when nothing is focused in the tree: start from the first hit.
            var uri = this.foundUris[0];

            var selectedEntity = this.document?.TreeList?.FocusedNode?.Tag as Equip.DataModel.EquationStorageEntity;
            if (selectedEntity != null)
            {
                var selectedUri = selectedEntity.Uri;

                // Takes the first hit whose URI sorts after the focused node's URI. For example,
                // with hits [a, c, e], a focus on c gives e, a focus on b gives c, and a focus on
                // e finds nothing and falls back to a.
                uri = this.foundUris.Where(u => u.CompareTo(selectedUri) > 0).FirstOrDefault();
                if (uri == null)
                {
                    uri = this.foundUris[0];
                }
            }

            // The query is passed along with the URI so the document receives it with the node it
            // focuses.
            document.FocusNodeByUri(uri, this.searchString);
        }

        private void SearchForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Changing the match mode changes both what the storage matches and how searchString is
        /// normalised, so the next search must query the storage again.
        /// </summary>
        private void MatchTextCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.searchParamsChanged = true;

            searchBox.DoValidate();
        }

        /// <summary>
        /// Turns the box text into searchString and marks the cached results stale. Empty text and
        /// unchanged text are ignored, so clearing the box leaves the previous query in place.
        /// </summary>
        private void SearchBox_EditValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(searchBox.Text) || searchBox.Text == searchString)
            {
                return;
            }

            // In entire-text mode the text is used as typed; otherwise it is trimmed and every run
            // of whitespace becomes one space, so "  foo   bar " becomes "foo bar".
            this.searchString = MatchTextCheckBox.Checked == true ? searchBox.Text :
                System.Text.RegularExpressions.Regex.Replace(searchBox.Text.Trim(), @"\s+", " ");

            this.searchParamsChanged = true;
        }

        /// <summary>
        /// Enter in the search box runs "Find next".
        /// </summary>
        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                findNextButton.PerformClick();
            }
        }

        /// <summary>
        /// Resizes the form so that the results group takes its space when expanded and gives it
        /// back when collapsed; other groups are ignored.
        /// </summary>
        private void LayoutControl1_GroupExpandChanging(object sender, DevExpress.XtraLayout.Utils.LayoutGroupCancelEventArgs e)
        {
            if (e.Group != listBoxLayoutGroup)
            {
                return;
            }

            // Expanded is still the old state here: true means the group is about to collapse, so
            // the list height is stored and the form shrinks to its minimum height.
            if (e.Group.Expanded == true)
            {
                resultsHeight = allResultsListBox.Height;

                this.Height = this.MinimumSize.Height;
            }
            else
            {
                // Expanding grows the form from its minimum height by the remembered list height;
                // after "Find all" that is the height it set for the list.
                this.Height = this.MinimumSize.Height + resultsHeight;
            }
        }

        /// <summary>
        /// Gives odd-indexed rows a gray background, leaving even rows and the row drawn as both
        /// focused and selected at their normal colours.
        /// </summary>
        private void AllResultsListBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Only the remainder is used: index 3 gives remainder 1 and turns gray, while index 4
            // gives 0 and returns early.
            var quotient = System.Math.DivRem(e.Index, 2, out int remainder);
            if (remainder <= 0)
            {
                return;
            }

            // The state must equal Focus|Selected exactly; a row that is only selected still gets
            // the gray background.
            if (e.State != (DrawItemState.Focus | DrawItemState.Selected))
            {
                e.Appearance.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Updates the "result X of Y" header; with no selection SelectedIndex is -1, so X shows 0.
        /// </summary>
        private void AllResultsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBoxLayoutGroup.Text = string.Format(Strings.Result0Of1For2, this.allResultsListBox.SelectedIndex + 1,
                this.allResultsListBox.Items.Count, findAllSearchString);
        }

        /// <summary>
        /// Enter on a list item focuses that entity's node in the document, the same action as a
        /// double-click.
        /// </summary>
        private void AllResultsListBox_KeyDown(object sender, KeyEventArgs e)
        {
            var listbox = sender as DevExpress.XtraEditors.ListBoxControl;
            if (listbox == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                var item = listbox.SelectedItem as ListItemViewModel;

                if (item != null)
                {
                    document.FocusNodeByUri(item.Entity.Uri, this.searchString);
                }
            }
        }

        /// <summary>
        /// Builds a tooltip for the hovered list item that shows its full path from the root entity
        /// down to the item, one level per line, each with its tree icon.
        /// </summary>
        private void ListBoxToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            var listbox = e.SelectedControl as DevExpress.XtraEditors.ListBoxControl;
            if (listbox == null)
            {
                return;
            }

            // -1 means the pointer is not over an item, so any earlier tooltip is cleared and none
            // is shown.
            var index = listbox.IndexFromPoint(e.ControlMousePosition);
            if (index == -1)
            {
                listbox.SuperTip = null;
                return;
            }

            var listItem = listbox.GetItemValue(index) as ListItemViewModel;
            if (listItem == null)
            {
                return;
            }

            // Walks the Father chain upwards from the entity, then reverses the list so the root
            // comes first and the hovered entity last.
            var entity = listItem.Entity;
            var path = new List<Equip.DataModel.EquationStorageEntity>() { entity };
            while (entity.Father != null)
            {
                path.Add(entity.Father);
                entity = entity.Father;
            }
            path.Reverse();

            var selectedEntityIndent = 0;
            var superTip = new SuperToolTip()
            {
                FixedTooltipWidth = false,
                AllowHtmlText = DefaultBoolean.True,
                DistanceBetweenItems = 1
            };

            var screenWA = Screen.FromControl(this).WorkingArea;
            // The tooltip may be no wider than the space from the cursor to the right edge of the
            // screen's working area.
            superTip.MaxWidth = screenWA.Width - Cursor.Position.X;

            foreach (var pathEntity in path)
            {
                // The hovered entity is the one line with an orange background; each line is
                // indented 10 pixels more than the one above, so a three-level path is indented 0,
                // 10 and 20.
                superTip.Items.Add(new ToolTipItem()
                {
                    Text = pathEntity == listItem.Entity ? $"<backcolor=orange>{pathEntity.Name}<backcolor>" : pathEntity.Name,
                    LeftIndent = selectedEntityIndent,
                    Image = imageCollection1.Images[GetEntityIconId(pathEntity)]
                });

                selectedEntityIndent += 10;
            }

            listbox.SuperTip = superTip;
        }

        /// <summary>
        /// Maps an entity to its image index by asking TreeViewIconsManager for the icon type its
        /// kind uses, then finding that type's position in the icons list, which matches the image
        /// collection.
        /// </summary>
        private int GetEntityIconId(Equip.DataModel.EquationStorageEntity entity)
        {
            TreeViewIconTypes iconType;
            try
            {
                // A null entity or an unknown entity type falls to the default case and gets the
                // InvalidStatus icon.
                switch (entity?.EntityType)
                {
                    case Storage.EquationEntity.Storage:
                        iconType = TreeViewIconsManager.GetStorageIconType(entity as Equip.DataModel.EquationStorage, false);
                        break;
                    case Storage.EquationEntity.Section:
                        iconType = TreeViewIconsManager.GetSectionIconType(entity as Equip.DataModel.EquationSection);
                        break;
                    case Storage.EquationEntity.Channel:
                        var channel = entity as Equip.DataModel.EquationChannel;
                        iconType = TreeViewIconsManager.GetChannelIconType(channel);
                        break;
                    case Storage.EquationEntity.Condition:
                        iconType = TreeViewIconsManager.GetConditionIconType(entity as Equip.DataModel.EquationCondition);
                        break;
                    default:
                        iconType = TreeViewIconTypes.InvalidStatus;
                        break;
                }
            }
            catch
            {
                // Any exception while the icon type is worked out also falls back to InvalidStatus
                // instead of failing the tooltip or the list build.
                iconType = TreeViewIconTypes.InvalidStatus;
            }

            // Returns the position of the first entry with this icon type; the index is used
            // directly against imageCollection1.
            return this.icons.FindIndex(item => item.Item1 == iconType);
        }

        /// <summary>
        /// Fills the results list with every hit, each drawn as HTML: the entity icon and bold
        /// name, then tagged lines for each other field that contains the query, with every
        /// occurrence highlighted in yellow. It runs under a wait form, logs any exception instead
        /// of showing it, and expands the results group when done.
        /// </summary>
        private void FindAllButton_Click(object sender, EventArgs e)
        {
            if (this.document == null || this.document.TreeList == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.searchString))
            {
                XtraMessageBox.Show(Strings.NothingToSearch, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The wait form stays visible through the query and the list build and is closed on
            // every exit path below.
            splashScreen.ShowWaitForm();
            splashScreen.SetWaitFormCaption(Strings.PleaseWait);
            splashScreen.SetWaitFormDescription(string.Format(Strings.SearchingFor, this.searchString));

            try
            {
                string error = string.Empty;

                // The cached hits are reused when nothing changed since the last search, so
                // repeated clicks do not query the storage again.
                if (this.searchParamsChanged)
                {
                    error = GetSearchResults();
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (splashScreen.IsSplashFormVisible)
                        {
                            splashScreen.CloseWaitForm();
                        } 
                        XtraMessageBox.Show(error, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // From here on the header shows this query even if the user edits the box later.
                findAllSearchString = searchString;

                // With no hits the list is cleared and the header reset to zero before the
                // message, so no earlier results stay on screen.
                if (this.foundUris.Length == 0)
                {
                    if (splashScreen.IsSplashFormVisible)
                    {
                        splashScreen.CloseWaitForm();
                    }
                    this.allResultsListBox.Items.Clear();
                    this.listBoxLayoutGroup.Text = string.Format(Strings.Result0Of1For2, 0, this.allResultsListBox.ItemCount,
                        findAllSearchString);

                    error = string.Format(Strings.NoEquationEntityContaining0WereFoundIn1, this.searchString, ((Equip.DataModel.EquationStorageEntity)this.document.Storage).Name);
                    XtraMessageBox.Show(error, Strings.EquationLibraryEditorName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Entire-text mode highlights case-sensitively; otherwise case is ignored, so
                // "abc" also highlights "ABC".
                var regexOptions = MatchTextCheckBox.Checked == true ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
                // The query is escaped so that characters such as '.', '(' or '*' are matched
                // literally, not as regex syntax.
                var regex = new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(findAllSearchString), regexOptions);

                this.allResultsListBox.Items.Clear();
                for (int i = 0; i < this.foundUris.Count(); ++i)
                {
                    // Each hit is resolved to its entity again; URIs that no longer resolve are
                    // skipped without an item.
                    var entity = Equip.DataModel.EquationStorageEntity.GetInstanceByUri(this.foundUris[i], document.Storage.Provider, document.Core);
                    if (entity != null)
                    {
                        // The image key is the icon's file name, which the list box looks up in
                        // HtmlImages.
                        var iconId = GetEntityIconId(entity);
                        var iconName = this.imageCollection1.Images.Keys[iconId];
                        var text = entity.Name;

                        // Matches are found in the original name, while the replacements below
                        // work on the growing tagged copy.
                        var matches = regex.Matches(entity.Name);
                        if (matches != null && matches.Count > 0)
                        {
                            for (int j = 0; j < matches.Count; ++j)
                            {
                                // offset is how many characters the tags already inserted have
                                // added, which shifts the next match's original index into the
                                // tagged string. For the name "abab" and the query "b", the first
                                // wrap adds 30 characters, so the second match at index 3 is
                                // replaced from index 33; each Replace changes only one match,
                                // starting at that index, so earlier tags are never matched again.
                                var offset = text.Length - entity.Name.Length;
                                text = regex.Replace(text, $"<backcolor=yellow>{matches[j].Value}</backcolor>", 1, matches[j].Index + offset);
                            }
                        }
                        // The icon and the bold name form the first line of every item; the extra
                        // fields follow as <br>-separated lines.
                        text = $"<image={iconName}> <b>{text}</b>";

                        // The description line is added only when the query occurs in it, so items
                        // show just the fields that matched.
                        matches = regex.Matches(entity.Description);
                        if (matches != null && matches.Count > 0)
                        {
                            var description = entity.Description;
                            for (int k = 0; k < matches.Count; ++k)
                            {
                                var offset = description.Length - entity.Description.Length;
                                // The three branches differ only in how a '<' at or just before
                                // the match is handled. A match that starts with '<' gets an extra
                                // '<' right after the opening tag. A match directly after '<' gets
                                // a space before the tag, so "a<b" with the query "b" becomes "a<
                                // <backcolor=yellow>b</backcolor>". All other matches are wrapped
                                // plainly.
                                if (matches[k].Value.StartsWith("<"))
                                {
                                    description = regex.Replace(description, $"<backcolor=yellow><{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                }
                                else if (description.Substring(0, matches[k].Index + offset).EndsWith("<"))
                                {
                                    description = regex.Replace(description, $" <backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                }
                                else
                                {
                                    description = regex.Replace(description, $"<backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                }
                            }

                            var desc = $"[Description] {description}";
                            text = $"{text}<br>{desc}";
                        }

                        // Each entity kind adds its own searchable fields: a section its control
                        // vector name, a channel its unit, data type and permutation type, a
                        // condition its logical expression, equation and linked equation.
                        switch (entity.EntityType)
                        {
                            case Storage.EquationEntity.Section:
                                var section = entity as Equip.DataModel.EquationSection;

                                // Sections without a control vector add nothing here.
                                if (section.SectionControlVector != null)
                                {
                                    matches = regex.Matches(section.SectionControlVector.Name);
                                    if (matches != null && matches.Count > 0)
                                    {
                                        var scvName = section.SectionControlVector.Name;
                                        for (int k = 0; k < matches.Count; ++k)
                                        {
                                            var offset = scvName.Length - section.SectionControlVector.Name.Length;
                                            scvName = regex.Replace(scvName, $"<backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                        }

                                        var scv = $"[SectionControlVector] {scvName}";
                                        text = $"{text}<br>{scv}";
                                    }
                                }
                                break;

                            case Storage.EquationEntity.Channel:
                                var channel = entity as Equip.DataModel.EquationChannel;

                                matches = regex.Matches(channel.Unit);
                                if (matches != null && matches.Count > 0)
                                {
                                    var unit = channel.Unit;
                                    for (int k = 0; k < matches.Count; ++k)
                                    {
                                        var offset = unit.Length - channel.Unit.Length;
                                        unit = regex.Replace(unit, $"<backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                    }

                                    var unitStr = $"[Unit] {unit}";
                                    text = $"{text}<br>{unitStr}";
                                }

                                // Enum fields are matched on their ToString text, so a query can
                                // match a data type or permutation type name.
                                matches = regex.Matches(channel.DataType.ToString());
                                if (matches != null && matches.Count > 0)
                                {
                                    var dataType = channel.DataType.ToString();
                                    for (int k = 0; k < matches.Count; ++k)
                                    {
                                        var offset = dataType.Length - channel.DataType.ToString().Length;
                                        dataType = regex.Replace(dataType, $"<backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                    }

                                    var dataTypeStr = $"[DataType] {dataType}";
                                    text = $"{text}<br>{dataTypeStr}";
                                }

                                matches = regex.Matches(channel.PermutationType.ToString());
                                if (matches != null && matches.Count > 0)
                                {
                                    var permutationType = channel.PermutationType.ToString();
                                    for (int k = 0; k < matches.Count; ++k)
                                    {
                                        var offset = permutationType.Length - channel.PermutationType.ToString().Length;
                                        permutationType = regex.Replace(permutationType, $"<backcolor=yellow>{matches[k].Value}</backcolor>", 1, matches[k].Index + offset);
                                    }

                                    var permutationTypeStr = $"[PermutationType] {permutationType}";
                                    text = $"{text}<br>{permutationTypeStr}";
                                }

                                break;

                            case Storage.EquationEntity.Condition:
                                var condition = entity as Equip.DataModel.EquationCondition;

                                // Expressions and equations use the same '<' handling as the
                                // description.
                                matches = regex.Matches(condition.LogicalExpression);
                                if (matches != null && matches.Count > 0)
                                {
                                    var logicalExpression = condition.LogicalExpression;
                                    for (int k = 0; k < matches.Count; ++k)
                                    {
                                        var offset = logicalExpression.Length - condition.LogicalExpression.Length;
                                        if (matches[k].Value.StartsWith("<"))
                                        {
                                            logicalExpression = regex.Replace(logicalExpression, $"<backcolor=yellow><{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                        else if (logicalExpression.Substring(0, matches[k].Index + offset).EndsWith("<"))
                                        {
                                            logicalExpression = regex.Replace(logicalExpression, $" <backcolor=yellow>{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                        else
                                        {
                                            logicalExpression = regex.Replace(logicalExpression, $"<backcolor=yellow>{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                    }

                                    var logicalExpressionStr = $"[LogicalExpression] {logicalExpression}";
                                    text = $"{text}<br>{logicalExpressionStr}";
                                }

                                matches = regex.Matches(condition.Equation);
                                if (matches != null && matches.Count > 0)
                                {
                                    var eq = condition.Equation;
                                    for (int k = 0; k < matches.Count; ++k)
                                    {
                                        var offset = eq.Length - condition.Equation.Length;

                                        if (matches[k].Value.StartsWith("<"))
                                        {
                                            eq = regex.Replace(eq, $"<backcolor=yellow><{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                        else if (eq.Substring(0, matches[k].Index + offset).EndsWith("<"))
                                        {
                                            eq = regex.Replace(eq, $" <backcolor=yellow>{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                        else
                                        {
                                            eq = regex.Replace(eq, $"<backcolor=yellow>{matches[k].Value}</backcolor>",
                                                1, matches[k].Index + offset);
                                        }
                                    }

                                    var eqStr = $"[Equation] {eq}";
                                    text = $"{text}<br>{eqStr}";
                                }

                                // A linked condition also has its target's equation searched and
                                // shown as a [LinkedTo] line.
                                if (condition.LinkedTo != null)
                                {
                                    matches = regex.Matches(condition.LinkedTo.Equation);
                                    if (matches != null && matches.Count > 0)
                                    {
                                        var eq = condition.LinkedTo.Equation;
                                        for (int k = 0; k < matches.Count; ++k)
                                        {
                                            var offset = eq.Length - condition.LinkedTo.Equation.Length;

                                            if (matches[k].Value.StartsWith("<"))
                                            {
                                                eq = regex.Replace(eq, $"<backcolor=yellow><{matches[k].Value}</backcolor>",
                                                    1, matches[k].Index + offset);
                                            }
                                            else if (eq.Substring(0, matches[k].Index + offset).EndsWith("<"))
                                            {
                                                eq = regex.Replace(eq, $" <backcolor=yellow>{matches[k].Value}</backcolor>",
                                                    1, matches[k].Index + offset);
                                            }
                                            else
                                            {
                                                eq = regex.Replace(eq, $"<backcolor=yellow>{matches[k].Value}</backcolor>",
                                                    1, matches[k].Index + offset);
                                            }
                                        }

                                        var eqStr = $"[LinkedTo] {eq}";
                                        text = $"{text}<br>{eqStr}";
                                    }
                                }
                                break;
                        } // switch

                        // ListItemViewModel.ToString returns this HTML, which the list box renders
                        // because AllowHtmlDraw is on.
                        this.allResultsListBox.Items.Add(new ListItemViewModel(entity, text));
                    } // if (entity)
                }

                // Right after the refill nothing is selected, so the header usually reads "0 of
                // N".
                listBoxLayoutGroup.Text = string.Format(Strings.Result0Of1For2, this.allResultsListBox.SelectedIndex + 1,
                    this.allResultsListBox.ItemCount, findAllSearchString);

                // The list is sized for at most 25 rows of 25 pixels each: 40 hits give 625
                // pixels, 3 hits give 75.
                var lineCount = this.allResultsListBox.ItemCount < 25 ? this.allResultsListBox.ItemCount : 25;
                this.allResultsListBox.Height = lineCount * 25;
                // Stored so that a later collapse and expand brings back this height.
                resultsHeight = this.allResultsListBox.Height;

                // Expanding the group raises GroupExpandChanging, which grows the form by
                // resultsHeight.
                listBoxLayoutGroup.Expanded = true;
            }
            catch (Exception ex)
            {
                // Any failure while querying or building items is written to the core logger only;
                // the list keeps whatever items were added before the failure.
                this.document.Core.Logger.WriteLogMessage(Environment.Logging.LogMessageType.IS_APPLICATION_WORK, Environment.Logging.LogLevel.Error, ex.Message);
            }

            // Closes the wait form on the success and exception paths; the early returns above
            // close it themselves.
            if (splashScreen.IsSplashFormVisible)
            {
                splashScreen.CloseWaitForm();
            }
        }

        /// <summary>
        /// One list entry: the entity that FocusNodeByUri needs and the HTML text the list box
        /// draws.
        /// </summary>
        private class ListItemViewModel
        {
            private Equip.DataModel.EquationStorageEntity entity;
            private string text;

            public ListItemViewModel(Equip.DataModel.EquationStorageEntity entity, string text)
            {
                // Items must carry both an entity and display text; either one missing throws.
                if (entity == null || string.IsNullOrEmpty(text))
                {
                    throw new ArgumentException("Entity and entity text should not be null.");
                }

                this.entity = entity;
                this.text = text;
            }

            public Equip.DataModel.EquationStorageEntity Entity
            {
                get
                {
                    return this.entity;
                }
            }

            /// <summary>
            /// The list box takes its display text from here; falling back to the entity name only
            /// matters if text were empty, which the constructor rejects.
            /// </summary>
            public override string ToString()
            {
                if (!string.IsNullOrEmpty(this.text))
                {
                    return text;
                }

                return this.entity.Name;
            }
        }

        /// <summary>
        /// A double-click on a list item focuses that entity's node in the document, passing the
        /// current query with it.
        /// </summary>
        private void AllResultsListBox_DoubleClick(object sender, EventArgs e)
        {
            var listbox = sender as DevExpress.XtraEditors.ListBoxControl;
            if (listbox == null)
            {
                return;
            }

            var item = listbox.SelectedItem as ListItemViewModel;

            if (item == null)
            {
                return;
            }

            document.FocusNodeByUri(item.Entity.Uri, this.searchString);
        }
    }
}
