/*
 * Turns one TrackerContext into a read-only record of a channel for a property grid, with
 * localized names and categories on each shown property. The constructor fills every field with
 * the not-available placeholder, builds a static name-to-property map once, then reads the
 * context. Tagged messages whose tag matches a string property are written to it by reflection,
 * and the others become trace lines. Dumped channels add dump text to the trace and fill the value
 * list, and the context result sets the status. MergeContext later folds another context into the
 * same node, and every rise in status is passed up to the parent section.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Drawing.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public class ImporterExporterTreeChannelNodeModel
    {
        /// <summary>
        /// Shared by all instances and filled on the first construction. It maps each public
        /// property name, plus the ChannelPropertyType and MessageTag names listed in
        /// GeneratePropertyList, to the property that InitializeContext writes when a message
        /// carries that tag.
        /// </summary>
        private static Dictionary<string, PropertyInfo> properties = null;
        /// <summary>
        /// Source of the tagged messages, dumped channels and result read in InitializeContext; its
        /// Section decides in the unit setters whether Unit follows the source or the target unit.
        /// It may be null, in which case the node keeps its placeholders.
        /// </summary>
        private TrackerContext context;
        /// <summary>
        /// file and description gather text: once the placeholder has been replaced, each further
        /// accepted value is added on a new line.
        /// </summary>
        private string file;
        private string longName;
        private string name;
        private string sourceUnit;
        private string targetUnit;
        private string mappedSourceUnit;
        private string mappedTargetUnit;
        /// <summary>
        /// Display text of the dumped values, written only by ProcessDumps and SetValues.
        /// </summary>
        private string values;
        /// <summary>
        /// Collects message lines that match no property, plus the dump text; AppendToTrace adds to
        /// it, while the Trace setter replaces it.
        /// </summary>
        private string trace;
        private string description;
        /// <summary>
        /// Only rises, starting from ContextResult.Ok: the Status setter ignores any value that is
        /// not greater than the current one.
        /// </summary>
        private ContextResult status;
        /// <summary>
        /// Used as the prefix of LongName and raised whenever this node's status exceeds its own.
        /// It may be null, which only disables both.
        /// </summary>
        ImporterExporterTreeSectionNodeModel parentSection;

        /// <summary>
        /// Both arguments may be null. The order matters: parentSection and the placeholders are
        /// set before InitializeContext, because the setters it calls through reflection compare
        /// against the placeholder and read parentSection. GeneratePropertyList must also run
        /// first, or no message is routed to a property.
        /// </summary>
        public ImporterExporterTreeChannelNodeModel(TrackerContext context, ImporterExporterTreeSectionNodeModel parentSection)
        {
            this.context = context;            
            this.description = Strings.TrackerUI_not_available;
            this.file = Strings.TrackerUI_not_available;
            this.parentSection = parentSection;
            this.values = Strings.TrackerUI_not_available;
            this.targetUnit = Strings.TrackerUI_not_available;
            this.sourceUnit = Strings.TrackerUI_not_available;
            this.mappedSourceUnit = Strings.TrackerUI_not_available;
            this.mappedTargetUnit = Strings.TrackerUI_not_available;
            this.trace = Strings.TrackerUI_not_available;
            // File's setter ignores the placeholder, so File stays as set above. SourceUnit stores
            // the value even when context is null, because its catch also assigns.
            this.File = Strings.TrackerUI_not_available;
            this.SourceUnit = Strings.TrackerUI_not_available;
            this.Unit = Strings.TrackerUI_not_available;
            this.ChannelDataType = Strings.TrackerUI_not_available;
            this.SourceName = Strings.TrackerUI_not_available;
            this.TargetName = Strings.TrackerUI_not_available;
            this.UnitMultiplier = Strings.TrackerUI_not_available;
            this.UnitOffset = Strings.TrackerUI_not_available;
            this.values = Strings.TrackerUI_not_available;
            this.longName = Strings.TrackerUI_not_available;
            this.name = Strings.TrackerUI_not_available;  
            this.status = ContextResult.Ok;
            // Must precede InitializeContext, which looks up message tags in the map built here.
            GeneratePropertyList();
            InitializeContext();
        }

        /// <summary>
        /// Hidden from the grid and shown through LongName, which each set forwards to.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Every set overwrites name, the placeholder included, while LongName's setter
                // ignores the placeholder and keeps its previous text.
                name = value;
                LongName = name;
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_Name")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string LongName
        {
            get
            {
                return longName;
            }
            set
            {
                // Prefixes the parent section name: section Inputs and value Speed give
                // Inputs:Speed. A null parentSection throws inside the try and leaves longName
                // unchanged, as the placeholder does.
                try
                {
                    if (value != Strings.TrackerUI_not_available)
                    {
                        longName = string.Format("{0}:{1}", parentSection.Name, value);
                    }
                }
                catch { }
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_File")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string File
        {
            get
            {
                return file;
            }
            set
            {
                try
                {
                    // A null value throws on ToString and is swallowed, and blank or placeholder
                    // values are ignored. The first real value replaces the placeholder and later
                    // ones are appended on a new line, with trailing line breaks trimmed. Setting
                    // a.map then b.cfg gives two lines, and a value set twice appears twice.
                    if (!string.IsNullOrWhiteSpace(value.ToString()) && value != Strings.TrackerUI_not_available)
                    {
                        if(file == Strings.TrackerUI_not_available )
                        {
                            file = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        } else
                        {
                            string appendValue = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                            file = file + System.Environment.NewLine + appendValue;
                        }
                    }
                } catch { }                
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_Description")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                try
                {
                    // Same accumulating rule as File: the first non-blank value replaces the
                    // placeholder and each later one adds a line. This is how MergeContext and
                    // repeated Description-tagged messages build a multi-line description.
                    if (!string.IsNullOrWhiteSpace(value) && value != Strings.TrackerUI_not_available)
                    {
                        if (description == Strings.TrackerUI_not_available)
                        {
                            description = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        }
                        else
                        {
                            string appendValue = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                            description = description + System.Environment.NewLine + appendValue;
                                }
                                }
                } catch { }

            }
        }

        [LocalizedDisplayName("ImporterExporterTree_SourceName")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string SourceName
        {
            get; set;
        }

        [LocalizedDisplayName("ImporterExporterTree_TargetName")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string TargetName
        {
            get; set;
        }

        /// <summary>
        /// Reachable from messages tagged with the property name or with
        /// MessageTag.ChannelDataType, through the map built in GeneratePropertyList.
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_ChannelDataType")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string ChannelDataType
        {
            get;
            set;
        }

        [LocalizedDisplayName("ImporterExporterTree_SourceUnit")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string SourceUnit
        {
            get
            {
                return sourceUnit;
            }
            set
            {
                try
                {
                    // For these three section types, the source unit also becomes Unit. A null
                    // context or Section throws, and the catch still stores the value, leaving
                    // Unit untouched.
                    if ((context.Section.SectionType == ImporterExporterTreeSectionType.InputChannelMap) || (context.Section.SectionType == ImporterExporterTreeSectionType.InputProperties) ||
                        (context.Section.SectionType == ImporterExporterTreeSectionType.ChannelListMap))
                    {
                        sourceUnit = value;
                        this.Unit = sourceUnit;
                    }
                    else
                    {
                        sourceUnit = value;
                    }
                }
                catch
                {
                    sourceUnit = value;
                }
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_MappedSourceUnit")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string MappedSourceUnit
        {
            get
            {
                return mappedSourceUnit;
            }
            set
            {
                try
                {
                    mappedSourceUnit = value;
                }
                catch
                {
                    mappedSourceUnit = value;
                }
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_TargetUnit")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string TargetUnit
        {
            get
            {

                return targetUnit;
            }
            set
            {
                try
                {


                    // Mirror of SourceUnit: for these three section types, the target unit also
                    // becomes Unit. In a section of the input group this setter never changes
                    // Unit, and for a type in neither group Unit keeps whatever it last held.
                    if ((context.Section.SectionType == ImporterExporterTreeSectionType.OutputChannelMap) || (context.Section.SectionType == ImporterExporterTreeSectionType.OutputProperties) ||
                        (context.Section.SectionType == ImporterExporterTreeSectionType.DataTransferChannelMap))
                    {
                        targetUnit = value;
                        this.Unit = targetUnit;
                    }
                    else
                    {
                        targetUnit = value;
                    }
                }
                catch {
                    targetUnit = value;
                }

            }
        }

        [LocalizedDisplayName("ImporterExporterTree_MappedTargetUnit")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string MappedTargetUnit
        {
            get
            {
                return mappedTargetUnit;
            }
            set
            {
                try
                {
                    mappedTargetUnit = value;
                }
                catch
                {
                    mappedTargetUnit = value;
                }
            }
        }

        /// <summary>
        /// Not shown in the grid. It holds whichever of SourceUnit or TargetUnit the section type
        /// selected, or the placeholder set in the constructor.
        /// </summary>
        [Browsable(false)]
        public string Unit
        {
            get;set;
        }

        [LocalizedDisplayName("ImporterExporterTree_UnitMultiplier")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string UnitMultiplier
        {
            get;
            set;
        }

        [LocalizedDisplayName("ImporterExporterTree_UnitOffset")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string UnitOffset
        {
            get;
            set;
        }

        [LocalizedDisplayName("ImporterExporterTree_Values")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        [Editor(typeof(ValueMessagesEditor), typeof(UITypeEditor))]
        public string Values
        {
            // Returns the values field that ProcessDumps and SetValues fill, such as {1, 2, 3};
            // the property grid opens ValueMessagesEditor to show it.
            get
            {
                return values;
            }
            internal set {
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_Trace")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public string Trace
        {
            get
            {
                return trace;
            }
            // Replaces the whole trace, unlike AppendToTrace, which the constructor and
            // MergeContext use to add to it.
            set
            {
                try
                {
                    trace = value;
                }
                catch { }
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_Status")]
        [LocalizedCategory("ImporterExporterTree_Category_ChannelProperties")]
        [ReadOnly(true)]
        public ContextResult Status
        {
            get
            {
                return status;
            }
            set
            {
                try
                {
                    // Keeps the highest ContextResult seen, compared by enum value. If the node
                    // already holds a higher or equal result than the one passed in, the node's
                    // own result is kept.
                    if (value > status)
                    {
                        status = value;
                    }

                    // Runs even when the incoming value was ignored, so the parent is raised to
                    // this node's status whenever the parent's is lower; the parent is never
                    // lowered here.
                    if (parentSection != null)
                    {
                        if (status > parentSection.Status)
                        {
                            parentSection.Status = status;
                        }
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Raw dump items behind Values, rebuilt as a new list by ProcessDumps; items of a string
        /// vector are wrapped in double quotes.
        /// </summary>
        private List<string> DumpValues
        {
            get;
            set;
        }

        /// <summary>
        /// The node's text is its trace, so anything that shows the node through ToString shows the
        /// collected message lines and dump text.
        /// </summary>
        public override string ToString()
        {
            return Trace;
        }

        /// <summary>
        /// Folds a second context into this node by building a throwaway node from it with the same
        /// parent and copying its results. Building that node already runs its Status setter, so
        /// the parent section can be raised before any field is copied here. File, Description and
        /// Trace accumulate and Status only rises; the other fields take the merged value only when
        /// it is real, so the later context wins for them.
        /// </summary>
        public void MergeContext(TrackerContext contextToMerge)
        {            
            // Any exception ends the merge silently and leaves the fields copied so far in place.
            try
            {
                ImporterExporterTreeChannelNodeModel channelModel = new ImporterExporterTreeChannelNodeModel(contextToMerge, parentSection);
                // These setters append rather than replace and drop the placeholder, so a merged
                // context without a file leaves File as it was.
                this.File = channelModel.File;
                this.Description = channelModel.Description;
                // AppendToTrace skips a trace that is still the placeholder, so a context with no
                // unmatched messages and no dumps adds nothing here.
                this.AppendToTrace(channelModel.Trace);

                if (!string.IsNullOrWhiteSpace(channelModel.Name))
                {
                    this.Name = channelModel.Name;
                }

                // Each of these guarded copies keeps a blank or placeholder value in the merged
                // context from overwriting what this node has. Going through SourceUnit and
                // TargetUnit again applies their section-type rule, which uses this node's context
                // rather than the merged one, so Unit can change here too.
                if (!string.IsNullOrWhiteSpace(channelModel.SourceUnit) && channelModel.SourceUnit != Strings.TrackerUI_not_available)
                {
                    this.SourceUnit = channelModel.SourceUnit;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.TargetUnit) && channelModel.TargetUnit != Strings.TrackerUI_not_available)
                {
                    this.TargetUnit = channelModel.TargetUnit;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.MappedSourceUnit) && channelModel.MappedSourceUnit != Strings.TrackerUI_not_available)
                {
                    this.MappedSourceUnit = channelModel.MappedSourceUnit;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.MappedTargetUnit) && channelModel.MappedTargetUnit != Strings.TrackerUI_not_available)
                {
                    this.MappedTargetUnit = channelModel.MappedTargetUnit;
                }                

                if (!string.IsNullOrWhiteSpace(channelModel.ChannelDataType) && channelModel.ChannelDataType != Strings.TrackerUI_not_available)
                {
                    this.ChannelDataType = channelModel.ChannelDataType;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.SourceName) && channelModel.SourceName != Strings.TrackerUI_not_available)
                {
                    this.SourceName = channelModel.SourceName;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.TargetName) && channelModel.TargetName != Strings.TrackerUI_not_available)
                {
                    this.TargetName = channelModel.TargetName;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.UnitMultiplier) && channelModel.UnitMultiplier != Strings.TrackerUI_not_available)
                {
                    this.UnitMultiplier = channelModel.UnitMultiplier;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.UnitOffset) && channelModel.UnitOffset != Strings.TrackerUI_not_available)
                {
                    this.UnitOffset = channelModel.UnitOffset;
                }

                if (!string.IsNullOrWhiteSpace(channelModel.Values) && channelModel.Values != Strings.TrackerUI_not_available)
                {
                    this.Values = channelModel.Values;
                }
                
                // The Status setter keeps the higher of the two results and passes it up to the
                // parent.
                this.Status = channelModel.Status;
            }
            catch
            {}
        }

        /// <summary>
        /// Returns the list ProcessDumps built, not a copy, or a new empty list when dumps were
        /// never processed, so callers never get null.
        /// </summary>
        internal List<string> GetDumpValues()
        {           
            if(DumpValues == null)
            {
                return new List<string>();
            }

            return DumpValues;
        }

        #region private

        /// <summary>
        /// Joins DumpValues inside braces and stores the result in values: items 1, 2 and 3 give
        /// {1, 2, 3}, and a single empty string gives {}. An empty list leaves the builder empty,
        /// so values falls back to the placeholder. A null list leaves values unchanged.
        /// </summary>
        private void SetValues()
        {
            if (DumpValues != null)
            {
                StringBuilder stb = new StringBuilder();
                foreach (string item in DumpValues)
                {
                    stb.Append(item);
                    stb.Append(", ");

                }

                // The builder is blank only when no item was appended, because every item adds a
                // comma, so Remove always has the two separator characters to cut.
                if (!string.IsNullOrWhiteSpace(stb.ToString()))
                {
                    string dumpValues = stb.ToString().Remove(stb.Length - 2, 2);

                    stb.Clear();
                    stb.Append("{");
                    stb.Append(dumpValues);
                    stb.Append("}");

                }

                values = string.IsNullOrEmpty(stb.ToString()) ? Strings.TrackerUI_not_available : stb.ToString();
            }

        }

        /// <summary>
        /// The body runs once per process, because the map is static and checked for null. Every
        /// public property is added under its own name, then names from ChannelPropertyType and
        /// MessageTag are added as extra keys pointing at File, Description, the units, the names,
        /// the data type, the multiplier and the offset.
        /// </summary>
        private void GeneratePropertyList()
        {
            if (properties == null)
            {
                properties = new Dictionary<string, PropertyInfo>();
                PropertyInfo[] propertiesLocal = this.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo item in propertiesLocal)
                {
                    properties.Add(item.Name, item);
                }
                

                // The ContainsKey checks matter because Dictionary.Add throws on a duplicate key,
                // and an enum name equal to a property name is already present from the loop
                // above.
                if (!properties.ContainsKey(ChannelPropertyType.File.ToString()))
                {
                    properties.Add(ChannelPropertyType.File.ToString(), this.GetType().GetProperty("File"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.Description.ToString()))
                {
                    properties.Add(ChannelPropertyType.Description.ToString(), this.GetType().GetProperty("Description"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.SourceUnit.ToString()))
                {
                    properties.Add(ChannelPropertyType.SourceUnit.ToString(), this.GetType().GetProperty("SourceUnit"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.TargetUnit.ToString()))
                {
                    properties.Add(ChannelPropertyType.TargetUnit.ToString(), this.GetType().GetProperty("TargetUnit"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.MappedTargetUnit.ToString()))
                {
                    properties.Add(ChannelPropertyType.MappedTargetUnit.ToString(), this.GetType().GetProperty("MappedTargetUnit"));
                }
                if (!properties.ContainsKey(ChannelPropertyType.MappedSourceUnit.ToString()))
                {
                    properties.Add(ChannelPropertyType.MappedSourceUnit.ToString(), this.GetType().GetProperty("MappedSourceUnit"));
                }
                

                if (!properties.ContainsKey(ChannelPropertyType.ChannelDataType.ToString()))
                {
                    properties.Add(ChannelPropertyType.ChannelDataType.ToString(), this.GetType().GetProperty("ChannelDataType"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.SourceName.ToString()))
                {
                    properties.Add(ChannelPropertyType.SourceName.ToString(), this.GetType().GetProperty("SourceName"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.TargetName.ToString()))
                {
                    properties.Add(ChannelPropertyType.TargetName.ToString(), this.GetType().GetProperty("TargetName"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.UnitMultiplier.ToString()))
                {
                    properties.Add(ChannelPropertyType.UnitMultiplier.ToString(), this.GetType().GetProperty("UnitMultiplier"));
                }

                if (!properties.ContainsKey(ChannelPropertyType.UnitOffset.ToString()))
                {
                    properties.Add(ChannelPropertyType.UnitOffset.ToString(), this.GetType().GetProperty("UnitOffset"));
                }

                #region Tagged property messages
                // Message tags with names of their own are routed to the same properties:
                // ChannelDescription goes to Description, and both MapFile and MapOrConfigFile go
                // to File, so map and config file messages accumulate in the one multi-line File
                // value.
                if (!properties.ContainsKey(MessageTag.ChannelDataType.ToString()))
                {
                    properties.Add(MessageTag.ChannelDataType.ToString(), this.GetType().GetProperty("ChannelDataType"));
                }

                if (!properties.ContainsKey(MessageTag.ChannelDescription.ToString()))
                {
                    properties.Add(MessageTag.ChannelDescription.ToString(), this.GetType().GetProperty("Description"));
                }


                if (!properties.ContainsKey(MessageTag.MapFile.ToString()))
                {
                    properties.Add(MessageTag.MapFile.ToString(), this.GetType().GetProperty("File"));
                }


                if (!properties.ContainsKey(MessageTag.MapOrConfigFile.ToString()))
                {
                    properties.Add(MessageTag.MapOrConfigFile.ToString(), this.GetType().GetProperty("File"));
                }
                #endregion
            }
        }



        /// <summary>
        /// Reads the context in a fixed order: standard messages, user messages, the trace built
        /// from unmatched ones, the dumps, then the overall result. All of it sits in one try with
        /// an empty catch, so a failure partway, such as a null StandardTaggedMessages list, skips
        /// the remaining steps, the status included.
        /// </summary>
        private void InitializeContext()
        {
            try
            {
                if (context != null)
                {
                    IList<System.Tuple<MessageTag, string, ContextResult>> standardTaggedMessages = context.StandardTaggedMessages;
                    StringBuilder traceLocal = new StringBuilder();

                    if (properties != null)
                    {
                        // The per-message ContextResult in Item3 is not read here; the node's
                        // status comes only from TrackerContextResult at the end.
                        foreach (System.Tuple<MessageTag, string, ContextResult> item in standardTaggedMessages)
                        {
                            if (item != null && item.Item2 != null)
                            {
                                PropertyInfo pInfo = null;
                                if (properties.TryGetValue(item.Item1.ToString(), out pInfo)
                                    && pInfo.PropertyType == typeof(string))
                                {
                                    // Only text properties are filled, so the message text can
                                    // be passed straight to SetValue; a message with a null text
                                    // is skipped.
                                    pInfo.SetValue(this, item.Item2, null);
                                }
                                else
                                {
                                    // Unmatched messages become lines of the form Tag : text, each
                                    // ending with a line break that AppendToTrace trims from the
                                    // end of the whole block.
                                    traceLocal.Append(string.Format("{0} : {1}", item.Item1.ToString(), item.Item2.ToString()));
                                    traceLocal.Append(System.Environment.NewLine);
                                }
                            }
                        }

                        // User messages carry a free string tag that is looked up in the same map,
                        // so a user tag spelled like a property name, for example Description or
                        // SourceUnit, writes that property through its setter.
                        IList<Tuple<string, string, ContextResult>> userTaggedMessages = context.UserTaggedMessages;
                        if (userTaggedMessages != null && userTaggedMessages.Count > 0)
                        {
                            foreach (Tuple<string, string, ContextResult> item in userTaggedMessages)
                            {
                                if (item != null && item.Item1 != null && item.Item2 != null)
                                {
                                    PropertyInfo propertyInfo = null;
                                    if (properties.TryGetValue(item.Item1.ToString(), out propertyInfo)
                                        && propertyInfo.PropertyType == typeof(string))
                                    {
                                        propertyInfo.SetValue(this, item.Item2, null);
                                    }
                                    else
                                    {
                                        string appendTag = item.Item1.ToString();
                                        // An unmatched tag equal to the Description name is
                                        // written under the ChannelDescription log-type name
                                        // instead.
                                        if (string.Equals(appendTag, ChannelPropertyType.Description.ToString()))
                                        {
                                            appendTag = LogMessageType.ChannelDescription.ToString();
                                        }

                                        traceLocal.Append(string.Format("{0} : {1}", appendTag, item.Item2.ToString()));
                                        traceLocal.Append(System.Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }

                    // Added before ProcessDumps so that the dump text follows the message lines in
                    // the trace.
                    this.AppendToTrace(traceLocal.ToString());
                    
                    ProcessDumps();

                    // Runs last and goes through the setter, so the result can only raise the
                    // status and is also passed up to the parent section.
                    this.Status = context.TrackerContextResult;
                }
            }
            catch { }
        }


        /// <summary>
        /// The first accepted message replaces the placeholder, and later ones are concatenated
        /// with no separator, so a message must start with its own line break to begin a new line,
        /// as ProcessDumps does. Blank, placeholder and lone-newline messages are dropped, and
        /// trailing line breaks are always trimmed.
        /// </summary>
        private void AppendToTrace(string message)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(message) && message != Strings.TrackerUI_not_available && message != System.Environment.NewLine)
                {
                    if (trace == Strings.TrackerUI_not_available)
                    {
                        trace = message.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                    }
                    else
                    {
                        string appendMessage = message.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        trace = trace + appendMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most members here, a failure is logged rather than swallowed.
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.UnexpectedProgramError, LogLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Each dumped entry carries a channel, two integers, a text, a result and a flag. Every
        /// non-null entry but the last is written into the trace, either as an invalid-value
        /// message or as a plain dump line, and the last entry is the one whose vector fills
        /// DumpValues. With no dumps, DumpValues is emptied and Values returns to the placeholder.
        /// </summary>
        private void ProcessDumps()
        {
            Tuple<Channel, int, int, string, ContextResult, bool> selectedDump = null;
            Channel channel = null;

            if (context.DumpedChannels != null && context.DumpedChannels.Count > 0)
            {
                StringBuilder stb = new StringBuilder();

                // Stops one short of the end. With a single entry nothing is written, and the
                // NewLine-only message passed to AppendToTrace below is dropped; with three
                // entries, indices 0 and 1 are written.
                for (int i = 0; i < context.DumpedChannels.Count - 1; i++)
                {
                    try
                    {

                        if (context.DumpedChannels[i] != null && context.DumpedChannels[i].Item1 != null)
                        {
                            // When the flag is set, the line reports the entry's result, its text,
                            // the channel name, its first integer and the braced vector. The name
                            // of VectorBase.Null is used when the channel has no vector.
                            if (context.DumpedChannels[i].Item6)
                            {
                                string[] vectorValues = null;
                                string vectorName = null;
                                if (context.DumpedChannels[i].Item1.Vector == null)
                                {
                                    vectorValues = new string[] { };
                                    vectorName = VectorBase.Null.ToString();
                                }
                                else
                                {
                                    vectorValues = context.DumpedChannels[i].Item1.Vector.GetAsStrings();
                                    if (vectorValues == null)
                                    {
                                        vectorValues = new string[0];
                                    }

                                    vectorName = GetDumpVectorString(vectorValues).ToString();
                                }
                                   
                                stb.AppendFormat(Strings.CalculationTracker_01TheChannel2DumpedInvalidValueAtIndex34, 
                                    context.DumpedChannels[i].Item5, context.DumpedChannels[i].Item4, 
                                    context.DumpedChannels[i].Item1.Name ?? Strings.NotAvailable,
                                    context.DumpedChannels[i].Item2,                                    
                                    vectorName);
                            }
                            else
                            {
                                // Otherwise only the braced vector and the result are written,
                                // followed by a line break.
                                string[] vectorValues = (context.DumpedChannels[i].Item1.Vector == null ? new string[] { } : context.DumpedChannels[i].Item1.Vector.GetAsStrings());
                                stb.AppendFormat(Strings.TreeNodeModel_Dump0Status1, (object)GetDumpVectorString(vectorValues), context.DumpedChannels[i].Item5);
                                stb.AppendLine();
                            }

                            // Count - 2 is the last index written, so no separator follows that
                            // entry.
                            if (i < context.DumpedChannels.Count - 2)
                            {
                                stb.Append(System.Environment.NewLine);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing entry is logged with the context URI, and the loop moves on to
                        // the next one.
                        string dumpFailedMessage = string.Format(Strings.CalculationTracker_CouldNotGetDumpValuesforTheChannel0, context.ContextUri ?? Strings.NotAvailable);
                        string msg = string.Format("{0} {1}", dumpFailedMessage, ex.ToString());
                        BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.UnexpectedProgramError, LogLevel.Error, msg);
                    }
                }

                try
                {
                    // The leading line break separates the dump block from earlier trace text,
                    // because AppendToTrace adds no separator.
                    this.AppendToTrace(System.Environment.NewLine + stb.ToString());
                }
                catch
                { }

                #region Find widest channel

                // The last entry always ends up selected: selectedDump starts null and takes
                // lastItem, after which the size comparison is between lastItem and itself.
                int lastIndex = context.DumpedChannels.Count - 1;
                Tuple<Channel, int, int, string, ContextResult, bool> lastItem = context.DumpedChannels[lastIndex];

                if (selectedDump == null)
                {
                    selectedDump = lastItem;
                }

                if (lastItem != null && lastItem.Item1 != null)
                {

                    if (selectedDump == null || selectedDump.Item1 == null)
                    {
                        selectedDump = lastItem;
                    }
                    else
                    {
                        if (lastItem.Item1.Vector != null && selectedDump.Item1.Vector != null && lastItem.Item1.Vector.Size > selectedDump.Item1.Vector.Size)
                        {
                            selectedDump = lastItem;
                        }
                    }
                }

                #endregion
            }


            if (selectedDump != null && selectedDump.Item1 != null)
            {
                channel = selectedDump.Item1;
                string vectorValuesLocal = channel.Vector == null ? Strings.Nothing : (channel.Vector).ToString();
                values = vectorValuesLocal + ", " + selectedDump.Item4 + ", " + selectedDump.Item5.ToString();
            }

            // A fresh list on each call, so DumpValues holds only the selected entry's vector.
            DumpValues = new List<string>();

            if(channel != null && channel.Vector != null && DumpValues != null)
            {
                string[] vectorValues = channel.Vector.GetAsStrings();
                // Items of a string vector are quoted, so a and b end up as {"a", "b"}; items of
                // other vectors keep their GetAsStrings text as it is.
                if(channel.Vector is BRARANIX.LabCalc.TestData.DataModel.Vector<string>)
                {
                    foreach (string item in vectorValues)
                    {
                        DumpValues.Add($"\"{item}\"");
                    }
                } else
                {
                    DumpValues.AddRange(vectorValues);
                }

            }
            // SetValues then replaces values with the braced list, or with the placeholder when
            // the list is empty.
            SetValues();
        }

        /// <summary>
        /// Wraps the items in braces with comma separators, and a null item leaves its slot empty:
        /// 1, null, 3 gives {1, , 3}. A null or empty array gives Strings.Nothing. On an exception
        /// the error is logged and the text built so far is returned.
        /// </summary>
        private StringBuilder GetDumpVectorString(string[] vector)
        {
            StringBuilder vectorValueStb = new StringBuilder();
            try
            {
                if (vector != null && vector.Length > 0)
                {
                    vectorValueStb.Append("{");
                    for (int j = 0; j < vector.Length; j++)
                    {
                        if (vector[j] != null)
                        {
                            vectorValueStb.Append(vector[j]);
                        }

                        if (j < vector.Length - 1)
                        {
                            vectorValueStb.Append(", ");
                        }
                    }

                    vectorValueStb.Append("}");
                }
                else
                {
                    vectorValueStb.Append(Strings.Nothing);
                }
            }
            catch (Exception ex)
            {
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.UnexpectedProgramError, LogLevel.Error, ex.ToString());
            }
            return vectorValueStb;
        }

        #endregion
    }
}
