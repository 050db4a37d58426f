/*
 * Exports a chosen subset of channels from an equation library to an XML file. SyncMarkedChannels
 * records the selected channel IDs, and DisplayForm then asks for a target file. It collects the
 * library sections those IDs belong to, builds the XML in memory and writes it. Build and write
 * errors are shown in a message box.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;

    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.TestData.DataModel;

    public class ELSnippetViewModel
    {
        /// <summary>
        /// Each ID names a section and a channel joined by the section separator; the part before
        /// the first separator names the section.
        /// </summary>
        private List<String> selectedChannelIDs = new List<string>();

        public ELSnippetViewModel(EquationStorage sourceLibrary)
        {
            // A null library is refused here, so later section lookups can rely on it.
            this.SourceLibrary = sourceLibrary ?? throw new ArgumentNullException(nameof(sourceLibrary), nameof(ELSnippetViewModel));
        }

        public EquationStorage SourceLibrary{get;}

        /// <summary>
        /// Replaces the selection with the given IDs, without duplicates. Null or empty input
        /// clears the selection.
        /// </summary>
        public void SyncMarkedChannels(List<String> channelIds)
        {
            this.selectedChannelIDs.Clear();
            if (channelIds == null || channelIds.Count == 0)
            {
                return;
            }

            this.selectedChannelIDs.AddRange(channelIds.Distinct());
        }

        public void DisplayForm(XtraForm parentForm)
        {
            // Returns early if the dialog is cancelled or no file is chosen, before any sections
            // are gathered.
            SaveLibraryForm slf = new SaveLibraryForm(null);
            if (slf.ShowDialog(parentForm) == DialogResult.Cancel || string.IsNullOrWhiteSpace(slf.File))
                return;

            HashSet<string> relatedSections = new HashSet<string>();

            //Get Section IDs of all selected Channels, place them into 'relatedSections'
            foreach (var item in this.selectedChannelIDs)
            {
                // Split always returns at least one element, so an ID with no separator is taken
                // whole as its section name.
                string[] fields = item.Split(new char[] { Constants.EL.Separators.SectionAndChannel });

                if (fields.Length >= 1)
                {
                    relatedSections.Add(fields[0]);
                }
            }

            //Get EquationSections from the source equation library.
            var sectionsToExport = new List<EquationSection>();
            // Only sections named by some selected ID are passed on; the full ID list still goes
            // to the builder to pick channels within them.
            foreach (EquationSection s in this.SourceLibrary.Sections)
                if(relatedSections.Contains(s.Name))
                    sectionsToExport.Add(s);
                
            //Generate EL XML
            string error = new CalcSetXMLBuilder().BuildELInMemory(sectionsToExport, this.selectedChannelIDs, out var xml);
            // A non-empty error string from the builder stops the export before any file is
            // touched.
            if (!string.IsNullOrWhiteSpace(error))
            {
                XtraMessageBox.Show(error, Strings.Error, MessageBoxButtons.OK);
                return;
            }

            //write to file
            try
            {
                // WriteAllText replaces an existing file; I/O failures are reported to the user
                // instead of being thrown.
                File.WriteAllText(slf.File, xml);
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(e.Message, Strings.Error, MessageBoxButtons.OK);
                return;
            }
        }
    }
}
