/*
 * Serialises an equation library to XML in two ways: Build writes a "csd" file for chosen channels
 * plus the channels their calculation depends on, and BuildELInMemory returns an "elf" document as
 * a string for given sections, optionally filtered by channel ID. Both first call InitParser to
 * create the expression parser, then write root attributes through writeCSDAttributes, then emit
 * sect and ch elements whose conditions AddConditions writes recursively. AddConditions passes
 * every expression and equation through ReAssembleToFullyQualified, which rewrites short function
 * names into namespace-qualified names while reAssembleExpressionFlag is set. BuildELInMemory
 * clears that flag and nothing in the class sets it again, so later Build calls on the same
 * instance write expressions as stored.
 */
using BRARANIX.LabCalc.Calculation;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace BRARANIX.LabCalc.Equation.Library
{
    public class CalcSetXMLBuilder
    {
        /// <summary>
        /// Replaced by InitParser at the start of each build; ReAssembleToFullyQualified calls it,
        /// so AddConditions must only run after InitParser.
        /// </summary>
        private IExpressionParser expressionParser;
        private List<EquationSection> sectionList = new List<EquationSection>();
        private List<EquationChannel> channelList = new List<EquationChannel>();
        private List<string> listAssemblyLocationOfFunctions = new List<string>();
        /// <summary>
        /// While true, ReAssembleToFullyQualified rewrites short function names; BuildELInMemory
        /// sets it to false for the rest of this instance's life.
        /// </summary>
        private bool reAssembleExpressionFlag = true;

        public CalcSetXMLBuilder()
        {

        }

        /// <summary>
        /// Calc set build for writing calc files. Builds the calc tree for the channels selected by the user.
        /// </summary>
        /// <param name="calcSetXMLBuilderContext">Context for building the Cal file</param>
        /// <returns>Error string or string empty</returns>
        public string Build(CalcSetXMLBuilderContext calcSetXMLBuilderContext)
        {
            // An empty string means success; every failure path returns a non-empty localized
            // message instead.
            string returnMsg = string.Empty;

            EquationStorage equationStorage = calcSetXMLBuilderContext.EquationStorage;
            // InitParser as shown always returns string.Empty, so this early return is never
            // taken.
            returnMsg = this.InitParser(equationStorage);
            if (!string.IsNullOrEmpty(returnMsg))
            {
                return returnMsg;
            }

            // Falls back to an empty list so the loops below run zero times and an empty output
            // element is still written.
            List<OutputChannel> outputChannels = new List<OutputChannel>();
            if (calcSetXMLBuilderContext.ChannelsOutput != null)
            {
                outputChannels = calcSetXMLBuilderContext.ChannelsOutput;
            }

            // Adds each patterned output channel's identifier to ChannelsForCalc so the calc tree
            // includes it; the Contains check prevents duplicates, and the caller's list is
            // changed in place. Output channels whose section or channel name is not found are
            // skipped silently.
            foreach (OutputChannel outputChannel in outputChannels)
            {
                if (calcSetXMLBuilderContext.ChannelsForCalc != null)
                {
                    EquationSection section = equationStorage.Sections.FirstOrDefault(x => x.Name == outputChannel.Section);
                    if (section != null)
                    {
                        EquationChannel channel = section.Channels.FirstOrDefault(x => x.Name == outputChannel.Channel);

                        if (channel != null && channel.IsPatterned && !calcSetXMLBuilderContext.ChannelsForCalc.Contains(outputChannel.ChannelIndentifier))
                        {
                            calcSetXMLBuilderContext.ChannelsForCalc.Add(outputChannel.ChannelIndentifier);
                        }
                    }
                }
            }

            string fileName = calcSetXMLBuilderContext.FullPathToCalcSetXmlFile;
            List<EquationChannel> equationChannels = new List<EquationChannel>();
            List<EquationSection> equationSections = new List<EquationSection>();
            ILookup<int, EquationChannel> layeredTree = null;
            // Builds the dependency tree from ChannelsForCalc, which now includes the patterned
            // output channels; an error message from the tree builder is passed straight back to
            // the caller.
            returnMsg = CalculationTreeBuilder.CreateCalcTree(calcSetXMLBuilderContext.ChannelsForCalc, equationStorage, out CalculationTreeBuilder calcTreeLocal, false);
            if (!string.IsNullOrEmpty(returnMsg))
            {
                return returnMsg;
            }

            if (calcTreeLocal != null)
            {
                // The layered tree groups channels under integer keys; all layers are flattened in
                // lookup order, and this set decides which channels appear in the sect elements.
                calcTreeLocal.GetLayeredCalcTree(true, out layeredTree);
            }

            if (layeredTree != null)
            {
                foreach (IGrouping<int, EquationChannel> layer in layeredTree)
                {
                    equationChannels.AddRange(layer.ToList());
                }
            }

            // Collects each distinct section of the used channels in first-seen order, but moves
            // "Constants" to the front; for example, channels from A, Constants and B give the
            // order Constants, A, B.
            foreach (EquationChannel equationChannel in equationChannels)
            {
                if (!equationSections.Contains(equationChannel.Section))
                {
                    if (equationChannel.Section.Name == "Constants")
                    {
                        equationSections.Insert(0, equationChannel.Section);
                    }
                    else
                    {
                        equationSections.Add(equationChannel.Section);
                    }
                }
            }

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.NewLineOnAttributes = false;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Encoding = Encoding.UTF8;

            string elementNameCSD = "csd";

            // Creates the target folder when it is missing; the re-check returns the
            // ExportNoDirectory message with the folder path if it still does not exist.
            string directory = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (!Directory.Exists(directory))
            {
                returnMsg = string.Format(Strings.ExportNoDirectory, directory);
                return returnMsg;
            }

            // Opens the file as UTF-8, replacing any existing file with the same name.
            XmlTextWriter writerCSD = new XmlTextWriter(fileName, Encoding.UTF8);
            if (writerCSD == null)
            {
                returnMsg = string.Format(Strings.FileWasNotFound_, fileName);
                return returnMsg;
            }

            writerCSD.Formatting = Formatting.Indented;
            // Layout: a csd root with header attributes, an optional calc list, the output list,
            // then one sect per collected section.
            writerCSD.WriteStartDocument();
            writerCSD.WriteStartElement(elementNameCSD);
            this.writeCSDAttributes(equationStorage, writerCSD);

            // The calc element is left out entirely when ChannelsForCalc is null or empty.
            if (calcSetXMLBuilderContext.ChannelsForCalc != null && calcSetXMLBuilderContext.ChannelsForCalc.Count > 0)
            {
                writerCSD.WriteStartElement("calc");

                foreach (string channelID in calcSetXMLBuilderContext.ChannelsForCalc)
                {
                    // Identifiers are split on ':' as section:channel; an identifier with no colon
                    // makes index 1 throw IndexOutOfRangeException.
                    string sectionName = channelID.Split(':')[0];
                    string channelName = channelID.Split(':')[1];
                    var channel = calcSetXMLBuilderContext.EquationStorage.Sections[sectionName].Channels[channelName];

                    writerCSD.WriteStartElement("ch");
                    writerCSD.WriteAttributeString("name", channelID);

                    writerCSD.WriteEndElement();
                }

                writerCSD.WriteEndElement();
            }

            // The patmeth attribute is written only for permuted channels, as "Permute." followed
            // by the enum name.
            writerCSD.WriteStartElement("output");
            foreach (OutputChannel outputChannel in outputChannels)
            {
                writerCSD.WriteStartElement("ch");
                writerCSD.WriteAttributeString("name", outputChannel.ChannelIndentifier);
                writerCSD.WriteAttributeString("dtype", outputChannel.DataType.ToString());
                writerCSD.WriteAttributeString("unit", outputChannel.Unit);
                if (outputChannel.PermutationType != PatternPermutationType.None)
                {
                    writerCSD.WriteAttributeString("patmeth", $"Permute.{outputChannel.PermutationType.ToString()}");
                }

                writerCSD.WriteEndElement();
            }

            writerCSD.WriteEndElement();

            // Within each section, channels are written in the section's own order, not tree
            // order, and only when the calc tree included them.
            foreach (EquationSection section in equationSections)
            {
                writerCSD.WriteStartElement("sect");

                writerCSD.WriteAttributeString("name", section.Name);
                string sCVFullName = string.Empty;
                // scv holds the control vector as "Section:Channel", or an empty string when there
                // is none, so the attribute is always present.
                if (section.SectionControlVector != null)
                {
                    sCVFullName = section.SectionControlVector.Section.Name + ":" +
                                   section.SectionControlVector.Name;
                }

                writerCSD.WriteAttributeString("scv", sCVFullName);

                writerCSD.WriteStartElement("desc");
                writerCSD.WriteString(section.Description);
                writerCSD.WriteEndElement();

                foreach (EquationChannel eqChannel in section.Channels)
                {
                    if (equationChannels.Contains(eqChannel))
                    {
                        writerCSD.WriteStartElement("ch");

                        writerCSD.WriteAttributeString("name", eqChannel.Name);
                        writerCSD.WriteAttributeString("dtype", eqChannel.DataType.ToString());
                        writerCSD.WriteAttributeString("unit", eqChannel.Unit);
                        if (eqChannel.PermutationType != PatternPermutationType.None)
                        {
                            writerCSD.WriteAttributeString("patmeth", $"Permute.{eqChannel.PermutationType.ToString()}");
                        }
                        writerCSD.WriteAttributeString("readonly", eqChannel.ReadOnly);

                        writerCSD.WriteStartElement("desc");
                        writerCSD.WriteString(eqChannel.Description);
                        writerCSD.WriteEndElement();

                        // Conditions are nested inside the ch element after its desc.
                        this.AddConditions(writerCSD, eqChannel.Conditions);

                        writerCSD.WriteEndElement();
                    }
                }

                writerCSD.WriteEndElement();
            }

            writerCSD.WriteEndElement();
            writerCSD.WriteEndDocument();
            // Close flushes the writer and releases the file; returnMsg is still empty here.
            writerCSD.Close();

            return returnMsg;
        }

        /// <summary>
        /// Build a string which contains all xml pairs <c>(key; value)</c> which is needed during calculation within the calcSetBuilderEngine.
        /// </summary>
        /// <remarks>This conversion enables the Calc set builder engine to operate without the LabCalc environment (core).</remarks>
        /// <param name="listSection">List with user selected <see cref="EquationSection"/></param>
        /// <param name="filterChannelIDs">List with user selected <see cref="EquationChannel"/></param>
        /// <param name="xmlString">Complete retrieved xml document</param>
        /// <returns>Contains <see cref="string.Empty">string.Empty</see> on success. Otherwise contains the error.</returns>
        public string BuildELInMemory(List<EquationSection> listSection, List<string> filterChannelIDs, out string xmlString)
        {
            // Stays empty on every failure path, so callers receive text only on success.
            xmlString = string.Empty;
            // Expressions are written exactly as stored; this also affects any later Build on this
            // instance.
            reAssembleExpressionFlag = false;

            // The header attributes come from the first section's storage; a null or empty list
            // returns CalcSetBuilder_NoELFound.
            EquationStorage equationStorage = listSection?.FirstOrDefault()?.EquationStorage;
            if (equationStorage == null)
            {
                return Strings.CalcSetBuilder_NoELFound;
            }

            string returnMsg = InitParser(equationStorage);
            if (!string.IsNullOrEmpty(returnMsg))
            {
                return returnMsg;
            }

            // Any exception raised while writing is caught and returned as
            // CalcSetBuilder_FailedXMLBuild with the exception message.
            try
            {
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.NewLineOnAttributes = false;
                xmlWriterSettings.OmitXmlDeclaration = true;
                xmlWriterSettings.Encoding = Encoding.UTF8;

                string elementNameCSD = "elf";

                // The wrapper reports UTF-8, so the declaration written by WriteStartDocument
                // names utf-8 instead of StringWriter's default UTF-16.
                using (var stringWriter = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8))
                {
                    XmlTextWriter writerCSD = new XmlTextWriter(stringWriter);
                    writerCSD.Formatting = Formatting.Indented;
                    writerCSD.WriteStartDocument();
                    writerCSD.WriteStartElement(elementNameCSD);
                    this.writeCSDAttributes(equationStorage, writerCSD);

                    // Unlike Build, this writes every given section in list order, with no
                    // Constants reordering and no calc or output elements.
                    foreach (EquationSection section in listSection)
                    {
                        writerCSD.WriteStartElement("sect");

                        writerCSD.WriteAttributeString("name", section.Name);
                        string sCVFullName = string.Empty;
                        if (section.SectionControlVector != null)
                        {
                            sCVFullName = $"{section.SectionControlVector.Section.Name}:{section.SectionControlVector.Name}";
                        }

                        writerCSD.WriteAttributeString("scv", sCVFullName);

                        writerCSD.WriteStartElement("desc");
                        writerCSD.WriteString(section.Description);
                        writerCSD.WriteEndElement();

                        foreach (EquationChannel eqChannel in section.Channels)
                        {
                            // A section is still written with its desc even when no channel in it
                            // passes the filter.
                            if (doesItMatch(eqChannel, filterChannelIDs))
                            {
                                writerCSD.WriteStartElement("ch");

                                writerCSD.WriteAttributeString("name", eqChannel.Name);
                                writerCSD.WriteAttributeString("dtype", eqChannel.DataType.ToString());
                                writerCSD.WriteAttributeString("unit", eqChannel.Unit);
                                if (eqChannel.PermutationType != PatternPermutationType.None)
                                {
                                    writerCSD.WriteAttributeString("patmeth", $"Permute.{eqChannel.PermutationType.ToString()}");
                                }
                                writerCSD.WriteAttributeString("readonly", eqChannel.ReadOnly);

                                writerCSD.WriteStartElement("desc");
                                writerCSD.WriteString(eqChannel.Description);
                                writerCSD.WriteEndElement();

                                this.AddConditions(writerCSD, eqChannel.Conditions);

                                writerCSD.WriteEndElement();
                            }
                        }

                        writerCSD.WriteEndElement();
                    }

                    writerCSD.WriteEndElement();
                    writerCSD.WriteEndDocument();
                    writerCSD.Close();


                    xmlString = stringWriter.ToString();

                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                return string.Format(Strings.CalcSetBuilder_FailedXMLBuild, e.Message);
            }

            // With a null or empty filter every channel matches; otherwise the identifier is the
            // section name, Constants.EL.Separators.SectionAndChannel and the channel name,
            // compared by exact, case-sensitive list lookup.
            bool doesItMatch(EquationChannel myChannel, List<string> channelIDs)
            {
                if (channelIDs == null || channelIDs.Count == 0) return true;

                var myChannelID = $"{myChannel.Section.Name}{Constants.EL.Separators.SectionAndChannel}{myChannel.Name}";

                return channelIDs.Contains(myChannelID);
            }
        }

        /// <summary>
        /// A StringWriter whose Encoding property returns the encoding given to the constructor,
        /// falling back to the base encoding when that is null.
        /// </summary>
        private class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding encoding;

            public StringWriterWithEncoding(StringBuilder sb, Encoding newEncoding)
                : base(sb)
            {
                encoding = newEncoding;
            }

            public override Encoding Encoding
            {
                get { return encoding ?? base.Encoding; }
            }
        }


        /// <summary>
        /// Writes the conditions of a channel or a condition, recursing into nested conditions.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="conditions"></param>
        private string AddConditions(XmlTextWriter writer, EquationCollection<EquationCondition> conditions)
        {
            // Always returns string.Empty, and the result of the recursive call is ignored.
            string returnMsg = String.Empty;
            foreach (EquationCondition condition in conditions)
            {
                // Attributes come first because XmlWriter only accepts them before content; link
                // holds the linked condition's name or an empty string.
                writer.WriteStartElement("cond");
                writer.WriteAttributeString("name", condition.Name);
                string linkedTo = String.Empty;
                if (condition.LinkedTo != null)
                {
                    linkedTo = condition.LinkedTo.Name;
                }

                writer.WriteAttributeString("link", linkedTo);
                // The logical expression is parsed as an expression (false) and the equation below
                // as an equation (true).
                writer.WriteAttributeString("Exp", this.ReAssembleToFullyQualified(condition.LogicalExpression, false));
                writer.WriteAttributeString("readonly", condition.ReadOnly);
                // Only a description exactly equal to string.Empty is skipped, so a null
                // description still produces an empty desc element.
                if (condition.Description != string.Empty)
                {
                    writer.WriteStartElement("desc");
                    writer.WriteString(condition.Description);
                    writer.WriteEndElement();
                }

                // The equation is written as the element's text before any nested cond elements,
                // which recurse to any depth.
                writer.WriteString(this.ReAssembleToFullyQualified(condition.Equation, true));
                if (condition.Conditions.Count > 0)
                {
                    this.AddConditions(writer, condition.Conditions);
                }

                writer.WriteEndElement();
            }

            return returnMsg;
        }

        /// <summary>
        /// This is needed because we export the equation library channel Equation/Logic  fields 
        /// as a CDATA string and these strings can be partially qualified for Excel.  What we need in numerically is
        /// all these partial references to be in fully qualified format.
        /// </summary>
        /// <param name="equationOrExpression"></param>
        /// <param name="parseAsEquation"></param>
        private string ReAssembleToFullyQualified(string equationOrExpression, bool parseAsEquation)
        {
            // When reassembly is turned off, the input is returned unchanged without parsing.
            if (!reAssembleExpressionFlag)
            {
                return equationOrExpression;
            }

            // A parse failure is logged and the original text is returned, so one bad expression
            // does not stop the export.
            string parseFail = expressionParser.Parse(equationOrExpression, parseAsEquation);
            if (!string.IsNullOrEmpty(parseFail))
            {
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, string.Format(Strings.CalcSetBuilder_ReassableExpressionError, equationOrExpression ?? "null", parseFail));
                return equationOrExpression;
            }

            // Only functions that the parse found in this expression and that have at least one
            // short namespace need rewriting.
            IEnumerable<Function> usedFunctions = expressionParser.UsedFunctions.Where(f => f.ShortNamespaces.Length > 0);
            string reWorked = equationOrExpression;
            foreach (Function function in usedFunctions)
            {
                string fullyQualifiedName = function.Namespace + ParserConstants.DotSeparator + function.Name;
                foreach (string shortNamespace in function.ShortNamespaces)
                {
                    // An empty short namespace means the bare function name also counts as a short
                    // form.
                    string shortFullyQualified = string.IsNullOrEmpty(shortNamespace) ? function.Name : (shortNamespace + ParserConstants.DotSeparator + function.Name);

                    // The short name must follow the start of the string or a character that is
                    // neither a dot nor a word character, and be followed by "(". So "X.f(" already qualified is not
                    // touched again. The name goes in unescaped, so any regex characters in it act
                    // as pattern.
                    string searchRegex = $@"(^|[^\.\w])(?<funGroup>{shortFullyQualified})[(]";

                    // IsMatch is case-insensitive. Now we now if we got a match and will try to find the long name.
                    if (Regex.IsMatch(reWorked, searchRegex, RegexOptions.IgnoreCase))
                    {
                        // Worked example, assuming Namespace "Math.Trig", ShortNamespaces
                        // {"Trig"}, Name "sin" and a dot separator: in "2*Trig.sin(x)" the match
                        // "*Trig.sin(" starts at 1 and funGroup at 2, so the one prefix character
                        // "*" is kept, "Math.Trig.sin" is inserted and the final "(" is kept,
                        // giving "2*Math.Trig.sin(x)". Because matching ignores case, "TRIG.SIN("
                        // would be rewritten to the same long name.
                        reWorked = Regex.Replace(
                            input: reWorked,
                            pattern: searchRegex,
                            evaluator: match =>
                            {
                                // Retrieve the matched fun group
                                int indexFun = match.Groups["funGroup"].Index;
                                int indexMatch = match.Index;
                                var matchedValue = match.Value;
                                var matchLength = match.Length;

                                // Prepend everything in front of the short name, then add our long name, then everything after the short name.
                                return matchedValue.Substring(0, indexFun - indexMatch) + fullyQualifiedName + matchedValue.Substring(matchLength - 1);
                            },
                            options: RegexOptions.IgnoreCase);
                    }
                }
            }

            return reWorked;
        }

        /// <summary>
        /// Inits the expression parser.
        /// </summary>
        /// <param name="sourceStorage">The source storage.</param>
        private string InitParser(EquationStorage sourceStorage)
        {
            // A missing storage, provider or connection gives an empty connection; that is logged
            // as an error but does not stop the build.
            string connection = sourceStorage?.Provider?.Connection ?? string.Empty;
            if (string.IsNullOrEmpty(connection.ToString()))
            {
                string noelmessage = Strings.CalcSetBuilder_EquationStorageNoConnection;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, noelmessage);
            }

            // Uses Core.Instance when the storage or its Core is null.
            var core = sourceStorage?.Core ?? Core.Instance;

            // A new parser is created on every call and replaces the previous one.
            this.expressionParser = Core.ExpressionParserFactory.CreateExpressionParser(core, connection);

            return string.Empty;
        }

        private void writeCSDAttributes(EquationStorage equationStorage, XmlTextWriter writer)
        {
            // Must run right after the root start element, before any child, because attributes
            // cannot follow content.
            equationStorage.ReadInstanceImportDirectives(out var importStrings);

            // Import directives are joined with ';'; major and minor are always "1" and "0".
            writer.WriteAttributeString("imp", string.Join(";", importStrings));
            writer.WriteAttributeString("auth", string.Format(Strings.CalcSetBuilder_AuthorText, string.Empty, equationStorage.Author));
            writer.WriteAttributeString("major", "1");
            writer.WriteAttributeString("minor", "0");
            writer.WriteAttributeString(
                "rev",
                string.Format(
                    Strings.CalcSetBuilder_RevisionText,
                    string.Empty,
                    equationStorage.Name,
                    equationStorage.Revision,
                    equationStorage.Version.Major,
                    equationStorage.Version.Minor));

            // The local time is formatted with the current culture's default pattern, so the text
            // depends on machine settings.
            writer.WriteAttributeString("time", DateTime.Now.ToString());
        }
    }
}
