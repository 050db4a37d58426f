/*
 * Builds a calculation tree from an equation storage and answers queries on that tree.
 * CreateCalcTree first validates the storage: it initializes dependencies, can replace patterned
 * children of conditions with concrete or newly created virtual channels, and checks that every
 * referenced child channel is defined. It then adds either all channels or the requested
 * "section:channel" entries to the tree model and measures the tree's height. Any failure comes
 * back as a non-empty message string, with the out builder set to null. The returned builder keeps
 * the storage so that GetLayeredCalcTree and GetFunctions can query the tree later, and MockupTree
 * supplies a small hand-built storage together with its expected layering.
 */
using BRARANIX.LabCalc.Calculation;
using static BRARANIX.LabCalc.Environment.Core;
using Core = BRARANIX.LabCalc.Environment.Core;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Equation.Library.Parsers {
    public class CalculationTreeBuilder {
        /// <summary>
        /// Filled by BuildCalcTree through AddParents, then measured once by MeasureInHeight in
        /// CreateCalcTree; GetLayeredCalcTree and GetFunctions only read it.
        /// </summary>
        internal CalculationTreeModel Tree { get; set; } = new CalculationTreeModel();

        /// <summary>
        /// Set only by CreateCalcTree; GetFunctions falls back to every channel of this storage
        /// when it is given no inspectees.
        /// </summary>
        private EquationStorage whereStorage;

        /// <summary>
        /// Private, so instances come only from CreateCalcTree, which sets the storage and fills
        /// the tree before handing the builder out.
        /// </summary>
        private CalculationTreeBuilder() { }

        /// <summary>
        /// Returns an empty string on success, with aTree set; any non-empty return means aTree is
        /// null. A null channels list adds every channel of every section; otherwise each entry is
        /// added on its own, and the first failing entry stops the loop. Only LabCalcException is
        /// caught and wrapped in the localized message; other exceptions propagate to the caller.
        /// </summary>
        public static string CreateCalcTree(IList<string> channels, EquationStorage where, out CalculationTreeBuilder aTree, bool resolveVirtualDependencies = false) {
            string result = string.Empty;
            aTree = null;
            try {

                result = ValidateCalcTree(where, resolveVirtualDependencies);
                if (!string.IsNullOrEmpty(result)) {
                    return result;
                }

                // The builder is created only after validation has passed, so a validation failure
                // returns with aTree still null.
                aTree = new CalculationTreeBuilder { whereStorage = where };

                if (channels == null) {
                    //using these CalcTree functions also checks for invalid channels
                    result = aTree.BuildCalcTree(where, aTree.Tree);
                    if (!string.IsNullOrEmpty(result)) {
                        aTree = null;
                        return result;
                    }
                }
                else {
                    // An entry that names an unknown section or channel adds nothing but still
                    // counts as success, because BuildCalcTree reports no error when nothing
                    // matches.
                    foreach (string nSCQualifier in channels) {
                        // Each entry is expected as "section:channel", split at the first colon
                        // only, so "A:b:c" gives the section "A" and the channel "b:c". An entry
                        // without a colon yields one item, and BuildCalcTree then matches no
                        // channel for it.
                        string[] items = nSCQualifier.Split(new[] { ':' }, 2);
                        result = aTree.BuildCalcTree(where, aTree.Tree, items);
                        if (!string.IsNullOrEmpty(result)) {
                            aTree = null;
                            return result;
                        }
                    }
                }

                // Runs once, after all channels are added, so the height covers the whole tree; a
                // failure here also discards the builder.
                result = aTree.Tree.MeasureInHeight();
                if (!string.IsNullOrEmpty(result)) {
                    aTree = null;
                    return result;
                }
            }
            catch (LabCalcException e) {
                result = string.Format(Strings.CalcTreeUnableToCreateATree_, e.Message);
                aTree = null;
            }

            return result;
        }

        /// <summary>
        /// Wraps the current tree in a LayeredCalcTree, which is a lookup keyed by layer number; a
        /// new instance is created on each call, and the returned message is always empty.
        /// </summary>
        public string GetLayeredCalcTree(bool startFromTop, out ILookup<int, EquationChannel> calcTreeByLayers) {
            calcTreeByLayers = null;

            calcTreeByLayers = new LayeredCalcTree(Tree, startFromTop);
            return string.Empty;
        }

        /// <summary>
        /// Collects the functions used by the inspected channels into a lookup keyed by channel. A
        /// null filter becomes the empty pattern, which a Regex matches in any string. A null
        /// channel list becomes every channel of the stored storage, taken section by section. Any
        /// exception, such as the ArgumentException the Regex constructor throws for an invalid
        /// pattern, is returned as its message, and outFunctions stays null.
        /// </summary>
        public string GetFunctions(IList<EquationChannel> inspectees, string filterPattern, bool inspectDeep, out ILookup<EquationChannel, Function> outFunctions) {
            outFunctions = null;
            if (filterPattern == null) {
                filterPattern = string.Empty;
            }

            if (inspectees == null) {
                inspectees = new List<EquationChannel>();
                foreach (EquationSection section in whereStorage.Sections) {
                    foreach (EquationChannel channel in section.Channels) {
                        inspectees.Add(channel);
                    }
                }
            }
            try {
                outFunctions = new LayeredFunctionsInCalcTree(Tree, inspectees, inspectDeep, new Regex(filterPattern));
            }
            catch (Exception e) {
                return e.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs dependency resolution, then checks that every channel listed as a child of some
        /// channel is itself defined in a section. The first undefined one is reported as its
        /// section name plus the separator plus its name, or as its name alone when it has no
        /// section. Finally it walks each channel's nested conditions and returns the first
        /// non-empty message, or an empty string when all checks pass.
        /// </summary>
        private static string ValidateCalcTree(EquationStorage equationStorage, bool resolveVirtualDependencies) {
            //resolve the dependecies for the first time.
            string result = ResolveDependencies(equationStorage, resolveVirtualDependencies);
            if (!string.IsNullOrWhiteSpace(result)) {
                return result;
            }

            List<EquationChannel> allChannels = new List<EquationChannel>();
            List<EquationChannel> allUsedChannels = new List<EquationChannel>();

            // Channels are gathered without duplicates through the list's Contains check, so a
            // channel reached in several places is kept once.
            foreach (EquationSection section in equationStorage.Sections.ToArray()) {
                foreach (EquationChannel channel in section.Channels.ToArray()) {
                    if (!allChannels.Contains(channel)) {
                        allChannels.Add(channel);
                    }

                    foreach (EquationChannel childrenChannel in channel.ChildrenChannels.ToArray()) {
                        if (!allUsedChannels.Contains(childrenChannel)) {
                            allUsedChannels.Add(childrenChannel);
                        }
                    }
                }
            }

            EquationChannel errorChannel;
            // Example: if channel X lists Y as a child but no section contains Y, IsSubsetOf
            // returns false with errorChannel Y, and Y is named in the message.
            if (!IsSubsetOf(allChannels, allUsedChannels, out errorChannel)) {
                return string.Format(Strings.CalcTreeChannelReferencedButNotDefined_, errorChannel?.Section?.Name != null
                    ? errorChannel.Section.Name + BRARANIX.LabCalc.Environment.Settings.Constants.EL.Separators.SectionAndChannel + errorChannel.Name
                    : errorChannel?.Name, equationStorage.Name);
            }

            foreach (EquationChannel channel in allChannels) {
                ICollection<EquationCondition> conditions = channel.Conditions;
                if (conditions != null) {
                    foreach (EquationCondition condition in conditions) {
                        result = CheckNestedConditions(condition);
                        if (!string.IsNullOrEmpty(result))
                            return result;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// InitializeDependencies reports problems through its message list, and any message turns
        /// the result into one error string in which each message is followed by a newline. Virtual
        /// dependencies are resolved only when requested. An exception thrown in either phase is
        /// caught and returned in the same localized message.
        /// </summary>
        private static string ResolveDependencies(EquationStorage equationStorage, bool resolveVirtualDependencies) {
            try {
                List<string> messages = new List<string>();
                equationStorage.InitializeDependencies(out messages);
                if (messages.Count > 0) {
                    StringBuilder builder = new StringBuilder();
                    foreach (string mess in messages) {
                        builder.Append((mess + "\n"));
                    }
                    return string.Format(Strings.FailedToInitializeInternalDependencyFieldsReason, builder);
                }

                if (!resolveVirtualDependencies) {
                    return string.Empty;
                }

                // Sections, channels and conditions are read from the last index down, so entries
                // appended to a list during the walk are not visited in it.
                for (int i = equationStorage.Sections.Count - 1; i >= 0; i--) {
                    EquationSection parentSection = equationStorage.Sections[i];
                    if (parentSection == null) {
                        continue;
                    }

                    for (int j = parentSection.Channels.Count - 1; j >= 0; j--) {
                        EquationChannel parentChannel = parentSection.Channels[j];
                        // Null sections, null channels and channels without conditions are
                        // skipped.
                        if (parentChannel == null || parentChannel.Conditions == null) {
                            continue;
                        }

                        for (int k = parentChannel.Conditions.Count - 1; k >= 0; k--) {
                            EquationCondition condition = parentChannel.Conditions[k];
                            CheckNestedConditions(equationStorage, condition);
                        }
                    }
                }

            }
            catch (Exception e) {
                return String.Format(Strings.FailedToInitializeInternalDependencyFieldsReason, e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Replaces the patterned children of this condition and of all its nested conditions. The
        /// equation children are handled first, then the logical-expression children, and then the
        /// method recurses depth-first into the child conditions.
        /// </summary>
        private static void CheckNestedConditions(EquationStorage storage, EquationCondition condition) {
            // Walking downwards means that removing the current entry and appending replacements
            // in CreateNewDependency does not shift the entries at lower indices still to be
            // visited. The appended replacements lie above the index and are not processed again.
            for (int childrenChannel_index = condition.EquationChildrenChannels.Count - 1; childrenChannel_index >= 0; childrenChannel_index--) {
                EquationChannel formulaChannel = condition.EquationChildrenChannels[childrenChannel_index];
                if (formulaChannel.IsPatterned) {
                    CreateNewDependency(formulaChannel, condition, true, storage, childrenChannel_index);
                }
            }

            for (int childrenChannel_index = condition.LogicalExpressionChildrenChannels.Count - 1; childrenChannel_index >= 0; childrenChannel_index--) {
                EquationChannel conditionChannel = condition.LogicalExpressionChildrenChannels[childrenChannel_index];
                if (conditionChannel.IsPatterned) {
                    CreateNewDependency(conditionChannel, condition, false, storage, childrenChannel_index);
                }
            }

            if (condition.Conditions.Count > 0) {
                for (int i = condition.Conditions.Count - 1; i >= 0; i--) {
                    EquationCondition childConditions = condition.Conditions[i];
                    CheckNestedConditions(storage, childConditions);
                }
            }
        }

        /// <summary>
        /// Parses the condition's equation or logical expression and collects the used channels in
        /// the patterned child's section whose names match the pattern and are not already native
        /// children of the patterned child. For each of them it links a concrete channel: an
        /// existing channel of that name, or a new virtual one that copies DataType, Unit,
        /// Description and Father. That concrete channel takes the patterned child as a child and
        /// replaces it in the condition's list. A missing core, a blank expression or a parse error
        /// ends the method with no changes.
        /// </summary>
        private static void CreateNewDependency(EquationChannel patternedChild, EquationCondition condition, bool isEquation, EquationStorage storage, int index) {
            if (storage.Core == null) {
                return;
            }
            IExpressionParser parser = ExpressionParserFactory.CreateExpressionParser(storage.Core, "");
            string equationToParse = isEquation ? condition.Equation : condition.LogicalExpression;

            if (string.IsNullOrWhiteSpace(equationToParse)) {
                return;
            }

            string error = parser.Parse(equationToParse, true);
            if (!string.IsNullOrWhiteSpace(error)) {
                return;
            }

            // The name and section comparisons below are case-sensitive, unlike the ones in
            // BuildCalcTree.
            Regex match = GenerateRegExFromChannel.RegExFromPatternedChannelName(patternedChild.Name, patternedChild.PatternChannelsIdentifier);
            List<ParserChannel> specializedChannels = new List<ParserChannel>();
            foreach (ParserChannel usedChannel in parser.UsedChannels) {
                if (usedChannel.Section.Name.Equals(patternedChild.Section.Name) && match.IsMatch(usedChannel.Name) && IsVirtualChannel(patternedChild, usedChannel) && !specializedChannels.Contains(usedChannel)) {
                    specializedChannels.Add(usedChannel);
                }
            }

            // Create a new dependency for each ParserChannel in this list
            foreach (ParserChannel pChannel in specializedChannels) {
                EquationChannel oldParentForConditionalChild = null;

                // The loop does not break, so when several channels share the name, the last one
                // wins.
                foreach (EquationChannel orig in patternedChild.Section.Channels) {
                    if (orig.Name.Equals(pChannel.Name)) {
                        oldParentForConditionalChild = orig;
                    }
                }

                if (oldParentForConditionalChild == null) {
                    //Make sure that for you have to set all properties so the equation storage is constructed correct
                    oldParentForConditionalChild = new EquationChannel(pChannel.Name, storage.Core) {
                        DataType = patternedChild.DataType,
                        Unit = patternedChild.Unit,
                        Description = patternedChild.Description,
                        Father = patternedChild.Father,
                        IsVirtualChannel = true
                    };

                    if (!patternedChild.Section.Channels.Contains(oldParentForConditionalChild)) {
                        patternedChild.Section.Channels.AddInternal(oldParentForConditionalChild);
                    }
                }

                if (!oldParentForConditionalChild.ChildrenChannels.Contains(patternedChild)) {
                    oldParentForConditionalChild.AddChildrenChannelInternal(patternedChild);
                }

                //check whether to replace this in the condition or the criteria
                if (isEquation) {
                    // Example: with two matching used channels A and B, the first pass removes the
                    // patterned child and appends A. The second pass finds nothing to remove and
                    // appends B, so the list ends up with A and B in place of the patterned child.
                    condition.EquationChildrenChannels.Remove(patternedChild);
                    condition.EquationChildrenChannels.Add(oldParentForConditionalChild);
                }
                else {
                    condition.LogicalExpressionChildrenChannels.Remove(patternedChild);
                    condition.LogicalExpressionChildrenChannels.Add(oldParentForConditionalChild);
                }
            }
        }

        /// <summary>
        /// Both the channel name and the section name must match for a child to count as native,
        /// and both comparisons are case-sensitive.
        /// </summary>
        private static bool IsVirtualChannel(EquationChannel patternedChild, ParserChannel parserUsedChannel) {
            foreach (var child in patternedChild.ChildrenChannels) {
                if (child.Name.Equals(parserUsedChannel.Name) && child.Section.Name.Equals(parserUsedChannel.Section.Name)) {
                    return false; // is a native channel
                }
            }
            return true; // contains no native channel with that name, must be virtual
        }

        /// <summary>
        /// Returns true on the first channel in the list whose name matches the pattern and whose
        /// section name equals the patterned child's section name; an empty list gives false.
        /// </summary>
        private static bool CheckContains(List<ParserChannel> specializedChannels, EquationChannel patternedChild, Regex match) {
            foreach (ParserChannel channel in specializedChannels) {
                if (match.IsMatch(channel.Name) && channel.Section.Name.Equals(patternedChild.Section.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when every entry of the second list occurs in the first. Otherwise
        /// errorChannel is the first missing entry, in the second list's order. An empty second
        /// list gives true with errorChannel null.
        /// </summary>
        private static bool IsSubsetOf(List<EquationChannel> setOfChannels, List<EquationChannel> subSetOfChannels, out EquationChannel errorChannel) {
            errorChannel = null;
            foreach (EquationChannel channel in subSetOfChannels) {
                if (!setOfChannels.Contains(channel)) {
                    errorChannel = channel;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Recurses depth-first through the child conditions, passing each one its parent's
        /// condition type, and returns the first non-empty result; a condition without children
        /// gives an empty string.
        /// </summary>
        private static string CheckNestedConditions(EquationCondition condition, EquationConditionType parentalConditionType = EquationConditionType.Invalid) {
            string result;
            foreach (EquationCondition childCondition in condition.Conditions) {
                result = CheckNestedConditions(childCondition, condition.ConditionType);
                if (!string.IsNullOrEmpty(result))
                    return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// With items null, every channel of every section is added. Otherwise items[0] must equal
        /// the section name and items[1] the channel name, both compared ordinally and ignoring
        /// case; for example, "trans:TENG1FUELINLET" adds channel tEng1FuelInlet of section Trans.
        /// Matching nothing returns an empty string, and the first AddParents error stops the walk.
        /// </summary>
        private string BuildCalcTree(EquationStorage equationStorage, CalculationTreeModel treeModel, string[] items = null) {
            string result = string.Empty;

            foreach (EquationSection section in equationStorage.Sections) {
                if (items == null || items[0].Equals(section.Name, StringComparison.OrdinalIgnoreCase)) {
                    foreach (EquationChannel channel in section.Channels) {
                        if (items == null || (items.Length > 1 && items[1].Equals(channel.Name, StringComparison.OrdinalIgnoreCase))) {
                            result = treeModel.AddParents(channel);
                            if (!string.IsNullOrEmpty(result)) {
                                return result;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Hand-built fixture: returns the expected layering of a small three-section storage and
        /// passes that storage out.
        /// </summary>
        public static class MockupTree {
            public static ILookup<int, EquationChannel> LayeredMockupTree(out EquationStorage storage) {
                Dictionary<int, List<EquationChannel>> theLayering = new Dictionary<int, List<EquationChannel>>();
                ILookup<int, EquationChannel> LayeredFlatTree;
                #region Defining TheVin_TransSection
                // Section Trans holds only tEng1FuelInlet, a Double channel in °C with an empty
                // channel list; every result channel in PhaseResults reads from it.
                EquationSection TheTrans_section = new EquationSection("Trans", Core.Instance);
                EquationChannel tEng1FuelInlet_Channel = new EquationChannel("tEng1FuelInlet", Core.Instance);
                tEng1FuelInlet_Channel.SetObject(null, (new List<EquationChannel>()), DataType.Double, string.Empty, "°C", (new List<string> { "3" }), null, null);
                TheTrans_section.SetObject((new List<EquationChannel> { tEng1FuelInlet_Channel }), "Recorder Trans section description", null);

                #endregion
                #region Defining TheVin_TransResultsSection
                EquationSection TheTransResults_section = new EquationSection("TransResults", Core.Instance);
                EquationChannel SCV_Phases_Channel = new EquationChannel("SCV_Phases", Core.Instance);
                EquationCondition ELSE_Condition = new EquationCondition("ELSE", Core.Instance);
                // TransResults holds SCV_Phases, an Int32 channel computed by a single ELSE
                // condition that calls DEFINE.
                ELSE_Condition.SetObject(EquationConditionType.Else, EquationExpressionType.None, "BRARANIX.LabCalc.Equation.Math.Native.Transformation.DEFINE(12061, 1)", "ELSE", new List<EquationChannel>());
                #region TheFunction: DEFINE(12061, 1)
                Function DEFINE_Method = new Function("DEFINE", "BRARANIX.LabCalc.Equation.Math.Native.dll", string.Empty, "BRARANIX.LabCalc.Equation.Math.Native", "/[Fun]DEFINE/[App]NativeMath/[Asm]BRARANIX.LabCalc.Equation.Math.Native.dll", FunctionType.Native, "BRARANIX.LabCalc.TestData.DataModel.Channel", null, false);
                #endregion
                SCV_Phases_Channel.SetObject(null, (new List<EquationChannel>()), DataType.Int32, string.Empty, string.Empty, (new List<string>()), ELSE_Condition, (new List<Function> { DEFINE_Method }));
                TheTransResults_section.SetObject((new List<EquationChannel> { SCV_Phases_Channel }), "Recorder Trans Results section description", null);
                #endregion
                #region Defining ThePhaseResultsSection
                EquationSection ThePhaseResults_section = new EquationSection("PhaseResults", Core.Instance);

                // This list holds only tEng1FuelInlet. The same list instance is passed to each of
                // the three result channels below, while the section itself receives
                // ThePhaseResults_section_Channels2.
                List<EquationChannel> ThePhaseResults_section_Channels = new List<EquationChannel>();

                ThePhaseResults_section_Channels.Add(tEng1FuelInlet_Channel);

                #region Defining Temp_Fuel_Mean
                // The phase list "1" and "3" is shared as one instance by Mean, Max and Min.
                List<string> Temp_Fuel_Mean_Channel_Phases = new List<string>();
                Temp_Fuel_Mean_Channel_Phases.Add("1");
                Temp_Fuel_Mean_Channel_Phases.Add("3");

                EquationChannel Temp_Fuel_Mean_Channel = new EquationChannel("Temp_Fuel_Mean", Core.Instance);
                EquationCondition Temp_Fuel_Mean_Condition = new EquationCondition("ELSE", Core.Instance);
                // Each result channel has one ELSE condition that applies a function to
                // Trans:tEng1FuelInlet, and it lists that same function in its function list.
                Temp_Fuel_Mean_Condition.SetObject(EquationConditionType.Else, EquationExpressionType.EquationRegular, "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.AVG(Trans:tEng1FuelInlet)", "ELSE", new List<EquationChannel>());
                #region TheFunction: AVG(Trans:tEng1FuelInlet)
                Function AVG_Method = new Function("AVG", "BRARANIX.LabCalc.Equation.Math.Native.dll", string.Empty, "BRARANIX.LabCalc.Equation.Math.Native", "/[Fun]AVG/[App]NativeMath/[Asm]BRARANIX.LabCalc.Equation.Math.Native.dll", FunctionType.Native, "BRARANIX.LabCalc.TestData.DataModel.Channel", null, false);
                #endregion
                Temp_Fuel_Mean_Channel.SetObject(null, ThePhaseResults_section_Channels, DataType.Double, string.Empty, "°C", Temp_Fuel_Mean_Channel_Phases, Temp_Fuel_Mean_Condition, (new List<Function> { AVG_Method }));
                #endregion
                #region Defining Temp_Fuel_Max
                EquationChannel Temp_Fuel_Max_Channel = new EquationChannel("Temp_Fuel_Max", Core.Instance);

                EquationCondition Temp_Fuel_Max_Condition = new EquationCondition("ELSE", Core.Instance);
                Temp_Fuel_Max_Condition.SetObject(EquationConditionType.Else, EquationExpressionType.EquationRegular, "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MAX(Trans:tEng1FuelInlet)", "ELSE", new List<EquationChannel>());
                #region TheFunction: MAX(Trans:tEng1FuelInlet)
                Function MAX_Method = new Function("MAX", "BRARANIX.LabCalc.Equation.Math.Native.dll", string.Empty, "BRARANIX.LabCalc.Equation.Math.Native", "/[Fun]MAX/[App]NativeMath/[Asm]BRARANIX.LabCalc.Equation.Math.Native.dll", FunctionType.Native, "BRARANIX.LabCalc.TestData.DataModel.Channel", null, false);
                #endregion
                Temp_Fuel_Max_Channel.SetObject(null, ThePhaseResults_section_Channels, DataType.Double, string.Empty, "°C", Temp_Fuel_Mean_Channel_Phases, Temp_Fuel_Max_Condition, (new List<Function> { MAX_Method }));
                #endregion
                #region Defining Temp_Fuel_Min
                EquationChannel Temp_Fuel_Min_Channel = new EquationChannel("Temp_Fuel_Min", Core.Instance);

                EquationCondition Temp_Fuel_Min_Condition = new EquationCondition("ELSE", Core.Instance);
                Temp_Fuel_Min_Condition.SetObject(EquationConditionType.Else, EquationExpressionType.EquationRegular, "BRARANIX.LabCalc.Equation.Math.Native.Numeric.Bin.MIN(Trans:tEng1FuelInlet)", "ELSE", new List<EquationChannel>());
                #region TheFunction: MIN(Trans:tEng1FuelInlet)
                Function MIN_Method = new Function("MIN", "BRARANIX.LabCalc.Equation.Math.Native.dll", string.Empty, "BRARANIX.LabCalc.Equation.Math.Native", "/[Fun]MIN/[App]NativeMath/[Asm]BRARANIX.LabCalc.Equation.Math.Native.dll", FunctionType.Native, "BRARANIX.LabCalc.TestData.DataModel.Channel", null, false);
                #endregion
                Temp_Fuel_Min_Channel.SetObject(null, ThePhaseResults_section_Channels, DataType.Double, string.Empty, "°C", Temp_Fuel_Mean_Channel_Phases, Temp_Fuel_Min_Condition, (new List<Function> { MIN_Method }));
                #endregion
                List<EquationChannel> ThePhaseResults_section_Channels2 = new List<EquationChannel>();
                ThePhaseResults_section_Channels2.Add(Temp_Fuel_Mean_Channel);
                ThePhaseResults_section_Channels2.Add(Temp_Fuel_Max_Channel);
                ThePhaseResults_section_Channels2.Add(Temp_Fuel_Min_Channel);

                ThePhaseResults_section.SetObject(ThePhaseResults_section_Channels2, "PhaseResults description", SCV_Phases_Channel);
                #endregion
                // Expected layers: layer 0 holds the two channels of Trans and TransResults, and
                // layer 1 holds the three PhaseResults channels built on tEng1FuelInlet.
                theLayering.Add(0, new List<EquationChannel>() { tEng1FuelInlet_Channel, SCV_Phases_Channel });
                theLayering.Add(1, new List<EquationChannel>() { Temp_Fuel_Max_Channel, Temp_Fuel_Mean_Channel, Temp_Fuel_Min_Channel });
                // Flattens each key and list pair into key and channel pairs, then groups them
                // again, so the lookup gives two channels for key 0 and three for key 1.
                LayeredFlatTree = theLayering.SelectMany(pair => pair.Value, (pair, Value) => new { pair.Key, Value }).ToLookup(pair => pair.Key, pair => pair.Value);
                // The storage is assembled after the layering: the three sections are registered
                // in order, and the three PhaseResults channels are set as outputs by their
                // "section:channel" names.
                storage = new EquationStorage("Demo", Core.Instance);
                storage.Sections.Add(TheTrans_section);
                storage.Sections.Add(TheTransResults_section);
                storage.Sections.Add(ThePhaseResults_section);
                OutputChannel[] calcChannels = new OutputChannel[3];
                calcChannels[0] = new OutputChannel("PhaseResults:Temp_Fuel_Mean", DataType.Double, "°C");
                calcChannels[1] = new OutputChannel("PhaseResults:Temp_Fuel_Min", DataType.Double, "°C");
                calcChannels[2] = new OutputChannel("PhaseResults:Temp_Fuel_Max", DataType.Double, "°C");
                storage.OutputChannels = calcChannels;

                return LayeredFlatTree;
            }
        }
    }
}
