/*
 * Extension methods on MappingFileModel that read channel information for a mapping. They group
 * channels by section into all, import and export sets, collect vectors from DAT artifacts, and
 * read one channel's values from the last saved permutations, the equation storage or external DAT
 * files. The value readers return an empty array, not null, when they find nothing. Failures in
 * section grouping and channel lookup are logged, not thrown.
 */
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public static class MappingFileModelExtensions
    {
        /// <summary>
        /// Each out dictionary maps a section name to an inner dictionary whose keys are full
        /// channel ids and whose values are all null, so the inner dictionaries act as sets.
        /// Returns an empty string on success or a localized message on failure; after a failure
        /// the dictionaries may be partly filled.
        /// </summary>
        public static string GetInputExportSections(this MappingFileModel model,
                                                                out Dictionary<string, Dictionary<string, object>> allSections,
                                                                out Dictionary<string, Dictionary<string, object>> importSections,
                                                                out Dictionary<string, Dictionary<string, object>> exportSections)
        {
            var errorMessage = string.Empty;
            allSections = new Dictionary<string, Dictionary<string, object>>();
            importSections = new Dictionary<string, Dictionary<string, object>>();
            exportSections = new Dictionary<string, Dictionary<string, object>>();

            try
            {
                // Regular channel ids are split at every colon and only the first two parts are
                // used, so "Engine:Speed" gives section "Engine" and channel "Speed".
                foreach (var channelInfo in model.RegularChannels)
                {
                    // ChannelId -> "SectionName:ChannelName"
                    var channelIdParts = channelInfo.Item1.Split(':');
                    var sectionPart = channelIdParts[0];
                    var channelPart = channelIdParts[1];

                    // Add all channels
                    if (!allSections.ContainsKey(sectionPart))
                    {
                        allSections.Add(sectionPart, new Dictionary<string, object>());
                    }
                    // Dictionary.Add throws on a repeated channel id, and the catch below turns
                    // that into the returned error message.
                    allSections[sectionPart].Add(channelInfo.Item1, null);
                    // Add import channels
                    if (channelInfo.Item2)
                    {
                        // A true Item2 also puts the channel into the import group.
                        if (!importSections.ContainsKey(sectionPart))
                        {
                            importSections.Add(sectionPart, new Dictionary<string, object>());
                        }
                        importSections[sectionPart].Add(channelInfo.Item1, null);
                    }
                    // Add export channels
                    if (model.EquationStorage.IsCalcSet)
                    {
                        // Export membership applies only to calc sets and needs an output channel
                        // whose section and channel both match exactly, with case counted.
                        if (model.EquationStorage.OutputChannels.Where(c =>
                                   string.Equals(c.Section, sectionPart) && string.Equals(c.Channel, channelPart)).FirstOrDefault() != null)
                        {
                            if (!exportSections.ContainsKey(sectionPart))
                            {
                                exportSections.Add(sectionPart, new Dictionary<string, object>());
                            }
                            exportSections[sectionPart].Add(channelInfo.Item1, null);
                        }
                    }
                }
                foreach (var channelInfo in model.PatternedChannels)
                {
                    // ChannelId -> "SectionName:ChannelName"
                    var channelIdParts = channelInfo.Item1.Split(new char[] { ':' }, 2);
                    // Patterned ids are split at the first colon only, so the channel part keeps
                    // any further colons: "Engine:A:B" gives section "Engine" and channel "A:B".
                    var sectionPart = channelIdParts[0];
                    var channelPart = channelIdParts[1];

                    // Add all channels
                    if (!allSections.ContainsKey(sectionPart))
                    {
                        allSections.Add(sectionPart, new Dictionary<string, object>());
                    }
                    allSections[sectionPart].Add(channelInfo.Item1, null);
                    // Add import channels
                    if (channelInfo.Item2)
                    {
                        if (!importSections.ContainsKey(sectionPart))
                        {
                            importSections.Add(sectionPart, new Dictionary<string, object>());
                        }
                        importSections[sectionPart].Add(channelInfo.Item1, null);
                    }
                    // Add export channels
                    if (model.EquationStorage.IsCalcSet)
                    {
                        if (model.EquationStorage.OutputChannels.Where(c =>
                                   string.Equals(c.Section, sectionPart) && string.Equals(c.Channel, channelPart)).FirstOrDefault() != null)
                        {
                            if (!exportSections.ContainsKey(sectionPart))
                            {
                                exportSections.Add(sectionPart, new Dictionary<string, object>());
                            }
                            exportSections[sectionPart].Add(channelInfo.Item1, null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as an id without a colon that leaves channelIdParts[1] out
                // of range, stops the grouping; the reason is only logged, and callers get the
                // general message.
                errorMessage = Strings.CouldNotGetSectionsForImportExport;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.General, LogLevel.Error, String.Format("{0} Reason: {1}", Strings.CouldNotGetSectionsForImportExport, e.Message));
            }

            return errorMessage;
        }

        public static VectorInfo[] GetVectors(this MappingFileModel model)
        {
            Tuple<VectorInfo, string, ImportDatFileInfo>[] datArtifacts;
            // ListDatArtifacts fills an array of tuples for the model's vector names, and only the
            // VectorInfo of each tuple is returned.
            model.ListDatArtifacts(model.VectorNames, out datArtifacts);
            return datArtifacts.Select(r => r.Item1).ToArray();
        }

        public static string[] ReadLastSavedValues(this MappingFileModel model, string channelId)
        {
            // If no key matches, the default pair has a null Value, and an empty array is returned.
            return model.MappingPermutationValues.Where(v => string.Equals(v.Key, channelId)).FirstOrDefault().Value?.ToArray() ?? new string[] { };
        }

        public static string[] ReadEquationStorageValues(this MappingFileModel model, string channelId)
        {
            var returnedErrorMessage = string.Empty;
            var returnedChannelValues = new Dictionary<string, string>();

            // For an unknown channel the error is logged and an empty array is returned.
            var channel = ELReusableOperations.GetChannelByName(channelId, model.EquationStorage);
            if (channel == null)
            {
                returnedErrorMessage = string.Format(Strings.NoChannel0InStorage1, channelId, model.EquationStorage.Name);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.General, LogLevel.Error, returnedErrorMessage);
                return new string[] { };
            }

            // Key of the form "Section:Channel", built from the found channel's own section and
            // name.
            var channelName = $"{channel.Section.Name}:{channel.Name}";

            // Single simple equation
            if (!channel.IsDependent && channel.Conditions.Count == 1 && channel.Conditions[0].Conditions.Count == 0)
            {
                // Only a Default or None condition with a non-blank equation is collected.
                // Dependent channels and channels with several or nested conditions are skipped by
                // the check above.
                if (channel.Conditions[0].ConditionType == EquationConditionType.Default ||
                    channel.Conditions[0].ConditionType == EquationConditionType.None)
                {
                    if (!returnedChannelValues.ContainsKey(channelName) && !String.IsNullOrWhiteSpace(channel.Conditions[0].Equation))
                    {
                        returnedChannelValues.Add(channelName, channel.Conditions[0].Equation);
                    }
                }
            }

            return new string[] { };
        }

        public static string[] ReadExternalDataValues(this MappingFileModel model, string channelName)
        {
            var valueString = string.Empty;
            // The first DAT file that lists the channel as a property is asked for its value, and
            // a blank return from GetPropertyValue counts as success. If no file matches, the ?.
            // yields null, but valueString stays empty, so the check fails and the vectors are
            // tried next.
            if (string.IsNullOrWhiteSpace(model.DatFileNames.Where(n => n.PropertyNames.Contains(channelName)).FirstOrDefault()?
                .GetPropertyValue(channelName, out valueString)) &&
                !string.IsNullOrWhiteSpace(valueString))
            {
                return new string[] { valueString };

            }
            var valuesArray = (string[])null;
            // Next, the first DAT file that holds a vector whose FindName matches is asked for
            // that vector's values; again a blank return counts as success, and the array must not
            // be null.
            if (string.IsNullOrWhiteSpace(model.DatFileNames.Where(n => n.Vectors.Where(v => v.FindName(channelName)).FirstOrDefault() != null).FirstOrDefault()?
                .GetVectorValues(channelName, out valuesArray)) && valuesArray != null)
            {
                return valuesArray;
            }

            // Neither properties nor vectors gave a value.
            return new string[] { };
        }
    }
}
