/*
 * Builds the data shown for one tracked channel in the tracker tree's property grid, along with
 * its JSON form. The constructor fills every display field with the "not available" text.
 * InitializeContext then reads a TrackerContext's URI, dumped channels and tagged messages to set
 * the name, units, description, tags, data type, condition fields, values and a trace text.
 * ProcessDumps chooses the dump that supplies the values and fills DumpValues, and SetValues
 * formats them. ProcessCondition resolves condition contexts from the list passed to
 * InitializeContext. Status can only rise and is pushed up to the owning section, and ToJson
 * writes the non-empty fields through the static Escape/AddString helpers, which
 * TreeNodeModelSection also uses.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.TestData.DataModel;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Each public property carries localized display-name and category attributes for the property
    /// grid; the fields behind them are filled by the constructor and InitializeContext.
    /// </summary>
    public class TreeNodeModel
    {
        #region Properties

        /// <summary>
        /// Starts as the "not available" text and is replaced by InitializeContext with
        /// "parentName:name" taken from the context URI.
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_ChannelName")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string Name { get;  internal set; } = string.Empty;

        private string errorOnCreate = string.Empty;

        private string values = string.Empty;
        private string trace = string.Empty;
        private string sourceUnit = string.Empty;
        private string targetUnit = string.Empty;
        private string unitMultiplier = string.Empty;
        private string unitOffset = string.Empty;
        private string dataType = string.Empty;
        private string conditionDescription = string.Empty;
        private string conditionExpression = string.Empty;
        private string conditionEquation = string.Empty;
        private string text = string.Empty;
        private string conditionName = string.Empty;
        private string tags = string.Empty;

        /// <summary>
        /// Holds the caption passed to the constructor.
        /// </summary>
        internal string Text
        {
            get { return text; }
            private set { text = value; }
        }

        internal List<TextSpan> TextSpans { get;private set; }

        private string channelDescription = string.Empty;

        [LocalizedDisplayName("TreeNodeModel_ChannelDescription")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string ChannelDescription
        {
            get
            {
                return channelDescription;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("TreeNodeModel_ChannelTags")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string Tags
        {
            get
            {
                return tags;
            }

            internal set
            {
            }
        }


        /// <summary>
        /// Can hold several condition names, one per line, when a context carries more than one
        /// ConditionContext message (see ProcessCondition).
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_ConditionName")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        [Editor(typeof(DependencyReferenceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ConditionName
        {
            get
            {
                return conditionName;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("TreeNodeModel_ConditionDescription")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string ConditionDescription
        {
            get
            {
                return conditionDescription;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("TreeNodeModel_ConditionExpression")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string ConditionExpression
        {
            get
            {
                return conditionExpression;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// Accumulates one equation per processed condition, each followed by "\r\n".
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_ConditionEquation")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string ConditionEquation
        {
            get
            {
                return conditionEquation;
            }

            internal set
            {
                conditionEquation = value;
            }
        }

        [LocalizedDisplayName("TreeNodeModel_DataType")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string DataType
        {
            get
            {
                return dataType;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_SourceUnit")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string SourceUnit
        {
            get
            {
                return sourceUnit;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_TargetUnit")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string TargetUnit
        {
            get
            {
                return targetUnit;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_UnitMultiplier")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string UnitMultiplier
        {
            get
            {
                return unitMultiplier;
            }

            internal set
            {
            }
        }

        [LocalizedDisplayName("ImporterExporterTree_UnitOffset")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string UnitOffset
        {
            get
            {
                return unitOffset;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// After ProcessDumps this reads "{v1, v2, ...}" built by SetValues, or Strings.Nothing
        /// when there are no dump values.
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_Values")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        [Editor(typeof(ValueMessagesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Values
        {
            get
            {
                return values;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// Multi-line text assembled by InitializeContext from error messages, unmapped tagged
        /// messages, user messages and dump listings; it is empty when nothing was collected.
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_Trace")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        [Editor(typeof(TraceMessagesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Trace
        {
            get
            {
                return trace;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// Reads live from the current context, so it is empty until a context is assigned.
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_Uri")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string Uri
        {
            get
            {
                if (Context == null)
                {
                    return string.Empty;
                }

                return Context.ContextUri;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// Read-only in the grid; the value only changes through the ratchet in the setter.
        /// </summary>
        [LocalizedDisplayName("TreeNodeModel_Status")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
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
                    // Only a higher enum value is kept, so assigning a lower or equal result never
                    // downgrades the node.
                    if (value > status)
                    {
                        status = value;
                    }

                    // Propagates upward so the section always shows at least the highest status of
                    // its channels; the section's own setter in turn raises its parent test.
                    if (parentSection != null && status > parentSection.Status)
                    {
                        parentSection.Status = status;
                    }
                }
                catch
                {
                }
            }
        }

        [LocalizedDisplayName("TreeNodeModel_UIErrors")]
        [LocalizedCategory("TreeNodeModel_CategoryChannelProperties")]
        public string Error
        {
            get
            {
                return string.Empty;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// The context that InitializeContext read; the Uri property derives from it.
        /// </summary>
        private TrackerContext context;
        /// <summary>
        /// Section that receives status raised on this node; it may be null, in which case nothing
        /// propagates.
        /// </summary>
        private TreeNodeModelSection parentSection;
        /// <summary>
        /// Index into context.DumpedChannels of the dump that supplies Values; -1 means none has
        /// been chosen. InitializeContext leaves this entry out of the trace listing, because its
        /// values are already shown.
        /// </summary>
        private Int32 finalDumpIndex;
        private ContextResult status;

        internal TreeListNode ReferenceToTreeListNode { get; set; }

        /// <summary>
        /// When set, AddError forwards every error to this section as well.
        /// </summary>
        internal TreeNodeModelSection ReferenceToSection { get; set; }

        /// <summary>
        /// Set by ProcessDumps to the channel of the chosen dump; its vector feeds DumpValues.
        /// </summary>
        internal Channel CurrentChannel { get; set; }

        /// <summary>
        /// This is the list of dump raw values. It is read through GetDumpValues.
        /// </summary>
        public List<string> DumpValues { private get; set; }

        #endregion Properties

        #region Local Functions

        /// <summary>
        /// Every display field starts as Strings.TrackerUI_not_available, so ToJson emits
        /// placeholders until InitializeContext overwrites them. ProcessCondition looks for that
        /// placeholder in ConditionName to detect the first condition. Trace and errors start
        /// empty.
        /// </summary>
        public TreeNodeModel(string text, TreeNodeModelSection parentSection = null)
        {
            this.parentSection = parentSection;

            this.channelDescription = Strings.TrackerUI_not_available;
            this.Name = Strings.TrackerUI_not_available;
            this.tags = Strings.TrackerUI_not_available;

            this.conditionName = Strings.TrackerUI_not_available;
            this.conditionExpression = Strings.TrackerUI_not_available;
            this.conditionEquation = Strings.TrackerUI_not_available;
            this.conditionDescription = Strings.TrackerUI_not_available;

            this.sourceUnit = Strings.TrackerUI_not_available;
            this.targetUnit = Strings.TrackerUI_not_available;
            this.unitMultiplier = Strings.TrackerUI_not_available;
            this.unitOffset = Strings.TrackerUI_not_available;

            this.dataType = Strings.TrackerUI_not_available;

            this.values = Strings.TrackerUI_not_available;

            // -1 until ProcessDumps picks a dump.
            finalDumpIndex = -1;
            // Written to the field directly, bypassing the setter, so construction does not touch
            // the parent section.
            status = ContextResult.Undefined;
            trace = string.Empty;
            errorOnCreate = string.Empty;

            this.Text = text;
        }

        internal TrackerContext Context
        {
            get
            {
                return context;
            }

            set
            {
                context = value;
            }
        }

        /// <summary>
        /// Escapes backslash, newline, double quote, carriage return, tab and backspace for a JSON
        /// string value; other characters pass through unchanged. The caller must pass non-null
        /// text, which AddString guarantees.
        /// </summary>
        public static string Escape(string text)
        {
            // Pairs of (search, replacement). The backslash pair must stay first; if it ran later,
            // it would double the backslashes just inserted for the other characters. For example,
            // a newline would become \\n instead of \n.
            string[] replaceArray = new string[]
            {
                "\\", "\\\\",
                "\n", "\\n",
                "\"", "\\\"",
                "\r", "\\r",
                "\t", "\\t",
                "\b", "\\b"
            };

            // Steps by two so that i indexes the search string and i + 1 its replacement.
            for (int i = 0; i < replaceArray.Length; i += 2)
            {
                text = text.Replace(replaceArray[i], replaceArray[i + 1]);
            }

            return text;
        }

        /// <summary>
        /// Appends one "name":"value" member. Null or empty values are skipped entirely, so the key
        /// is omitted. The shared first flag, passed by ref across calls, puts a comma only between
        /// members that were actually written. The name itself is not escaped.
        /// </summary>
        public static void AddString(ref bool first, StringBuilder sb, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(",");
            }

            sb.Append("\"");
            sb.Append(name);
            sb.Append("\":\"");
            sb.Append(Escape(value));
            sb.Append("\"");
        }

        /// <summary>
        /// Writes one JSON object for this node. For example, if only Name "S:C" and Status were
        /// non-empty, the output would be {"name":"S:C","status":"&lt;enum name&gt;"}. The
        /// placeholder texts are non-empty, so they are written too.
        /// </summary>
        public void ToJson(StringBuilder sb)
        {
            bool first = true;
            sb.Append("{");

            AddString(ref first, sb, "name", Name);
            AddString(ref first, sb, "uri", Uri);
            AddString(ref first, sb, "channelDescription", ChannelDescription);
            AddString(ref first, sb, "tags", Tags);
            AddString(ref first, sb, "conditionName", ConditionName);
            AddString(ref first, sb, "conditionDescription", ConditionDescription);
            AddString(ref first, sb, "conditionExpression", ConditionExpression);
            AddString(ref first, sb, "conditionEquation", ConditionEquation);
            AddString(ref first, sb, "dataType", DataType);
            AddString(ref first, sb, "sourceUnit", SourceUnit);
            AddString(ref first, sb, "targetUnit", TargetUnit);
            AddString(ref first, sb, "unitMultiplier", UnitMultiplier);
            AddString(ref first, sb, "unitOffset", UnitOffset);
            AddString(ref first, sb, "values", Values);
            AddString(ref first, sb, "trace", Trace);
            // Enum.GetName returns null for a value that has no named member, and AddString then
            // omits the status key.
            AddString(ref first, sb, "status", Enum.GetName(Status.GetType(), Status));

            sb.Append("}");
        }

        #endregion Local Functions

        #region Methods

        /// <summary>
        /// Never returns null, so callers can enumerate the result without checking.
        /// </summary>
        internal List<string> GetDumpValues()
        {
            if (DumpValues == null)
            {
                return new List<string>();
            }

            return DumpValues;
        }

        /// <summary>
        /// Records the error on the owning section, if any, and appends it to this node's own
        /// CRLF-separated error text.
        /// </summary>
        internal void AddError(string newError)
        {
            if (ReferenceToSection != null)
            {
                ReferenceToSection.AddError(newError);
            }

            if (string.IsNullOrWhiteSpace(errorOnCreate))
            {
                errorOnCreate = newError;
            }
            else
            {
                errorOnCreate += "\r\n" + newError;
            }
        }

        /// <summary>
        /// This function allows changing the TrackerContext reference associated with this trace record.
        /// Don't do this if you don't want to lose old associated TrackerContext
        /// </summary>
        /// <param name="value">TrackerContext to associate</param>
        internal void InitializeContext(TrackerContext value, IList<TrackerContext> listContexts)
        {
            // The field is replaced even with null; a null context leaves every other field as it
            // was.
            context = value;

            if (context != null)
            {
                StringBuilder noDumpMessages = new StringBuilder();
                // For example, a URI whose parent is named "Sec" and whose last part is "Ch1"
                // gives the Name "Sec:Ch1".
                UriHandler currentUri = UriHandler.Create(context.ContextUri);
                Name = string.Format("{0}:{1}", currentUri.Parent.Name, currentUri.Name);

                // Dumps are processed before the tagged messages, so finalDumpIndex is already set
                // when the trace listing below runs.
                if (context.DumpedChannels != null && context.DumpedChannels.Count > 0)
                {
                    // More than one dump is recorded as a note containing the count; processing
                    // still continues.
                    if (context.DumpedChannels.Count > 1)
                    {
                        this.errorOnCreate = string.Format(Strings.TrackerUI_A_lot_of_dumps_0, context.DumpedChannels.Count.ToString());
                    }

                    ProcessDumps();
                }

                if (context.StandardTaggedMessages != null && context.StandardTaggedMessages.Count > 0)
                {
                    // Copies the messages into an array so the loop runs over a fixed snapshot of
                    // the context's list.
                    Tuple<MessageTag, string, ContextResult>[] standardTaggedMessages = new Tuple<MessageTag, string, ContextResult>[context.StandardTaggedMessages.Count];
                    context.StandardTaggedMessages.CopyTo(standardTaggedMessages, 0);
                    foreach (Tuple<MessageTag, string, ContextResult> msg in standardTaggedMessages)
                    {
                        if (msg.Item1 == MessageTag.ChannelUnit)
                        {
                            // Both ChannelUnit and ChannelTargetUnit write targetUnit, so whichever of them
                            // comes last wins.
                            targetUnit = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.UnitMultiplier)
                        {
                            // For each unit or channel tag, a later message of the same tag
                            // overwrites an earlier one.
                            unitMultiplier = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.UnitOffset)
                        {
                            unitOffset = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.ChannelSourceUnit)
                        {
                            sourceUnit = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.ChannelTargetUnit)
                        {
                            targetUnit = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.ChannelDescription)
                        {
                            channelDescription = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.ChannelTags)
                        {
                            tags = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.ChannelDataType)
                        {
                            dataType = msg.Item2;
                        }
                        else if (msg.Item1 == MessageTag.Error)
                        {
                            // Error messages are kept only when the context result is not
                            // Undefined. Each one is inserted at the very start, so errors lead
                            // the trace in reverse order: E1 then E2 gives "E2", "E1", then the
                            // rest.
                            if (context.TrackerContextResult != ContextResult.Undefined)
                            {
                                noDumpMessages.Insert(0, msg.Item2 + System.Environment.NewLine);
                            }
                        }
                        else if (msg.Item1 == MessageTag.ConditionContext)
                        {
                            // The message text is the URI of a condition context, which is
                            // resolved against listContexts.
                            this.ProcessCondition(msg, listContexts);
                        }
                        else
                        {
                            // Any tag not mapped to a field is written to the trace as "Tag:
                            // text".
                            noDumpMessages.AppendFormat("{0}: {1}", msg.Item1, msg.Item2);
                            noDumpMessages.AppendLine();
                        }
                    }
                }

                if (context.UserTaggedMessages != null && context.UserTaggedMessages.Count > 0)
                {
                    // User messages follow the standard ones in the trace, in list order.
                    foreach (Tuple<string, string, ContextResult> msg in context.UserTaggedMessages)
                    {
                        noDumpMessages.AppendFormat("{0}: {1}", msg.Item1, msg.Item2);
                        noDumpMessages.AppendLine();
                    }
                }

                // Second pass over the dumps to list them in the trace; ProcessDumps has already
                // chosen the entry for Values.
                try
                {
                    if (context.DumpedChannels != null && context.DumpedChannels.Count > 0)
                    {
                        for (int i = 0; i < context.DumpedChannels.Count; i++)
                        {
                            try
                            {
                                // Null entries, or entries without a channel, are skipped rather
                                // than failing the whole listing.
                                if (context.DumpedChannels[i] == null || context.DumpedChannels[i].Item1 == null)
                                {
                                    continue;
                                }

                                // Entries with Item6 set are always listed with the
                                // CalculationTracker_01TheChannel2DumpedInvalidValueAtIndex34
                                // format, even at finalDumpIndex. Its arguments are Item5, Item4,
                                // the channel name, Item2 and the value text.
                                if (context.DumpedChannels[i].Item6)
                                {
                                    string[] valueToDump = null;
                                    string dumpValueStr = null;

                                    // A channel without a vector is shown as VectorBase.Null
                                    // rather than as an empty list.
                                    if (context.DumpedChannels[i].Item1.Vector == null)
                                    {
                                        valueToDump = new string[] { };
                                        dumpValueStr = VectorBase.Null.ToString();
                                    }
                                    else
                                    {
                                        valueToDump = context.DumpedChannels[i].Item1.Vector.GetAsStrings();
                                        if(valueToDump == null)
                                        {
                                            valueToDump = new string[] { };
                                        }

                                        dumpValueStr = GetDumpVectorString(valueToDump).ToString();
                                    }
                                    noDumpMessages.AppendFormat(Strings.CalculationTracker_01TheChannel2DumpedInvalidValueAtIndex34, context.DumpedChannels[i].Item5, context.DumpedChannels[i].Item4, context.DumpedChannels[i].Item1.Name ?? Strings.NotAvailable, context.DumpedChannels[i].Item2, dumpValueStr);

                                    noDumpMessages.AppendLine();
                                }
                                else if (i != finalDumpIndex)
                                {
                                    //This is total humilliating, but there is no choice but get the value 
                                    //by passing by a string representation.
                                    string[] valueToDump = context.DumpedChannels[i].Item1.Vector == null ? new string[] { } : context.DumpedChannels[i].Item1.Vector.GetAsStrings();

                                    // Every other non-flagged dump except the chosen one is listed
                                    // with its values and Item5.
                                    noDumpMessages.AppendFormat(Strings.TreeNodeModel_Dump0Status1, GetDumpVectorString(valueToDump), context.DumpedChannels[i].Item5);

                                    noDumpMessages.AppendLine();
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure on one entry is logged, and the loop moves on to the
                                // next dump.
                                string msg = string.Format(Strings.CalculationTracker_CouldNotGetDumpValuesforTheChannel0, Uri ?? Strings.NotAvailable);

                                string exceptionMsg = string.Format("{0} {1}", msg, e.ToString());

                                Core.Instance.Logger.WriteLogMessage(LogMessageType.UnclassifiedEvent, LogLevel.Error, exceptionMsg);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string msg = string.Format(Strings.CalculationTracker_CouldNotGetDumpValuesforTheChannel0, Uri ?? Strings.NotAvailable);

                    string exceptionMsg = string.Format("{0} {1}", msg, e.ToString());

                    Core.Instance.Logger.WriteLogMessage(LogMessageType.UnclassifiedEvent, LogLevel.Error, exceptionMsg);
                }

                // Whitespace-only text is reduced to empty, so ToJson omits the trace key.
                string trace = noDumpMessages.ToString();

                if (string.IsNullOrWhiteSpace(trace))
                {
                    trace = string.Empty;
                }

                // Goes through the setter, so the status only rises and also raises the parent
                // section.
                this.Status = context.TrackerContextResult;
                // Stores the local text into the field of the same name; the local variable
                // shadows the field.
                this.trace = trace;
            }
        }

        /// <summary>
        /// Joins the strings as "{a, b, c}". A null element leaves an empty slot, so ["1", null,
        /// "3"] gives "{1, , 3}". A null or empty array gives Strings.Nothing. The builder is
        /// returned so callers can ToString or concatenate it.
        /// </summary>
        private StringBuilder GetDumpVectorString(string[] vector)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                if (vector != null && vector.Length > 0)
                {
                    sb.Append("{");

                    for (int k = 0; k < vector.Length; k++)
                    {
                        if (vector[k] != null)
                        {
                            sb.Append(vector[k]);
                        }

                        if (k < vector.Length - 1)
                        {
                            sb.Append(", ");
                        }
                    }

                    sb.Append("}");
                }
                else
                {
                    sb.Append(Strings.Nothing);
                }
            }
            catch (Exception e)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.UnclassifiedEvent, LogLevel.Error, e.ToString());
            }

            return sb;
        }

        /// <summary>
        /// Chooses the dump shown as Values: the last entry whose Item4 is "$FinalDump$", or
        /// otherwise the last entry. With three dumps and the marker only at index 1,
        /// finalDumpIndex is 1; with no marker it is 2. That entry's channel becomes
        /// CurrentChannel, and its vector fills DumpValues and then Values.
        /// </summary>
        private void ProcessDumps()
        {
            try
            {
                finalDumpIndex = -1;

                Tuple<Channel, int, int, string, ContextResult, bool> LargestValue = null;

                if (context.DumpedChannels != null && context.DumpedChannels.Count > 0)
                {
                    finalDumpIndex = context.DumpedChannels.Count - 1;

                    // Searches backwards, so the latest marker wins when several entries carry it.
                    for (int i = context.DumpedChannels.Count - 1; i >= 0; i--)
                    {
                        if (context.DumpedChannels[i].Item4 == "$FinalDump$")
                        {
                            finalDumpIndex = i;
                            break;
                        }
                    }

                    Tuple<Channel, int, int, string, ContextResult, bool> currentValue = context.DumpedChannels[finalDumpIndex];

                    if (LargestValue == null)
                    {
                        LargestValue = currentValue;
                    }

                    if (currentValue.Item1 != null)
                    {
                        if (LargestValue == null || LargestValue.Item1 == null)
                        {
                            LargestValue = currentValue;
                        }
                        else
                        {
                            if (currentValue.Item1.Vector == null || currentValue.Item1.Vector.Size > LargestValue.Item1.Vector.Size)
                            {
                                LargestValue = currentValue;
                            }
                        }
                    }
                }

                // If the chosen entry has no channel, an error is recorded and CurrentChannel
                // keeps its previous value.
                if (LargestValue == null || LargestValue.Item1 == null)
                {
                    AddError(Strings.TrackerUI_Dump_of_the_channel_is_wrong_Vector_in_null);
                }
                else
                {
                    CurrentChannel = LargestValue.Item1;

                    if (LargestValue.Item4 != null && LargestValue.Item4 != "$FinalDump$")
                    {
                        string[] valueToDump = CurrentChannel.Vector == null ? new string[] { } : CurrentChannel.Vector.GetAsStrings();
                        this.values = GetDumpVectorString(valueToDump) + ", " + LargestValue.Item4 + ", " + LargestValue.Item5.ToString();
                    }
                }

                // Rebuilt on every call, so the list reflects only the latest dump.
                DumpValues = new List<string>();

                if (CurrentChannel != null && CurrentChannel.Vector != null)
                {
                    string[] valueToDump = CurrentChannel.Vector.GetAsStrings();

                    // String vectors are quoted, so ["a", "b"] becomes "\"a\"" and "\"b\"", which
                    // SetValues shows as {"a", "b"}. Other vector types keep their plain text,
                    // such as {1.5, 2}.
                    if (CurrentChannel.Vector is Vector<string>)
                    {
                        foreach (var param in valueToDump)
                        {
                            DumpValues.Add(string.Format("\"{0}\"", param));
                        }
                    }
                    else
                    {
                        DumpValues.AddRange(valueToDump);
                    }
                }

                SetValues();
            }
            catch (Exception e)
            {
                AddError(e.Message.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.UnclassifiedEvent, LogLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Formats DumpValues like GetDumpVectorString: "{x, y}", with empty slots for nulls, or
        /// Strings.Nothing when the list is null or empty.
        /// </summary>
        private void SetValues()
        {
            try
            {
                if (DumpValues != null && DumpValues.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("{");

                    for (int k = 0; k < DumpValues.Count; k++)
                    {
                        if (DumpValues[k] != null)
                        {
                            sb.Append(DumpValues[k]);
                        }

                        if (k < DumpValues.Count - 1)
                        {
                            sb.Append(", ");
                        }
                    }

                    sb.Append("}");

                    this.values = sb.ToString();
                }
                else
                {
                    this.values = Strings.Nothing;
                }
            }
            catch (Exception e)
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.UnclassifiedEvent, LogLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Merges one condition context into the condition fields. The URI is looked up
        /// case-insensitively in listContexts, and an error is recorded if it is not found. The
        /// first found condition replaces the placeholders; later ones append their name on a new
        /// line. For ConditionDesc, ConditionExpression and ConditionEquation tags, the last
        /// occurrence of each wins. Conditions C1 ("x&gt;0") and C2 ("y&lt;1") end with
        /// ConditionEquation "x&gt;0\r\ny&lt;1\r\n".
        /// </summary>
        private void ProcessCondition(Tuple<MessageTag, string, ContextResult> msgCondContextUri, IList<TrackerContext> listContexts)
        {
            string conditionContextUri = msgCondContextUri.Item2;

            TrackerContext condCtx = this.FindContext(conditionContextUri, listContexts);

            if (condCtx == null)
            {
                AddError(string.Format(Strings.Cannot_find_condition_context_0, conditionContextUri));

                return;
            }

            UriHandler condCtxName = UriHandler.Create(conditionContextUri);

            // A blank name, or one still holding the placeholder, marks this as the first
            // condition, so the other three fields are cleared before being filled.
            if (string.IsNullOrWhiteSpace(ConditionName) || ConditionName.Contains(Strings.TrackerUI_not_available))
            {
                this.conditionName = condCtxName.Name;
                this.conditionDescription = string.Empty;
                this.conditionExpression = string.Empty;
                this.conditionEquation = string.Empty;
            }
            else
            {
                this.conditionName = ConditionName + System.Environment.NewLine + condCtxName.Name;
            }

            string condDescription = string.Empty;
            string condExpression = string.Empty;
            string condEquation = string.Empty;

            if (condCtx.StandardTaggedMessages != null && condCtx.StandardTaggedMessages.Count > 0)
            {
                foreach (Tuple<MessageTag, string, ContextResult> data in condCtx.StandardTaggedMessages)
                {
                    if (data.Item1 == MessageTag.ConditionDesc)
                    {
                        condDescription = data.Item2;
                    }
                    else if (data.Item1 == MessageTag.ConditionExpression)
                    {
                        condExpression = data.Item2;
                    }
                    else if (data.Item1 == MessageTag.ConditionEquation)
                    {
                        condEquation = data.Item2;
                    }
                }
            }

            // Description and expression are joined with a newline only when something is already
            // there, which avoids a leading blank line.
            if (string.IsNullOrWhiteSpace(ConditionDescription))
            {
                this.conditionDescription = condDescription;
            }
            else
            {
                this.conditionDescription = ConditionDescription + System.Environment.NewLine + condDescription;
            }

            if (string.IsNullOrWhiteSpace(ConditionExpression))
            {
                this.conditionExpression = condExpression;
            }
            else
            {
                this.conditionExpression = ConditionExpression + System.Environment.NewLine + condExpression;
            }

            // The equation is always concatenated and closed with "\r\n", which supplies the line
            // break between conditions.
            this.conditionEquation = ConditionEquation + condEquation + "\r\n";
        }

        /// <summary>
        /// Returns the first context whose URI matches, ignoring case. It returns null when the
        /// list is null or nothing matches.
        /// </summary>
        private TrackerContext FindContext(string uri, IList<TrackerContext> listContexts)
        {
            if (listContexts == null)
            {
                return null;
            }

            foreach (var ctx in listContexts)
            {
                if (string.Compare(ctx.ContextUri, uri, true) == 0)
                {
                    return ctx;
                }
            }

            return null;
        }

        #endregion Methods

    }
}
