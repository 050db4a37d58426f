/*
 * Parses an expression with an Irony grammar and walks the resulting tree to collect the channels
 * it depends on, each stored as a section/channel identifier built through UriELHandler. Parse
 * clears both lists, rejects an empty condition, syntax errors and a tree whose logical kind
 * disagrees with the requested kind, then hands the root to VisitEquation or
 * VisitLogicalExpression. Those walkers turn every "equation" node into an identifier with
 * CreateEquation and add it once through CheckContains. Pattern nodes go through CreatePattern and
 * VisitPattern, which fill UsedPatternChannels and add the joined pattern identifier to
 * UsedChannels. Errors travel back as text and stop a walk at the first non-empty message, while
 * GetUsedPatternChannels throws LabCalcException instead.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using Irony.Parsing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
  /// <summary>
  /// Parsing class that creates dependencies between all involved channels. Channels of CHANNEL-kind<br />
  /// are stored in <see cref="UsedChannels"/>, channels of PATTERN-kind in <see cref="UsedPatternChannels"/>
  /// </summary>
  public class DependencyCreator
  {
    /// <summary>
    /// Cached parser behind the lazy parser property. It is built on first use and then shared by
    /// ParserParse, ReplaceText and Parse, but GetUsedPatternChannels builds its own.
    /// </summary>
    private Irony.Parsing.Parser _parser;

    /// <summary>
    /// Lazily created lists. Parse clears both at the start of every call, so they only hold the
    /// results of the most recent parse.
    /// </summary>
    private List<string> usedChannels;
    private List<string> usedPatternChannels;

    /// <summary>All involved channels into computation of the equation or logical condition</summary>
    public List<string> UsedChannels
    {
      get
      {
        // Created on first read, so callers always get a list and never null.
        if (usedChannels == null)
        {
          usedChannels = new List<string>();
        }

        return usedChannels;
      }
    }

    /// <summary>Indicator whether the expression is an equation or logical condition</summary>
    public bool IsEquation { get; private set; }

    /// <summary>Expression to be analyzed</summary>
    public string Expression { get; private set; }

    /// <summary>All involved pattern channels into computation of the equation</summary>
    public List<string> UsedPatternChannels
    {
      get
      {
        if (usedPatternChannels == null)
        {
          usedPatternChannels = new List<string>();
        }

        return usedPatternChannels;
      }

      private set
      {
        if (usedPatternChannels == null)
        {
          usedPatternChannels = new List<string>();
        }

        // Replaces the list reference outright, so earlier holders of the old list no longer see
        // later changes.
        usedPatternChannels = value;
      }
    }

    private Irony.Parsing.Parser parser
    {
      get
      {
        if (_parser == null)
        {
          // The grammar and parser are built only once per DependencyCreator instance.
          _parser = new Irony.Parsing.Parser(new Parsers.ExpressionGrammar());
        }

        return _parser;
      }
    }

    /// <summary>
    /// Parse a line of text and return tree of tokens
    /// </summary>
    /// <param name="textLine">Text line to be parsed</param>
    /// <returns>Irony.Parsing.ParseTree</returns>
    public Irony.Parsing.ParseTree ParserParse(string textLine)
    {
      // The tree is returned as Irony produced it, so callers must check HasErrors themselves, as
      // ReplaceText and Parse do.
      return parser.Parse(textLine);
    }

    /// <summary>
    /// Replace old set of tokens in the line of a text by the new text.<br />
    /// For this replacement the oldTokens order have to be identified.
    /// </summary>
    /// <param name="textLine">Text line, where it is necessary to replace tokens</param>
    /// <param name="oldText">Old text to be replaced</param>
    /// <param name="oldTokens">Old set of tokens to be replaced</param>
    /// <param name="newText">New set of text instead</param>
    /// <param name="result">Result text line with replaced tokens</param>
    /// <returns>Indicator that tokens have been really replaced</returns>
    public bool ReplaceText(string textLine, string oldText, Irony.Parsing.ParseTree oldTokens, string newText, out string result)
    {
      // Start positions in textLine of every token run that matches oldTokens.
      var result_positions = new List<int>();

      result = textLine;

      // all syntax tokens in the line
      var tokens = this.parser.Parse(textLine);

      // A line that does not parse is left untouched: result already holds textLine and the method
      // reports false.
      if (tokens.HasErrors())
      {
        return false;
      }

      // Slides a window over the line's tokens. At each start i, the tokens of oldTokens are
      // compared in order by terminal name and by case-insensitive text, so "a.s1" matches "A.S1"
      // when both come from the same terminal.
      for (int i = 0; i < tokens.Tokens.Count; i++)
      {
        Boolean bEqual = true;
        for (int j = 0; j < oldTokens.Tokens.Count; j++)
        {
          // A run that would reach past the last token cannot match at this start.
          if (i + j >= tokens.Tokens.Count)
          {
            bEqual = false;
            break;
          }

          var textToken = tokens.Tokens[i + j];
          var oldToken = oldTokens.Tokens[j];

          // A zero-length old token ends the comparison and keeps the match found so far, so such
          // trailing tokens never need a counterpart. If oldTokens has no tokens at all, bEqual
          // stays true and every token start is recorded.
          if (oldToken.Length == 0)
          {
            break;
          }

          if (!textToken.Terminal.Name.Equals(oldToken.Terminal.Name) ||
            !textToken.Text.Equals(oldToken.Text, StringComparison.InvariantCultureIgnoreCase))
          {
            bEqual = false;
            break;
          }
        }

        // The recorded position is where the first token of the matching run starts in textLine.
        if (bEqual)
        {
          // Variable token has been found
          result_positions.Add(tokens.Tokens[i].Location.Position);
        }
      }

      if (result_positions.Count > 0)
      {
        result = textLine;

        // Start from the end of the line (important for the case of many tokens in the line)
        foreach (var index in result_positions.ToArray().Reverse())
        {
          // create new text
          string leftText = result.Substring(0, index);
          // The cut length comes from oldText, not from the matched tokens, so oldText is expected
          // to be exactly the text those tokens span in textLine.
          string rightText = result.Substring(index + oldText.Length);

          result = leftText + newText + rightText;
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Parse that text and get variable dependency<br />
    /// <see cref="UsedChannels"/> is filled in by dependent channels or consants
    /// </summary>
    /// <param name="expression">Expression text line to parse</param>
    /// <param name="parseAsEquation">Indicates whether the input is equation or logical condition</param>
    /// <param name="errorText">Output parameter (if parsing failed)</param>
    public void Parse(string expression, bool parseAsEquation, out string errorText)
    {
      // Cleared before any check, so a failed parse leaves both lists empty rather than stale.
      this.UsedChannels.Clear();
      this.UsedPatternChannels.Clear();

      errorText = string.Empty;

      // Only a logical condition must be non-empty; an empty equation goes on to the parser. A
      // null expression throws here, outside the try block.
      if (expression.Equals(string.Empty) && !parseAsEquation)
      {
        var sb = new StringBuilder(string.Format(Strings.ParsingFailed_,
           "cond=\""));

        errorText = sb.ToString();
        return;
      }

      // Stored only after the empty-condition check, so that early failure keeps the previous
      // Expression.
      this.Expression = expression;

      try
      {
        var tokenTree = this.parser.Parse(expression);
        if (tokenTree.HasErrors())
        {
          // Every parser message is listed with its line and position under one ParsingFailed_
          // header.
          var sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "\n"));

          foreach (var error in tokenTree.ParserMessages)
          {
            sb.AppendLine(string.Format(Strings.ParsingErrCoord, error.Message, error.Location.Line, error.Location.Position));
          }

          errorText = sb.ToString();

          return;
        }

        // IsLogical reports whether any node is a "logicalExpression". An equation must contain
        // none and a condition must contain one; when the answer equals parseAsEquation, the kinds
        // disagree.
        if (IsLogical(tokenTree.Root) == parseAsEquation)
        {
          errorText = string.Format(Strings.ParsingFailed_, Strings.WrongExpressionType);
          return;
        }

        // Set only once the kinds agree, so earlier failures keep the previous value.
        this.IsEquation = parseAsEquation;

        if (parseAsEquation)
        {
          // The walkers report their first error through errorText, and that text is wrapped once
          // more below.
          this.VisitEquation(tokenTree.Root, out errorText);
        }
        else
        {
          this.VisitLogicalExpression(tokenTree.Root, out errorText);
        }
      }
      catch (Exception ex)
      {
        // Exceptions raised while walking the tree, for example by UriELHandler, become error text
        // instead of escaping.
        errorText = string.Format(Strings.ParsingFailed_, ex.Message);
        return;
      }

      if (!string.IsNullOrEmpty(errorText))
      {
        errorText = string.Format(Strings.ParsingFailed_, errorText);
        return;
      }
    }

    /// <summary>
    /// Check equation tree of parsing and return all pattern channels used among involved channels.
    /// </summary>
    /// <param name="channelName">Channel name, whose the equation is analyzed for pattern dependencies. Expression won't be accessed</param>
    /// <returns>List of used pattern channels</returns>
    public List<string> GetUsedPatternChannels(string channelName)
    {
      string errorText;
      bool isParsedOnce = false;
      var patternChannelsCollection = new List<string>();

      // Uses a fresh parser instead of the cached one; channelName itself is the text parsed.
      Irony.Parsing.Parser parser = new Irony.Parsing.Parser(new ExpressionGrammar());

      ParseTree tokenTree = parser.Parse(channelName);
      if (tokenTree.HasErrors())
      {
        var sb = new StringBuilder(string.Format(Strings.ParsingFailed_, "\n"));
        foreach (var error in tokenTree.ParserMessages)
        {
          sb.AppendLine(string.Format(Strings.ParsingErrCoord, error.Message, error.Location.Line, error.Location.Position));
        }

        errorText = sb.ToString();
        // Unlike Parse, syntax errors here are thrown as LabCalcException with ERR_EQ_PARSE.
        throw new Environment.Utilities.LabCalcException(errorText, ConsoleExitCode.ERR_EQ_PARSE);
      }

      // The walk both checks that channelName is a pure pattern and collects each pattern channel
      // into the list.
      this.RecursiveGetUsedPatternChannels(tokenTree.Root, ref patternChannelsCollection, ref isParsedOnce, out errorText);

      if (!string.IsNullOrEmpty(errorText))
      {
        throw new Environment.Utilities.LabCalcException(errorText, ConsoleExitCode.ERR_EQ_PARSE);
      }

      return patternChannelsCollection;
    }

    private static bool ParseChannelIdentifier(string text, out string nameSection, out string nameChannel, out string errorText)
    {
      nameSection = string.Empty;
      nameChannel = string.Empty;
      errorText = string.Empty;

      if (string.IsNullOrEmpty(text))
      {
        errorText = Strings.EmptyInput;
        return false;
      }

      // Without a separator, the method fails but still returns the whole text as nameChannel.
      if (!text.Contains(Constants.EL.Separators.SectionAndChannel))
      {
        nameChannel = text;
        errorText = string.Format(Strings.Parser_NoSeparator_, text);
        return false;
      }

      // Splits at the first separator only (count 2), so any further separators stay in the
      // channel part for ValidateEquation to judge.
      string[] m = text.Split(new char[] { Constants.EL.Separators.SectionAndChannel }, 2);

      // Do not allow any empty components section and channel
      nameSection = m[0].Trim();
      nameChannel = m[1].Trim();

      return ValidateEquation(nameSection, nameChannel, out errorText);
    }

    /// <summary>
    /// Depth-first search for a "logicalExpression" node. Once a child reports true, the loop
    /// stops, so the rest of the tree is not visited.
    /// </summary>
    private static bool IsLogical(ParseTreeNode node, bool isLogical = false)
    {
      if (node.Term.Name.Equals("logicalExpression", StringComparison.Ordinal))
      {
        return true;
      }
      foreach (var child in node.ChildNodes)
      {
        if (isLogical)
        {
          break;
        }

        // Each child starts with the default false, so the flag only carries results between
        // siblings.
        isLogical = DependencyCreator.IsLogical(child);
      }

      return isLogical;
    }

    /// <summary>
    /// Adds equation to the list unless an equal string is already there, keeping each channel
    /// once. A null list or null equation yields ParserEmptyInputParameter and nothing is added.
    /// </summary>
    private static void CheckContains(string equation, List<string> patternChannels, out string error)
    {
      error = string.Empty;
      if (patternChannels == null || equation == null)
      {
        error = Strings.ParserEmptyInputParameter;
        return;
      }

      if (!patternChannels.Contains(equation))
      {
        patternChannels.Add(equation);
      }
    }

    /// <summary>
    /// The section must be non-empty and free of the separator and both brackets. The channel must
    /// be non-empty.
    /// </summary>
    private static bool ValidateEquation(string nameSection, string nameChannel, out string errorText)
    {
      errorText = string.Empty;
      if (string.IsNullOrEmpty(nameSection))
      {
        errorText = Strings.EmptySectionName;
        return false;
      }

      if (string.IsNullOrEmpty(nameChannel))
      {
        errorText = Strings.EmptyChannelName;
        return false;
      }

      if ((nameSection.Contains(Constants.EL.Separators.SectionAndChannel)) ||
            (nameSection.Contains(Constants.EL.Symbols.OpeningSquareBracket)) ||
            (nameSection.Contains(Constants.EL.Symbols.ClosingSquareBracket)))
      {
        errorText = Strings.ParserNotValidExpression;
        return false;
      }

      // The channel part may contain the separator only together with brackets. Then '[' and ']'
      // counts must be equal and the separator count must equal the '[' count: two '[', two ']'
      // and two separators pass, while one '[' and two separators fail.
      if (nameChannel.Contains(Constants.EL.Separators.SectionAndChannel))
      {
        if (nameChannel.Contains(Constants.EL.Symbols.OpeningSquareBracket) ||
            nameChannel.Contains(Constants.EL.Symbols.ClosingSquareBracket))
        {
          int openingPos = 0;
          int closingPos = 0;
          int dotPos = 0;

          foreach (var currense in nameChannel.ToCharArray())
          {
            if (currense.Equals(Constants.EL.Symbols.OpeningSquareBracket))
            {
              openingPos += 1;
            }

            if (currense.Equals(Constants.EL.Symbols.ClosingSquareBracket))
            {
              closingPos += 1;
            }

            if (currense.Equals(Constants.EL.Separators.SectionAndChannel))
            {
              dotPos += 1;
            }
          }

          // The error names whichever bracket is in excess.
          if (openingPos != closingPos)
          {
            if (openingPos > closingPos)
            {
              errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, Constants.EL.Symbols.OpeningSquareBracket);
              return false;
            }

            if (closingPos > openingPos)
            {
              errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, Constants.EL.Symbols.ClosingSquareBracket);
              return false;
            }
          }

          if (dotPos != openingPos)
          {
            errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, Constants.EL.Separators.SectionAndChannel);
            return false;
          }
        }
        else
        {
          errorText = string.Format(Strings.Parser_MoreThanOneDelimeterInExpression_, nameChannel, Constants.EL.Separators.SectionAndChannel);
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// node is the joined token text of a pattern. It must split and validate as section plus
    /// channel, and the result is built with UriELHandler from an empty root. On failure it returns
    /// null with a formatted error.
    /// </summary>
    private string CreatePatternEquation(string node, string index, out string errors)
    {
      if (string.IsNullOrEmpty(node))
      {
        errors = string.Format(Strings.WrongSectionChannelFormat_, node, Strings.EmptyInput);
        return null;
      }

      string nameSection = string.Empty;
      string nameChannel = string.Empty;

      errors = string.Empty;
      if (!ParseChannelIdentifier(node, out nameSection, out nameChannel, out errors))
      {
        errors = string.Format(Strings.WrongSectionChannelFormat_, node, errors);
        return null;
      }

      return (string)new UriELHandler(string.Empty).AddChild(nameSection).AddChild(nameChannel);
    }

    private string CreateEquation(ParseTreeNode node, out string errors)
    {
      string nameSection = string.Empty;
      string nameChannel = string.Empty;
      string index = string.Empty;

      errors = string.Empty;

      // Only direct children are examined. A variable may sit there directly or one level down
      // inside logicalExpressionScalar or expressionByIndex, and a later variable overwrites an
      // earlier one.
      foreach (var node1 in node.ChildNodes)
      {
        switch (node1.Term.Name)
        {
          case "variable":

            if (!ParseChannelIdentifier(node1.Token.Text, out nameSection, out nameChannel, out errors))
            {
              errors = string.Format(Strings.WrongSectionChannelFormat_, node1.AstNode, errors);
              return null;
            }
            break;

          // Consists from: variable or index
          case "logicalExpressionScalar":

            foreach (var node2 in node1.ChildNodes)
            {
              switch (node2.Term.Name)
              {
                case "variable":

                  if (!ParseChannelIdentifier(node2.Token.Text, out nameSection, out nameChannel, out errors))
                  {
                    errors = string.Format(Strings.WrongSectionChannelFormat_, node1.AstNode, errors);
                    return null;
                  }

                  break;

                case "index":

                  // Add index if number is present
                  foreach (var node3 in node2.ChildNodes)
                  {
                    if (string.Equals(node3.Term.Name, "number", StringComparison.Ordinal))
                    {
                      index = node3.Token.Text;
                    }
                  }

                  // An index node must carry a number child, otherwise the whole equation fails
                  // with EmptyIndexOfSLX.
                  if (string.IsNullOrEmpty(index))
                  {
                    errors = Strings.EmptyIndexOfSLX;
                    return null;
                  }

                  break;
              }
            }
            break;

          // Consists from (i)
          case "expressionByIndex":

            foreach (var node2 in node1.ChildNodes)
            {
              switch (node2.Term.Name)
              {
                case "variable":

                  if (!ParseChannelIdentifier(node2.Token.Text, out nameSection, out nameChannel, out errors))
                  {
                    errors = string.Format(Strings.WrongSectionChannelFormat_, node1.AstNode, errors);
                    return null;
                  }

                  break;

                case "(i)":

                  // An "(i)" child marks a running index and sets the ParserConstants.Index marker
                  // instead of a number.
                  index = ParserConstants.Index;
                  break;
              }
            }
            break;
        }
      }

      return (string)new UriELHandler(string.Empty).AddChild(nameSection).AddChild(nameChannel);
    }

    private void CreatePattern(ParseTreeNode node, out string errorText)
    {
      errorText = string.Empty;

      StringBuilder sb = new StringBuilder();

      string indexEquation = string.Empty;

      // One walk does two jobs: each PatternDependentChannel identifier goes into
      // UsedPatternChannels, and the text of every other token except numbers is appended to sb.
      this.VisitPattern(node, this.UsedPatternChannels, ref indexEquation, out errorText, sb);

      if (!string.IsNullOrEmpty(errorText))
      {
        // error
        return;
      }

      string pattern_eqution = null;
      if (0 != sb.Length)
      {
        // The joined token text, with numeric indices left out, is turned into one section/channel
        // identifier.
        pattern_eqution = this.CreatePatternEquation(sb.ToString(), indexEquation, out errorText);
      }

      if (pattern_eqution == null && !string.IsNullOrEmpty(errorText))
      {
        // error
        return;
      }

      // The pattern identifier is added to UsedChannels only once.
      if (this.UsedChannels.Contains(pattern_eqution))
      {
        return;
      }

      this.UsedChannels.Add(pattern_eqution);
    }

    private void VisitPattern(
      ParseTreeNode node, List<string> patternChannels,
      ref string indexEquation,
      out string errorText,
      StringBuilder sb = null)
    {
      // Each call resets errorText, so only the error of the node or child that failed reaches the
      // caller.
      errorText = string.Empty;
      if (null != node)
      {
        string term = node.Term.Name;

        // The node itself is handled first; its children are always walked afterwards, including
        // those of PatternDependentChannel, index and "(i)" nodes.
        switch (term)
        {
          case "PatternDependentChannel":

            string patternEquation = this.CreateEquation(node, out errorText);

            if (patternEquation == null && !string.IsNullOrEmpty(errorText))
            {
              // error
              return;
            }

            // Duplicates are skipped, so each pattern channel appears once in patternChannels.
            CheckContains(patternEquation, patternChannels, out errorText);

            if (!string.IsNullOrEmpty(errorText))
            {
              // error
              return;
            }

            break;

          case "index":

            // 2.0->	( _index(A.S1.ampl, 20) - _index(A.S1.ampl, 0) ) / 20

            // Add index if number is present
            foreach (var node3 in node.ChildNodes)
            {
              if (string.Equals(node3.Term.Name, "number", StringComparison.Ordinal))
              {
                indexEquation = node3.Token.Text;
              }
            }

            // An index without a number fails only if no earlier index in the same walk has set
            // indexEquation, since the value is shared by ref.
            if (string.IsNullOrEmpty(indexEquation))
            {
              errorText = Strings.EmptyIndexOfSLX;
            }

            break;

          case "(i)":

            // 3-> _index( A.S1.[@0].ampl-[@0].offs, (i) ) / 19
            indexEquation = ParserConstants.Index;

            break;

          default:

            // Only leaf tokens contribute text, trimmed of spaces. Numbers are left out so indices
            // do not end up inside the identifier.
            if (null != node.Token && sb != null)
            {
              if (node.Term.Name != "number")
              {
                sb.Append(node.Token.Text.Trim());
              }
            }

            break;
        }

        foreach (var childNode in node.ChildNodes)
        {
          // The first child that reports an error stops the walk of the remaining siblings.
          this.VisitPattern(childNode, patternChannels, ref indexEquation, out errorText, sb);

          if (!string.IsNullOrEmpty(errorText))
          {
            // error
            return;
          }
        }
      }
    }

    private void VisitLogicalExpression(ParseTreeNode node, out string errorText, Function parentNodeFunction = null)
    {
      errorText = string.Empty;
      if (null != node)
      {
        string term = node.Term.Name;

        // Every "equation" node in a condition becomes a channel. Its children are still walked,
        // so nested equations are collected too.
        if (term == "equation")
        {
          var chParent = CreateEquation(node, out errorText);

          // The walk stops only when no identifier came back and an error was set.
          if (chParent == null && !string.IsNullOrEmpty(errorText))
          {
            // error
            return;
          }

          CheckContains(chParent, this.UsedChannels, out errorText);

          if (!string.IsNullOrEmpty(errorText))
          {
            // error
            return;
          }
        }

        foreach (var childNode in node.ChildNodes)
        {
          this.VisitLogicalExpression(childNode, out errorText, parentNodeFunction);

          if (!string.IsNullOrEmpty(errorText))
          {
            // errors
            return;
          }
        }
      }
    }

    private void VisitEquation(ParseTreeNode node, out string errorText, Function parentNodeFunction = null)
    {
      errorText = string.Empty;
      if (null != node)
      {
        string term = node.Term.Name;

        switch (term)
        {
          // CreatePattern adds the pattern identifier, and the node's children are still walked
          // below.
          case "Pattern":

            this.CreatePattern(node, out errorText);

            if (!string.IsNullOrEmpty(errorText))
            {
              // errors
              return;
            }

            break;

          case "equation":

            var chParent = CreateEquation(node, out errorText);

            // Stricter than the logical walk: an empty identifier also stops here. With no error
            // text, only this subtree is skipped and the parse does not fail.
            if (string.IsNullOrEmpty(chParent) || !string.IsNullOrEmpty(errorText))
            {
              // error
              return;
            }

            CheckContains(chParent, this.UsedChannels, out errorText);

            if (!string.IsNullOrEmpty(errorText))
            {
              // error
              return;
            }

            break;
        }

        foreach (var childNode in node.ChildNodes)
        {
          this.VisitEquation(childNode, out errorText, parentNodeFunction);

          if (!string.IsNullOrEmpty(errorText))
          {
            // errors
            return;
          }
        }
      }
    }

    /// <summary>
    /// Checks that the tree of a channel name holds only patterns, collecting pattern channels on
    /// the way. Any disallowed node anywhere fails the whole name.
    /// </summary>
    private void RecursiveGetUsedPatternChannels(ParseTreeNode node, ref List<string> patternChannelsCollection, ref bool isParsedOnce, out string errorText)
    {
      errorText = string.Empty;
      if (null == node)
      {
        errorText = Strings.ParserEmptyInputParameter;
      }

      if (null == patternChannelsCollection)
      {
        errorText = Strings.ParserEmptyInputParameter;
      }

      // Reset on every call, so index text found in one Pattern node does not carry into another.
      string indEquation = string.Empty;

      if (null != node)
      {
        string term = node.Term.Name;
        switch (term)
        {
          case "Pattern":

            // 1. Build pattern equation from the pattern channel
            var patternEquation = new StringBuilder();

            // 2. Build index equation from the pattern channel
            this.VisitPattern(node, patternChannelsCollection, ref indEquation, out errorText, patternEquation);

            if (!string.IsNullOrEmpty(errorText))
            {
              return;
            }

            // The joined pattern text must validate as section plus channel; the split names
            // themselves are not kept.
            if (!ParseChannelIdentifier(patternEquation.ToString(), out string nameSection, out string nameChannel, out errorText))
            {
              return;
            }

            break;

          // simple and binary expressions cannot content a group of channels 
          case "logicalExpression":
          case "binaryExpression":

            // These expressions are accepted only as single-child wrappers, because an operation
            // between several operands cannot name a group of channels.
            if (node.ChildNodes.Count > 1)
            {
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

            // Functions, literals, default/else branches and constant arrays can never be part of
            // a channel name.
            errorText = Strings.ParserInvalidChannelName;
            return;
        }

        foreach (var childNode in node.ChildNodes)
        {
          this.RecursiveGetUsedPatternChannels(childNode, ref patternChannelsCollection, ref isParsedOnce, out errorText);

          if (!string.IsNullOrEmpty(errorText))
          {
            return;
          }
        }
      }
    }
  }
}
