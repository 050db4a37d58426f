/*
 * Builds the property-grid model for one test node of the tracker tree from a tracker context, in
 * the same way as the section node. Placeholders come first, then a type-wide map from property
 * names and message-tag aliases to properties, and then each context message either fills a
 * matching text property or becomes a "tag : text" trace line. File, Description and Trace
 * accumulate lines, while the other text properties are plain and keep the last value set. Status
 * only rises, either from this node's contexts or from section nodes that pass higher results up,
 * and MergeContext parses another context into a temporary node and copies its real values across.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Model that holds the Tracker Test data
    /// </summary>
    public class ImporterExporterTreeTestNodeModel
    {
        /// <summary>
        /// One map for all test nodes, filled on the first construction only; it is separate from
        /// the section node's map because each class declares its own static, so the aliases
        /// differ, for example TestName maps to Name here.
        /// </summary>
        private static Dictionary<string, PropertyInfo> properties;
        /// <summary>
        /// Read only by InitializeContext; a null context leaves every field at its placeholder and
        /// the status at Ok.
        /// </summary>
        private File.TrackerContext context;
        private string file;
        private string description;
        private string trace;
        /// <summary>
        /// Starts at Ok and can only be raised, by this node's contexts and merges or by a child
        /// section whose status is higher.
        /// </summary>
        private ContextResult status;
        /// <summary>
        /// Placeholders are set before InitializeContext because File, Description and Trace
        /// replace their value only while it equals the placeholder, and the plain properties keep
        /// it when no message names them. Unlike the section node, this node has no parent to
        /// notify.
        /// </summary>
        public ImporterExporterTreeTestNodeModel(File.TrackerContext context)
        {
            //Set property to context
            this.context = context;
            //Set Default values to all properties
            description = Environment.Localizaton.Strings.TrackerUI_not_available;
            file = Environment.Localizaton.Strings.TrackerUI_not_available;
            Name = Environment.Localizaton.Strings.TrackerUI_not_available;
            // These plain auto-properties do not accumulate: each assignment overwrites, so with
            // two Duration messages in one context the later one wins.
            TestDBLocation = Environment.Localizaton.Strings.TrackerUI_not_available;
            UnitDBLocation = Environment.Localizaton.Strings.TrackerUI_not_available;
            Duration = Environment.Localizaton.Strings.TrackerUI_not_available;
            Instance = Environment.Localizaton.Strings.TrackerUI_not_available;
            CommandLine = Environment.Localizaton.Strings.TrackerUI_not_available;
            trace = Environment.Localizaton.Strings.TrackerUI_not_available;

            //Requirements are validated in Properties section
            Sections = new SortedDictionary<string, ImporterExporterTreeSectionNodeModel>();
            //Requirements are validated in properties section
            status = ContextResult.Ok;
            //Generate property list
            GeneratePropertyList();
            //Initialize context based on what is available
            InitializeContext();
        }
        /// <summary>
        /// Name property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Name"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string Name { get; set; }
        /// <summary>
        /// File property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_File"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string File
        {
            get
            {
                return file;
            }
            set
            {

                // Same rule as the section node's File: null throws inside ToString and is dropped
                // by the catch, whitespace and the placeholder are ignored, the first real value
                // replaces the placeholder and later ones are appended after a NewLine with
                // trailing line breaks trimmed. Example: "a.cfg\n" then "b.cfg" gives "a.cfg" +
                // NewLine + "b.cfg".
                try
                {
                    if (!string.IsNullOrWhiteSpace(value.ToString()) && value != Environment.Localizaton.Strings.TrackerUI_not_available)
                    {

                        if (file == Environment.Localizaton.Strings.TrackerUI_not_available)
                        {
                            file = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        }
                        else
                        {
                            string temp = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                            file = file + System.Environment.NewLine + temp;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// TestDBLocation property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_TestDBLocation"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string TestDBLocation { get; set; }
        /// <summary>
        /// UnitDBLocation property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_UnitDBLocation"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string UnitDBLocation { get; set; }
        /// <summary>
        /// Duration property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Duration"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string Duration { get; set; }
        /// <summary>
        /// Instance property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Instance"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string Instance { get; set; }
        /// <summary>
        /// CommandLine property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_CommandLine"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string CommandLine { get; set; }
        /// <summary>
        /// Description property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Description"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"),
            ReadOnly(true)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                // Accumulates like File; a null value fails IsNullOrWhiteSpace directly, so
                // nothing throws here.
                try
                {
                    if (!string.IsNullOrWhiteSpace(value) && value != Environment.Localizaton.Strings.TrackerUI_not_available)
                    {
                        if (description == Environment.Localizaton.Strings.TrackerUI_not_available)
                        {
                            description = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        }
                        else
                        {
                            string temp = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                            description = description + System.Environment.NewLine + temp;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Trace Property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Trace"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"), ReadOnly(true)]
        public string Trace
        {
            get
            {
                return trace;
            }
            set
            {
                // Receives the whole trace builder text at once from InitializeContext, and once
                // more per merge, so a merge adds the merged context's trace lines below the
                // existing ones; empty text is ignored and the placeholder stays.
                try
                {
                    if (!string.IsNullOrWhiteSpace(value) && value != Environment.Localizaton.Strings.TrackerUI_not_available
                        && value != System.Environment.NewLine)
                    {
                        if (trace == Environment.Localizaton.Strings.TrackerUI_not_available)
                        {
                            trace = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                        }
                        else
                        {
                            string temp = value.ToString().TrimEnd(System.Environment.NewLine.ToCharArray());
                            trace = trace + System.Environment.NewLine + temp;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Status Property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Status"),
            LocalizedCategory("ImporterExporterTree_Category_TestProperties"), ReadOnly(true)]
        public ContextResult Status
        {
            get
            {
                return status;
            }
            set
            {
                // Unlike the section node, there is no try block and no propagation: the value is
                // kept only when it is above the current status by the enum's ordering, so section
                // nodes and merges can raise it but nothing lowers it.
                if (value > status)
                {
                    status = value;
                }
            }
        }
        /// <summary>
        /// Sections property
        /// </summary>
        [Browsable(false)]
        public SortedDictionary<string, ImporterExporterTreeSectionNodeModel> Sections { get; set; }
        /// <summary>
        /// Overridden To String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the accumulated trace, or the placeholder when none was recorded.
            return Trace;
        }
        /// <summary>
        /// Merges the data from test context to the current test tree node
        /// </summary>
        public void MergeContext(File.TrackerContext contextToMerge)
        {
            //Try to Merge
            try
            {
                // The temporary node has no parent and its own placeholders, which the setters and
                // checks below reject, so only values actually present in the merged context
                // change this node.
                ImporterExporterTreeTestNodeModel currentContextModel = new ImporterExporterTreeTestNodeModel(contextToMerge);
                // These three append, so merging the same context twice repeats its file,
                // description and trace lines.
                File = currentContextModel.File;
                Description = currentContextModel.Description;
                Trace = currentContextModel.Trace;
                // The plain properties are overwritten only by real values, so a merged context
                // that lacks one keeps the current value. Name is not taken from the merged
                // context, and Sections are left as they are.
                if (!string.IsNullOrWhiteSpace(currentContextModel.TestDBLocation) && currentContextModel.TestDBLocation != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    TestDBLocation = currentContextModel.TestDBLocation;
                }
                if (!string.IsNullOrWhiteSpace(currentContextModel.UnitDBLocation) && currentContextModel.UnitDBLocation != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    UnitDBLocation = currentContextModel.UnitDBLocation;
                }
                if (!string.IsNullOrWhiteSpace(currentContextModel.Duration) && currentContextModel.Duration != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    Duration = currentContextModel.Duration;
                }
                if (!string.IsNullOrWhiteSpace(currentContextModel.Instance) && currentContextModel.Instance != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    Instance = currentContextModel.Instance;
                }
                if (!string.IsNullOrWhiteSpace(currentContextModel.CommandLine) && currentContextModel.CommandLine != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    CommandLine = currentContextModel.CommandLine;
                }
                // Raises the status only if the merged result is higher.
                Status = currentContextModel.Status;
            }
            catch (Exception)
            {
            }
        }

        #region Property List
        /// <summary>
        /// GenerateProperyList
        /// </summary>
        private void GeneratePropertyList()
        {
            //Initialize properties if not initialized
            if (properties == null)
            {
                //Initialize new dictionary
                properties = new Dictionary<string, PropertyInfo>();
                //Iterate through all the properties of current type
                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    // Keys start as every public property name, including Trace, Status and
                    // Sections; Status and Sections are not strings, so messages tagged with those
                    // names go to the trace instead of being set.
                    properties.Add(property.Name, property);
                }
                // Each alias is added only when its key is missing, so an enum name matching a
                // property name already present is skipped rather than making Add throw on the
                // duplicate.
                if (!properties.ContainsKey(TestPropertyType.File.ToString()))
                {
                    properties.Add(TestPropertyType.File.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(TestPropertyType.Description.ToString()))
                {
                    properties.Add(TestPropertyType.Description.ToString(), this.GetType().GetProperty("Description"));
                }
                if (!properties.ContainsKey(TestPropertyType.TestDBLocation.ToString()))
                {
                    properties.Add(TestPropertyType.TestDBLocation.ToString(), this.GetType().GetProperty("TestDBLocation"));
                }
                if (!properties.ContainsKey(TestPropertyType.UnitDBLocation.ToString()))
                {
                    // UnitDBLocation and CommandLine get no MessageTag alias here, so they are
                    // filled only by a tag whose text equals the property name, such as a user
                    // tag.
                    properties.Add(TestPropertyType.UnitDBLocation.ToString(), this.GetType().GetProperty("UnitDBLocation"));
                }
                if (!properties.ContainsKey(TestPropertyType.Duration.ToString()))
                {
                    properties.Add(TestPropertyType.Duration.ToString(), this.GetType().GetProperty("Duration"));
                }
                if (!properties.ContainsKey(TestPropertyType.Instance.ToString()))
                {
                    properties.Add(TestPropertyType.Instance.ToString(), this.GetType().GetProperty("Instance"));
                }
                if (!properties.ContainsKey(TestPropertyType.CommandLine.ToString()))
                {
                    properties.Add(TestPropertyType.CommandLine.ToString(), this.GetType().GetProperty("CommandLine"));
                }

                // TestName is the only alias for Name, and Name is a plain property, so when a
                // context holds several TestName messages the last one wins.
                if (!properties.ContainsKey(MessageTag.TestName.ToString()))
                {
                    properties.Add(MessageTag.TestName.ToString(), this.GetType().GetProperty("Name"));
                }
                if (!properties.ContainsKey(MessageTag.TestDBLocation.ToString()))
                {
                    properties.Add(MessageTag.TestDBLocation.ToString(), this.GetType().GetProperty("TestDBLocation"));
                }
                if (!properties.ContainsKey(MessageTag.Duration.ToString()))
                {
                    properties.Add(MessageTag.Duration.ToString(), this.GetType().GetProperty("Duration"));
                }
                // Three tags feed File; because File appends, each of them in one context adds a
                // line, in message order.
                if (!properties.ContainsKey(MessageTag.CalcSetSourceLocation.ToString()))
                {
                    properties.Add(MessageTag.CalcSetSourceLocation.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(MessageTag.FullFilePath.ToString()))
                {
                    properties.Add(MessageTag.FullFilePath.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(MessageTag.SourceLocation.ToString()))
                {
                    properties.Add(MessageTag.SourceLocation.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(MessageTag.Instance.ToString()))
                {
                    properties.Add(MessageTag.Instance.ToString(), this.GetType().GetProperty("Instance"));
                }
            }
        }
        /// <summary>
        /// Takes the specified context
        /// And sets the tree node's properties
        /// </summary>
        private void InitializeContext()
        {
            // An exception anywhere ends the method through the catch; a null
            // StandardTaggedMessages list, for example, makes the foreach throw, so Trace and
            // Status then keep their constructor defaults.
            try
            {
                //If context is initialized
                if (context != null)
                {
                    //Get the context message tuple
                    IList<Tuple<MessageTag, string, ContextResult>> results = context.StandardTaggedMessages;
                    //Generate trace
                    System.Text.StringBuilder trace = new System.Text.StringBuilder();
                    //Validate properties is initialized
                    if (properties != null)
                    {
                        //Iterate through the collected messages
                        foreach (Tuple<MessageTag, string, ContextResult> specificResult in results)
                        {
                            // A message with null text is skipped and leaves no trace line. The
                            // result stored with each message is not read; only
                            // TrackerContextResult below sets the status.
                            if (specificResult != null && specificResult.Item2 != null)
                            {
                                // SetValue runs the public setter, so File and Description
                                // messages accumulate while the plain properties are overwritten.
                                PropertyInfo propertyInfo = null;
                                // A known tag of a text property fills it; any other tag becomes a
                                // "tag : text" line in the trace.
                                if (properties.TryGetValue(specificResult.Item1.ToString(), out propertyInfo)
                                    && propertyInfo.PropertyType == typeof(string))
                                {
                                    //Get the properties and set the values accordingly
                                    propertyInfo.SetValue(this, specificResult.Item2);
                                }
                                else
                                {
                                    //set to trace
                                    trace.Append($"{specificResult.Item1.ToString()} : {specificResult.Item2.ToString()}");
                                    // Every trace line ends in NewLine; the Trace setter trims the
                                    // last one when the whole text is assigned.
                                    trace.Append(System.Environment.NewLine);
                                }
                            }
                        }

                        //Upnknown user messages
                        IList<Tuple<string, string, ContextResult>> userMessages = context.UserTaggedMessages;
                        //Validate Unknown messages
                        if (userMessages != null && userMessages.Count > 0)
                        {
                            // Read only after the standard loop finishes, so user trace lines
                            // follow the standard ones in the final text; a user tag of "Status"
                            // or "Sections" names a non-string property and goes to the trace.
                            foreach (Tuple<string, string, ContextResult> unknownResult in userMessages)
                            {
                                // User tags are looked up in the same map, so a user tag spelled
                                // like a text property name or alias fills that property.
                                if (unknownResult != null && unknownResult.Item1 != null && unknownResult.Item2 != null)
                                {
                                    PropertyInfo propertyInfo = null;
                                    if (properties.TryGetValue(unknownResult.Item1.ToString(), out propertyInfo)
                                        && propertyInfo.PropertyType == typeof(string))
                                    {
                                        //Get the properties and set the values accordingly
                                        propertyInfo.SetValue(this, unknownResult.Item2);
                                    }
                                    else
                                    {
                                        //set to trace
                                        trace.Append($"{unknownResult.Item1.ToString()} : {unknownResult.Item2.ToString()}");
                                        trace.Append(System.Environment.NewLine);
                                    }
                                }
                            }
                        }
                    }

                    //Sets the trace message
                    Trace = trace.ToString();
                    //Tries to set the status
                    //Property will take care of requiremnts
                    Status = context.TrackerContextResult;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
