using System;
using System.Collections.Generic;
using System.Linq;

using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Edit state for one calculation set. It holds the calculation roots and export channels, with
    /// IDs that are missing from the source library filtered out into NotFoundChannels.
    /// </summary>
    public class CalcSetViewModel
    {
        private List<String> sourceCalcRoots;
        private List<OutputChannel> sourceExportChannels;

        /// <summary>
        /// A null sourceCalcSet means a new calculation set. In that case both source lists are
        /// empty, and SyncMarkedChannels uses that emptiness to decide whether to sort.
        /// </summary>
        public CalcSetViewModel(EquationStorage sourceCalcSet, String calcsetName, EquationStorage sourceLibrary)
        {
            this.CalcSetName = calcsetName;
            this.SourceLibrary = sourceLibrary;

            this.NotFoundChannels = new List<string>();
            this.CalculationRoots = new List<string>();
            this.ExportChannels = new List<OutputChannel>();

            //Not creating new calc set
            if (sourceCalcSet != null)
            {
                //Get calc roots, output channels, filter out the channel names that couldn't be found
                this.sourceCalcRoots = new List<string>(sourceCalcSet.CalculationRootChannels);
                this.InitCalculationRoots();

                this.sourceExportChannels = new List<OutputChannel>(sourceCalcSet.OutputChannels);
                this.InitOutputChannels();
            }
            else
            {
                this.sourceCalcRoots = new List<string>();
                this.sourceExportChannels = new List<OutputChannel>();
            }
        }

        public String CalcSetName { get; }
        public List<String> CalculationRoots { get; }
        public List<OutputChannel> ExportChannels { get; }

        public EquationStorage SourceLibrary { get; }
        public List<String> NotFoundChannels { get; }

        /// <summary>
        /// Add missing channel ids directly into the viewmodel when new channels are added into calc set.
        /// </summary>
        public void SyncMarkedChannels(List<String> channelIds)
        {
            if (channelIds == null || channelIds.Count == 0)
            {
                return;
            }

            List<string> removedRoots = new List<string>();
            List<OutputChannel> removedExports = new List<OutputChannel>();

            //Deselecting any requires to remove them first, making sure the database is always sorted.

            //repoll for removed calc roots
            foreach (String crt in this.CalculationRoots)
            {
                if (!channelIds.Contains(crt) && !removedRoots.Contains(crt))
                {
                    removedRoots.Add(crt);
                }
            }

            //repoll for removed export roots
            foreach (OutputChannel oc in this.ExportChannels)
            {
                // Export keys are built as "Section:Channel" so they match the IDs in channelIds.
                // This assumes the section/channel separator is ':'.
                string ocKey = oc.Section + ":" + oc.Channel;
                if (!channelIds.Contains(ocKey) && !removedExports.Contains(oc))
                {
                    removedExports.Add(oc);
                }
            }

            //Remove calc roots
            foreach (string item in removedRoots)
            {
                if (this.CalculationRoots.Contains(item))
                {
                    this.CalculationRoots.Remove(item);
                }
            }

            //Remove export roots
            foreach (OutputChannel item in removedExports)
            {
                if (this.ExportChannels.Contains(item))
                {
                    this.ExportChannels.Remove(item);
                }
            }

            
            //iterate channel IDs again and add new channels back in
            foreach (var id in channelIds)
            {
                //Not found in exports, export has toggle property
                if (this.ExportChannels.Find(c => c.ChannelIndentifier.Equals(id)) == null && !this.CalculationRoots.Contains(id))
                {
                    this.CalculationRoots.Add(id);

                    EquationChannel gotChannel = id.GetChannelByName(this.SourceLibrary);
                    if (gotChannel != null)
                    {
                        this.ExportChannels.Add(new OutputChannel(id, gotChannel.DataType, gotChannel.Unit, gotChannel.PermutationType));
                    }
                }
            }

            //For the new database, sort it.
            if (this.sourceCalcRoots.Count == 0 && this.sourceExportChannels.Count == 0)
            {
                this.CalculationRoots.Sort();
                this.ExportChannels.Sort((a,b) => String.Compare(a.ChannelIndentifier, b.ChannelIndentifier));
            }
            
        }

        /// <summary>
        /// Initialize calc roots and filter out any that cannot be found.
        /// </summary>
        private void InitCalculationRoots()
        {
            // Blank names are skipped. Names that do not resolve in SourceLibrary go once into
            // NotFoundChannels and are not kept as roots.
            this.CalculationRoots.Clear();

            foreach (var channelName in this.sourceCalcRoots)
            {
                if (String.IsNullOrWhiteSpace(channelName))
                {
                    continue;
                }

                //Exist
                if (channelName.GetChannelByName(this.SourceLibrary) != null)
                {
                    this.CalculationRoots.Add(channelName);
                }
                else //non existed, record it
                {
                    if (!this.NotFoundChannels.Contains(channelName))
                    {
                        this.NotFoundChannels.Add(channelName);
                    }
                }
            }
        }

        /// <summary>
        /// Initialise export channels and filter out any that were missing
        /// </summary>
        private void InitOutputChannels()
        {
            // Null entries and entries with blank IDs are dropped. Entries that do not resolve are
            // recorded once in NotFoundChannels, which is shared with the missing roots.
            this.ExportChannels.Clear();

            foreach (var outputChannel in this.sourceExportChannels)
            {
                if (outputChannel == null || String.IsNullOrWhiteSpace(outputChannel.ChannelIndentifier))
                {
                    continue;
                }

                //Exist
                if (outputChannel.ChannelIndentifier.GetChannelByName(this.SourceLibrary) != null)
                {
                    this.ExportChannels.Add(outputChannel);
                }
                else
                {
                    if (!this.NotFoundChannels.Contains(outputChannel.ChannelIndentifier))
                    {
                        this.NotFoundChannels.Add(outputChannel.ChannelIndentifier);
                    }
                }
            }
        }

    }
}
