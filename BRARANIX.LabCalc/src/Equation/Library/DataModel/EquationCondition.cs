/*
 * Models one condition in an equation tree: a logical expression, an equation used when that
 * expression holds, an optional link to another condition whose equation is returned instead, and
 * child conditions. Refresh reads the stored Expression and Condition text from the provider,
 * marks the entity in sync, then parses the logical expression and then the equation with one
 * shared parser. Each parse records the types, error text, functions used, and channel identifiers
 * built as section name + separator + channel name. The channel list getters later turn those
 * identifiers into channel objects and merge in channels from the linked condition and the child
 * conditions. The LogicalExpression, Equation and LinkedTo setters write changed values to the
 * provider when one is attached, and Save writes all three at once.
 */
#region Using Directives

using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using EquationRuleType      = BRARANIX.LabCalc.Equation.Library.DataModel.EquationExpressionType;
using EquationRule          = BRARANIX.LabCalc.Equation.Library.DataModel.EquationCondition;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using EL = BRARANIX.LabCalc.Environment.Settings.Constants.EL;

#endregion

namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>
    /// Represents a equation condition.
    /// </summary>
    public class EquationCondition : EquationStorageEntity
    {
        /// <summary>
        /// A single parser serves both expressions, so its UsedChannels, UsedFunctions,
        /// UsedPatternChannels and ExpressionType describe only the most recent Parse call. Each
        /// parse method therefore reads them straight after its own Parse.
        /// </summary>
        private readonly IExpressionParser expressionParser;
        /// <summary>
        /// Cached owning channel, either assigned through the Channel setter or found by the getter
        /// walking up the Father chain.
        /// </summary>
        private EquationChannel equationChannel;
        /// <summary>
        /// Wraps Children in a collection only on the first read of Conditions.
        /// </summary>
        private readonly System.Lazy<EquationCollection<EquationCondition>> conditions;
        /// <summary>
        /// Backing value for EquationType, written by ParseEquation and SetObject. It is set to
        /// Invalid when an equation channel identifier cannot be resolved.
        /// </summary>
        private EquationExpressionType equationType;
        
        /// <summary>
        /// Builds a new, unbound condition. The null accessor gives the parser an empty connection
        /// string. Clearing Provider makes the setters skip storage writes and makes Refresh mark
        /// the entity in sync without reading anything.
        /// </summary>
        public EquationCondition(string name, Core core)
            : this((IEquationAccessor)null, core)
        {
            this.Provider = null;
            this.Name = name;
            this.logicalExpression = String.Empty;
        }
        
        /// <summary>
        /// This constructor is used when instantiating data model object from existing entities.
        /// It does not create new object in stream. It assume the object already exists.
        /// </summary>
        /// <param name="uri">The uri of the entity.</param>
        /// <param name="equationLib">ELLibrary instance that bind to.</param>
        internal EquationCondition(string uri, IEquationAccessor equationLib, Core core)
            : this(equationLib, core)
        {
            string connection = equationLib == null ? string.Empty : equationLib.Connection;
            this.Bind(uri, equationLib);
        }

        /// <summary>
        /// Creates the expression parser and the child conditions collection.
        /// </summary>
        private EquationCondition(IEquationAccessor equationLib, Core core)
            : base(equationLib, core)
        {
            string connection = equationLib == null ? string.Empty : equationLib.Connection;
            // The parser is made for the accessor's connection, so a condition created without an
            // accessor parses with an empty connection string.
            this.expressionParser = Core.ExpressionParserFactory.CreateExpressionParser(core, connection);
            this.conditions = new System.Lazy<EquationCollection<EquationCondition>>(
                () => new EquationCollection<EquationCondition>(Children));
        }

        /// <summary>
        /// The three channel getters append a message here for each identifier they fail to
        /// resolve. This class only appends to the list, so repeated failing reads can add the same
        /// message again.
        /// </summary>
        internal List<string> conditionErrors = new List<string>();


        #region Properties

        /// <summary>
        /// Set only when parsing the logical expression returns a message. A later successful parse
        /// does not reset it.
        /// </summary>
        public string EquationConditionError { get; private set; } = String.Empty;
        #endregion

        /// <summary>
        /// Holds the equation's parse message, or a duplicate-function message found while parsing
        /// either expression.
        /// </summary>
        public string EquationExpressionError { get; private set; } = String.Empty;

        private EquationCondition _linkedTo;
        private string equation = String.Empty;
        private string logicalExpression = String.Empty;
        /// <summary>
        /// Name read from the stored Link property. It is held until the LinkedTo getter first
        /// tries to resolve it, then emptied.
        /// </summary>
        private string linkedToConditionIdentifier;
        /// <summary>
        /// The three identifier lists hold "section + separator + channel" strings from the last
        /// parse. Setting one to null tells its channel getter that the identifiers were already
        /// turned into channel objects.
        /// </summary>
        private IList<string> equationChildrenChannelsIdentifier;
        private IList<string> logicalExpressionChildrenChannelsIdentifier;
        private IList<string> patternChannelsIdentifier;
        /// <summary>
        /// Stays Invalid until a logical expression parses without a message.
        /// </summary>
        private EquationConditionType conditionType = EquationConditionType.Invalid;
        /// <summary>
        /// Caches of resolved objects, each created as an empty list the first time its Value is
        /// read. The public properties fill and return these same instances.
        /// </summary>
        private readonly System.Lazy<List<EquationChannel>> equationChildrenChannels = new System.Lazy<List<EquationChannel>>();
        private readonly System.Lazy<List<EquationChannel>> logicalExpressionChildrenChannels = new System.Lazy<List<EquationChannel>>();
        private readonly System.Lazy<List<EquationChannel>> patternChannels = new System.Lazy<List<EquationChannel>>();
        private readonly System.Lazy<List<Function>> equationChildrenFunctions = new System.Lazy<List<Function>>();
        private readonly System.Lazy<List<Function>> logicalExpressionChildrenFunctions = new System.Lazy<List<Function>>();

        /// <summary>
        /// Refreshes data from the stream. This method will be called before access every field.
        /// </summary>
        internal override void Refresh()
        {
            // Refresh returns early while dependencies are banned, while a refresh is suppressed
            // by a positive DoNotCallRefresh count, or while the entity is in sync (NeverSet is
            // OK), so the parse below, which reads EquationChildrenFunctions, does not refresh
            // again.
            if (BanDependencies || DoNotCallRefresh > 0 || this.SynchronizationState == SynchronizationStatus.OK)
                return;

            // Marking OK before reading also keeps the state OK when the provider returns an
            // error. The next Refresh then returns at the guard until something else changes the
            // state.
            SynchronizationState = SynchronizationStatus.OK;
            if (this.Provider != null)
            {
                EquationPropertyValue[] propertyValues;
                // A non-empty error string stops the refresh before any parsing, so the previous
                // parse results stay in place.
                string error = this.Provider.GetProperties(this.Uri, PropertyKind.Scalar, out propertyValues);
                if (!String.IsNullOrEmpty(error))
                    return;

                if (propertyValues != null && propertyValues.Length > 0)
                {
                    // The whole array goes to the overload taking property values first. Only the
                    // two expression texts are then copied into fields here.
                    this.Refresh(propertyValues);
                    foreach (EquationPropertyValue propertyValue in propertyValues)
                    {
                        if (propertyValue.Value == null)
                            continue;

                        switch (propertyValue.Name)
                        {
                            case "Expression":
                                // The field is replaced only when the stored text differs. An
                                // unchanged value keeps the same string instance.
                                if (!logicalExpression.Equals(propertyValue.Value.ToString()))
                                    logicalExpression = propertyValue.Value.ToString();
                                continue;

                            case "Condition":
                                if (!equation.Equals(propertyValue.Value.ToString()))
                                    equation = propertyValue.Value.ToString();
                                continue;

                            default:
                                continue;
                        }
                    }
                }
                // Both parses run whenever a provider is attached, even if no properties came
                // back. The logical expression runs first because its pattern-channel step may
                // clear the pattern list, which the equation parse then adds to.
                ParseLogicalExpression();
                ParseEquation();
            }
        }

        /// <summary>
        /// Replaces every character that is not an ASCII letter, digit or underscore with an
        /// underscore. For example, "a.b c" becomes "a_b_c".
        /// </summary>
        private static string Escape(string logicalExpression)
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^a-zA-Z_0-9]",
                RegexOptions.IgnoreCase);
            return re.Replace(logicalExpression, "_");
        }

        public string ConditionBodyInVB = string.Empty;

        protected override void Bind(string uriValue, EquationPropertyValue[] propertyValues)
        {
            // With no values, the base Bind is not called either, so neither the URI nor any field
            // is set.
            if (propertyValues == null)
            {
                return;
            }
            base.Bind(uriValue, propertyValues);
            foreach (EquationPropertyValue propertyValue in propertyValues)
            {
                if (propertyValue.Value == null)
                    continue;

                switch (propertyValue.Name)
                {
                    case "Expression":
                        logicalExpression = propertyValue.Value.ToString();
                        continue;

                    case "Condition":
                        equation = propertyValue.Value.ToString();
                        continue;

                    case "Link":
                        // Reading LinkedTo here runs Refresh and any pending name lookup. The
                        // stored name is kept only when no link target is resolved yet, and the
                        // LinkedTo getter looks it up later.
                        if (this.LinkedTo == null)
                            linkedToConditionIdentifier = propertyValue.Value.ToString();
                        continue;

                    default:
                        continue;
                }
            }
        }

        private void ParseLogicalExpression()
        {
            // A fresh, non-null list is created even when the expression uses no channels. The
            // channel getter treats that as "identifiers pending" and rebuilds its list on the
            // next read.
            logicalExpressionChildrenChannelsIdentifier = new List<string>();
            // The private setter empties the existing function list in place, so earlier
            // references to that list see it emptied.
            this.LogicalExpressionChildrenFunctions = new List<Function>();
            if (logicalExpressionChildrenChannels != null && logicalExpressionChildrenChannels.Value != null)
                logicalExpressionChildrenChannels.Value.Clear();

            string parseMessage = this.expressionParser.Parse(logicalExpression, false);
            // On a parse message, the condition becomes Invalid and the message is kept. The
            // identifier and function lists stay empty, and pattern identifiers keep their
            // previous contents.
            if (!String.IsNullOrWhiteSpace(parseMessage))
            {
                this.ConditionType = EquationConditionType.Invalid;
                EquationConditionError = parseMessage;
                return;
            }

            // A numeric cast between two enum types, so the parser's expression type values must
            // match EquationConditionType's underlying values.
            ConditionType = (EquationConditionType)this.expressionParser.ExpressionType;

            if (expressionParser.UsedChannels.Count > 0)
            {
                // For example, section "Main" and channel "Speed" give "Main" + separator +
                // "Speed". These are the strings GetEquationChannel later resolves.
                for (int i = 0; i < expressionParser.UsedChannels.Count; i++)
                    logicalExpressionChildrenChannelsIdentifier.Add(expressionParser.UsedChannels[i].Section.Name +
                        (EL.Separators.SectionAndChannel) +
                        expressionParser.UsedChannels[i].Name);
            }

            if (expressionParser.UsedFunctions.Count > 0)
            {
                for (int i = 0; i < expressionParser.UsedFunctions.Count; i++)
                {
                    // A function used several times in the expression is listed once.
                    if (!LogicalExpressionChildrenFunctions.Contains(expressionParser.UsedFunctions[i]))
                        LogicalExpressionChildrenFunctions.Add(expressionParser.UsedFunctions[i]);
                }
            }
            // Runs while the parser still holds this expression's pattern channels. If there are
            // none, it empties both the pattern identifiers and the resolved pattern list.
            FillPatternChannelsIdentifier();

            // The duplicate check runs after the lists are filled, so they stay filled even when
            // the type becomes Invalid. Only the first function with duplicates and its first
            // duplicate are reported. The message goes to EquationExpressionError, not
            // EquationConditionError.
            if (expressionParser.UsedFunctions.Count > 0)
            {
                for (int i = 0; i < expressionParser.UsedFunctions.Count; i++)
                {
                    Function function = expressionParser.UsedFunctions[i];
                    if (function.Duplications.Count > 0)
                    {
                        this.ConditionType = EquationConditionType.Invalid;
                        this.EquationExpressionError = String.Format(Strings.Duplicatefoundinfunction01inassembply2andinassembly,
                            function.Namespace, function.Name, function.AssemblyPath,
                            function.Duplications[0].AssemblyPath);
                        return;
                    }
                }
            }
        }

        private void ParseEquation()
        {
            // The resolved channels, identifiers and functions from the previous parse are cleared
            // in place. The identifier list stays non-null if it already existed.
            if (equationChildrenChannels != null && equationChildrenChannels.Value != null)
                equationChildrenChannels.Value.Clear();

            if (equationChildrenChannelsIdentifier != null)
                equationChildrenChannelsIdentifier.Clear();

            if (equationChildrenFunctions != null && equationChildrenFunctions.Value != null)
                equationChildrenFunctions.Value.Clear();

            // A blank equation is not parsed at all. The type becomes None, and the cleared lists
            // stay empty.
            if (String.IsNullOrWhiteSpace(equation))
            {
                this.EquationType = EquationExpressionType.None;
                return;
            }

            // The second argument is true here and false for the logical expression.
            string parseMessage = this.expressionParser.Parse(equation, true);
            if (!String.IsNullOrWhiteSpace(parseMessage))
            {
                this.EquationType = EquationExpressionType.Invalid;
                EquationExpressionError = parseMessage;
                return;
            }

            this.EquationType = (EquationExpressionType)this.expressionParser.ExpressionType;

            if (expressionParser.UsedChannels.Count > 0)
            {
                // A new list replaces the cleared one only when the equation uses channels.
                // Otherwise the field stays either an empty list or null.
                equationChildrenChannelsIdentifier = new List<string>();
                for (int i = 0; i < expressionParser.UsedChannels.Count; i++)
                {
                    // An exception while reading a channel's section or name skips only that
                    // channel. The remaining identifiers are still built.
                    try
                    {
                        equationChildrenChannelsIdentifier.Add(expressionParser.UsedChannels[i].Section.Name +
                                                               (EL.Separators.SectionAndChannel) +
                                                               expressionParser.UsedChannels[i].Name);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (expressionParser.UsedFunctions.Count > 0)
            {
                this.EquationChildrenFunctions.Clear();
                for (int i = 0; i < expressionParser.UsedFunctions.Count; i++)
                {
                    Function function = expressionParser.UsedFunctions[i];
                    if (!EquationChildrenFunctions.Contains(function))
                        this.EquationChildrenFunctions.Add(function);
                }
            }
            // Called only when the equation has pattern channels, so identifiers from the logical
            // expression are kept and the equation's are merged in without duplicates.
            if (expressionParser.UsedPatternChannels.Count > 0)
                FillPatternChannelsIdentifier();

            if (expressionParser.UsedFunctions.Count > 0)
            {
                for (int i = 0; i < expressionParser.UsedFunctions.Count; i++)
                {
                    Function function = expressionParser.UsedFunctions[i];
                    if (function.Duplications.Count > 0)
                    {
                        // This message is a fixed format string that prints namespace::name. For
                        // example, namespace "N" and function "F" give "N::F", followed by the
                        // duplicate's assembly path, then the function's own assembly path.
                        this.EquationType = EquationExpressionType.Invalid;
                        this.EquationExpressionError = String.Format(
                            "Duplicate found in function {2}::{0} in assembply {1} and in assembly {3}",
                            function.Name, function.Duplications[0].AssemblyPath, function.Namespace,
                            function.AssemblyPath);
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Pattern channel identifiers are added to the list and never replaced while channels are
        /// present, and duplicates are skipped. The list is emptied only when the logical expression
        /// uses no pattern channels; the equation calls this only when it uses pattern channels.
        /// </summary>
        private void FillPatternChannelsIdentifier()
        {
            if (expressionParser.UsedPatternChannels.Count > 0)
            {
                if (patternChannelsIdentifier == null)
                    patternChannelsIdentifier = new List<string>();

                for (int i = 0; i < expressionParser.UsedPatternChannels.Count; i++)
                {
                    // Built the same way as the channel identifiers, so the PatternChannels getter
                    // resolves them with the same GetEquationChannel call.
                    string identifier = expressionParser.UsedPatternChannels[i].Section.Name +
                                        ((EL.Separators.SectionAndChannel) + expressionParser.UsedPatternChannels[i].Name);

                    if (!patternChannelsIdentifier.Contains(identifier))
                        patternChannelsIdentifier.Add(identifier);
                }
            }
            else
            {
                // Clearing the resolved list as well keeps PatternChannels from returning channels
                // left over from an earlier parse.
                if (patternChannels != null && patternChannels.Value != null)
                    patternChannels.Value.Clear();

                if (patternChannelsIdentifier != null)
                    patternChannelsIdentifier.Clear();
            }
        }

        protected override string Save()
        {
            string error = String.Empty;
            try
            {
                // The base error text is kept, and a message from any exception during the three
                // writes is appended to it. A failing write stops the writes that come after it.
                error = base.Save();
                this.SavePropertyToProvider("Expression", false, DataType.String, logicalExpression);
                // Uses the Equation property rather than the field, so a linked condition stores
                // the target's equation text.
                this.SavePropertyToProvider("Condition", false, DataType.String, Equation);
                // The Link property stores the linked condition's name, or an empty string when
                // there is no link.
                this.SavePropertyToProvider("Link", false, DataType.String, LinkedTo == null ? string.Empty : LinkedTo.Name);
            }
            catch (Exception ee)
            {
                error += ee.Message;
            }
            return error;
        }

        /// <summary>
        /// Gets the channel which contains the parent condition.
        /// </summary>
        public EquationChannel Channel
        {
            get
            {
                // A null result is not remembered, so later reads search the Father chain again.
                Refresh();
                if (this.equationChannel != null)
                    return this.equationChannel;

                if (Father != null)
                    equationChannel = Father as EquationChannel;

                // When the direct Father is a condition rather than a channel, the search climbs
                // through ancestor conditions.
                if (equationChannel == null)
                    equationChannel = SearchParentChannel(Father as EquationCondition);
                return equationChannel;
            }
            set
            {
               this.equationChannel =  value;
            }
        }

        private EquationChannel SearchParentChannel(EquationCondition equationCondition)
        {
            // Recurses up through condition fathers until it finds a channel. It returns null at
            // the root or at a father that is neither a channel nor a condition. For example, for
            // channel ← A ← B, B's getter passes A, and A's Father is the channel.
            if (equationCondition == null)
                return null;

            if (equationCondition.Father != null)
            {
                EquationChannel equationChannel = equationCondition.Father as EquationChannel;
                if (equationChannel == null)
                    equationChannel = SearchParentChannel(equationCondition.Father as EquationCondition);
                return equationChannel;
            }
            return null;
        }

        /// <summary>
        /// Gets the child rules.
        /// </summary>
        public EquationCollection<EquationCondition> Conditions
        {
            get
            {
                Refresh();
                // Refresh runs first so the stored state is loaded before the child collection is
                // wrapped.
                return conditions.Value;
            }
        }

        /// <summary>
        /// Gets the type of the entity instance.
        /// </summary>
        public override EquationEntity EntityType
        {
            get { return EquationEntity.Condition; }
        }

        /// <summary>
        /// Gets the child entities type.
        /// </summary>
        public override EquationEntity ChildType
        {
            get { return EquationEntity.Condition; }
        }

        /// <summary>
        /// Gets or sets the logical expression.
        /// </summary>
        /// <value>The logical expression.</value>
        public string LogicalExpression
        {
            get
            {
                Refresh();
                return logicalExpression;
            }
            set
            {
                // Both null and empty input throw ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException();
               
                if (value.Equals(logicalExpression))
                    return;

                // The provider write happens before the field is assigned, so a failed write
                // leaves the old text. The setter does not parse, so ConditionType and the channel
                // lists keep the last parse's results.
                if (Provider != null)
                    this.SavePropertyToProvider("Expression", false, DataType.String, value);

                logicalExpression = value;
            }
        }

        /// <summary>
        /// Gets the type of the logical expression.
        /// </summary>
        /// <value>The type of the logical expression.</value>
        public EquationConditionType ConditionType
        {
            get
            {
                Refresh();
                return conditionType;
            }
            set
            {
                conditionType = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression that must be evaluated when logical expression is <b>true</b>.
        /// </summary>
        /// <value>The expression that must be evaluated when logical expression is <b>true</b>.</value>
        public string Equation
        {
            get
            {
                // The link is followed recursively: with A linked to B and B linked to C, A
                // returns C's equation. Reading LinkedTo runs Refresh, so this getter refreshes
                // even without its own Refresh call.
                if (LinkedTo != null)
                    return LinkedTo.Equation;
                return equation;
            }
            set
            {
                // Unlike LogicalExpression, an empty string is accepted here; only null throws.
                // While a link exists, the value is stored but the getter keeps returning the
                // linked equation.
                if (value == null)
                    throw new ArgumentNullException();
               
                if (value.Equals(equation))
                    return;
                
                if (Provider != null)
                    this.SavePropertyToProvider("Condition", false, DataType.String, value);
                equation = value;
            }
        }

        /// <summary>
        /// Gets the type of the expression.
        /// </summary>
        /// <value>The type of the expression.</value>
        public EquationExpressionType EquationType
        {
            get
            {
                Refresh();
                return equationType;
            }
            private set
            {
                equationType = value;
            }
        }

        /// <summary>
        /// Gets or sets the linked to.
        /// </summary>
        /// <value>The linked to.</value>
        public EquationCondition LinkedTo
        {
            get
            {

                Refresh();
                // A stored name is looked up only when both Father and Channel are available. The
                // name is then emptied whether or not the search ran or matched, so the lookup is
                // tried once.
                if (!string.IsNullOrWhiteSpace(linkedToConditionIdentifier))
                {
                    if (Father != null && Channel != null)
                        _linkedTo = SearchLinkedConditon();
                    linkedToConditionIdentifier = string.Empty;
                }
                return this._linkedTo;
            }
            set
            {
                // Throws only when all of these hold: both providers are set and differ, the
                // target is in another channel, and the target has its own equation text.
                if (value != null && Provider != null && Provider != value.Provider)
                {
                    if (value.Channel != Channel && !String.IsNullOrEmpty(value.equation))
                        throw new LabCalcException(
                            Strings.EntityProviderDifferentFromNewValueProvider,
                            ConsoleExitCode.UnknownException);
                }
                if (this.Provider != null)
                {
                    // The link is saved by name, which the Bind path reads back into
                    // linkedToConditionIdentifier.
                    string linkedToCondition = value == null ? string.Empty : value.Name;
                    this.SavePropertyToProvider("Link", false, DataType.String, linkedToCondition);
                }
                // A stored link name not yet resolved is dropped, so the next read returns this value.
                linkedToConditionIdentifier = string.Empty;
                this._linkedTo = value;
            }
        }

        private EquationCondition SearchLinkedConditon()
        {
            EquationCondition condition = null;

            List<EquationStorageEntity> children = new List<EquationStorageEntity>();
            // The list is filled from the cached equationChannel. The LinkedTo getter reads
            // Channel just before this call, which fills that field.
            ELReusableOperations.GetAllChildren(equationChannel, children);
                
            if (children != null && children.Count > 0)
            {
                foreach (EquationStorageEntity child in children)
                {
                    // The first entity whose name matches, ignoring case under the current
                    // culture, ends the search. If that entity is not a condition, the result is
                    // null even if a later entity is a condition.
                    if (child.Name.Equals(linkedToConditionIdentifier, StringComparison.CurrentCultureIgnoreCase))
                    {
                        condition = child as EquationCondition;
                        break;
                    }
                }
            }
            return condition;
        }


        /// <summary>
        /// Gets the <see cref="EquationChannel"/> objects which are used in the equation expression.
        /// </summary>
        /// <value>The equation children channels.</value>
        /// <remarks>The returned array might not be valid, call the Parse method to update the returned result.</remarks>
        public IList<EquationChannel> EquationChildrenChannels
        {
            get
            {
                Refresh();

                var equationChildrenChannelsVar = equationChildrenChannels.Value;
                
                // With no pending identifiers, no link and no child conditions, the cached list is
                // returned as is, empty or not.
                if (this.equationChildrenChannelsIdentifier == null && LinkedTo == null)
                {
                    if (Conditions == null || Conditions.Count == 0)
                        return equationChildrenChannelsVar;
                }

                // Any non-empty cached list is returned without rebuilding, so new identifiers are
                // merged only after a parse empties the list.
                if ((equationChildrenChannelsVar != null) && equationChildrenChannelsVar.Count > 0)
                    return equationChildrenChannelsVar;

                equationChildrenChannelsVar.Clear();

                if (equationChildrenChannelsIdentifier != null)
                {
                    foreach (string identifier in equationChildrenChannelsIdentifier)
                    {
                        // An identifier that does not resolve marks the equation Invalid, records
                        // a message, and is skipped. The other channels are still added.
                        var channel = GetEquationChannel(identifier);
                        if (channel == null)
                        {
                            this.EquationType = EquationExpressionType.Invalid;
                            conditionErrors.Add(String.Format(Strings.EquationDataModel_FailedToGetInstance_, identifier, "EquationChildrenChannels"));
                            continue;
                        }

                        if (!equationChildrenChannelsVar.Contains(channel))
                            equationChildrenChannelsVar.Add(channel);
                    }
                }

                // The linked condition's channels are merged through its own getter, which can in
                // turn merge its own link and children.
                if (this.LinkedTo != null)
                {
                    foreach (EquationChannel channel in LinkedTo.EquationChildrenChannels)
                    {
                        if (!equationChildrenChannelsVar.Contains(channel))
                            equationChildrenChannelsVar.Add(channel);
                    }
                }

                // For example, own identifiers giving A and B, plus a child condition using B and
                // C, produce A, B, C without duplicates.
                if (Conditions != null && Conditions.Count > 0)
                {
                    foreach (EquationCondition condition in Conditions)
                    {
                        foreach (EquationChannel channel in condition.EquationChildrenChannels)
                        {
                            if (!equationChildrenChannelsVar.Contains(channel))
                                equationChildrenChannelsVar.Add(channel);
                        }
                    }
                }
                // Nulling the identifiers sends later reads to the early return when there is no
                // link and no child conditions.
                equationChildrenChannelsIdentifier = null;
                return equationChildrenChannelsVar;
            }
            internal set
            {
                // The existing list is refilled in place rather than replaced. A null value throws
                // from AddRange after the list has already been cleared.
                var listVar = equationChildrenChannels.Value;
                listVar.Clear();
                listVar.AddRange(value);
            }
        }

        /// <summary>
        /// Gets the <see cref="EquationChannel"/> objects which are used in the logical expression.
        /// </summary>
        /// <value>The equation children of the logical expresssion.</value>
        /// <remarks>The returned array might not be valid, call the Parse method to update the returned result.</remarks>
        public IList<EquationChannel> LogicalExpressionChildrenChannels
        {
            get
            {
                Refresh();
                
                var logicalExpressionChildrenChannelsVar = logicalExpressionChildrenChannels.Value;

                // Follows the same steps as EquationChildrenChannels. Here a failed resolution
                // sets ConditionType to Invalid, and the cached list is null-checked before Clear.
                if (this.logicalExpressionChildrenChannelsIdentifier == null && LinkedTo == null)
                {
                    if (Conditions == null || Conditions.Count == 0)
                        return logicalExpressionChildrenChannelsVar;
                }

                if ((logicalExpressionChildrenChannelsVar != null) && logicalExpressionChildrenChannelsVar.Count > 0)
                    return logicalExpressionChildrenChannelsVar;

                if (logicalExpressionChildrenChannelsVar != null)
                    logicalExpressionChildrenChannelsVar.Clear();

                if (logicalExpressionChildrenChannelsIdentifier != null)
                {
                    foreach (string identifier in logicalExpressionChildrenChannelsIdentifier)
                    {
                        var channel = GetEquationChannel(identifier);
                        if (channel == null)
                        {
                            this.ConditionType = EquationConditionType.Invalid;
                            conditionErrors.Add(String.Format(Strings.EquationDataModel_FailedToGetInstance_, identifier, "LogicalExpressionChildrenChannels"));
                            continue;
                        }

                        if (!logicalExpressionChildrenChannelsVar.Contains(channel))
                            logicalExpressionChildrenChannelsVar.Add(channel);
                    }
                }

                if (this.LinkedTo != null)
                {
                    foreach (EquationChannel channel in LinkedTo.LogicalExpressionChildrenChannels)
                    {
                        if (!logicalExpressionChildrenChannelsVar.Contains(channel))
                            logicalExpressionChildrenChannelsVar.Add(channel);
                    }
                }

                if (Conditions != null && Conditions.Count > 0)
                {
                    foreach (EquationCondition condition in Conditions)
                    {
                        foreach (EquationChannel channel in condition.LogicalExpressionChildrenChannels)
                        {
                            if (!logicalExpressionChildrenChannelsVar.Contains(channel))
                                logicalExpressionChildrenChannelsVar.Add(channel);
                        }
                    }
                }
                logicalExpressionChildrenChannelsIdentifier = null;
                return logicalExpressionChildrenChannelsVar;
            }
            internal set
            {
                var listVar = logicalExpressionChildrenChannels.Value;
                listVar.Clear();
                listVar.AddRange(value);
            }
        }

        /// <summary>
        /// Gets the <see cref="EquationChannel"/> objects which are used within pattern functions.
        /// </summary>
        /// <value>All channels used from patterns.</value>
        /// <remarks>The returned array might not be valid, call the Parse method to update the returned result.</remarks>
        public IList<EquationChannel> PatternChannels
        {
            get
            {
                Refresh();
                
                var patternChannelsVar = patternChannels.Value;

                // Unlike the other two getters, this check ignores child conditions. With no
                // pending identifiers and no link, the cache is returned even when child
                // conditions exist.
                if (this.patternChannelsIdentifier == null && LinkedTo == null)
                    return patternChannelsVar;

                // A non-empty cache is reused only when there are no child conditions. With child
                // conditions, the list is cleared and rebuilt on every read.
                if (patternChannelsVar != null && patternChannelsVar.Count > 0)
                {
                    if (Conditions == null || Conditions.Count == 0)
                        return patternChannelsVar;
                }

                patternChannelsVar.Clear();

                if (this.patternChannelsIdentifier != null)
                {
                    foreach (string patternChannelIdentifier in patternChannelsIdentifier)
                    {
                        var channel = GetEquationChannel(patternChannelIdentifier);
                        if (channel == null)
                        {
                            // A pattern channel that fails to resolve marks the logical condition
                            // Invalid, not the equation.
                            this.ConditionType = EquationConditionType.Invalid;
                            conditionErrors.Add(String.Format(Strings.EquationDataModel_FailedToGetInstance_, patternChannelIdentifier, "PatternChannels"));
                            continue;
                        }

                        if (!patternChannelsVar.Contains(channel))
                            patternChannelsVar.Add(channel);
                    }
                }

                if (this.LinkedTo != null)
                {
                    foreach (EquationChannel channel in LinkedTo.PatternChannels)
                    {
                        if (!patternChannelsVar.Contains(channel))
                            patternChannelsVar.Add(channel);
                    }
                }

                if (Conditions != null && Conditions.Count > 0)
                {
                    foreach (EquationCondition condition in Conditions)
                    {
                        foreach (EquationChannel channel in condition.PatternChannels)
                        {
                            if (!patternChannelsVar.Contains(channel))
                                patternChannelsVar.Add(channel);
                        }
                    }
                }

                // Nulling the identifiers makes a later read with no link return the cached list
                // directly.
                patternChannelsIdentifier = null;
                return patternChannelsVar;
            }
            internal set
            {
                var listVar = patternChannels.Value;
                listVar.Clear();
                listVar.AddRange(value);
            }
        }

        /// <summary>
        /// Gets the functions which are used in the expression.
        /// </summary>
        /// <value>The equation children functions.</value>
        /// <remarks>The returned array might not be valid, call the Parse method to update the returned result.</remarks>
        public IList<Function> EquationChildrenFunctions
        {
            get
            {
                this.Refresh();
                // Refresh may re-parse first, and the parse clears and refills this same list
                // instance.
                return this.equationChildrenFunctions.Value;
            }
            private set
            {
                // Copies into the existing list so references already handed out see the new
                // contents.
                var listVar = this.equationChildrenFunctions.Value;
                listVar.Clear();
                listVar.AddRange(value);
            }
        }

        /// <summary>
        /// Gets the functions which are used in the logical expresssion.
        /// </summary>
        /// <value>The equation children functions of the logical expresssion.</value>
        /// <remarks>The returned array might not be valid, call the Parse method to update the returned result.</remarks>
        public IList<Function> LogicalExpressionChildrenFunctions
        {
            get
            {
                this.Refresh();
                // Returns the list that ParseLogicalExpression refills in place, after any
                // Refresh-triggered parse.
                return this.logicalExpressionChildrenFunctions.Value;
            }
            private set
            {
                var listVar = this.logicalExpressionChildrenFunctions.Value;
                listVar.Clear();
                listVar.AddRange(value);
            }
        }

        /// <summary>
        /// This method is used just in the writing phase.
        /// </summary>
        /// <param name="equationConditionType">Type of the equation condition.</param>
        /// <param name="equationExpressionType">Type of the equation expression.</param>
        /// <param name="equation">The equation.</param>
        /// <param name="logicalExpressoin">The logical expressoin.</param>
        /// <param name="equationChildrenChannel">The equation children channel.</param>
        public void SetObject(EquationConditionType equationConditionType, EquationExpressionType equationExpressionType, string equation, string logicalExpressoin, IList<EquationChannel> equationChildrenChannel)
        {
            // The types are assigned directly with no parsing, so they are trusted to match the
            // texts given.
            this.ConditionType = equationConditionType;
            this.EquationType = equationExpressionType;
            // The two text setters write to the provider when one is attached. LogicalExpression
            // throws on null or empty, after the types and Equation are already changed.
            this.Equation = equation;
            this.LogicalExpression = logicalExpressoin;
            // A null list throws from AddRange after the cached list has been cleared. The
            // identifier list is not reset, so a pending identifier list can still drive the
            // getter's merge.
            this.EquationChildrenChannels = equationChildrenChannel;
        }
    }
}
