using BRARANIX.LabCalc.Environment.Localizaton;
using EL = BRARANIX.LabCalc.Environment.Settings.Constants.EL;
using BRARANIX.LabCalc.Environment.Utilities;
using LogMessage = Irony.LogMessage;
using Irony.Parsing;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Equation.Library.Parsers {
	using System.Collections.Generic;
	using Environment;
	using DataModel;
	using System.Reflection;
	using System.Text.RegularExpressions;
	using static BRARANIX.LabCalc.Environment.Localizaton.Strings;
	using System.Threading.Tasks;

	/// <summary>
	/// Basic equation parser.
	/// </summary>
	public class ExpressionParser : IExpressionParser 	{
		#region Fields
		/// <summary>
		/// The UsedChannels backing property.
		/// </summary>
		IList<ParserChannel> usedChannels;
		/// <summary>
		/// The UsedFunctions backing property.
		/// </summary>
		IList<Function> usedFunctions;
		/// <summary>
		/// The UsedPatternChannels backing property.
		/// </summary>
		IList<ParserChannel> usedPatternChannels;
		/// <summary>
		/// Regular expression pattern for wildcards in patterned channel names.
		/// </summary>
		const string RegexForWildCardsInPatternedChannelName = "{[^}]*}";
		#endregion
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ExpressionParser" /> class.
		/// </summary>
		internal ExpressionParser(Core core, string connection) {
			this.Core = core;
			MathFunctionContext = MathAssemblyManager.Create(connection, core);
		}
		#endregion
		#region Public Method
		/// <summary>
		/// Create an object representing a single parsed equation or logical expression .
		/// </summary>
		/// <param name="expression">The equation or logical expression string to parse.</param>
		/// <param name="parseAsEquation">Flag indicating whether to interpret the expression as a equation rather than as logical expression.</param>
		/// <param name="core">Application core.</param>
		/// <param name="errorText">The error text.</param>
		/// <returns>
		/// An object representing the parsed equation or logical expression or null in case of error.
		/// </returns>
		public static IExpressionParser Parse(string expression, bool parseAsEquation, Core core, out string errorText) {
			errorText = string.Empty;
			// An empty equation is allowed through to the grammar, but an empty condition is
			// rejected at once.
			if (expression.Equals(string.Empty) && !parseAsEquation) {
				StringBuilder sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "cond=\""));
				errorText = sb.ToString();
				return null;
			}

			ExpressionParser result = null;
			try {
				// An empty connection string is passed to MathAssemblyManager.Create. Function
				// lookup later depends on what that manager loads.
				result = new ExpressionParser(core, string.Empty);
				result.Expression = expression;

				ParseTree parseExpression = new Parser(new ExpressionGrammar()).Parse(expression);

				if (parseExpression.HasErrors()) {
					StringBuilder sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "\n"));
					foreach (LogMessage tree in parseExpression.ParserMessages) {						
						sb.AppendLine(string.Format("{0} at row - {1} and column - {2}", tree.Message, tree.Location.Line, tree.Location.Position));
					}

					errorText = sb.ToString();
					return null;
				}

				// Equations must not contain a logicalExpression node and conditions must contain
				// one. A mismatch in either direction is rejected here, before any visiting.
				if (parseAsEquation == IsLogical(parseExpression.Root)) {
					errorText = string.Format(Strings.ParsingFailed_, Strings.WrongExpressionType);
					return null;
				}

				result.IsEquation = parseAsEquation;

				if (parseAsEquation) {
					VisitEquation(parseExpression.Root, result, core, out errorText);

					// When the root is a literal (type 3) or was left untyped (0) but channels or
					// functions were found, the expression is reclassified as type 2.
					if (string.IsNullOrEmpty(errorText) && (result.UsedChannels.Count > 0 || result.UsedFunctions.Count > 0) && (result.ExpressionType == 3 || result.ExpressionType == 0)) {
						result.ExpressionType = 2;
					}
				}
				else {
					VisitLogicalExpression(parseExpression.Root, result, core, out errorText);
				}
			}
			catch (Exception ex) {
				errorText = string.Format(Strings.ParsingFailed_, ex.Message);
				return null;
			}

			// Errors from the visitors are wrapped in ParsingFailed_ here. Grammar errors and
			// wrong-type errors return earlier and are not wrapped a second time.
			if (!string.IsNullOrEmpty(errorText)) {
				errorText = string.Format(Strings.ParsingFailed_, errorText);
				return null;
			}

			return result;
		}

		/// <summary>
		/// Create a list of objects representing parsed equations or logical expressions.
		/// </summary>
		/// <param name="expressions">List of equation or logical expression strings to parse.</param>
		/// <param name="parseAsEquation">Flag indicating whether to interpret the expression as a equation rather than as logical expression.</param>
		/// <param name="core">Application core.</param>
		/// <param name="errorTexts">The error texts.</param>
		/// <returns>List of objects representing the parsed equations or logical expressions or null in case of error.</returns>
		public static IList<IExpressionParser> Parse(IList<string> expressions, bool parseAsEquation, Core core, out IList<string> errorTexts) {
			errorTexts = new List<string>();
			List<IExpressionParser> listExpressions = new List<IExpressionParser>();
			// The result list and the error list stay parallel. A failed expression adds null at
			// its position, so indices match the input order.
			foreach(string expressionItem in expressions) {
				IExpressionParser itemExpression = Parse(expressionItem, parseAsEquation, core, out string itemError);
				if(itemExpression != null) {
					listExpressions.Add(itemExpression);
					errorTexts.Add(itemError);
				}
				else {
					listExpressions.Add(itemExpression);
					errorTexts.Add(itemError);
				}
			}
			return listExpressions;
		}

		/// <summary>
		/// Invokes the interpreter to parse the objects representing parsed equation or logical expression.
		/// </summary>
		/// <param name="expression">The equation or logical expression string to parse.</param>
		/// <param name="parseAsEquation">Flag indicating whether to interpret the expression as a equation rather than as logical expression.</param>
		/// <returns>The error text.</returns>
		public string Parse(string expression, bool parseAsEquation) {
			string errorText = string.Empty;
			if (expression.Equals(string.Empty) && !parseAsEquation) {
				errorText = new StringBuilder(string.Format(Strings.ParsingFailed_, "cond=\"")).ToString();
				return errorText;
			}

			UsedChannels.Clear();
			UsedFunctions.Clear();
			UsedPatternChannels.Clear();
			IsEquation = false;
			ExpressionType = 0;
			// Expression is assigned the new text after being reset, so a failure before this
			// point still leaves it empty.
			Expression = string.Empty;
			Expression = expression;

			Parser parser = new Parser(new ExpressionGrammar());
			try {
				ParseTree parseExpression = parser.Parse(expression);

				if (parseExpression.HasErrors()) {
					StringBuilder sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "\n"));
					foreach (LogMessage tree in parseExpression.ParserMessages) {
						sb.AppendLine(string.Format("{0} at row - {1} and column - {2}", tree.Message, tree.Location.Line, tree.Location.Position));						
					}

					errorText = sb.ToString();
					return errorText;
				}

				if (parseAsEquation == IsLogical(parseExpression.Root)) {
					errorText = string.Format(Strings.ParsingFailed_, Strings.WrongExpressionType);
					return errorText;
				}

				IsEquation = parseAsEquation;

				if (parseAsEquation) {
					VisitEquation(parseExpression.Root, this, Core, out errorText);

					if (string.IsNullOrEmpty(errorText) && (UsedChannels.Count > 0 || UsedFunctions.Count > 0) && (ExpressionType == 3 || ExpressionType == 0)) {
						ExpressionType = 2;
					}
				}
				else {
					VisitLogicalExpression(parseExpression.Root, this, Core, out errorText);
				}
			}
			catch (Exception ex) {
				errorText = string.Format(Strings.ParsingFailed_, ex.Message);
				return errorText;
			}

			if (!string.IsNullOrEmpty(errorText)) {
				errorText = string.Format(Strings.ParsingFailed_, errorText);
				return errorText;
			}

			return errorText;
		}
		#endregion
		#region Public Property
		/// <summary>
		/// Gets the <see cref="Core"/> object.
		/// </summary>
		/// <value>
		/// An instance of the LabCalc <see cref="Core"/> class representing the Core.
		/// </value>
		public Core Core { get; private set; }
		/// <summary>
		/// Gets or sets the MathFunctionContext.
		/// </summary>
		/// <value>
		/// The MathFunctionContext.
		/// </value>
		public MathAssemblyManager MathFunctionContext { get; set; }
		/// <summary>
		/// Gets the IsEquation flag indicating whether this parser handles an equation or a logical expression.
		/// </summary>
		/// <value>
		/// The IsEquation flag.
		/// </value>
		public bool IsEquation { get; private set; }
		/// <summary>
		/// Gets or sets the Expression.
		/// </summary>
		/// <value>
		/// The Expression.
		/// </value>
		public string Expression { get; private set; }
		/// <summary>Value indicating the kind of the main part of the expression.</summary>
		/// <value>
		/// The type of expression.
		/// </value>
		public int ExpressionType { get; private set; }
		/// <summary>
		/// Gets or sets the UsedChannels.
		/// </summary>
		/// <value>
		/// The UsedChannels.
		/// </value>
		public IList<ParserChannel> UsedChannels {
			// Lazily creates the list, so callers never see null even before any parse has run.
			get {
				if (this.usedChannels == null) {
					this.usedChannels = new List<ParserChannel>();
				}
				return this.usedChannels;
			}
			private set {
				if (this.usedChannels == null) {
					this.usedChannels = new List<ParserChannel>();
				}
				this.usedChannels = value;
			}
		}
		/// <summary>
		/// Gets or sets the UsedFunctions.
		/// </summary>
		/// <value>
		/// The UsedFunctions.
		/// </value>
		public IList<Function> UsedFunctions {
			get {
				if (this.usedFunctions == null) {
					this.usedFunctions = new List<Function>();
				}
				return this.usedFunctions;
			}
			private set {
				if (this.usedFunctions == null) {
					this.usedFunctions = new List<Function>();
				}
				this.usedFunctions = value;
			}
		}
		/// <summary>
		/// Gets or sets the UsedPatternChannels.
		/// </summary>
		/// <value>
		/// The UsedPatternChannels.
		/// </value>
		public IList<ParserChannel> UsedPatternChannels {
			get {
				if (this.usedPatternChannels == null) {
					this.usedPatternChannels = new List<ParserChannel>();
				}
				return this.usedPatternChannels;
			}
			private set {
				if (this.usedPatternChannels == null) {
					this.usedPatternChannels = new List<ParserChannel>();
				}
				this.usedPatternChannels = value;
			}
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Parses the patterned channel name to get EquationChannel objects list.
		/// </summary>
		/// <param name="channelName">Name of the channel.</param>
		/// <param name="core">Application core.</param>
		/// <returns>A list of patterned channels.</returns>
		public static IList<ParserChannel> GetUsedPatternChannels(string channelName, Core core) {
			// Throws LabCalcException instead of returning error text, unlike the Parse overloads.
			string errorText;
			// isParsedOnce is passed through the recursion but is never read or set by the code
			// shown.
			bool isParsedOnce = false;
			IList<ParserChannel> patternedChannels = new List<ParserChannel>();
			Parser parser = new Parser(new ExpressionGrammar());
			ParseTree parseExpression = parser.Parse(channelName);
			if (parseExpression.HasErrors()) {
				StringBuilder sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "\n"));
				foreach (LogMessage tree in parseExpression.ParserMessages) {
					sb.AppendLine(string.Format("{0} at row - {1} and column - {2}", tree.Message, tree.Location.Line, tree.Location.Position));					
				}
				errorText = sb.ToString();
				throw new LabCalcException(errorText, ConsoleExitCode.Error_ExpressionParsingBaseError);
			}

			RecursiveGetUsedPatternChannels(parseExpression.Root, core, ref patternedChannels, ref isParsedOnce, out errorText);
			if (!string.IsNullOrEmpty(errorText)) {
				throw new LabCalcException(errorText, ConsoleExitCode.Error_ExpressionParsingBaseError);
			}

			return patternedChannels;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Performs parsing of equation.
		/// </summary>
		/// <param name="node">Parsed node.</param>
		/// <param name="expressionParser">The expression parser.</param>
		/// <param name="core">Application core.</param>
		/// <param name="errorText">The error text.</param>
		/// <param name="parentNodeFunction">The parent node function.</param>
		static void VisitEquation(ParseTreeNode node, ExpressionParser expressionParser, Core core, out string errorText, Function parentNodeFunction = null) {
			errorText = string.Empty;

			// A null parser is replaced with a fresh local instance. Results collected into it are
			// then lost to the caller, because the parameter is not passed by ref.
			if (expressionParser == null) {
				expressionParser = new ExpressionParser(core, string.Empty);
			}

			if (node != null) {
				ParserChannel equation;
				switch (node.Term.Name) {
				case "Pattern":
					CreatePattern(node, core, ref expressionParser, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					break;
				case "function":
					// Assigning to parentNodeFunction here passes it down to the child nodes of
					// this function call.
					parentNodeFunction = expressionParser.CreateFunction(node, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					// This branch is reached only when the lookup returned null without any error
					// text. The function's subtree is then skipped.
					if (parentNodeFunction == null && string.IsNullOrEmpty(errorText)) {
						return;
					}

					if (!expressionParser.UsedFunctions.Contains(parentNodeFunction)) {
						expressionParser.UsedFunctions.Add(parentNodeFunction);
					}

					break;
				case "equation":
					equation = expressionParser.CreateEquation(node, out errorText);
					if (equation == null && !string.IsNullOrEmpty(errorText)) {
						return;
					}

					CheckContains(equation, expressionParser.UsedChannels, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					// The first construct seen sets the type. An equation found before any literal
					// makes the whole expression type 2.
					if (expressionParser.ExpressionType == 0) {
						expressionParser.ExpressionType = 2;
					}

					break;
				case "Nothing":
					if (expressionParser.ExpressionType == 0) {
						expressionParser.ExpressionType = 3;
					}

					break;
				case "number":
					if (expressionParser.ExpressionType == 0) {
						expressionParser.ExpressionType = 3;
					}

					break;
				case "string":
					if (expressionParser.ExpressionType == 0) {
						expressionParser.ExpressionType = 3;
					}

					break;
				// A constant array makes the expression type 3 regardless of anything earlier, and
				// its children are not visited.
				case "arrayOfConstantExpression":
					expressionParser.ExpressionType = 3;
					return;
				}

				foreach (ParseTreeNode childNode in node.ChildNodes) {
					VisitEquation(childNode, expressionParser, core, out errorText, parentNodeFunction);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}
				}
			}
		}

		/// <summary>
		/// Visits the logical expression.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="expressionParser">The expression parser.</param>
		/// <param name="core">Application core.</param>
		/// <param name="errorText">The error text.</param>
		/// <param name="parentNodeFunction">The parent node function.</param>
		static void VisitLogicalExpression(ParseTreeNode node, ExpressionParser expressionParser, Core core, out string errorText, Function parentNodeFunction = null) {
			errorText = string.Empty;

			if (expressionParser == null) {
				expressionParser = new ExpressionParser(core, string.Empty);
			}

			if (node != null) {
				switch (node.Term.Name) {
				case "logicalExpression":
					// Only a logicalExpression with more than one child, which is a real
					// comparison or connective, sets type 2.
					if (expressionParser.ExpressionType == 0 && node.ChildNodes != null && node.ChildNodes.Count > 1) {
						expressionParser.ExpressionType = 2;
					}
					break;
				case "Pattern":
					// CreatePattern always sets ExpressionType to 10. Inside a condition the
					// previous type is restored, so a pattern does not change how the condition is
					// classified.
					int pattern = expressionParser.ExpressionType;
					CreatePattern(node, core, ref expressionParser, out errorText);
					expressionParser.ExpressionType = pattern;
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					break;
				case "function":
					parentNodeFunction = expressionParser.CreateFunction(node, out errorText);
					if (parentNodeFunction == null) {
						return;
					}

					if (!expressionParser.UsedFunctions.Contains(parentNodeFunction)) {
						expressionParser.UsedFunctions.Add(parentNodeFunction);
					}

					break;
				case "equation":
					ParserChannel equation = expressionParser.CreateEquation(node, out errorText);
					// Returns whenever equation is null, because errorText is never null at this
					// point. This covers a null equation that has no error message as well.
					if (equation == null && errorText != null) {
						return;
					}

					if (equation == null && !string.IsNullOrEmpty(errorText)) {
						return;
					}

					CheckContains(equation, expressionParser.UsedChannels, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					break;
				// Default and else branches set their type (10 and 4) and stop. Their children are
				// not checked for channels or functions.
				case "defaultLogicalexpression":
					expressionParser.ExpressionType = 10;
					return;
				case "elseLogicalexpression":
					expressionParser.ExpressionType = 4;
					return;
				}

				foreach (ParseTreeNode childNode in node.ChildNodes) {
					VisitLogicalExpression(childNode, expressionParser, core, out errorText, parentNodeFunction);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Resolves a function call node to a library Function. It collects the call's name and its
		/// argument count, then tries native functions first and custom ones second.
		/// </summary>
		Function CreateFunction(ParseTreeNode node, out string errorText) {
			errorText = string.Empty;
			if (node == null) {
				errorText = Strings.ParserEmptyInputParameter;
				return null;
			}

			string name = null;
			int argCount = 0;
			foreach (ParseTreeNode childNode in node.ChildNodes) {
				switch (childNode.Term.Name) {
				case "nameFunction":
					name = childNode.Token.Text;
					break;
				case "argumentList":
					if (childNode.ChildNodes != null) {
						// Argument count is the number of direct children of argumentList, so
						// nested calls count as a single argument.
						argCount = childNode.ChildNodes.Count;
					}

					break;
				}
			}

			if(name == null){
				errorText = Strings.ErrorParsingFunction;
				return null;
			}

			if(MathFunctionContext == null) {
				errorText = Strings.ParserMathAssemblyManagetIsNotInitialized;
				return null;
			}

			string nameSpace = string.Empty;
			string nameFunction = string.Empty;
			Function result = null;
			// For a qualified name such as "a:b.f", the function name is the text after the last
			// separator and the last dot. The namespace is the name with ".f" removed.
			if(name.Contains(EL.Separators.SectionAndChannel)) {
				nameFunction = name.Split(EL.Separators.SectionAndChannel).Last().Split(ParserConstants.DotSeparator).Last();
				// Replace removes every occurrence of ".name", not just the last one. For example,
				// "x.f.f" leaves the namespace "x".
				nameSpace = name.Replace($".{nameFunction}", string.Empty);
			}
			else {
				string [] tokens = name.Split(ParserConstants.DotSeparator);
				nameFunction = tokens.Last();
				// An unqualified name has an empty namespace, and matching is then left to
				// MatchByAnyQualifiedName.
				nameSpace = tokens.Length > 1 ? name.Replace($".{nameFunction}",string.Empty) : string.Empty;
			}

			result = CheckFunctionsInCollection(FunctionType.Native, nameFunction, nameSpace, argCount);

			if(result == null) {
				if(MathFunctionContext.CustomMathFunctions != null) {
					result = CheckFunctionsInCollection(FunctionType.Custom, nameFunction, nameSpace, argCount);
				}
			}

			if(result == null) {
				errorText = string.Format(Strings.ParserNoSuchFunction_,nameFunction);
			}

			return result;
		}

		/// <summary>
		/// Builds a ParserChannel from an equation or pattern node. While doing so it may move
		/// ExpressionType between 0, 2 and 3 for conditions.
		/// </summary>
		ParserChannel CreateEquation(ParseTreeNode node, out string errors) {
			string nameSection = string.Empty;
			string nameChannel = string.Empty;
			string index = string.Empty;
			errors = string.Empty;
			string unit = string.Empty;

			foreach (ParseTreeNode childNode in node.ChildNodes) {
				string nameNode = childNode.Term.Name;
				switch (nameNode) {
				case "unit":
					unit = childNode.Token.Text;
					continue;
				case "variable":
					// A failed identifier returns null with an error. Callers test for null
					// together with non-empty errors, so this ends the visit.
					if (!ParseChannelIdentifier(childNode.Token.Text, out nameSection, out nameChannel, out errors)) {
						errors = string.Format(Strings.WrongSectionChannelFormat_, childNode.AstNode, errors);
						return null;
					}

					continue;
				case "logicalExpressionScalar":
					foreach (ParseTreeNode logicalNode in childNode.ChildNodes) {
						string nameLogicalNode = logicalNode.Term.Name;
						switch (nameLogicalNode) {
						case "variable":
							if (!ParseChannelIdentifier(logicalNode.Token.Text, out nameSection, out nameChannel, out errors)) {
								errors = string.Format(Strings.WrongSectionChannelFormat_, childNode.AstNode, errors);
								return null;
							}

							break;
						case "index":
							foreach (ParseTreeNode indexNode in logicalNode.ChildNodes) {
								if (string.Equals(indexNode.Term.Name, "number", StringComparison.Ordinal)) {
									// If several number children are present, the last one wins.
									index = indexNode.Token.Text;
								}
							}

							if (string.IsNullOrEmpty(index)) {
								errors = Strings.EmptyIndexOfSLX;
								return null;
							}

							break;
						}
					}

					// Inside a condition, an indexed scalar such as "a:b[1]" sets type 2 only when
					// no type has been set yet.
					if (this.IsEquation || this.ExpressionType != 0) {
						continue;
					}

					this.ExpressionType = 2;
					continue;
				case "expressionByIndex":
					foreach (ParseTreeNode equationByIndexNode in childNode.ChildNodes) {
						string nameEquationByIndexNode = equationByIndexNode.Term.Name;
						switch (nameEquationByIndexNode) {
						case "variable":
							if (!ParseChannelIdentifier(equationByIndexNode.Token.Text, out nameSection, out nameChannel, out errors)) {
								errors = string.Format(Strings.WrongSectionChannelFormat_, childNode.AstNode, errors);
								return null;
							}

							break;
						case "(i)":
							index = ParserConstants.Index;
							break;
						}
					}

					break;
				default:
					continue;
				}

				// Only expressionByIndex reaches this point, because every other case ends with
				// continue. In conditions it turns an untyped or type-2 expression into type 3.
				if (this.IsEquation) {
					continue;
				}

				if (this.ExpressionType == 0 || this.ExpressionType == 2) {
					this.ExpressionType = 3;
				}
			}

			// A channel is always built, even when no variable child was found. In that case its
			// section and channel names are empty.
			ParserChannel recognizedChannel = new ParserChannel(nameChannel, index, Core);
			EquationSection recognizedSection = new EquationSection(nameSection, this.Core);
			recognizedChannel.Section = recognizedSection;
			recognizedChannel.Unit = unit;
			return recognizedChannel;
		}

		/// <summary>
		/// Separaties the parsed node to the section and the channel.
		/// </summary>
		/// <param name="text">Parsed node text.</param>
		/// <param name="nameSection">Found section name.</param>
		/// <param name="nameChannel">Found channel name.</param>
		/// <param name="errorText">The error text.</param>
		/// <returns>Whether the parsed node represents a valid equation or not.</returns>
		static bool ParseChannelIdentifier(string text, out string nameSection, out string nameChannel, out string errorText) {
			nameSection = string.Empty;
			nameChannel = string.Empty;
			errorText = string.Empty;
			if (string.IsNullOrEmpty(text)) {
				errorText = Strings.EmptyInput;
				return false;
			}

			// When there is no separator, the whole text is reported as the channel name, but the
			// call still fails.
			if (!text.Contains(EL.Separators.SectionAndChannel)) {
				nameChannel = text;
				errorText = string.Format(Strings.Parser_NoSeparator_, text);
				return false;
			}

			// Splits only at the first separator, so "a:b:c" gives section "a" and channel "b:c".
			// Later separators are checked in ValidateEquation.
			string[] arr = text.Split(new[] { EL.Separators.SectionAndChannel }, 2);
			nameSection = arr[0].Trim();
			nameChannel = arr[1].Trim();
			return ValidateEquation(nameSection, nameChannel, out errorText);
		}

		/// <summary>
		/// Checks if the parsed node represents either a logical expression or not.
		/// </summary>
		/// <param name="node">Parsed node.</param>
		/// <param name="isLogical">Initial value of the result.</param>
		/// <returns>Whether the parsed node is representing a logical expression or not.</returns>
		static bool IsLogical(ParseTreeNode node, bool isLogical = false) {
			// Stops at the first logicalExpression anywhere in the tree, searching depth-first.
			if (node.Term.Name.Equals("logicalExpression")) {
				return true;
			}

			foreach (var childNode in node.ChildNodes) {
				if (isLogical) {
					break;
				}

				// The recursive call starts its children at false. Once one child returns true,
				// the loop stops and true is returned.
				isLogical = IsLogical(childNode);
			}
			return isLogical;
		}

		/// <summary>
		/// Creates the patterned channel list.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="core">Application core.</param>
		/// <param name="expressionParser">The expression parser.</param>
		/// <param name="errorText">The error text.</param>
		static void CreatePattern(ParseTreeNode node, Core core, ref ExpressionParser expressionParser, out string errorText) {
			errorText = string.Empty;
			StringBuilder sb = new StringBuilder();
			string index = string.Empty;
			// Collects the pattern's own channel tokens into sb and records the channels it
			// depends on in UsedPatternChannels.
			VisitPattern(node, expressionParser.UsedPatternChannels, core, ref index, out errorText, sb);
			if (!string.IsNullOrEmpty(errorText)) {
				return;
			}

			ParserChannel equation = null;
			if (sb.Length > 0) {
				equation = CreatePatternEquation(sb.ToString(), index, core, out errorText);
			}

			if (equation == null && !string.IsNullOrEmpty(errorText)) {
				return;
			}

			// Duplicates are matched by name, section and index, so the same channel with a
			// different index is added again.
			foreach (ParserChannel usedChannel in expressionParser.UsedChannels) {
				if (usedChannel.Name.Equals(equation.Name) && usedChannel.Section.Name.Equals(equation.Section.Name) && usedChannel.Index.Equals(equation.Index)) {
					return;
				}
			}

			expressionParser.UsedChannels.Add(equation);
			// Any new pattern channel makes the expression type 10. Callers parsing conditions
			// restore the previous type afterwards.
			expressionParser.ExpressionType = 10;
		}

		/// <summary>
		/// Visits the pattern.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="patternChannels">The pattern channels.</param>
		/// <param name="core">Application core.</param>
		/// <param name="indexEquation">The index equation.</param>
		/// <param name="errorText">The error text.</param>
		/// <param name="sb">The _sb.</param>
		static void VisitPattern(ParseTreeNode node, IList<ParserChannel> patternChannels, Core core, ref string indexEquation, out string errorText, StringBuilder sb = null) {
			errorText = string.Empty;
			if (node != null) {
				ParserChannel patternEquation;
				switch (node.Term.Name) {
				// Dependent channels inside a pattern are parsed with a throwaway parser, so they
				// do not affect the caller's ExpressionType or UsedChannels.
				case "PatternDependentChannel":
					ExpressionParser expressionParser = new ExpressionParser(core, string.Empty);
					patternEquation = expressionParser.CreateEquation(node, out errorText);
					if (patternEquation == null && !string.IsNullOrEmpty(errorText)) {
						return;
					}

					CheckContains(patternEquation, patternChannels, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					break;
				case "index":
					foreach (ParseTreeNode childNode in node.ChildNodes) {
						if (string.Equals(childNode.Term.Name, "number", StringComparison.Ordinal)) {
							// The index is a ref shared across the whole pattern walk, so a later
							// index node overwrites an earlier one.
							indexEquation = childNode.Token.Text;
						}
					}

					if (string.IsNullOrEmpty(indexEquation)) {
						errorText = Strings.EmptyIndexOfSLX;
					}

					break;
				case "(i)":
					indexEquation = ParserConstants.Index;
					break;
				default:
					// Numbers are skipped so that index digits do not become part of the channel
					// name, while other token text is appended with surrounding space trimmed.
					if (node.Token != null && sb != null && node.Term.Name != "number") {
						sb.Append(node.Token.Text.Trim());
					}

					break;
				}

				foreach (ParseTreeNode childNode in node.ChildNodes) {
					VisitPattern(childNode, patternChannels, core, ref indexEquation, out errorText, sb);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}
				}
			}
		}

		/// <summary>
		/// Creates the patterned equation.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="index">The index.</param>
		/// <param name="core">Application core.</param>
		/// <param name="errors">The errors.</param>
		/// <returns>The patterned equation or null in case of error.</returns>
		static ParserChannel CreatePatternEquation(string node, string index, Core core, out string errors) {
			if (string.IsNullOrEmpty(node)) {
				errors = string.Format(Strings.WrongSectionChannelFormat_, node, Strings.EmptyInput);
				return null;
			}

			string nameSection = string.Empty;
			string nameChannel = string.Empty;
			errors = string.Empty;
			if (!ParseChannelIdentifier(node, out nameSection, out nameChannel, out errors)) {
				errors = string.Format(Strings.WrongSectionChannelFormat_, node, errors);
				return null;
			}

			ParserChannel recognizedChannel = new ParserChannel(nameChannel, index, core);
			EquationSection recognizedSection = new EquationSection(nameSection, core);
			recognizedChannel.Section = recognizedSection;
			return recognizedChannel;
		}

		/// <summary>
		/// Checks the presence of given equation.
		/// </summary>
		/// <param name="equation">The equation.</param>
		/// <param name="patternChannels">The patternChannels.</param>
		/// <param name="error">The error text.</param>
		static void CheckContains(ParserChannel equation, IList<ParserChannel> patternChannels, out string error) {
			error = string.Empty;
			if (patternChannels == null || equation == null) {
				error = Strings.ParserEmptyInputParameter;
				return;
			}

			foreach (ParserChannel patternChannel in patternChannels) {
				// Deduplicates by name and section only; the index is ignored. Compare
				// CreatePattern, which also compares the index.
				if (patternChannel.Name.Equals(equation.Name) && patternChannel.Section.Name.Equals(equation.Section.Name)) {
					return;
				}
			}

			patternChannels.Add(equation);
		}

		/// <summary>
		/// Recursives the wrap all pattern channels.
		/// </summary>
		/// <param name="node">Node.</param>
		/// <param name="core">Application core.</param>
		/// <param name="patternChannelsCollection">The patternChannelsCollection.</param>
		/// <param name="isParsedOnce">Value indicating, whether the function has been called</param>
		/// <param name="errorText">The error text.</param>
		static void RecursiveGetUsedPatternChannels(ParseTreeNode node, Core core, ref IList<ParserChannel> patternChannelsCollection, ref bool isParsedOnce, out string errorText) {
			errorText = string.Empty;
			if (node == null) {
				errorText = Strings.ParserEmptyInputParameter;
			}

			if (patternChannelsCollection == null) {
				errorText = Strings.ParserEmptyInputParameter;
			}

			string indexEquation = string.Empty;
			// A null node or null collection only records an error. A null collection with a
			// non-null node still walks the tree.
			if (node != null) {
				switch (node.Term.Name) {
				case "Pattern":
					StringBuilder sb = new StringBuilder();
					VisitPattern(node, patternChannelsCollection, core, ref indexEquation, out errorText, sb);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}

					// The rebuilt pattern text has to be a valid "section:channel" identifier. The
					// parsed names are not used.
					if (!ParseChannelIdentifier(sb.ToString(), out string nameSection, out string nameChannel, out errorText)) {
						return;
					}

					break;
				case "logicalExpression":
				case "binaryExpression":
					// A binary or logical node with more than one operand means the input is more
					// than a single channel name.
					if (node.ChildNodes.Count > 1) {
						errorText = Strings.ParserInvalidChannelName;
						return;
					}

					break;
				case "function":
				case "number":
				case "string":
				case "defaultLogicalexpression":
				case "elseLogicalexpression":
				case "arrayOfConstantExpression":
					errorText = Strings.ParserInvalidChannelName;
					return;
				}

				foreach (ParseTreeNode childNode in node.ChildNodes) {
					RecursiveGetUsedPatternChannels(childNode, core, ref patternChannelsCollection, ref isParsedOnce, out errorText);
					if (!string.IsNullOrEmpty(errorText)) {
						return;
					}
				}
			}
		}

		/// <summary>
		/// Validates the equation.
		/// </summary>
		/// <param name="nameSection">The name section.</param>
		/// <param name="nameChannel">The name channel.</param>
		/// <param name="errorText">The error text.</param>
		/// <returns>The equation validation status.</returns>
		static bool ValidateEquation(string nameSection, string nameChannel, out string errorText) {
			errorText = string.Empty;
			if (string.IsNullOrEmpty(nameSection)) {
				errorText = Strings.EmptySectionName;
				return false;
			}

			if (string.IsNullOrEmpty(nameChannel)) {
				errorText = Strings.EmptyChannelName;
				return false;
			}

			// This error is not returned right away, and a later return true overwrites nothing,
			// so the method can return true while errorText is set.
			if (nameSection.Contains(EL.Separators.SectionAndChannel) || nameSection.Contains(EL.Symbols.OpeningSquareBracket) || nameSection.Contains(EL.Symbols.ClosingSquareBracket)) {
				errorText = Strings.ParserNotValidExpression;
			}

			// Additional separators are allowed in the channel part only inside brackets. Each "["
			// needs a matching "]", and the number of separators must equal the number of "[". For
			// example, "x[a:b]" passes and "x[a]:b" fails.
			if (nameChannel.Contains(EL.Separators.SectionAndChannel)) {

				if (nameChannel.Contains(EL.Symbols.OpeningSquareBracket) || nameChannel.Contains(EL.Symbols.ClosingSquareBracket)) {

					int openingBrackets = 0;
					int closingBrackets = 0;
					int accouredSeparator = 0;
					foreach (char item in nameChannel.ToCharArray()) {
						if (item.Equals(EL.Symbols.OpeningSquareBracket)) {
							++openingBrackets;
						}
						if (item.Equals(EL.Symbols.ClosingSquareBracket)) {
							++closingBrackets;
						}
						if (item.Equals(EL.Separators.SectionAndChannel)) {
							++accouredSeparator;
						}
					}

					if (openingBrackets != closingBrackets) {
						if (openingBrackets > closingBrackets) {
							errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, EL.Symbols.OpeningSquareBracket);
							return false;
						}

						if (openingBrackets < closingBrackets) {
							errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, EL.Symbols.ClosingSquareBracket);
							return false;
						}
					}
					else if (openingBrackets != accouredSeparator) {
						errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, EL.Separators.SectionAndChannel);
						return false;
					}
				}
				else {
					errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, EL.Separators.SectionAndChannel);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Check function in  collection FunctionsLibrary
		/// </summary>
		/// <param name="functionType">Determines whether to search for the function in the native or the custom library</param>
		/// <param name="nameFunction">Function name</param>
		/// <param name="nameSpace">Function namespace</param>
		/// <param name="argCount"> Number of function arguments </param>
		/// <returns>Function from library, else null</returns>
		Function CheckFunctionsInCollection(FunctionType functionType, string nameFunction, string nameSpace, int argCount) {
			IList<Function> functions = null;
			switch(functionType) {
			case FunctionType.Native:
				functions = MathFunctionContext.NativeMathFunctions;
				break;
			case FunctionType.Custom:
				functions = MathFunctionContext.CustomMathFunctions;
				break;
			default:
				functions = new List<Function>();
				break;
			}

			foreach(Function functionItem in functions) {
				if(CheckEqualityOfFunctions(functionItem, nameFunction, nameSpace, argCount)) {
					return functionItem;
				}
			}
			return null;
		}
		/// <summary>
		/// Check function namespace, function name and amount of arguments 
		/// </summary>
		/// <param name="func">Function into which it is necessary to check equality</param>
		/// <param name="nameFunction">Required function name</param>
		/// <param name="nameSpace">Required function namespace</param>
		/// <param name="argCount">Number of function arguments</param>
		/// <returns>true - if name, namespace and amount of arguments match</returns>
		bool CheckEqualityOfFunctions(Function func, string nameFunction, string nameSpace, int argCount) {
			// The name is matched first. An exact argument count passes at once. Otherwise the
			// count must fall between the mandatory count and the mandatory plus optional count.
			// For example, 2 mandatory and 1 optional accept 2 or 3 arguments.
			if (!MathFunctionContext.MatchByAnyQualifiedName(func, nameFunction, nameSpace))
				return false;

			if (func.Arguments.Count == argCount)
				return true;

			int mandatoryArgCount = 0;
			int optionalArgCount = 0;
			foreach (var arg in func.Arguments) {
				if (arg.IsOptional)
					optionalArgCount++;
				else
					mandatoryArgCount++;
			}
			if (optionalArgCount > 0) {
				if (mandatoryArgCount <= argCount && (mandatoryArgCount + optionalArgCount) >= argCount) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Normalize expression with literal escaping for VB Interpreter.
		/// </summary>
		/// <param name="expression">Expression for normalize.</param>
		/// <param name="isEquation">If true - expression is equation else is logical expression.</param>
		/// <param name="error">Error text.</param>
		/// <returns>Normalize expression.</returns>
		public string NormalizeExpressionForVB(string expression, bool isEquation, out string error) {
			error = string.Empty;

			// Parses again with the static overload so that the channel lists are recomputed for
			// this expression, not read from this instance.
			IExpressionParser exp = ExpressionParser.Parse(expression, isEquation, Core, out error);
			if (exp == null && !string.IsNullOrEmpty(error)) {
				error = string.Format(Paser_InvalidExpression, expression, error);
				return expression;
			}

			string result = expression;
			if (exp != null) {
				// Used channels processing
				if (exp.UsedChannels.Count > 0) {
					foreach (var usedChannel in exp.UsedChannels.OrderByDescending(c => this.BuildNameEquation(c).Length)) {
						string keyString = this.BuildNameEquation(usedChannel);
						string keyStingSubst = this.NormalizeChannelIdentifierForVB(keyString, out error);
						if (!string.IsNullOrEmpty(error)) {
							return expression;
						}

						// Plain string replacement swaps every occurrence of "section:channel",
						// including ones inside longer names that share the same text.
						result = result.Replace(keyString, keyStingSubst);
					}
				}

				// Patterned used channels processing
				if (exp.UsedPatternChannels.Count > 0) {
					foreach (var usedPatternChannel in exp.UsedPatternChannels) {
						string keyString = this.BuildNameEquation(usedPatternChannel);
						// Pattern channels get "_" instead of "." between section and channel, so
						// their names stay single identifiers.
						string keyStingSubst = this.NormalizePatternedChannelForVB(keyString, out error);
						if (!string.IsNullOrEmpty(error)) {
							return expression;
						}

						result = result.Replace(keyString, keyStingSubst);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Builds the equation name.
		/// </summary>
		/// <param name="recognizedEquation">The recognized equation.</param>
		/// <returns>The equation name.</returns>
		string BuildNameEquation(EquationChannel recognizedEquation) {
			try {
				var sb = new StringBuilder();
				string section = recognizedEquation.Section.Name;
				string channel = recognizedEquation.Name;

				sb.AppendFormat("{0}:{1}", section, channel);
				return sb.ToString();
			}
			catch (Exception ex) {
				throw new LabCalcException(ex.Message, ConsoleExitCode.Error_ExpressionParsingBaseError);
			}
		}

		/// <summary>
		/// Builds the name of function.
		/// </summary>
		/// <param name="recognezedFunction">The recognezed function.</param>
		/// <param name="error">Error text.</param>
		/// <returns>The full name of function.</returns>
		string BuildNameFunction(Function recognezedFunction, out string error) {
			error = string.Empty;
			if (recognezedFunction == null) {
				error = Strings.ParserEmptyInputParameter;
				return null;
			}

			string result = string.Empty;
			string space = recognezedFunction.Namespace;
			string name = recognezedFunction.Name;

			if (!string.IsNullOrEmpty(space) && !string.IsNullOrEmpty(name)) {
				result = space + "." + name;
			}

			return result;
		}

		string GetSectionChannelVBNormalized(string equationChannelName, out string section, out string channel) {
			section = string.Empty;
			channel = string.Empty;

			// Splits at the first ":" only, so a result of length 2 is guaranteed whenever a colon
			// exists.
			string[] identifiers = equationChannelName.Split(new char[] { ':' }, 2);
			if (identifiers.Length <= 1 || identifiers.Length > 2) {
				return string.Format(Parser_NotValidString_, equationChannelName);
			}

			section = NormalizeNameForVB(identifiers[0]);
			channel = NormalizeNameForVB(identifiers[1]);
			return string.Empty;
		}


		/// <summary>
		/// Normalize equation name for VB Interpreter.
		/// </summary>
		/// <param name="equationChannelName">Channel name to normalize.</param>
		/// <param name="error">Error text.</param>
		/// <returns>Normalized channel name.</returns>
		public string NormalizeChannelIdentifierForVB(string equationChannelName, out string error) {
			error = GetSectionChannelVBNormalized(equationChannelName, out string section, out string channel);
			if (!string.IsNullOrEmpty(error)) {
				return string.Empty;
			}

			// A channel name becomes "section.channel". Both parts are already normalized, so a
			// "." inside either part is "_Dot_".
			return string.Format($"{section}.{channel}");
		}

		string NormalizePatternedChannelForVB(string equationChannelName, out string error) {
			error = GetSectionChannelVBNormalized(equationChannelName, out string section, out string channel);
			if (!string.IsNullOrEmpty(error)) {
				return string.Empty;
			}

			return string.Format($"{section}_{channel}");
		}

		/// <summary>
		/// Normalize name for VB Interpreter.
		/// </summary>
		/// <param name="name">Name for normalization.</param>
		/// <returns>Normalized name.</returns>
		public string NormalizeNameForVB(string name) {
			string normalizedName = name;

			// Replacements run in dictionary order, and none of the inserted texts contains a
			// later key, so the order does not create new matches.
			foreach(var kvp in Substitutions.SymbolDictionary) {
				//The use of string.Contains is more performant than string.Replace, since the Replace function creates a new string for each Replace operation even if no replacement was actually done.
				if(normalizedName.Contains(kvp.Key)) {
					normalizedName = normalizedName.Replace(kvp.Key, kvp.Value);
				}
			}

			// Reserved words are checked after substitution and ignoring case. The name is only
			// prefixed with "_"; the bracketed dictionary values are not used.
			if (Substitutions.VbReservedWordsDictionary.ContainsKey(normalizedName.ToLower())) {
				normalizedName = "_" + normalizedName;
			}
			return normalizedName;
		}

		/// <summary>
		/// Creates instance of a channel with values of indices based on another channel with pattern variables.
		/// </summary>
		/// <param name="patternedChannelName">Name of a channel with pattern variables.</param>
		/// <param name="patternVariables">Identifiers mapped to pattern variables of another channel.</param>
		/// <param name="core">An instance of the LabCalc <see cref="Core"/> class representing the Core.</param>
		/// <param name="generatedChannelName">Channel name with its pattern variables replaced with the fixed index values.</param>
		/// <returns>Error text.</returns>
		public static string Permute(string patternedChannelName, IDictionary<string, string> patternVariables, Core core, out string generatedChannelName) {
			generatedChannelName = string.Empty;
			if(patternedChannelName == null) {
				return $"{ExpressionParser_Permute_ArgumentIsNull} {nameof(patternedChannelName)}.";
			}
			if(patternVariables == null) {
				return $"{ExpressionParser_Permute_ArgumentIsNull} {nameof(patternVariables)}.";
			}
			if (!ValidatePatternedChannelNameForPermutation(patternedChannelName, core, out string errorText, out IExpressionParser parser)) {
				return $"{ExpressionParser_Permute_InvalidPatternedChannelName} {errorText}";
			}

			// Missing variables are collected across all matches before failing, so the error
			// lists every unresolved wildcard and not just the first one.
			string missedChannels = string.Empty;
			generatedChannelName = Regex.Replace(patternedChannelName, RegexForWildCardsInPatternedChannelName,
				match => {
					var usedChannel = NormalizeChannelName(match.Value);
					if(!patternVariables.TryGetValue(usedChannel, out string value)) {
						missedChannels += $" {usedChannel};";
						// The wildcard text is left in place for unmatched keys, but the whole
						// result is cleared below whenever anything was missed.
						return match.Value;
					}
					return value;
				});
			if(!string.IsNullOrEmpty(missedChannels)) {
				// An error always comes with an empty generatedChannelName, so the caller never
				// sees a partly substituted name.
				generatedChannelName = string.Empty;
				return $"{ExpressionParser_Permute_NoSuitableValuesFor} {missedChannels}";
			}
			return string.Empty;
		}

		/// <summary>
		/// Creates instance of a channel with values of indices based on another channel with pattern variables.
		/// </summary>
		/// <param name="patternedChannelName">Name of a channel with pattern variables.</param>
		/// <param name="patternVariables">Identifiers mapped to pattern variables of another channel.</param>
		/// <param name="permutationType">Index permutation type and result collection type.</param>
		/// <param name="core">An instance of the LabCalc <see cref="Core"/> class representing the Core.</param>
		/// <param name="generatedChannelNames">Channel names with their pattern variables replaced with the fixed index values.</param>
		/// <param name="warning">Occured warning both generated channels collection and warning for this operation is returned.</param>
		/// <returns>Error text.</returns>
		public static string Permute(string patternedChannelName, ILookup<string, string> patternVariables, PatternPermutationType permutationType, Core core, out IDictionary<string, IDictionary<string, string>> generatedChannelNames, out string warning) {
			generatedChannelNames = new Dictionary<string, IDictionary<string, string>>();
			warning = string.Empty;
			if(patternedChannelName == null) {
				return $"{ExpressionParser_Permute_ArgumentIsNull} {nameof(patternedChannelName)}.";
			}
			if(patternVariables == null) {
				return $"{ExpressionParser_Permute_ArgumentIsNull} {nameof(patternVariables)}.";
			}

			switch (permutationType) {
			case PatternPermutationType.All:
				if(!ValidatePatternedChannelNameForPermutation(patternedChannelName, core, out string errorText, out IExpressionParser parser)) {
					return $"{ExpressionParser_Permute_InvalidPatternedChannelName} {errorText}";
				}
				if(!ValidatePatternVariablesForPermutation(parser, patternVariables, out bool jaggednessExist, out errorText)) {
					return $"{ExpressionParser_Permute_InvalidPatternVariables} {errorText}";
				}

				// Keys are built as "section:name" in the same order as UsedPatternChannels, so
				// they match the identifiers checked by ValidatePatternVariablesForPermutation and
				// the keys that NormalizeChannelName produces from each "{...}" wildcard.
				var keys = parser.UsedPatternChannels.Select(c => c.Section.Name + ":" + c.Name).ToArray();
				// Synchronous mode yields the Cartesian product of every variable's values. For
				// example, two variables with values {1,2} and {a,b,c} give 2 × 3 = 6
				// combinations.
				foreach (var item in EnumerateAllPermutations(keys, patternVariables)) {
					string generatedChannelName = Regex.Replace(patternedChannelName, RegexForWildCardsInPatternedChannelName,
					match => { 
						string usedChannel = NormalizeChannelName(match.Value);
						return item[usedChannel];
					});
					// Two combinations can produce the same channel name when a variable never
					// appears in the name. Only the first mapping is kept for that name, so
					// duplicates are skipped and do not throw.
					if(!generatedChannelNames.ContainsKey(generatedChannelName)) {
						generatedChannelNames.Add(generatedChannelName, item);
					}
				}
				return string.Empty;
			case PatternPermutationType.OneToOne:
				if(!ValidatePatternedChannelNameForPermutation(patternedChannelName, core, out errorText, out parser)) {
					return $"{ExpressionParser_Permute_InvalidPatternedChannelName} {errorText}";
				}
				if(!ValidatePatternVariablesForPermutation(parser, patternVariables, out jaggednessExist, out errorText)) {
					return $"{ExpressionParser_Permute_InvalidPatternVariables} {errorText}";
				}
				if(jaggednessExist) {
					warning = ExpressionParser_Permute_DifferentPatternVariablesValuesCount;
				}

				// Parallel mode is one-based. On iteration n, every wildcard takes its n-th value,
				// so variables with 3 and 5 values give exactly 3 names.
				int iteration = 1;

				while(true) {
					Dictionary<string, string> resValues = new Dictionary<string, string>();
					bool breakLoop = false;
					string generatedChannelName = Regex.Replace(patternedChannelName, RegexForWildCardsInPatternedChannelName,
					match => {
						string usedChannel = NormalizeChannelName(match.Value);
						// Indexing an ILookup with a missing key returns an empty sequence, not an
						// exception. A wildcard with no values therefore sets breakLoop on the
						// first iteration and produces no names.
						string[] patternChannelValues = patternVariables[usedChannel].ToArray();
						// The shortest value list ends the loop. When jaggedness is present,
						// values beyond that length are dropped silently apart from the warning.
						if(patternChannelValues.Length < iteration) {
							breakLoop = true;
							return match.Value;
						}

						// A wildcard that appears twice in the name, such as "{x}_{x}", sets the
						// same key again with the same value.
						resValues[usedChannel] = patternChannelValues[iteration - 1];
						return patternChannelValues[iteration - 1];
					});

					// The check comes after Regex.Replace because the flag is set inside the match
					// evaluator. The partly substituted name from the last pass is thrown away.
					if(breakLoop) {
						break;
					}
					// Dictionary.Add throws if two iterations produce the same name, for example
					// when every wildcard repeats a value at the same position.
					generatedChannelNames.Add(generatedChannelName, resValues);
					++iteration;
				}
				return string.Empty;
			default:
				return string.Format(ExpressionParser_Permute_NotAllowedPermutationType, permutationType);
			}
		}

		private static string NormalizeChannelName(string channelName) {
			// Removes all whitespace and every brace, so "{ a : b }" becomes "a:b". This matches
			// the "section:name" keys used for pattern variables.
			return Regex.Replace(channelName, @"\s+|{+|}+", "");
		}

		private static bool ValidatePatternedChannelNameForPermutation(string patternedChannelName, Core core, out string errorText, out IExpressionParser parser) {
			// A name with no "section:" prefix before its first "{" is given a placeholder section
			// so that it parses as a channel identifier. The prefix is used only for validation,
			// and the original string is the one that gets substituted.
			if(!IsFullChannelName(patternedChannelName))
				patternedChannelName = "section:" + patternedChannelName;
			parser = Parse(patternedChannelName, true, core, out errorText);
			// The check is reached only when parsing succeeded, so parser is not null here. A
			// valid name with no wildcards is rejected because permutation would leave it
			// unchanged.
			if(string.IsNullOrEmpty(errorText) && parser.UsedPatternChannels.Count == 0) {
				errorText = ExpressionParser_Permute_NonPatternedInputChannelName;
			}
			return string.IsNullOrEmpty(errorText);
		}
		private static bool IsFullChannelName(string patternedChannelName) {
			// True when at least one character other than "{" comes before a ":". For example,
			// "sec:{x}" is true, while "{sec:x}" and ":x" are false.
			return Regex.IsMatch(patternedChannelName, @"^[^{]+:");
		}

		private static bool ValidatePatternVariablesForPermutation(IExpressionParser parser, ILookup<string, string> patternVariables, out bool jaggednessExist, out string errorText) {
			jaggednessExist = false;
			errorText = string.Empty;

			int valuesCount = 0;
			string missedTags = string.Empty;
			string invalidTags = string.Empty;
			for(int i = 0; i < parser.UsedPatternChannels.Count; ++i) {
				ParserChannel patternChannel =parser.UsedPatternChannels[i];
				string identifier = patternChannel.Section.Name + ":" + patternChannel.Name;
				if(!patternVariables.Contains(identifier)) {
					missedTags += $" {identifier};";
				}
				// Once any identifier is missing, the value checks stop for the rest of the loop,
				// but missing identifiers are still gathered. The same applies to invalidTags
				// below.
				if(string.IsNullOrEmpty(missedTags)) {
					var values = patternVariables[identifier].ToArray();
					if(values.Length == 0) {
						invalidTags += $" {identifier};";
					}
					if(string.IsNullOrEmpty(invalidTags)) {
						// Jaggedness compares each count only with the previous valid one. With
						// counts 2, 3, 2 it is set, and it is never cleared once set.
						if(valuesCount > 0 && valuesCount != values.Length) {
							jaggednessExist = true;
						}
						valuesCount = values.Length;
					}
				}
			}
			if(!string.IsNullOrEmpty(missedTags)) {
				errorText = $"{ExpressionParser_Permute_NoSuitableValuesFor} {missedTags}";
				return false;
			}
			if(!string.IsNullOrEmpty(invalidTags)) {
				errorText = $"{ExpressionParser_Permute_EmptyPatternValuesSetsFor} {invalidTags}";
				return false;
			}

			return true;
		}

		/// <summary>
		/// Recursive Cartesian product over keys. Each level copies the remaining keys with Skip,
		/// so the cost grows with the number of keys times the size of the product.
		/// </summary>
		private static IEnumerable<IDictionary<string, string>> EnumerateAllPermutations(string[] keys, ILookup<string, string> patternVariables) {
			// The empty dictionary is the base case. Each level adds its own key to the
			// dictionaries yielded from below, so every combination gets a fresh dictionary that
			// is built from the last key back to the first.
			if(keys.Length == 0) {
				yield return new Dictionary<string, string>();
			}
			else {
				var firstKey = keys[0];
				// A key with no values yields nothing, which empties the whole product. The
				// validation above rejects empty value sets before this is reached.
				var values = patternVariables[firstKey].ToArray();
				foreach(var value in values) {
					foreach(var permutation in EnumerateAllPermutations(keys.Skip(1).ToArray(), patternVariables)) {
						permutation.Add(firstKey, value);
						yield return permutation;
					}
				}
			}
		}

		/// <summary>
		/// Dictionaries with symbols for substitution.
		/// </summary>
		public static class Substitutions {
			/// <summary>
			/// Dictionary with symbol replacement for symbols.
			/// </summary>
			public static readonly Dictionary<string, string> SymbolDictionary = new Dictionary<string, string>() {
				{ "$", "_Dollar_" },
				{ "!", "_Exclamation_" },
				{ "@", "_At_" },
				{ ".", "_Dot_"},
				{ "{", "" },
				{ "}", "" },
				{ ":", "_" },
				{ "-", "_"},
				{ " ", "" }
			};

			/// <summary>
			/// Dictionary with symbol replacement for visual basic reserved words.
			/// </summary>
			public static readonly Dictionary<string, string> VbReservedWordsDictionary = new Dictionary<string, string>() {
				{ "#const", "[#Const]" },
				{ "#else", "[#Else]" },
				{ "#elseif", "[#ElseIf]" },
				{ "#end", "[#End]" },
				{ "#if", "[#If]" },
				{ "addhandler", "[AddHandler]" },
				{ "addressof", "[AddressOf]" },
				{ "alias", "[Alias]" },
				{ "and", "[And]" },
				{ "andalso", "[AndAlso]" },
				{ "as", "[As]" },
				{ "boolean", "[Boolean]" },
				{ "byref", "[ByRef]" },
				{ "byte", "[Byte]" },
				{ "byval", "[ByVal]" },
				{ "call", "[Call]" },
				{ "case", "[Case]" },
				{ "catch", "[Catch]" },
				{ "cbool", "[CBool]" },
				{ "cbyte", "[CByte]" },
				{ "cchar", "[CChar]" },
				{ "cdate", "[CDate]" },
				{ "cdbl", "[CDbl]" },
				{ "cdec", "[CDec]" },
				{ "char", "[Char]" },
				{ "cint", "[CInt]" },
				{ "class", "[Class]" },
				{ "clng", "[CLng]" },
				{ "cobj", "[CObj]" },
				{ "const", "[Const]" },
				{ "continue", "[Continue]" },
				{ "csbyte", "[CSByte]" },
				{ "cshort", "[CShort]" },
				{ "csng", "[CSng]" },
				{ "cstr", "[CStr]" },
				{ "ctype", "[CType]" },
				{ "cuint", "[CUInt]" },
				{ "culng", "[CULng]" },
				{ "cushort", "[CUShort]" },
				{ "date", "[Date]" },
				{ "decimal", "[Decimal]" },
				{ "declare", "[Declare]" },
				{ "default", "[Default]" },
				{ "delegate", "[Delegate]" },
				{ "dim", "[Dim]" },
				{ "directcast", "[DirectCast]" },
				{ "do", "[Do]" },
				{ "double", "[Double]" },
				{ "each", "[Each]" },
				{ "else", "[Else]" },
				{ "elseif", "[ElseIf]" },
				{ "end", "[End]" },
				{ "endif", "[EndIf]" },
				{ "enum", "[Enum]" },
				{ "erase", "[Erase]" },
				{ "error", "[Error]" },
				{ "event", "[Event]" },
				{ "exit", "[Exit]" },
				{ "false", "[FALSE]" },
				{ "finally", "[Finally]" },
				{ "for", "[For]" },
				{ "friend", "[Friend]" },
				{ "function", "[Function]" },
				{ "get", "[Get]" },
				{ "gettype", "[GetType]" },
				{ "getxmlnamespace", "[GetXMLNamespace]" },
				{ "global", "[Global]" },
				{ "gosub", "[GoSub]" },
				{ "goto", "[GoTo]" },
				{ "handles", "[Handles]" },
				{ "if", "[If]" },
				{ "implements", "[Implements]" },
				{ "imports", "[Imports]" },
				{ "in", "[In]" },
				{ "inherits", "[Inherits]" },
				{ "integer", "[Integer]" },
				{ "interface", "[Interface]" },
				{ "is", "[Is]" },
				{ "isnot", "[IsNot]" },
				{ "let", "[Let]" },
				{ "lib", "[Lib]" },
				{ "like", "[Like]" },
				{ "long", "[Long]" },
				{ "loop", "[Loop]" },
				{ "me", "[Me]" },
				{ "mod", "[Mod]" },
				{ "module", "[Module]" },
				{ "mustinherit", "[MustInherit]" },
				{ "mustoverride", "[MustOverride]" },
				{ "mybase", "[MyBase]" },
				{ "myclass", "[MyClass]" },
				{ "namespace", "[Namespace]" },
				{ "narrowing", "[Narrowing]" },
				{ "new", "[New]" },
				{ "next", "[Next]" },
				{ "not", "[Not]" },
				{ "nothing", "[Nothing]" },
				{ "notinheritable", "[NotInheritable]" },
				{ "notoverridable", "[NotOverridable]" },
				{ "object", "[Object]" },
				{ "of", "[Of]" },
				{ "on", "[On]" },
				{ "operator", "[Operator]" },
				{ "option", "[Option]" },
				{ "optional", "[Optional]" },
				{ "or", "[Or]" },
				{ "orelse", "[OrElse]" },
				{ "out", "[Out]" },
				{ "overloads", "[Overloads]" },
				{ "overridable", "[Overridable]" },
				{ "overrides", "[Overrides]" },
				{ "paramarray", "[ParamArray]" },
				{ "partial", "[Partial]" },
				{ "private", "[Private]" },
				{ "property", "[Property]" },
				{ "protected", "[Protected]" },
				{ "public", "[Public]" },
				{ "raiseevent", "[RaiseEvent]" },
				{ "readonly", "[ReadOnly]" },
				{ "redim", "[ReDim]" },
				{ "rem", "[REM]" },
				{ "removehandler", "[RemoveHandler]" },
				{ "resume", "[Resume]" },
				{ "return", "[Return]" },
				{ "sbyte", "[SByte]" },
				{ "select", "[Select]" },
				{ "set", "[Set]" },
				{ "shadows", "[Shadows]" },
				{ "shared", "[Shared]" },
				{ "short", "[Short]" },
				{ "single", "[Single]" },
				{ "static", "[Static]" },
				{ "step", "[Step]" },
				{ "stop", "[Stop]" },
				{ "string", "[String]" },
				{ "structure", "[Structure]" },
				{ "sub", "[Sub]" },
				{ "synclock", "[SyncLock]" },
				{ "then", "[Then]" },
				{ "throw", "[Throw]" },
				{ "to", "[To]" },
				{ "true", "[TRUE]" },
				{ "try", "[Try]" },
				{ "trycast", "[TryCast]" },
				{ "typeof", "[TypeOf]" },
				{ "uinteger", "[UInteger]" },
				{ "ulong", "[ULong]" },
				{ "ushort", "[UShort]" },
				{ "using", "[Using]" },
				{ "variant", "[Variant]" },
				{ "wend", "[Wend]" },
				{ "when", "[When]" },
				{ "while", "[While]" },
				{ "widening", "[Widening]" },
				{ "with", "[With]" },
				{ "withevents", "[WithEvents]" },
				{ "writeonly", "[WriteOnly]" },
				{ "xor", "[Xor]" }
			};
		}
		#endregion
	}
}
