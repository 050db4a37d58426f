namespace BRARANIX.LabCalc.Calculation.Tracker
{
    using System;
    using System.Collections.Generic;

    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Utilities;
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// Local data model of RAM for importer, calculator and exporter (localization and debug data model)
    /// </summary>
    internal class ChannelRamModel
    {
        /// <summary>
        /// The URI of the RAM channel;
        /// starts with the URI of the assigned File and goes down to the URI of the assigned Channel.
        /// </summary>
        private UriHandler uriValue;

        /// <summary>
        /// The unit of the RAM channel.
        /// </summary>
        private string unitValue;

        /// <summary>
        /// Numeric / Integer / Single / Vector / Undefined
        /// </summary>
        private DataType dataTypeValue;

        /// <summary>
        /// The channel description
        /// </summary>
        private string descriptionValue;

        /// <summary>
        /// The channel tags
        /// </summary>
        private string tagsValue;
        
        /// <summary>
        /// The list of conditions within the RAM channel.
        /// </summary>
        private List<ConditionRamModel> conditionsValue;

        /// <summary>
        /// The list of equation URIs the equation that is mapped to this channel depends on.
        /// </summary>
        private List<string> equationDependencyUrisValue;

        /// <summary>
        /// The context result.
        /// </summary>
        private ContextResult contextResultValue;

        /// <summary>
        /// List of dumps where every tuple is as follows:
        /// <para>0: channel associated with the dump,</para>
        /// <para>1: sample number when the dump was taken,</para>
        /// <para>2: index in RAM where the dump of a value is written in RAM,</para>
        /// <para>3: the value of this RAM value (including index in RAM where applicable),</para>
        /// <para>4: the context result.</para>
        /// </summary>
        private List<Tuple<Channel, int, int, string, ContextResult>> dumpsValue;

        /// <summary>
        /// List of variable dependencies with its mappings for every sample index.
        /// <para>1: URI of the Channel / Condition to be looked up from RAM;</para>
        /// <para>2: A tuple where 0: mapped name in the calculation equation, 1: mapped name in the critical condition.</para>
        /// </summary>
        private List<Tuple<string, string[]>> dependenciesValue;

        /// <summary>
        /// List of messages during calculation run time where every tuple item is as follows:
        /// <para>0: type of message (info, warning, etc.),</para>
        /// <para>1: message string,</para>
        /// <para>2: message details,</para>
        /// <para>3: message count.</para>
        /// </summary>
        private List<Tuple<string, string, string, int>> messagesValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelRamModel"/> class.
        /// </summary>
        public ChannelRamModel()
        {
            // Every collection starts empty, not null, so Conditions, Dumps, Dependencies and
            // Messages can be enumerated right away; only the public setters can later put null in
            // their place.
            this.conditionsValue = new List<ConditionRamModel>();
            this.equationDependencyUrisValue = new List<string>();
            // Ok is the starting point of the context result; the setter below only ever raises it
            // from here.
            this.contextResultValue = ContextResult.Ok;
            this.dumpsValue = new List<Tuple<Channel, int, int, string, ContextResult>>();
            this.dependenciesValue = new List<Tuple<string, string[]>>();
            this.messagesValue = new List<Tuple<string, string, string, int>>();
        }

        /// <summary>
        /// Gets or sets URI of the RAM channel.
        /// </summary>
        public UriHandler Uri
        {
            get
            {
                return this.uriValue;
            }

            set
            {
                // The unit, data type, description and tags setters use the same
                // compare-then-assign pattern, which has no side effect beyond the assignment.
                if (this.uriValue != value)
                {
                    this.uriValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit of the RAM channel.
        /// </summary>
        public string Unit
        {
            get
            {
                return this.unitValue;
            }

            set
            {
                if (this.unitValue != value)
                {
                    this.unitValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the RAM channel (Numeric / Integer / Single / Vector / Undefined)
        /// </summary>
        public DataType DataType
        {
            get
            {
                return this.dataTypeValue;
            }

            set
            {
                if (this.dataTypeValue != value)
                {
                    this.dataTypeValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the channel description
        /// </summary>
        public string Description
        {
            get
            {
                return this.descriptionValue;
            }

            set
            {
                if (this.descriptionValue != value)
                {
                    this.descriptionValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the channel tags
        /// </summary>
        public string Tags
        {
            get
            {
                return this.tagsValue;
            }

            set
            {
                if (this.tagsValue != value)
                {
                    this.tagsValue = value;
                }
            }
        }
        
        /// <summary>
        /// Gets the list of conditions within the RAM channel.
        /// </summary>
        public List<ConditionRamModel> Conditions
        {
            get
            {
                return this.conditionsValue;
            }

            // The condition list can only be replaced from inside this class; callers add to it
            // through GetCondition.
            private set
            {
                this.conditionsValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of equation URIs the equation that is mapped to this channel depends on.
        /// </summary>
        public List<string> EquationDependencyUris
        {
            get
            {
                return this.equationDependencyUrisValue;
            }

            // The setter stores whatever list is given, including null, with no copy.
            set
            {
                this.equationDependencyUrisValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the context result.
        /// </summary>
        public ContextResult ContextResult
        {
            get
            {
                return this.contextResultValue;
            }

            set
            {
                // The context result only ever rises. Assigning a lower or equal value is ignored,
                // so a Warning stays a Warning even if a later step reports Ok. Use
                // ResetContextResult to lower it.
                if (this.contextResultValue < value)
                {
                    this.contextResultValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of dumps where every tuple is as follows:
        /// <para>0: channel associated with the dump,</para>
        /// <para>1: sample number when the dump was taken,</para>
        /// <para>2: index in RAM where the dump of a value is written in RAM,</para>
        /// <para>3: the value of this RAM value (including index in RAM where applicable),</para>
        /// <para>4: the context result.</para>
        /// </summary>
        public List<Tuple<Channel, int, int, string, ContextResult>> Dumps
        {
            get
            {
                return this.dumpsValue;
            }

            // Dumps, Dependencies and Messages take the given list as is; Clear empties these
            // lists in place with ?.Clear, so a null list is skipped there.
            set
            {
                this.dumpsValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of variable dependencies with its mappings for every sample index.
        /// <para>1: URI of the Channel / Condition to be looked up from RAM;</para>
        /// <para>2: A tuple where 0: mapped name in the calculation equation, 1: mapped name in the critical condition.</para>
        /// </summary>
        public List<Tuple<string, string[]>> Dependencies
        {
            get
            {
                return this.dependenciesValue;
            }

            set
            {
                this.dependenciesValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of messages during calculation run time where every tuple item is as follows:
        /// <para>0: type of message (info, warning, etc.),</para>
        /// <para>1: message string,</para>
        /// <para>2: message details.</para>
        /// <para>3: message count.</para>
        /// </summary>
        public List<Tuple<string, string, string, int>> Messages
        {
            get
            {
                return this.messagesValue;
            }

            set
            {
                this.messagesValue = value;
            }
        }

        /// <summary>
        /// Reset context result to the <i>Value</i>.
        /// </summary>
        /// <param name="resetContextResult">The <i>Value</i> to reset to.</param>
        public void ResetContextResult(ContextResult resetContextResult)
        {
            // Resetting to Undefined is ignored, so Undefined means "no reset"; any other value is
            // set, even one lower than the current one, Ok included.
            if (resetContextResult != ContextResult.Undefined)
            {
                this.contextResultValue = resetContextResult;
            }
        }

        /// <summary>
        /// Gets the RAM condition model with the specified the condition name.
        /// </summary>
        /// <param name="name">The name of the RAM condition.</param>
        /// <returns>Return <see cref="ConditionRamModel"/> with the specified the condition name,
        /// otherwise, return null.</returns>
        public ConditionRamModel GetCondition(string name)
        {
            // A lookup that finds nothing adds a new condition, so this method never returns null
            // for a non-null name unless an exception is logged. Each missing name adds one entry;
            // repeated calls with the same name return that same entry.
            try
            {
                // A null name returns null here and does not add a condition.
                if (name == null)
                {
                    return null;
                }

                foreach (ConditionRamModel conditionModel in this.Conditions)
                {
                    if (conditionModel.Name == name)
                    {
                        return conditionModel;
                    }
                }

                // The Name setter builds the condition URI from this channel's Uri. If Uri is
                // still null, that throws, and the catch below logs it and returns null.
                var result = new ConditionRamModel(this) { Name = name };
                this.Conditions.Add(result);
                return result;
            }
            catch (Exception e)
            {
                string m0 = string.Format(Strings.CalculationTrackerBase_CouldNotGetCondition0ForTheRamChannel1, name, this.Uri);
                string m1 = string.Format("{0} {1}", m0, e.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.StandardLocalAndCalculationTracker, m1);
                return null;
            }
        }

        /// <summary>
        /// Gets the RAM condition model with the specified the URI.
        /// </summary>
        /// <param name="uri">The URI of the RAM condition.</param>
        /// <returns>Return <see cref="ConditionRamModel"/> with the specified the URI, otherwise, return null.</returns>
        public ConditionRamModel GetCondition(UriHandler uri)
        {
            try
            {
                if (uri == null)
                {
                    return null;
                }

                foreach (ConditionRamModel conditionModel in this.Conditions)
                {
                    // This match is by URI, not by name. A URI not in the list adds a condition
                    // named after uri.Name whose own URI is rebuilt from this channel's Uri, so it
                    // may not equal the URI given. A later lookup with the same argument can then
                    // miss and add a duplicate.
                    if (conditionModel.Uri.Equals(uri))
                    {
                        return conditionModel;
                    }
                }

                var result = new ConditionRamModel(this) { Name = uri.Name };
                this.Conditions.Add(result);
                return result;
            }
            catch (Exception e)
            {
                string m0 = string.Format(Strings.CalculationTrackerBase_CouldNotGetCondition0ForTheRamChannel1, uri, this.Uri);
                string m1 = string.Format("{0} {1}", m0, e.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.StandardLocalAndCalculationTracker, m1);
                return null;
            }
        }

        /// <summary>
        /// Returns <see langword="true" /> if the <see cref="ConditionRamModel" /> with the specified
        /// <paramref name="name" /> is in the <see cref="Conditions" /> collection.
        /// </summary>
        /// <param name="name">The name of the RAM condition to locate.</param>
        /// <returns><see langword="true" /> if the condition is in the collection.</returns>
        public bool Contains(string name)
        {
            // Unlike GetCondition, this lookup never adds a condition, so use it to test for a
            // name without side effects. Null names and empty or null lists give false.
            bool result = false;

            try
            {
                if (name != null)
                {
                    if (this.Conditions != null)
                    {
                        if (this.Conditions.Count > 0)
                        {
                            foreach (ConditionRamModel conditionModel in this.Conditions)
                            {
                                if (conditionModel.Name == name)
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string m0 = string.Format(Strings.CalculationTrackerBase_CouldNotFindCondition0InRamChannel1ExceptionOccurred, name, this.Uri);
                string m1 = string.Format("{0} {1}", m0, e.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.StandardLocalAndCalculationTracker, m1);
            }

            return result;
        }

        /// <summary>
        /// Clears the resources.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.uriValue = null;
                this.unitValue = null;
                this.descriptionValue = null;
                this.tagsValue = null;
                // Lists are emptied in place rather than replaced, so a caller still holding one
                // of these lists sees it empty too.
                this.dependenciesValue?.Clear();
                this.messagesValue?.Clear();
                this.dumpsValue?.Clear();

                if (this.conditionsValue != null)
                {
                    if (this.conditionsValue.Count > 0)
                    {
                        // Each condition is cleared before the list is emptied; that also drops
                        // the condition's link to this channel.
                        foreach (ConditionRamModel cond in this.conditionsValue)
                        {
                            cond?.Clear();
                        }
                    }
                }

                // No null check here. If the list was never set to null this is fine; a null list
                // throws, and the catch logs it and leaves the context result as it was.
                this.conditionsValue.Clear();
                this.equationDependencyUrisValue?.Clear();
                // The field is set directly, because the setter only raises the context result.
                this.contextResultValue = ContextResult.Ok;
            }
            catch (Exception e)
            {
                string m0 = string.Format(Strings.CalculationTrackerBase_CouldNotClearResourcesForTheRAMChannelModel0, this.Uri);
                string m1 = string.Format("{0} {1}", m0, e.ToString());
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Exception, LogLevel.StandardLocalAndCalculationTracker, m1);
            }            
        }
    }
}
