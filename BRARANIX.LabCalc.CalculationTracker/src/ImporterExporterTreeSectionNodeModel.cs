/*
 * Builds the property-grid model for one section node of the tracker tree from a tracker context.
 * The constructor sets every text field to the not-available placeholder and builds a type-wide
 * map from property names and message-tag aliases to properties. It then routes each context
 * message either into a matching text property or into a "tag : text" trace line. The File,
 * Description and Trace setters accumulate: they replace the placeholder once and append later
 * values on new lines. Status only rises and passes any status above the parent's to the parent
 * test node, and MergeContext reuses this path by parsing a second context into a temporary node
 * and feeding its values through the same setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// This class is the model behind the Section node of the Tracker System Tree
    /// </summary>
    public class ImporterExporterTreeSectionNodeModel
    {
        /// <summary>
        /// Shared by every instance of this type and filled only on the first construction; keys
        /// are public property names plus tag and property-type aliases, so several tags can point
        /// at one property, for example SourceLocation, CalcSetSourceLocation and FullFilePath all
        /// fill File.
        /// </summary>
        private static Dictionary<string, PropertyInfo> properties;
        /// <summary>
        /// Source of the messages read by InitializeContext; when null the node keeps its
        /// placeholders and Ok status.
        /// </summary>
        private File.TrackerContext context;
        private string file;
        /// <summary>
        /// Starts at ContextResult.Ok and is changed only through Status, so it holds the highest
        /// result seen across construction and every merge.
        /// </summary>
        private ContextResult status;
        private string description;
        private string trace;
        /// <summary>
        /// Test node that receives this section's status whenever that status is higher; when null,
        /// no propagation happens.
        /// </summary>
        private ImporterExporterTreeTestNodeModel parentTest;
        /// <summary>
        /// The order of steps matters: placeholders must be in place before InitializeContext,
        /// because the accumulating setters replace a field only while it still equals the
        /// placeholder, and the alias map must exist before messages are looked up. Constructing
        /// with a non-null parentTest already raises that test's status when the section's
        /// resulting status is higher.
        /// </summary>
        public ImporterExporterTreeSectionNodeModel(File.TrackerContext context, ImporterExporterTreeTestNodeModel parentTest)
        {
            //Set property to context
            this.context = context;
            //Set Default values to all properties
            description = Environment.Localizaton.Strings.TrackerUI_not_available;
            file = Environment.Localizaton.Strings.TrackerUI_not_available;
            this.parentTest = parentTest;
            Name = Environment.Localizaton.Strings.TrackerUI_not_available;
            // Trace starts as the placeholder too, so a context with no trace lines leaves it
            // showing not available, since the setter ignores the empty builder text.
            trace = Environment.Localizaton.Strings.TrackerUI_not_available;
            //Requirements are validated in properties section
            Channels = new SortedDictionary<string, ImporterExporterTreeChannelNodeModel>();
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
            LocalizedCategory("ImporterExporterTree_Category_SectionProperties"),
            ReadOnly(true)]
        public string Name { get; set; }
        /// <summary>
        /// File property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_File"),
            LocalizedCategory("ImporterExporterTree_Category_SectionProperties"),
            ReadOnly(true)]
        public string File
        {
            get
            {
                return file;
            }
            set
            {

                // A null value makes value.ToString() throw and the catch drops it, so null,
                // whitespace and the placeholder itself never change the field. Example: file is
                // the placeholder, setting "a.cs\r\n" stores "a.cs"; setting "b.cs" next gives
                // "a.cs" + NewLine + "b.cs". The same value set twice is stored twice.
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
        /// Description property
        /// </summary>
        [LocalizedDisplayName("ImporterExporterTree_Description"),
            LocalizedCategory("ImporterExporterTree_Category_SectionProperties"),
            ReadOnly(true)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                // Same accumulation as File, with trailing line-break characters trimmed; a null
                // value fails IsNullOrWhiteSpace directly, so nothing throws here.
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
            LocalizedCategory("ImporterExporterTree_Category_SectionProperties"), ReadOnly(true)]
        public string Trace
        {
            get
            {
                return trace;
            }
            set
            {
                // InitializeContext passes the whole builder text, whose last line ends in
                // NewLine; trimming removes that ending, so lines "A : x" and "B : y" yield "A :
                // x" + NewLine + "B : y". Empty builder text is ignored and the placeholder stays.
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
            LocalizedCategory("ImporterExporterTree_Category_SectionProperties"), ReadOnly(true)]
        public ContextResult Status
        {
            get
            {
                return status;
            }
            set
            {
                // Status only moves upward by the enum's ordering; a lower or equal value leaves
                // it unchanged. The parent check runs on every assignment, so the parent test is
                // raised to this section's status whenever the parent's is lower, even when the
                // assigned value itself was lower.
                try
                {
                    if (value > status)
                    {
                        status = value;
                    }
                    if ((parentTest != null) && (status > parentTest.Status))
                    {
                        parentTest.Status = status;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Channels property
        /// </summary>
        [Browsable(false)]
        public SortedDictionary<string, ImporterExporterTreeChannelNodeModel> Channels { get; set; }
        /// <summary>
        /// Overridden To String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The node's text form is its accumulated trace, or the placeholder when no trace line
            // was recorded.
            return Trace;
        }
        /// <summary>
        /// Merges the data from section context to the current section tree node
        /// </summary>
        public void MergeContext(File.TrackerContext contextToMerge)
        {
            //Try to Merge
            try
            {
                // Parsing the other context through a temporary node applies the same tag map and
                // trimming, and because it gets this.parentTest, its construction already raises
                // the parent test's status. Its placeholders are rejected by the setters below, so
                // only real values reach this node.
                ImporterExporterTreeSectionNodeModel currentContextModel = new ImporterExporterTreeSectionNodeModel(contextToMerge, this.parentTest);
                // File, Description and Trace are appended to the existing text, not replaced;
                // merging the same context twice repeats its lines.
                File = currentContextModel.File;
                Description = currentContextModel.Description;
                Trace = currentContextModel.Trace;
                // Name is a plain property, so it is replaced, but only by a real name; the
                // current one stays when the merged context has none.
                if (!string.IsNullOrWhiteSpace(currentContextModel.Name) && currentContextModel.Name != Environment.Localizaton.Strings.TrackerUI_not_available)
                {
                    Name = currentContextModel.Name;
                }
                // Raises this node's status only if the merged result is higher and passes it on
                // to the parent test. Channels are not touched by the merge.
                Status = currentContextModel.Status;
            }
            catch (Exception)
            {
            }
        }

        #region  Property List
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
                    // Every public property is keyed by its own name, including Status and
                    // Channels; InitializeContext does not set those two because their type is not
                    // string, so a message tagged with either name ends up in the trace.
                    properties.Add(property.Name, property);
                }
                //Add Specific messages for sections
                if (!properties.ContainsKey(SectionPropertyType.File.ToString()))
                {
                    // Each alias is added only when its key is absent, so an enum name equal to a
                    // property name already added above is skipped instead of making Add throw on
                    // a duplicate key.
                    properties.Add(SectionPropertyType.File.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(SectionPropertyType.Description.ToString()))
                {
                    properties.Add(SectionPropertyType.Description.ToString(), this.GetType().GetProperty("Description"));
                }
                //Add Common Messages for sections
                if (!properties.ContainsKey(MessageTag.SourceLocation.ToString()))
                {
                    // Since the File setter appends, each File-mapped message in a context adds a
                    // line, for example SourceLocation "a" then FullFilePath "b" gives "a" +
                    // NewLine + "b".
                    properties.Add(MessageTag.SourceLocation.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(MessageTag.CalcSetSourceLocation.ToString()))
                {
                    properties.Add(MessageTag.CalcSetSourceLocation.ToString(), this.GetType().GetProperty("File"));
                }
                if (!properties.ContainsKey(MessageTag.SectionDescription.ToString()))
                {
                    properties.Add(MessageTag.SectionDescription.ToString(), this.GetType().GetProperty("Description"));
                }
                //Add outdated messages
                if (!properties.ContainsKey(MessageTag.FullFilePath.ToString()))
                {
                    properties.Add(MessageTag.FullFilePath.ToString(), this.GetType().GetProperty("File"));
                }
            }
        }
        /// <summary>
        /// Takes the specified section context
        /// And sets the tree node's properties
        /// </summary>
        private void InitializeContext()
        {
            // Any exception ends the whole method through the catch; for example, a null
            // StandardTaggedMessages list makes the foreach throw, and Trace and Status then keep
            // their constructor defaults.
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
                            // Messages with null text are skipped entirely, setting no property
                            // and adding no trace line. Each message's own result is not read; the
                            // node's status comes only from TrackerContextResult below.
                            if (specificResult != null && specificResult.Item2 != null)
                            {
                                // SetValue goes through the public setter, so File and Description
                                // accumulate while Name is overwritten and the last Name message
                                // wins.
                                PropertyInfo propertyInfo = null;
                                // A tag that maps to a text property sets it through the
                                // accumulating setter; any other tag is kept as a "tag : text" trace line.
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
                                    // Each trace line ends in NewLine so lines stay separate; the
                                    // Trace setter trims the final one.
                                    trace.Append(System.Environment.NewLine);
                                }
                            }
                        }

                        //Upnknown user messages
                        IList<Tuple<string, string, ContextResult>> userMessages = context.UserTaggedMessages;
                        //Validate Unknown messages
                        if (userMessages != null && userMessages.Count > 0)
                        {
                            // User messages are read after the standard loop, so their trace lines
                            // follow the standard ones; entries with a null tag or text are
                            // skipped.
                            foreach (Tuple<string, string, ContextResult> unknownResult in userMessages)
                            {
                                // User tags are matched against the same map, so a user tag
                                // spelled like a text property name fills that property.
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
