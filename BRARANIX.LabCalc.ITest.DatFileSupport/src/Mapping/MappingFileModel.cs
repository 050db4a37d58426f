/*
 * Keeps an editable list of mappings between equation-storage channels, named "Section:Channel",
 * and the properties or vectors of imported data files, and reads and writes that list as a .map
 * XML file. LoadDatFileInfo and LoadLabCalcInfo first fill the lookup lists that CreateMapping,
 * ListLabCalcChannels, GetMappingTraces and GetMappingMismatches check names against;
 * LoadLabCalcInfo also expands patterned channels through PermutePatternedChannel into generated
 * channel ids. Load replaces the mappings from a file and merges pattern arguments into the same
 * lists, Save writes them back, and ValidateMappingFile checks a file by itself without touching
 * any instance. Most operations report problems as localized message strings, with an empty string
 * meaning success, and turn caught exceptions into such messages. Edits set a changed flag that
 * only a successful Save clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using static BRARANIX.LabCalc.Environment.Logging.LogMessageType;
using BRARANIX.LabCalc.TestData.Transformation.UnitProviderITest;

namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    /// <summary>
    /// One instance holds the lookup data of one storage and one set of data files together with
    /// the mapping items built on them. The data-file lookups and the storage lookups are filled by
    /// separate calls, so either side can be reloaded without rebuilding the other, and the mapping
    /// items survive both reloads.
    /// </summary>
    public class MappingFileModel
    {
        /// <summary>
        /// Set only by LoadLabCalcInfo. Channel lookups through ELReusableOperations and the
        /// messages that quote storage.Name read it, so those paths expect LoadLabCalcInfo to have
        /// run first.
        /// </summary>
        EquationStorage storage;
        /// <summary>
        /// Distinct vector names across all loaded data files, in first-seen order.
        /// GetMappingTraces and GetMappingMismatches test DatName against this list with
        /// case-sensitive Contains.
        /// </summary>
        List<string> vectorNamesValue = new List<string>();
        /// <summary>
        /// Property name to the data file that declares it. The default string comparer is used, so
        /// lookups by key are case-sensitive, and when several files declare the same name the last
        /// file in the array wins.
        /// </summary>
        Dictionary<string, ImportDatFileInfo> propertyNamesValue = new Dictionary<string, ImportDatFileInfo>();
        /// <summary>
        /// Section names appended by LoadLabCalcInfo; the LabCalcSectionName branch of
        /// GetMappingMismatches checks the text before the first ':' of each map item against it.
        /// </summary>
        List<string> sectionsValue = new List<string>();
        /// <summary>
        /// The array passed to the last successful LoadDatFileInfo, held as a list and exposed
        /// again as DatFileNames.
        /// </summary>
        List<ImportDatFileInfo> importDatFiles = new List<ImportDatFileInfo>();
        /// <summary>
        /// Non-patterned channels as ("Section:Channel", is-input flag from IsInputChannel).
        /// CreateMapping accepts only ids found here or among the generated channels.
        /// </summary>
        List<Tuple<string, bool>> regularChannelsValue = new List<Tuple<string, bool>>();
        /// <summary>
        /// Patterned channels as (id, is-input flag, flag set from the permutation outcome in
        /// LoadLabCalcInfo). Mapping an id found here is reported as not allowed.
        /// </summary>
        List<Tuple<string, bool, bool>> patternedChannelsValue = new List<Tuple<string, bool, bool>>();
        /// <summary>
        /// Pattern argument id to its value list. LoadLabCalcInfo fills a list only while it is
        /// empty, Load overwrites lists from the file's arg elements, and Save writes every
        /// non-empty list under patargs.
        /// </summary>
        Dictionary<string, List<string>> mappingPermuteValuesValue = new Dictionary<string, List<string>>();
        /// <summary>
        /// Channels generated from patterns as (generated id, id of the patterned channel it came
        /// from, argument name/value pairs). PermutePatternedChannel and Load are the only writers.
        /// </summary>
        List<Tuple<string, string, KeyValuePair<string, string>[]>> permutedChannelsValue = new List<Tuple<string, string, KeyValuePair<string, string>[]>>();
        /// <summary>
        /// Each vector to the data file it was last seen in; key equality is whatever VectorInfo
        /// defines.
        /// </summary>
        Dictionary<VectorInfo, ImportDatFileInfo> vectorInfos = new Dictionary<VectorInfo, ImportDatFileInfo>();
        /// <summary>
        /// Built from a connection string by LoadUnitProviders; GetMappingTraces uses it to check
        /// DatUnit on export.
        /// </summary>
        IUnitProvider itestUnitProviderValue;
        /// <summary>
        /// Given to LoadUnitProviders and may be null; GetMappingTraces uses it to check
        /// LabCalcUnit on import and warns instead when it is null.
        /// </summary>
        IUnitProvider labCalcUnitProviderValue;
        /// <summary>
        /// The mapping items. CreateMapping and Load keep LabCalcName and DatName each unique
        /// across the list, compared without case.
        /// </summary>
        List<MapItem> labCalcMaps = new List<MapItem>();
        /// <summary>
        /// Set by every edit of the mappings or the description and cleared only after Save has
        /// written the file.
        /// </summary>
        bool isChanged = false;
        /// <summary>
        /// Never null: the field starts empty and the setter stores empty for null.
        /// </summary>
        string mapFileDescription = string.Empty;

        /// <summary>
        /// A new instance starts with empty lists and no storage; nothing is loaded until
        /// LoadDatFileInfo, LoadLabCalcInfo, Load or LoadUnitProviders is called.
        /// </summary>
        public MappingFileModel()
        {
        }
        /// <summary>
        /// Each of these properties builds a new array on every read, so callers get a snapshot and
        /// changing the array does not change the model; the elements themselves are the ones the
        /// model holds.
        /// </summary>
        public string[] VectorNames => vectorNamesValue.ToArray();
        /// <summary>
        /// Keys come out in the dictionary's enumeration order, not sorted.
        /// </summary>
        public string[] PropertyNames => propertyNamesValue.Keys.ToArray();

        public ImportDatFileInfo[] DatFileNames => importDatFiles.ToArray();

        public Tuple<string, bool>[] RegularChannels => regularChannelsValue.ToArray();
        public Tuple<string, bool, bool>[] PatternedChannels => patternedChannelsValue.ToArray();
        public Tuple<string, string, KeyValuePair<string, string>[]>[] PermutedChannels => permutedChannelsValue.ToArray();
        public string[] Sections => sectionsValue.ToArray();
        public EquationStorage EquationStorage => storage;
        public IUnitProvider LabCalcUnitProvider => labCalcUnitProviderValue;
        public IUnitProvider ITestUnitProvider => itestUnitProviderValue;
        public MapItem[] MappingItems => labCalcMaps.ToArray();
        public KeyValuePair<string, List<string>>[] MappingPermutationValues => mappingPermuteValuesValue.ToArray();
        public bool IsChanged => isChanged;
        /// <summary>
        /// The getter hides the null case; the backing field can't be null anyway because of the
        /// setter below.
        /// </summary>
        public string MapFileDescription
        {
            get
            {
                if (string.IsNullOrEmpty(mapFileDescription))
                { return string.Empty; }
                else
                { return mapFileDescription; }
            }
            set
            {
                // Equals is ordinal and case-sensitive, and the old flag is OR-ed in so a pending
                // change is never lost. For example, setting "A" over "A" leaves the flag as it
                // was, while setting "B" over "A" makes it true.
                isChanged = !mapFileDescription.Equals(value) || isChanged;
                mapFileDescription = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds the property and vector lookups from the given files, replacing what an earlier
        /// call loaded rather than merging with it. Returns an empty string on success, a message
        /// for a null or empty array, or the text of any exception thrown while reading the files.
        /// </summary>
        public string LoadDatFileInfo(ImportDatFileInfo[] datFiles)
        {
            if (datFiles == null || datFiles.Length == 0)
            { return Strings.ListOfInputDataFilesIsEmpty; }
            try
            {
                // The file list is replaced before the lookups are cleared, so if reading a file
                // throws, DatFileNames already shows the new files while the lookups hold only the
                // files read before the failure.
                importDatFiles = datFiles.ToList();

                // All three lookups are cleared so names from files of an earlier call cannot
                // linger alongside the new ones.
                propertyNamesValue.Clear();
                vectorInfos.Clear();
                vectorNamesValue.Clear();
                foreach (var item in datFiles)
                {
                    foreach (var p in item.PropertyNames)
                    {
                        // A name seen in an earlier file is reassigned, so the last file wins.
                        // With files A and B both declaring "Temp", "Temp" ends up pointing to B.
                        if (!propertyNamesValue.ContainsKey(p))
                        { propertyNamesValue.Add(p, item); }
                        else
                        {
                            propertyNamesValue[p] = item;
                        }
                    }
                    foreach (var v in item.Vectors)
                    {
                        // Remove followed by Add replaces the stored key object as well as the
                        // value, whereas an indexer assignment would keep the first VectorInfo
                        // instance as the key. The key that FindName is later called on is
                        // therefore the one from the last file.
                        if (!vectorInfos.ContainsKey(v))
                        { vectorInfos.Add(v, item); }
                        else
                        {
                            vectorInfos.Remove(v);
                            vectorInfos.Add(v, item);
                        }
                        // The name list stays free of duplicates even though several VectorInfo
                        // keys can share one name.
                        if (!vectorNamesValue.Contains(v.Name))
                        { vectorNamesValue.Add(v.Name); }
                    }
                }
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }

        /// <summary>
        /// Resolves data-file names to properties and vectors. The returned messages line up
        /// one-to-one with datNames, an empty string meaning found, but result does not: one name
        /// can add two entries when it is both a property and a vector, and a name that is not
        /// found adds none. For ["P","V","X"], where P is a property, V a vector and X unknown,
        /// result holds 2 entries and the messages are ["", "", not-found message].
        /// </summary>
        public string[] ListDatArtifacts(string[] datNames, out Tuple<VectorInfo, string, ImportDatFileInfo>[] result)
        {
            if (datNames == null || datNames.Length == 0)
            {
                result = new Tuple<VectorInfo, string, ImportDatFileInfo>[0];
                return new string[0];
            }

            List<string> errors = new List<string>();
            var list = new List<Tuple<VectorInfo, string, ImportDatFileInfo>>();

            foreach (var name in datNames)
            {
                try
                {
                    // This is an exact, case-sensitive key match because the dictionary uses the
                    // default comparer. A property entry carries a null VectorInfo and the name,
                    // so callers can tell the two kinds apart.
                    var propAsKeyResult = propertyNamesValue.ContainsKey(name) ? name : string.Empty;
                    if (!string.IsNullOrEmpty(propAsKeyResult))
                    { list.Add(new Tuple<VectorInfo, string, ImportDatFileInfo>(null, propAsKeyResult, propertyNamesValue[propAsKeyResult])); }

                    // Vector matching is left to VectorInfo.FindName, and the first matching key
                    // in dictionary enumeration order is taken. A vector entry carries an empty
                    // string in place of the property name.
                    var vectAsKeyResult = vectorInfos.Keys.Where(k => k.FindName(name)).FirstOrDefault();
                    if (vectAsKeyResult != null)
                    { list.Add(new Tuple<VectorInfo, string, ImportDatFileInfo>(vectAsKeyResult, string.Empty, vectorInfos[vectAsKeyResult])); }

                    if (string.IsNullOrEmpty(propAsKeyResult) && vectAsKeyResult == null)
                    { errors.Add(string.Format(Strings.PropOrVect0NotFound, name)); }
                    else
                    { errors.Add(string.Empty); }
                }
                catch (Exception ex) { errors.Add(ex.Message); }
            }
            result = list.ToArray();
            return errors.ToArray();
        }

        /// <summary>
        /// Reads every section and channel of the storage, sorts channels into regular and
        /// patterned lists, and for each patterned channel gathers argument values from the
        /// storage, expands the pattern into generated ids and records the value lists per
        /// argument. Permutation errors go to the storage's logger rather than into the result, so
        /// an empty return means the walk finished, not that every pattern expanded.
        /// </summary>
        public string LoadLabCalcInfo(EquationStorage equationStorage)
        {
            if (equationStorage == null)
            { return Strings.RefToStorageCannotBeNull; }

            // The storage is swapped in before the walk, so even if the walk fails later, later
            // lookups already use the new storage.
            storage = equationStorage;

            // The three channel lists are rebuilt from the new storage, but
            // mappingPermuteValuesValue is kept. Because its lists are only filled while empty,
            // argument values already read from a map file win over the storage's defaults.
            regularChannelsValue.Clear();
            patternedChannelsValue.Clear();
            permutedChannelsValue.Clear();
            try
            {
                foreach (var section in this.storage.Sections)
                {
                    sectionsValue.Add(section.Name);
                    foreach (var channel in section.Channels)
                    {
                        // Builds the "Section:Channel" id that every list, map item and split on
                        // ':' in this class relies on; for example section "S1" and channel "Temp"
                        // give "S1:Temp".
                        var slName = $"{channel.Section.Name}:{channel.Name}";
                        if (!channel.IsPatterned)
                        { regularChannelsValue.Add(new Tuple<string, bool>(slName, IsInputChannel(channel))); }
                        if (channel.IsPatterned)
                        {
                            var isPatternedChErr = false;
                            // The returned message is not checked. On failure argValues comes back
                            // empty, and then the counts compared below differ unless the channel
                            // has no identifiers at all.
                            GetPatternValuesFromStorage(slName, out var argValues);
                            // The pattern is expanded only when the storage supplied a value list
                            // for as many pattern channels as the channel has identifiers.
                            if (channel.PatternChannelsIdentifier.Count == argValues.Count)
                            {
                                // The value lists are copied to arrays because
                                // PermutePatternedChannel takes name/array pairs.
                                var argValuesList = new List<KeyValuePair<string, string[]>>();
                                foreach (var item in argValues)
                                {
                                    argValuesList.Add(new KeyValuePair<string, string[]>(item.Key, item.Value.ToArray()));
                                }
                                // Besides returning messages, this call rewrites the generated
                                // entries for slName in permutedChannelsValue and refreshes any
                                // map items that already use the generated ids.
                                var resultsOfPermutation = PermutePatternedChannel(slName,
                                                                                    argValuesList.ToArray(),
                                                                                    channel.PermutationType,
                                                                                    out var permCh);
                                // An empty message array means the permutation reported no
                                // problem; only in that case is the third flag of the patterned
                                // entry set to true.
                                if (resultsOfPermutation.Length == 0)
                                {
                                    isPatternedChErr = true;
                                    foreach (var chId in permCh)
                                    {
                                        var permitem = permutedChannelsValue
                                                    .Where(c => c.Item1.Equals(chId))
                                                    .FirstOrDefault();
                                        var isRegularChAlreadyInList = permutedChannelsValue
                                                    .Where(c => c.Item1.Equals(chId))
                                                    .FirstOrDefault();

                                        if (permitem != null && isRegularChAlreadyInList == null)
                                        {
                                            permutedChannelsValue.Add(new Tuple<string, string, KeyValuePair<string, string>[]>
                                                (
                                                    permitem.Item1,
                                                    permitem.Item2,
                                                    permitem.Item3.ToArray()
                                                ));
                                        }
                                    }
                                }
                                else
                                {
                                    // Each message is logged with the channel id in front, and the
                                    // walk goes on with the next channel instead of stopping.
                                    foreach (var res in resultsOfPermutation)
                                    {
                                        storage.Core.Logger.WriteStdError(string.Format(Strings.ErrWhilePermutePatCh0, slName) + " " + res);
                                    }
                                }
                            }

                            // Every identifier gets an entry, even when the storage has no values
                            // for it, so the arguments are known to the model.
                            foreach (var argIdName in channel.PatternChannelsIdentifier)
                            {
                                if (!mappingPermuteValuesValue.ContainsKey(argIdName))
                                {
                                    mappingPermuteValuesValue.Add(argIdName, new List<string>());
                                }

                                // A list is filled only while still empty. For example, if a map
                                // file already set "T" to [1,2], the storage's values for "T" are
                                // ignored.
                                if ((mappingPermuteValuesValue[argIdName] != null) &&
                                    (mappingPermuteValuesValue[argIdName].Count == 0)
                                   )
                                {
                                    if (argValues.ContainsKey(argIdName))
                                    {
                                        mappingPermuteValuesValue[argIdName] = argValues[argIdName];
                                    }
                                }
                            }
                            // The patterned channel is recorded whether or not its expansion
                            // succeeded, so the check in CreateMapping still rejects it.
                            patternedChannelsValue.Add(new Tuple<string, bool, bool>(slName, IsInputChannel(channel), isPatternedChErr));
                        }
                    }
                }
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }

        /// <summary>
        /// Expands one patterned channel over every combination of argument values and replaces the
        /// generated entries that came from it. ExpressionParser.Permute supplies the new ids with
        /// their argument pairs; an id that collides with a regular channel is reported and
        /// skipped, and map items already using a new id are updated. The returned array holds the
        /// collision messages, or a single message when Permute fails; permutedChannels holds the
        /// distinct ids actually recorded.
        /// </summary>
        public string[] PermutePatternedChannel(string patternedLabCalcChannel,
                                                KeyValuePair<string, string[]>[] patternArguments,
                                                PatternPermutationType permutation,
                                                out string[] permutedChannels)
        {
            var errors = new List<string>();

            var channelToPermute = patternedLabCalcChannel;
            var args = new List<KeyValuePair<string, string>>();

            var newPermitationChannelsName = new List<string>();
            // The out value starts as an empty array so every early return leaves it set.
            permutedChannels = newPermitationChannelsName.ToArray();

            foreach (var arg in patternArguments)
            {
                // One argument with no values is enough to drop every generated entry of this
                // pattern and return with no messages and no ids, even when the other arguments do
                // have values.
                if (arg.Value.Length == 0)
                {
                    //RU: Выбросить то что сейчас внесено в ренжи так как пользователь сбросил паттерн
                    var forDelete = permutedChannelsValue.Where(i => i.Item2.Equals(patternedLabCalcChannel, StringComparison.OrdinalIgnoreCase)).ToList();
                    foreach (var c in forDelete)
                    {
                        permutedChannelsValue.Remove(c);
                    }
                    return new string[0];
                }
                // Flattens the lists into name/value pairs so that ToLookup can group them again.
                // For example, T=[a,b] and P=[x] become (T,a), (T,b), (P,x), which the lookup
                // turns back into T→a,b and P→x with the order kept.
                foreach (var val in arg.Value)
                {
                    args.Add(new KeyValuePair<string, string>(arg.Key, val));  
                }
            }

            var permMap = args.ToLookup(i => i.Key, i => i.Value);

            // When the storage has no channel with this name, nothing is changed and both the
            // messages and permutedChannels stay empty.
            if (ELReusableOperations.GetChannelByName(channelToPermute, storage) != null)
            {
                var res = ExpressionParser.Permute(
                                                            channelToPermute,
                                                            permMap,
                                                            permutation,
                                                            this.storage.Core,
                                                            out var newVarNames,
                                                            out var newVarEquation
                                                      );
                // A Permute error returns before the old generated entries are removed, so the
                // previous expansion stays in place.
                if (!string.IsNullOrEmpty(res))
                {
                    return new string[] { string.Format(Strings.ErrPemutingCh01, channelToPermute, res) };
                }

                //RU: Отчистить записи в permutedChannelsValue перед пермуттацией!
                var forDelete = permutedChannelsValue.Where(i => i.Item2.Equals(patternedLabCalcChannel, StringComparison.OrdinalIgnoreCase)).ToList();
                foreach (var c in forDelete)
                {
                    permutedChannelsValue.Remove(c);
                }


                foreach (var name in newVarNames)
                {
                    var permitem = new Tuple<string, string, KeyValuePair<string, string>[]>
                            (
                                name.Key,
                                channelToPermute,
                                name.Value.ToArray()
                            );

                    // A generated id that matches a regular channel, ignoring case, would be
                    // ambiguous in the mappings, so it is reported and not recorded.
                    var isNotPermItem = regularChannelsValue
                                        .Where(c => c.Item1.Equals(name.Key, StringComparison.OrdinalIgnoreCase))
                                        .FirstOrDefault();

                    if (isNotPermItem != null)
                    {
                        // Splitting at the first ':' yields section and channel; "S1:Temp_a" gives
                        // "S1" and "Temp_a", which fill the message's channel and section slots.
                        var chNames = isNotPermItem.Item1.Split(new char[] { ':' }, 2);
                        var chPArg = string.Empty;

                        foreach (var item in name.Value)
                        {
                            // Joins the argument values for the message; values a and b produce "'
                            // a' b".
                            chPArg += "' " + item.Value;
                        }
                        errors.Add(
                            string.Format(Strings.CouldNtPermutePatCh0UsingVal1ChName2ExistInSect3, 
                                channelToPermute, chPArg, chNames[1], chNames[0])
                            );
                    }
                    else
                    {
                        permutedChannelsValue.Add(permitem);
                        // A mapping that already targets this generated id takes over the current
                        // pattern id and argument pairs, and the model is marked changed because
                        // those are saved with the item.
                        var currPatItem = labCalcMaps.Where(i => i.LabCalcName.Equals(name.Key, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (currPatItem != null)
                        {
                            currPatItem.LabCalcPatternName = patternedLabCalcChannel;
                            currPatItem.PatternArguments = name.Value.ToArray();
                            isChanged = true;
                        }

                        // Permute may hand back the same id more than once; the out array lists
                        // each one only once.
                        if (!newPermitationChannelsName.Contains(name.Key))
                        {
                            newPermitationChannelsName.Add(name.Key);
                        }
                    }
                }
                permutedChannels = newPermitationChannelsName.ToArray();
            }
            return errors.ToArray();
        }

        /// <summary>
        /// Resolves channel ids to storage channels. The returned messages line up one-to-one with
        /// labCalcNames, while result holds only the channels found. A generated id resolves to its
        /// source patterned channel: "S1:T_a" generated from "S1:T" returns the S1:T channel.
        /// </summary>
        public string[] ListLabCalcChannels(string[] labCalcNames, out EquationChannel[] result)
        {
            if (labCalcNames == null || labCalcNames.Length == 0)
            {
                result = new EquationChannel[0];
                return new string[0];
            }

            var list = new List<EquationChannel>();
            var errors = new List<string>(labCalcNames.Length);

            foreach (var name in labCalcNames)
            {

                try
                {
                    var regChExists = regularChannelsValue
                                        .Where(c => c.Item1.Equals(name, StringComparison.OrdinalIgnoreCase))
                                        .FirstOrDefault();
                    var patChExists = patternedChannelsValue
                                        .Where(c => c.Item1.Equals(name, StringComparison.OrdinalIgnoreCase))
                                        .FirstOrDefault();

                    //RU: Нужно для того, чтобы можно было выбирать для мета данных переменные из permChannels
                    var permChExists = permutedChannelsValue.Where(c => c.Item1.Equals(name, StringComparison.OrdinalIgnoreCase))
                                        .FirstOrDefault();

                    EquationChannel channel = null;
                    // Regular and patterned ids are looked up under their own name, and the
                    // generated-channel list is consulted only when neither list knows the id.
                    if ((regChExists != null) || (patChExists != null))
                    {
                        channel = ELReusableOperations.GetChannelByName(name, storage);
                    }
                    else if (permChExists != null)
                    {
                        channel = ELReusableOperations.GetChannelByName(permChExists.Item2, storage);
                    }
                    else
                    {
                        errors.Add(string.Format(Strings.NoChannel0InStorage1, name, this.storage.Name));
                        // continue skips the branch below that would add a second message, keeping
                        // exactly one message per name.
                        continue;
                    }

                    // An id can be known to the lists and yet missing from the storage, for
                    // example after a storage reload that skipped LoadLabCalcInfo; that case gets
                    // the same message.
                    if (channel != null)
                    {
                        list.Add(channel);
                        errors.Add(string.Empty);
                    }
                    else
                    { errors.Add(string.Format(Strings.NoChannel0InStorage1, name, this.storage.Name)); }
                }
                catch (Exception ex) { errors.Add(ex.Message); }
            }
            result = list.ToArray();
            return errors.ToArray();
        }

        /// <summary>
        /// Creates one mapping after a fixed sequence of checks: both names non-blank, neither
        /// already used by a mapping, the data name found as a vector or property, the channel
        /// found as regular or generated and not patterned, then the optional unit. On success the
        /// item is added, the model is marked changed and the item is returned; on any failure
        /// mapItem is MapItem.NullItem and the message explains why.
        /// </summary>
        public string CreateMapping(string labCalcName, string datName, bool hasUnitMapping, out MapItem mapItem)
        {
            mapItem = MapItem.NullItem;
            if (string.IsNullOrWhiteSpace(labCalcName) || string.IsNullOrWhiteSpace(datName))
            { return Strings.ChannelIdOrVectNameShouldNotBeEmpty; }

            // Both uniqueness checks ignore case, so "s1:temp" counts as already mapped when
            // "S1:Temp" is.
            var currPairWhereLc = labCalcMaps.Where(m => m.LabCalcName.Equals(labCalcName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            var currPairWhereDat = labCalcMaps.Where(m => m.DatName.Equals(datName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (currPairWhereLc != null)
            { return string.Format(Strings.MapFileAlreadyContainsMappingFor0, labCalcName); }
            if (currPairWhereDat != null)
            { return string.Format(Strings.MapFileAlreadyContainsMappingFor0, datName); }

            try
            {
            //RU: Check DatName:
            var vectorWhere = vectorInfos.Where(v => v.Key.FindName(datName)).FirstOrDefault();
            // FirstOrDefault on key/value pairs yields a default pair when nothing matches, so its
            // Key is null; the same holds for vectorWhere.Key below. Unlike ListDatArtifacts, this
            // property match ignores case.
            var propWhere = propertyNamesValue.Where(p => p.Key.Equals(datName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Key;

                if (vectorWhere.Key == null && string.IsNullOrEmpty(propWhere))
                { return string.Format(Strings.LoadedFilesDoesNotContainPropOrVect0, datName); }

                //RU: Check LabCalcName:
                var regularChannelWhere = regularChannelsValue
                                                .Where(c => c.Item1.Equals(labCalcName, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                var patternedChannelWhere = patternedChannelsValue
                                                .Where(c => c.Item1.Equals(labCalcName, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                //RU: Нужно для того, чтобы можно было выбирать для мета данных переменные из permChannels
                var permChExists = permutedChannelsValue.Where(c => c.Item1.Equals(labCalcName, StringComparison.OrdinalIgnoreCase))
                                    .FirstOrDefault();

                // This check runs first, so an id found only in the patterned list stops here with
                // the not-found message.
                if (regularChannelWhere == null && permChExists == null)
                { return string.Format(Strings.NoChannel0InStorage1, labCalcName, storage.Name); }
                if (patternedChannelWhere != null)
                { return string.Format(Strings.CouldNotCreateMappingForPatrnCh0, patternedChannelWhere); }

                // Units start empty; only LabCalcUnit can be filled below, and DatUnit is never
                // set by this method.
                var mapItem1 = new MapItem(labCalcName, string.Empty, datName, string.Empty);

                if (permChExists != null)
                {
                    // A generated channel carries the id and arguments of its pattern, and the
                    // pattern unit is read from the patterned channel in the storage.
                    mapItem1.LabCalcPatternName = permChExists.Item2;
                    mapItem1.PatternArguments = permChExists.Item3.ToArray();
                    mapItem1.LabCalcPatternUnit = ELReusableOperations.GetChannelByName(permChExists.Item2, storage).Unit;
                }


                //RU: If has Unit:
                if (hasUnitMapping)
                {
                    // A unit mapping is refused for a data-file property; only vectors get one.
                    if (!string.IsNullOrEmpty(propWhere))
                    {
                        mapItem = MapItem.NullItem;
                        return string.Format(Strings.CouldNotCreateUnitMappingForProp0AndChannel1, datName, labCalcName, string.Empty);
                    }

                    // ListLabCalcChannels resolves a generated id to its pattern channel, so a
                    // generated channel gets the unit of its pattern.
                    var labCalcChannelError = ListLabCalcChannels(new string[] { labCalcName }, out var listOfChannels);
                    if (!string.IsNullOrEmpty(labCalcChannelError[0]))
                    {
                        mapItem = MapItem.NullItem;
                        return labCalcChannelError[0];
                    }

                    mapItem1.LabCalcUnit = listOfChannels[0].Unit;
                }

                // This test uses MapItem's own equality, on top of the name checks above.
                if (labCalcMaps.Contains(mapItem1))
                {
                    mapItem = MapItem.NullItem;
                    return string.Format(Strings.MapItemForChan0AndVect1Exists, labCalcName, datName);
                }
                labCalcMaps.Add(mapItem1);
                isChanged = true;
                mapItem = mapItem1;
            }
            catch (Exception ex)
            {
                mapItem = MapItem.NullItem;
                return ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds a mapping by channel id, by data name, or by both, depending on which arguments
        /// are non-blank; all matches ignore case and the first match is returned. When both are
        /// blank, or nothing matches, mapItem stays MapItem.NullItem and a message is returned.
        /// </summary>
        public string ReadMapping(string labCalcName, string datName, out MapItem mapItem)
        {
            mapItem = MapItem.NullItem;

            if (string.IsNullOrWhiteSpace(labCalcName) && string.IsNullOrWhiteSpace(datName))
            { return Strings.EmptyChannelIdAndVectName; }


            try
            {
                if (!string.IsNullOrWhiteSpace(labCalcName) && string.IsNullOrWhiteSpace(datName))
                {
                    var itemListWhere = labCalcMaps.Where(m => m.LabCalcName.Equals(labCalcName, StringComparison.OrdinalIgnoreCase));
                    if (itemListWhere != null && itemListWhere.Count() > 0)
                    {
                        mapItem = itemListWhere.FirstOrDefault();
                        return string.Empty;
                    }
                    else
                    { return string.Format(Strings.NoMapItemForChan0, labCalcName); }
                }
                else if (!string.IsNullOrWhiteSpace(datName) && string.IsNullOrWhiteSpace(labCalcName))
                {
                    var itemListWhere = labCalcMaps.Where(m => m.DatName.Equals(datName, StringComparison.OrdinalIgnoreCase));
                    if (itemListWhere != null && itemListWhere.Count() > 0)
                    {
                        mapItem = itemListWhere.FirstOrDefault();
                        return string.Empty;
                    }
                    else
                    { return string.Format(Strings.NoMapItemForPropOrVect0, datName); }
                }
                else if (!string.IsNullOrWhiteSpace(labCalcName) && !string.IsNullOrWhiteSpace(datName))
                {
                    var itemListWhere = labCalcMaps.Where(m => m.LabCalcName.Equals(labCalcName, StringComparison.OrdinalIgnoreCase) &&
                                                                m.DatName.Equals(datName, StringComparison.OrdinalIgnoreCase));
                    if (itemListWhere != null && itemListWhere.Count() > 0)
                    {
                        mapItem = itemListWhere.FirstOrDefault();
                        return string.Empty;
                    }
                    else
                    { return string.Format(Strings.NoMapItemForProp0AndCh1, datName, labCalcName); }
                }
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }

        /// <summary>
        /// Removes the given item, matched by MapItem's equality, and marks the model changed. When
        /// nothing matches, a message naming the item is returned and the flag is left alone.
        /// Exceptions are not caught here.
        /// </summary>
        public string DeleteMapping(MapItem mapItemToRemove)
        {

            if (labCalcMaps.Contains(mapItemToRemove))
            {
                labCalcMaps.Remove(mapItemToRemove);
                isChanged = true;
            }
            else
            { return string.Format(Strings.NoMapItemForProp0AndCh1, mapItemToRemove.DatName, mapItemToRemove.LabCalcName); }


            return string.Empty;
        }

        /// <summary>
        /// Collects mappings by data name, by channel id, or by section, ignoring case. For the two
        /// name selectors the messages line up one-to-one with names and each name adds at most its
        /// first match; for sections every matching item is added and the message is always empty.
        /// An exception appends one more message and ends the search.
        /// </summary>
        public string[] ListMappingItems(string[] names, MappingFieldSelector selector, out MapItem[] result)
        {

            List<MapItem> listOfItems = new List<MapItem>();
            List<string> errors = new List<string>(names.Length);
            try
            {
                switch (selector)
                {
                    case MappingFieldSelector.DatName:
                        foreach (var name in names)
                        {
                            var currPairWhere = labCalcMaps.Where(i => i.DatName.Equals(name, StringComparison.OrdinalIgnoreCase))?.FirstOrDefault();
                            if (currPairWhere != null)
                            {
                                listOfItems.Add(currPairWhere);
                                errors.Add(string.Empty);
                            }
                            else
                            { errors.Add(string.Format(Strings.NoMapItemForPropOrVect0, name)); }
                        }
                        break;
                    case MappingFieldSelector.LabCalcName:
                        foreach (var name in names)
                        {
                            var currPairWhere = labCalcMaps.Where(i => i.LabCalcName.Equals(name, StringComparison.OrdinalIgnoreCase))?.FirstOrDefault();
                            if (currPairWhere != null)
                            {
                                listOfItems.Add(currPairWhere);
                                errors.Add(string.Empty);
                            }
                            else
                            { errors.Add(string.Format(Strings.NoMapItemForChan0, name)); }
                        }
                        break;
                    case MappingFieldSelector.LabCalcSectionName:
                        foreach (var name in names)
                        {
                            // The ':' appended to the section name keeps "S1" from matching items
                            // in "S10"; "S1" matches "S1:Temp" but not "S10:Temp".
                            var secListWhere = labCalcMaps.Where(i => i.LabCalcName.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase));
                            if (secListWhere != null && secListWhere.Count() != 0)
                            {
                                listOfItems.AddRange(secListWhere);
                                errors.Add(string.Empty);
                            }
                            else
                            { errors.Add(string.Empty); ; }
                        }
                        break;
                    default:
                        // Other selector values add no items and no messages, so the message array
                        // is empty.
                        break;
                }
            }
            catch (Exception ex) { errors.Add(ex.Message); }

            result = listOfItems.ToArray();
            return errors.ToArray();
        }

        /// <summary>
        /// Produces one (errors, warnings) pair per input item, in input order: the channel must be
        /// a regular or generated one and not a patterned one, the data name must be loaded, and
        /// the unit rules of the chosen direction apply. A null or MapItem.NullItem entry gets the
        /// not-valid text. An exception ends the loop; result then holds the pairs built so far and
        /// the exception text is returned.
        /// </summary>
        public string GetMappingTraces(MapItem[] items, MappingMode direction, out Tuple<string, string>[] result)
        {
            var mismatchItems = new List<Tuple<string, string>>();
            var errMessage = string.Empty;

            try
            {
                foreach (var item in items)
                {
                    var errString = new StringBuilder();
                    var wrnString = new StringBuilder();
                    if ((item != null) && (item != MapItem.NullItem))
                    {
                        // Blank names make the rest of the checks meaningless, so the item gets
                        // only the not-valid text.
                        if (string.IsNullOrWhiteSpace(item.LabCalcName) || string.IsNullOrWhiteSpace(item.DatName))
                        { mismatchItems.Add(new Tuple<string, string>(Strings.MapItemNotValid, string.Empty)); }
                        else
                        {
                            var regChExists = regularChannelsValue
                                                .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                            var patChExists = patternedChannelsValue
                                                .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                            var permChExists = permutedChannelsValue
                                            .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                            .FirstOrDefault();
                            // A missing channel is only a warning, since a map file can be checked
                            // before the matching storage is loaded.
                            if ((regChExists == null) && (permChExists == null))
                            { wrnString.AppendLine(Strings.Warning + string.Format(Strings.NoRegularOrPermutedCh0InStorage1, item.LabCalcName, storage.Name)); }

                            if (permChExists != null)
                            {
                                var isPatItemMissing = patternedChannelsValue
                                                    .Where(c => c.Item1.Equals(permChExists.Item2, StringComparison.OrdinalIgnoreCase))
                                                    .FirstOrDefault();
                                if (isPatItemMissing == null)
                                {
                                    wrnString.AppendLine(Strings.Warning + string.Format(Strings.NoPatrCh0ForPermCh1FoundInStor2,
                                                                                            item.LabCalcPatternName, item.LabCalcName, storage.Name));
                                }
                            }


                            // Mapping a patterned channel directly counts as an error, not a
                            // warning; only its generated channels may be mapped.
                            if (patChExists != null)
                            { errString.AppendLine(Strings.Error + ": " + string.Format(Strings.MappingForPatrn0NotAllowed, item.LabCalcName)); }
                            // Both lookups are case-sensitive, so a DatName that differs only in
                            // case from a loaded name is reported as not found.
                            if (!PropertyNames.Contains(item.DatName) && !vectorNamesValue.Contains(item.DatName))
                            { wrnString.AppendLine(Strings.Warning + string.Format(Strings.PropOrVect0NotFound, item.DatName)); }

                            switch (direction)
                            {
                                // On import the data side must not carry a unit; a LabCalc unit,
                                // when set, must be known to the LabCalc provider. Without that
                                // provider, a warning is added instead.
                                case MappingMode.Import:
                                    if (!string.IsNullOrEmpty(item.DatUnit))
                                    { errString.AppendLine(Strings.Error + ": " + Strings.DatUnitShouldBeEmptyForImport); }
                                    if (!string.IsNullOrEmpty(item.LabCalcUnit))
                                    {
                                        if (labCalcUnitProviderValue != null)
                                        {
                                            // The provider's returned message is treated as the
                                            // error, an empty or blank one meaning the unit is
                                            // known.
                                            var unitErrMessage = labCalcUnitProviderValue.ContainsUnits(
                                                                                                    string.Empty,
                                                                                                    new string[] { item.LabCalcUnit },
                                                                                                    out var _
                                                                                                );
                                            if (!string.IsNullOrWhiteSpace(unitErrMessage))
                                            { errString.AppendLine(Strings.Error + ": " + unitErrMessage); }
                                        }
                                        else
                                        { wrnString.AppendLine(Strings.Warning + Strings.CouldNotPerformUnitValidationForStorage); }
                                    }
                                    break;
                                // Export mirrors import: the LabCalc unit must be empty and a
                                // data-file unit is checked with the ITest provider.
                                case MappingMode.Export:
                                    if (!string.IsNullOrEmpty(item.LabCalcUnit))
                                    { errString.AppendLine(Strings.Error + ": " + Strings.LCUnitShouldBeEmptyForExport); }
                                    if (!string.IsNullOrEmpty(item.DatUnit))
                                    {
                                        if (itestUnitProviderValue != null)
                                        {
                                            var unitErrMessage = itestUnitProviderValue.ContainsUnits(
                                                                                                        string.Empty,
                                                                                                        new string[] { item.DatUnit },
                                                                                                        out var _
                                                                                                );
                                            if (!string.IsNullOrWhiteSpace(unitErrMessage))
                                            { errString.AppendLine(Strings.Error + ": " + unitErrMessage); }
                                        }
                                        else
                                        { wrnString.AppendLine(Strings.Warning + Strings.CouldNotPerformUnitValidationForITest); }
                                    }
                                    break;
                                // Both and None run no unit checks, so only the name checks above
                                // apply.
                                case MappingMode.Both:
                                    break;
                                case MappingMode.None:
                                    break;
                                default:
                                    break;
                            }
                            mismatchItems.Add(new Tuple<string, string>(errString.ToString(), wrnString.ToString()));
                        }
                    }
                    else
                    { mismatchItems.Add(new Tuple<string, string>(Strings.MapItemNotValid, string.Empty)); }
                }
            }
            catch (Exception ex) { errMessage = ex.Message; }
            result = mismatchItems.ToArray();
            return errMessage;
        }

        /// <summary>
        /// Lists only the mappings that fail the check chosen by selector: data name not loaded,
        /// channel missing or patterned, or section missing. Under LabCalcName one item can appear
        /// several times, once per failed check. result starts as an empty array and is replaced
        /// only after the whole list is checked, so an exception leaves it empty and returns the
        /// exception text.
        /// </summary>
        public string GetMappingMismatches(MappingFieldSelector selector, out Tuple<MapItem, string>[] result)
        {
            List<Tuple<MapItem, string>> mismatchItems = new List<Tuple<MapItem, string>>();
            result = mismatchItems.ToArray();
            try
            {
                foreach (var item in labCalcMaps)
                {
                    switch (selector)
                    {
                        case MappingFieldSelector.DatName:
                            // As in GetMappingTraces, these name tests are case-sensitive.
                            if (!PropertyNames.Contains(item.DatName) && !vectorNamesValue.Contains(item.DatName))
                            { mismatchItems.Add(new Tuple<MapItem, string>(item, string.Format(Strings.LoadedFilesDoesNotContainPropOrVect0, item.DatName))); }
                            break;
                        case MappingFieldSelector.LabCalcName:
                            var regChExists = regularChannelsValue
                                .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                .FirstOrDefault();
                            var patChExists = patternedChannelsValue
                                .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                .FirstOrDefault();
                            var permChExists = permutedChannelsValue
                                .Where(c => c.Item1.Equals(item.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                .FirstOrDefault();

                            if (regChExists == null && permChExists == null)
                            { mismatchItems.Add(new Tuple<MapItem, string>(item, string.Format(Strings.NoRegularOrPermutedCh0InStorage1, item.LabCalcName, storage.Name))); }
                            if (permChExists != null)
                            {
                                var isPatItemMissing = patternedChannelsValue
                                                .Where(c => c.Item1.Equals(permChExists.Item2, StringComparison.OrdinalIgnoreCase))
                                                .FirstOrDefault();
                                if (isPatItemMissing == null)
                                { mismatchItems.Add(new Tuple<MapItem, string>(item, string.Format(Strings.NoPatrCh0ForPermCh1FoundInStor2, permChExists.Item2, permChExists.Item1, storage.Name))); }
                            }

                            if (patChExists != null)
                            { mismatchItems.Add(new Tuple<MapItem, string>(item, string.Format(Strings.MappingForPatrn0NotAllowed, item.LabCalcName))); }
                            break;
                        case MappingFieldSelector.LabCalcSectionName:
                            // The section is the text before the first ':'; "S1:Temp" gives "S1",
                            // and an id without ':' is taken whole as the section name.
                            var pieceOfStrings = item.LabCalcName.Split(new char[] { ':' }, 2);
                            var sectionName = pieceOfStrings[0];
                            if (!sectionsValue.Contains(sectionName))
                            { mismatchItems.Add(new Tuple<MapItem, string>(item, string.Format(Strings.NoSection0InStorage1, sectionName, storage.Name))); }
                            break;
                        case MappingFieldSelector.None:
                            break;
                    }
                }

                result = mismatchItems.ToArray();
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }


        /// <summary>
        /// Checks a .map file without loading it into a model. The return value is for file-level
        /// problems: blank name, missing file, wrong extension, wrong root element or an exception.
        /// Problems of individual map elements go into errors, one string per faulty element with
        /// all its messages joined, while the return value stays empty. An empty return with empty
        /// errors means every map element passed.
        /// </summary>
        public static string ValidateMappingFile(string fileName, out string[] errors)
        {
            var errList = new List<string>();
            errors = errList.ToArray();
            var localMaps = new List<MapItem>();

            if (string.IsNullOrWhiteSpace(fileName))
            { return Strings.FileNameCouldNotBeEmpty; }

            if (!File.Exists(fileName))
            { return string.Format(Strings.FileDoesNotExist, fileName); }

            // Only the extension is compared, ignoring case; the content is checked further below.
            if (!Path.GetExtension(fileName).Equals(".map", StringComparison.OrdinalIgnoreCase))
            { return string.Format(Strings.File0IsNotValidMapFile, fileName); }

            // Comments, whitespace and processing instructions are skipped, so they can't appear
            // as child nodes of the elements checked below.
            var rxmlSettings = new XmlReaderSettings();
            rxmlSettings.IgnoreComments = true;
            rxmlSettings.ConformanceLevel = ConformanceLevel.Document;
            rxmlSettings.IgnoreWhitespace = true;
            rxmlSettings.IgnoreProcessingInstructions = true;

            try
            {
                using (XmlReader rXmlReader = XmlReader.Create(fileName, rxmlSettings))
                {
                    // Moves the reader to its first node before the document is built from it.
                    // SetLineInfo lets each message carry the line of the element it concerns.
                    rXmlReader.Read();
                    var xDocument = XDocument.Load(rXmlReader, LoadOptions.SetLineInfo);
                    if ((xDocument.Root == null) || (xDocument.Root.Name.ToString() != "labcalcmaps"))
                    { return string.Format(Strings.File0IsNotValidMapFile, fileName); }

                    var listOfMaps = xDocument.Root.Elements("map");
                    // A file with no map elements is reported through errors while the return
                    // value stays empty.
                    if (listOfMaps.Count() <= 0)
                    {
                        errors = new string[] { string.Format(Strings.MapFile0HasNoMapItems, fileName) };
                        return string.Empty;
                    }

                    foreach (var enementOfList in listOfMaps)
                    {
                        // All messages for one map element are gathered here; the element counts
                        // as valid only if nothing was appended.
                        var errString = new StringBuilder();
                        var currMapItem = MapItem.NullItem;

                        if (enementOfList.HasElements)
                        {
                            string lclName = null, datName = null, lcUnit = null, datUnit = null, lcPatName = null;

                            //Take LabCalcName
                            var elementsListWLCNAme = enementOfList.Elements("lcname");
                            // Exactly one lcname is required; zero or several produce a message
                            // with the actual count.
                            if (elementsListWLCNAme != null && elementsListWLCNAme.Count() == 1)
                            {
                                var element = elementsListWLCNAme.FirstOrDefault();
                                if (!string.IsNullOrWhiteSpace(element.Value))
                                {
                                    // Splitting with a limit of 2 gives two parts exactly when the
                                    // text contains a ':'; "S1:T:x" still passes as ["S1","T:x"],
                                    // while "Temp" fails.
                                    if (element.Value.Split(new char[] { ':' }, 2).Length == 2)
                                    { lclName = element.Value; }
                                    else
                                    {
                                        // The line number is -1 when the node has no line
                                        // information.
                                        var lineNumber = ((IXmlLineInfo)element).HasLineInfo() ? ((IXmlLineInfo)element).LineNumber : -1;
                                        var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                        errString.AppendLine(headerString + string.Format(Strings.InvalidLCName0, element.Value));
                                    }
                                }
                                else
                                {
                                    var lineNumber = ((IXmlLineInfo)element).HasLineInfo() ? ((IXmlLineInfo)element).LineNumber : -1;
                                    var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                    errString.AppendLine(headerString + Strings.LCNameEmpty);
                                }
                            }
                            else
                            {
                                var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + string.Format(Strings.OneLCNameAllowedActually0, elementsListWLCNAme.Count()));
                            }

                            //Take DatName
                            var elementsListWDatName = enementOfList.Elements("datname");
                            // The same exactly-one, non-blank rule applies to datname, but no ':'
                            // is required.
                            if (elementsListWDatName != null && elementsListWDatName.Count() == 1)
                            {
                                var element = elementsListWDatName.FirstOrDefault();
                                if (!string.IsNullOrWhiteSpace(element.Value))
                                { datName = element.Value; }
                                else
                                {
                                    var lineNumber = ((IXmlLineInfo)element).HasLineInfo() ? ((IXmlLineInfo)element).LineNumber : -1;
                                    var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                    errString.AppendLine(headerString + Strings.DatNameEmpty);
                                }
                            }
                            else
                            {
                                var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + string.Format(Strings.OneDatNameAllowedActually0, elementsListWDatName.Count()));
                            }

                            //Take LabCalc Unit
                            var elementsListLCUnit = enementOfList.Elements("lcunit");
                            //Take Dat Unit
                            var elementsListDatUnit = enementOfList.Elements("datunit");
                            // An item may carry a LabCalc unit or a data-file unit, never both, in
                            // line with the import and export unit rules in GetMappingTraces.
                            if (elementsListLCUnit != null && elementsListLCUnit.Count() > 0 &&
                                elementsListDatUnit != null && elementsListDatUnit.Count() > 0)
                            {
                                var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + Strings.LCUnitAndDatUnitInOneItem);
                            }

                            if (elementsListLCUnit != null && elementsListLCUnit.Count() > 1)
                            {
                                var lineNumber = ((IXmlLineInfo)elementsListLCUnit.FirstOrDefault()).HasLineInfo()
                                    ? ((IXmlLineInfo)elementsListLCUnit.FirstOrDefault()).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + string.Format(Strings.OneLCUnitAllowedActually0, elementsListLCUnit.Count()));
                            }
                            else if (elementsListLCUnit.Count() == 1)
                            {
                                lcUnit = elementsListLCUnit.FirstOrDefault().Value;
                            }

                            if (elementsListDatUnit != null && elementsListDatUnit.Count() > 1)
                            {
                                var lineNumber = ((IXmlLineInfo)elementsListDatUnit.FirstOrDefault()).HasLineInfo()
                                    ? ((IXmlLineInfo)elementsListDatUnit.FirstOrDefault()).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + string.Format(Strings.OneDatUnitAllowedActually0, elementsListDatUnit.Count()));
                            }
                            else if (elementsListDatUnit.Count() == 1)
                            {
                                datUnit = elementsListDatUnit.FirstOrDefault().Value;
                            }


                            //Take LabCalc Pattern Name
                            //Take LabCalc Pattern Arguments
                            var labCalcPatName = enementOfList.Elements("lcpatname");
                            // At most one lcpatname. When present it must be non-blank, and the
                            // lcname must carry attributes, because Save writes the pattern
                            // arguments as attributes of lcname.
                            if (labCalcPatName.Count() > 1)
                            {
                                var lineNumber = ((IXmlLineInfo)labCalcPatName.FirstOrDefault()).HasLineInfo() ?
                                    ((IXmlLineInfo)labCalcPatName.FirstOrDefault()).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                errString.AppendLine(headerString + string.Format(Strings.OneLCPatNameAllowedActually0, labCalcPatName.Count()));
                            }
                            else if (labCalcPatName.Count() == 1)
                            {
                                if (!string.IsNullOrWhiteSpace(labCalcPatName.FirstOrDefault().Value))
                                { lcPatName = labCalcPatName.FirstOrDefault().Value; }
                                else
                                {
                                    var lineNumber = ((IXmlLineInfo)labCalcPatName.FirstOrDefault()).HasLineInfo() ?
                                        ((IXmlLineInfo)labCalcPatName.FirstOrDefault()).LineNumber : -1;
                                    var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                    errString.AppendLine(headerString + Strings.LCPatNameEmpty);
                                }
                                if (!elementsListWLCNAme.FirstOrDefault().HasAttributes)
                                {
                                    var lineNumber = ((IXmlLineInfo)elementsListWLCNAme.FirstOrDefault()).HasLineInfo() ?
                                        ((IXmlLineInfo)elementsListWLCNAme.FirstOrDefault()).LineNumber : -1;
                                    var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                                    errString.AppendLine(headerString + string.Format(Strings.LCNameOfPermCh0NoArguments, lclName));
                                }
                            }

                            // The item is built even when some fields stayed null; it is kept
                            // below only if this element produced no messages.
                            currMapItem = new MapItem(lclName, lcUnit, datName, datUnit);
                            currMapItem.LabCalcPatternName = lcPatName;

                            // Duplicates are checked only against items already accepted from this
                            // file, so an element rejected for other faults can't cause duplicate
                            // messages for later ones.
                            var currPairWhereLc = localMaps.Where(i => i.LabCalcName.Equals(lclName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                            var currPairWhereDat = localMaps.Where(i => i.DatName.Equals(datName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                            // When one earlier item matches both names, one combined duplicate
                            // message is written; otherwise the message names whichever side
                            // matched.
                            if (currPairWhereLc != null && currPairWhereDat != null)
                            {
                                if (currPairWhereLc.LabCalcName.Equals(currPairWhereDat.LabCalcName) || currPairWhereLc.DatName.Equals(currPairWhereDat.DatName))
                                {
                                    var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                    var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName);
                                    errString.AppendLine(headerString + string.Format(Strings.MapDuplForLCName0AndDatName1AtLine2, lclName, datName, lineNumber));
                                }
                            }
                            else if (currPairWhereLc != null)
                            {
                                var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName);
                                errString.AppendLine(headerString + string.Format(Strings.MapDuplForLCName0AtLine1, lclName, lineNumber));
                            }
                            else if (currPairWhereDat != null)
                            {
                                var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                                var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName);
                                errString.AppendLine(headerString + string.Format(Strings.MapDuplForDatName0AtLine1, datName, lineNumber));
                            }
                        }
                        else
                        {
                            // A map element without child elements gets only the empty-item
                            // message.
                            var lineNumber = ((IXmlLineInfo)enementOfList).HasLineInfo() ? ((IXmlLineInfo)enementOfList).LineNumber : -1;
                            var headerString = string.Format(Strings.ValidationErrorInMapFile0, fileName) + string.Format(Strings.WrongMapItemAtLine0, lineNumber);
                            errString.AppendLine(headerString + Strings.MapItemIsEmpty);
                        }

                        if (string.IsNullOrEmpty(errString.ToString()))
                        { localMaps.Add(currMapItem); }
                        else
                        { errList.Add(errString.ToString()); ; }
                    }
                    if (errList.Count > 0)
                    {
                        errors = errList.ToArray();
                        return string.Empty;
                    }
                }
            }
            catch (Exception ex) { return ex.Message; }

            return string.Empty;
        }

        /// <summary>
        /// Replaces the mappings with the map elements of a .map file and reads its description and
        /// pattern argument values. Unlike ValidateMappingFile it reports nothing per item:
        /// elements without a ':' in lcname, with a blank datname, or repeating a name already
        /// loaded are skipped silently. Generated-channel entries and argument lists are merged
        /// into the model, and the changed flag is not touched.
        /// </summary>
        public string Load(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            { return Strings.FileNameCouldNotBeEmpty; }

            if (!File.Exists(fileName))
            { return string.Format(Strings.FileDoesNotExist, fileName); }

            if (!Path.GetExtension(fileName).Equals(".map", StringComparison.OrdinalIgnoreCase))
            { return string.Format(Strings.File0IsNotValidMapFile, fileName); }

            var rxmlSettings = new XmlReaderSettings();
            rxmlSettings.IgnoreComments = true;
            rxmlSettings.ConformanceLevel = ConformanceLevel.Document;
            rxmlSettings.IgnoreWhitespace = true;
            rxmlSettings.IgnoreProcessingInstructions = true;

            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, rxmlSettings))
                {
                    var xmlDocument = new XmlDocument();
                    // The document is parsed before the list is cleared, so a file that fails to
                    // parse leaves the current mappings in place.
                    xmlDocument.Load(reader);
                    labCalcMaps.Clear();

                    //RU: Description:
                    var desc = xmlDocument.GetElementsByTagName("desc").Item(0);
                    if (desc != null)
                    {
                        mapFileDescription = string.IsNullOrEmpty(desc.InnerText) ? string.Empty : desc.InnerText;
                    }

                    //RU: LabCalc Names, Units, Patterns:
                    foreach (var item in xmlDocument.GetElementsByTagName("map"))
                    {
                        var itemAsXmlNode = item as XmlNode;
                        if (itemAsXmlNode != null)
                        {
                            if (itemAsXmlNode.HasChildNodes)
                            {
                                string lclName = null, datName = null, lcUnit = null, datUnit = null;
                                XmlNode lcPatName = null;
                                XmlNode lcNameNode = null;
                                // When a child element repeats, the last one wins because each
                                // case simply overwrites its variable.
                                foreach (var childItem in itemAsXmlNode.ChildNodes)
                                {
                                    var childItemAsXmlNode = childItem as XmlNode;
                                    var elName = childItemAsXmlNode.Name;
                                    switch (elName)
                                    {
                                        case "lcname":
                                            lcNameNode = childItemAsXmlNode;
                                            break;
                                        case "lcpatname":
                                            lcPatName = childItemAsXmlNode;
                                            break;
                                        case "lcunit":
                                            // A blank unit becomes an empty string, while a
                                            // missing unit element leaves the value null.
                                            lcUnit = string.IsNullOrWhiteSpace(childItemAsXmlNode.InnerText) ? string.Empty : childItemAsXmlNode.InnerText;
                                            break;
                                        case "datname":
                                            datName = childItemAsXmlNode.InnerText;
                                            break;
                                        case "datunit":
                                            datUnit = string.IsNullOrWhiteSpace(childItemAsXmlNode.InnerText) ? string.Empty : childItemAsXmlNode.InnerText;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                if (lcNameNode != null && !string.IsNullOrWhiteSpace(lcNameNode.InnerText))
                                {
                                    if (lcNameNode.InnerText.Split(new char[] { ':' }, 2).Length == 2)
                                    {
                                        // The same case-insensitive uniqueness checks as in
                                        // CreateMapping; an item that repeats either name is
                                        // dropped without a message.
                                        var currPairWhereLc = labCalcMaps.Where(i => i.LabCalcName.Equals(lcNameNode.InnerText, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                                        var currPairWhereDat = labCalcMaps.Where(i => i.DatName.Equals(datName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                        //RU: Collecting vars to create item:
                                        if (currPairWhereLc == null && !string.IsNullOrWhiteSpace(datName) && currPairWhereDat == null)
                                        {
                                            var loadedItem = new MapItem(lcNameNode.InnerText, lcUnit, datName, datUnit);
                                            if (lcPatName != null)
                                            {
                                                loadedItem.LabCalcPatternName = lcPatName.InnerText;
                                                loadedItem.LabCalcPatternUnit = lcPatName.Attributes["lcpatunit"].Value;

                                                // A generated entry with the same id, such as one
                                                // made by LoadLabCalcInfo, is removed below and
                                                // replaced by one built from this file.
                                                var prevAddedPatCh = permutedChannelsValue.Where(c => c.Item1.Equals(loadedItem.LabCalcName, StringComparison.OrdinalIgnoreCase))
                                                                                        .FirstOrDefault();

                                                // Pattern arguments exist only as attributes on
                                                // lcname; without attributes the item keeps its
                                                // pattern name and unit, but no generated entry is
                                                // written.
                                                if (lcNameNode.Attributes.Count > 0)
                                                {
                                                    var patArgs = new Dictionary<string, string>();

                                                    // When the id was already generated, the item takes
                                                    // its argument pairs from that earlier entry, while
                                                    // the entry added again below takes the attribute
                                                    // values from the file.
                                                    if (prevAddedPatCh != null)
                                                    {
                                                        permutedChannelsValue.Remove(prevAddedPatCh);

                                                        foreach (var arg in lcNameNode.Attributes)
                                                        {
                                                            var argAsAttr = arg as XmlAttribute;
                                                            // XML forbids two attributes with the same name on
                                                            // one element, so Add never meets a duplicate key
                                                            // here.
                                                            patArgs.Add(argAsAttr.Name, argAsAttr.Value);
                                                        }
                                                        loadedItem.PatternArguments = prevAddedPatCh.Item3.ToArray();

                                                    }
                                                    else
                                                    {
                                                        foreach (var arg in lcNameNode.Attributes)
                                                        {
                                                            var argAsAttr = arg as XmlAttribute;
                                                            patArgs.Add(argAsAttr.Name, argAsAttr.Value);
                                                        }
                                                        loadedItem.PatternArguments = patArgs.ToArray();
                                                    }

                                                    permutedChannelsValue.Add(new Tuple<string, string, KeyValuePair<string, string>[]>
                                                    (
                                                        loadedItem.LabCalcName,
                                                        loadedItem.LabCalcPatternName,
                                                        patArgs.ToArray()
                                                    ));
                                                }
                                            }
                                            labCalcMaps.Add(loadedItem);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //RU: Patterned values of map:
                    foreach (var patArg in xmlDocument.GetElementsByTagName("arg"))
                    {
                        var patArgAsXmlNode = patArg as XmlNode;
                        if (patArgAsXmlNode != null)
                        {
                            var attrName = patArgAsXmlNode.Attributes["name"].Value;
                            var currArgValsList = patArgAsXmlNode.InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            // A non-empty list replaces the stored one, so these values win over
                            // those LoadLabCalcInfo took from the storage.
                            if (currArgValsList.Count() > 0)
                            {
                                var currArgValsListList = currArgValsList.ToList();
                                if (!mappingPermuteValuesValue.ContainsKey(attrName))
                                { mappingPermuteValuesValue.Add(attrName, currArgValsListList); }
                                else
                                { mappingPermuteValuesValue[attrName] = currArgValsListList; }
                            }
                        }
                    }

                }
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }

        /// <summary>
        /// Writes the description, the mappings and the pattern argument lists to fileName in the
        /// layout that Load and ValidateMappingFile read, then clears the changed flag. Returns a
        /// message for a blank or invalid path, for an item with a blank name, or for any
        /// exception. In those cases nothing is written, since the document is saved only as the
        /// last step.
        /// </summary>
        public string Save(string fileName)
        {
            // Only path characters are checked here; other problems with the path surface as the
            // exception text from the final save.
            var invalidChars = Path.GetInvalidPathChars();
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                foreach (var item in invalidChars)
                {
                    if (fileName.Contains(item))
                    { return string.Format(Strings.FilePathHaveInvalidChar0, item); }
                }
            }
            else { return Strings.FileNameCouldNotBeEmpty; }

            try
            {
                var xmlDocument = new XmlDocument();
                var rootNode = xmlDocument.CreateElement("labcalcmaps");
                xmlDocument.AppendChild(rootNode);

                var descNode = xmlDocument.CreateElement("desc");
                var descText = xmlDocument.CreateTextNode(mapFileDescription);
                descNode.AppendChild(descText);
                rootNode.AppendChild(descNode);

                //RU: Sorting the maps items by LabCAlc Name:
                labCalcMaps.Sort();

                //RU: Maps:
                foreach (var el in labCalcMaps)
                {
                    // One item with a blank name aborts the whole save, and the file is left as it
                    // was.
                    if (string.IsNullOrWhiteSpace(el.LabCalcName) || string.IsNullOrWhiteSpace(el.DatName))
                    { return Strings.MapItemNotValid; }

                    var mapNode = xmlDocument.CreateElement("map");

                    //RU: LabCalcName
                    var lcNameNode = xmlDocument.CreateElement("lcname");
                    var lcNameText = xmlDocument.CreateTextNode(el.LabCalcName);
                    lcNameNode.AppendChild(lcNameText);
                    mapNode.AppendChild(lcNameNode);

                    var datNameNode = xmlDocument.CreateElement("datname");
                    var datNameText = xmlDocument.CreateTextNode(el.DatName);
                    datNameNode.AppendChild(datNameText);
                    mapNode.AppendChild(datNameNode);

                    // Units are written only when non-empty; on Load a missing unit element leaves
                    // the unit null.
                    if (!string.IsNullOrEmpty(el.LabCalcUnit))
                    {
                        var lcUnitNode = xmlDocument.CreateElement("lcunit");
                        var lcUnitText = xmlDocument.CreateTextNode(el.LabCalcUnit);
                        lcUnitNode.AppendChild(lcUnitText);
                        mapNode.AppendChild(lcUnitNode);
                    }
                    if (!string.IsNullOrEmpty(el.DatUnit))
                    {
                        var datUnitNode = xmlDocument.CreateElement("datunit");
                        var datUnitText = xmlDocument.CreateTextNode(el.DatUnit);
                        datUnitNode.AppendChild(datUnitText);
                        mapNode.AppendChild(datUnitNode);
                    }



                    // Pattern data is written only when an item has a pattern name and at least
                    // one argument. The pattern unit becomes the lcpatunit attribute on lcpatname,
                    // and each argument becomes an attribute of lcname, so argument names must be
                    // valid XML names or the exception ends the save.
                    if (!string.IsNullOrWhiteSpace(el.LabCalcPatternName) && el.PatternArguments.Length > 0)
                    {
                        var lcPatNode = xmlDocument.CreateElement("lcpatname");
                        var lcPatText = xmlDocument.CreateTextNode(el.LabCalcPatternName);
                        lcPatNode.AppendChild(lcPatText);

                        var lcPatUnitAttr = xmlDocument.CreateAttribute("lcpatunit");
                        lcPatUnitAttr.Value = el.LabCalcPatternUnit;
                        lcPatNode.Attributes.Append(lcPatUnitAttr);

                        //RU: Saving Pattened values:
                        foreach (var item in el.PatternArguments)
                        {
                            var lcPatParNode = xmlDocument.CreateAttribute(item.Key);
                            lcPatParNode.Value = item.Value;
                            lcNameNode.Attributes.Append(lcPatParNode);
                        }
                        mapNode.AppendChild(lcPatNode);
                    }

                    rootNode.AppendChild(mapNode);
                }//Maps

                


                //RU: Saving patterne ArgNames and their values.
                if (patternedChannelsValue.Count > 0)
                {
                    var patArgsNode = xmlDocument.CreateElement("patargs");
                    rootNode.AppendChild(patArgsNode);

                    foreach (var item in mappingPermuteValuesValue)
                    {
                        if (item.Value.Count > 0)
                        {
                            var patVal = xmlDocument.CreateElement("arg");
                            var valAttrName = xmlDocument.CreateAttribute("name");
                            valAttrName.Value = item.Key;
                            patVal.Attributes.Append(valAttrName);

                            // Values are joined with commas, so [a,b,c] is written as "a,b,c"; a
                            // value that contains a comma comes back split in two on Load.
                            var valText = string.Empty;
                            foreach (var item1 in item.Value)
                            {
                                valText += item1 + ",";
                            }
                            // Drops the trailing comma left by the loop above.
                            if (valText.EndsWith(","))
                            {
                                valText = valText.Remove(valText.LastIndexOf(','));
                            }
                            var valueTxt = xmlDocument.CreateTextNode(valText);

                            patVal.AppendChild(valueTxt);

                            patArgsNode.AppendChild(patVal);
                        }
                    }
                }


                xmlDocument.Save(fileName);
                // The flag is cleared only after the document was written without an exception.
                isChanged = false;
            }
            catch (Exception ex) { return ex.Message; }
            return string.Empty;
        }

        /// <summary>
        /// Stores the LabCalc unit provider, keeping it even when it is null and adding a message
        /// for that case, and builds the ITest provider from the given string. Every entry of that
        /// provider's initialization log becomes a "first: second" message. An empty result means
        /// both providers were set up without messages.
        /// </summary>
        public string[] LoadUnitProviders(IUnitProvider labCalcUnitProvider, string itestUDBString)
        {
            var listOfErrors = new List<string>();
            if (labCalcUnitProvider == null)
            { listOfErrors.Add(Strings.NoUnitProviderForEquationStorage); }
            labCalcUnitProviderValue = labCalcUnitProvider;

            itestUnitProviderValue = new UnitProvider(itestUDBString);
            if (itestUnitProviderValue.InitializationLog.Count() > 0)
            {
                foreach (var item in itestUnitProviderValue.InitializationLog)
                {
                    listOfErrors.Add(string.Format("{0}: {1}", item.Item1, item.Item2));
                }
            }
            return listOfErrors.ToArray();
        }

        #region PrivateMethods
        //RU: Идентификация канала как входного
        bool IsInputChannel(EquationChannel channel)
        {
            if (channel == null) { return false; }

            if (channel.Conditions?.Count == 0 ||
                (channel.Conditions?.Count == 1 && channel.Conditions[0].ConditionType == EquationConditionType.Default))
            {
                // A patterned channel is input when its children are exactly its pattern channels.
                // With pattern channels [A,B], children [A,B] give true, while children [A,B,C]
                // give false because the counts differ.
                if (channel.IsPatterned)
                { return channel.ChildrenChannels.Count == channel.PatternChannels.Count && channel.PatternChannels.All(channel.ChildrenChannels.Contains); }
                else
                { return !channel.IsDependent; }
            }
            return false;
        }

        /// <summary>
        /// Collects, for each pattern channel of the given patterned channel, the list of values
        /// written in its equation, keyed by the pattern channel's "Section:Channel" id. Only
        /// independent pattern channels with a single Default condition that has no nested
        /// conditions and a non-blank equation contribute. Returns a message when the channel is
        /// missing or not patterned, and on an exception; values may then be partly filled.
        /// </summary>
        string GetPatternValuesFromStorage(string channelId, out IDictionary<string, List<string>> values)
        {
            values = new Dictionary<string, List<string>>();

            var channel = ELReusableOperations.GetChannelByName(channelId, storage);

            if (channel == null)
            { return string.Format(Strings.NoChannel0InStorage1, channelId, storage.Name); }
            if (!channel.IsPatterned)
            { return string.Format(Strings.Channel0IsNotPatterned, channelId); }

            try
            {
                foreach (var patChannel in channel.PatternChannels)
                {
                    var section = $"{patChannel.Section.Name}:{patChannel.Name}";
                    if (!patChannel.IsDependent && patChannel.Conditions.Count == 1 && patChannel.Conditions[0].Conditions.Count == 0)
                    {
                        if (patChannel.Conditions[0].ConditionType == EquationConditionType.Default ||
                            patChannel.Conditions[0].ConditionType == EquationConditionType.Default
                            )
                        {
                            if (!string.IsNullOrWhiteSpace(patChannel.Conditions[0].Equation))
                            {
                                // The equation is read as a brace-wrapped, comma-separated list:
                                // outer braces are trimmed, the text is split on commas with empty
                                // parts dropped, and each part loses surrounding quotes and
                                // spaces. For example, {"a", "b"} yields [a, b].
                                var valuesSliced = patChannel.Conditions[0].Equation.Trim(new char[] { '{', '}' }).Split(
                                    new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                var valuesSlicedList = new List<string>();
                                foreach (var item in valuesSliced)
                                {
                                    if (!string.IsNullOrWhiteSpace(item))
                                    { valuesSlicedList.Add(item.Trim(new char[] { '"', ' ' })); }
                                }
                                // Add throws if two pattern channels share an id; the catch then
                                // returns the exception text with the values gathered so far.
                                values.Add(section, valuesSlicedList);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { return ex.Message; }

            return string.Empty;
        }
        #endregion
    }
}
