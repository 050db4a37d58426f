/*
 * Parses a stencil text into a header of placeholder declarations and a body, and fills that body
 * on request. The constructor reads header lines up to the first blank line and takes each one
 * starting with "%" as a placeholder with its flags. The remaining lines become the body, joined
 * with "\r\n". FillContent takes each placeholder's value from the parent CodeStencils' Variables
 * or, failing that, from the stencil of the same name. That stencil fills itself in turn through
 * the parent's indexer, and the parent's FillRecursiveStepCount is shared by all of these nested
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Compiler
{
  /// <summary>
  ///		Трафарет
  /// </summary>
  internal class StencilBody
  {
    /// <summary>
    ///		Тело трафарета без выделения внутри участка для автоматическлго заполнения
    /// </summary>
    internal String Body = String.Empty;
    /// <summary>
    ///		Используемые в трафарете переменные
    /// </summary>
    internal List<VariableInfo> UsedVariables = new List<VariableInfo>();

    /// <summary>
    ///		Параметры плейсхолдера
    /// </summary>
    public class VariableInfo
    {
      /// <summary>
      /// Set by the &lt;inline&gt; tag: the value goes into the line whole, even if it spans
      /// several lines, instead of the line being repeated once per value line.
      /// </summary>
      public bool Inline;
      /// <summary>
      /// Set by &lt;removeempty&gt;: when the value is null or whitespace, every body line
      /// containing the placeholder is dropped.
      /// </summary>
      public bool IsRemoveEmpty;
      /// <summary>
      /// Set by &lt;quotesifempty&gt;: a null or whitespace value becomes a pair of double quotes,
      /// and this runs before the removeempty check, so with both tags the line is kept.
      /// </summary>
      public bool IsQuotesIfEmpty;
      /// <summary>
      /// Includes both percent signs, e.g. "%ChannelName%", and is matched literally in body lines.
      /// </summary>
      public string Name = string.Empty;
    }

    private readonly bool RemoveLinesWithTextStencil;

    /// <summary>
    ///		Префикс имени переменной в трафарете
    /// </summary>
    internal const String SingleLinePrefix = "%";

    /// <summary>
    ///		Создать объект Трафарет - из строки
    /// </summary>
    private StencilBody() { }

    public StencilBody(string body)
    {
      // A null or whitespace text leaves an empty body and no placeholders, so FillContent returns
      // an empty string.
      if (String.IsNullOrWhiteSpace(body)) return;

      // Lines are split on "\r\n" and on Environment.NewLine, which is "\n" under Mono on Linux
      // (the stencil files have LF line ends). A file with other line ends reads as one line and
      // fails the header check below.
      var linesFull = body.Split(new [] { "\r\n", System.Environment.NewLine}, StringSplitOptions.None);
      if (linesFull == null || linesFull.Length < 2)
      {
        throw new Exception(BRARANIX.LabCalc.Environment.Localizaton.Strings.Stencil_is_so_short_No_header_found);
      }
      var data = new StringBuilder();
      bool header = true;
      for (int i = 0; i < linesFull.Length; i++)
      {
        var line = linesFull[i];
        // Header lines that are neither blank nor start with "%" are skipped as free text.
        if (header)
        {
          if (String.IsNullOrWhiteSpace(line))
          {
           // Header end
            header = false;
          }
          else if (line.StartsWith("%"))
          {
            // Finds the closing "%": for "%ChannelName% <inline>" it is at 12, so the name taken
            // is "%ChannelName%". A result of 1 means the line starts with "%%".
            int posAfterVariableName = line.IndexOf(line[0], 1);
            if (posAfterVariableName < 0)
            {
              throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Stencil_Cannot_find_end_of_the_variable_name, line));
            }
            if (posAfterVariableName == 1)
            {
              throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Stencil_The_name_of_the_variable_is_empty, line));
            }
            var varName = line.Substring(0, posAfterVariableName + 1);
            var inline = line.Contains("<inline>");
            var retmpty = line.Contains("<removeempty>");
            var empty=line.Contains("<quotesifempty>");
            UsedVariables.Add(new VariableInfo { Name = varName, Inline = inline, IsRemoveEmpty = retmpty, IsQuotesIfEmpty=empty });
          }

        }
        else
        {
          data.Append(line);
          // No line break is added after the last line, so the body does not end with a newline.
          // The body uses "\r\n", as the filled output does, whatever Environment.NewLine is.
          if(i < linesFull.Length-1)data.Append("\r\n");
        }
      }
      // No blank line means the header never ended; no body after it leaves nothing to fill.
      if (header || data.Length == 0)
      {
        throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Stencil_The_Stancil_has_no_body_after_parsing, body));
      }
      Body = data.ToString();
    }
    /// <summary>
    ///     Получить тело трафарета с заполненными(заменными) переменными
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return Body;
    }
    /// <summary>
    ///		Запонить заполнитель заготовку данными
    /// </summary>
    /// <returns></returns>
    public string FillContent(CodeStencils parent)
    {
      // The counter rises on entry and falls on each successful return, so it measures how deeply
      // stencils are nested, not how many were filled; it is reset before throwing so later fills
      // start from zero.
      parent.FillRecursiveStepCount++;
      if (CodeStencils.MaxCountRecursiveStepBeforeException < parent.FillRecursiveStepCount)
      {
        var prev = parent.FillRecursiveStepCount;
        parent.FillRecursiveStepCount = 0;
        throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Compiler_A_lot_of_recursive_calls_to_build_a_stencil_body, prev));
      }
      // A stencil without placeholders is returned as is, skipping the removal of "' stencil"
      // lines done at the end.
      if(UsedVariables==null||UsedVariables.Count==0)
      {
        parent.FillRecursiveStepCount--;
        return Body;
      }

      string[] lines = Body.Split(new[] { "\r\n", System.Environment.NewLine }, StringSplitOptions.None);
      if (lines == null || lines.Length==0) return String.Empty;

      // Placeholders are handled in header order, each on the lines left by the ones before, so a
      // value containing a later placeholder's name gets filled too.
      foreach (var placeHolderVariables in UsedVariables)
      {
       
        String replacementValue;
        // A variable wins over a stencil of the same name.
        if (parent.Variables.ContainsKey(placeHolderVariables.Name))
        {
          replacementValue = parent.Variables[placeHolderVariables.Name];
        }
        else
        {
          if (!parent.ExistsStencil(placeHolderVariables.Name))
          {
            throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Variable0doesnotexistsstencilscannotbuildbody1, placeHolderVariables.Name, Body));
          }
          replacementValue = parent[placeHolderVariables.Name];
        }
        if (replacementValue == null) replacementValue = String.Empty;
        String[] asPlaceholder = null;
        if (placeHolderVariables.IsQuotesIfEmpty && string.IsNullOrWhiteSpace(replacementValue))
        {
          replacementValue = @"""""";
        }
        if (placeHolderVariables.IsRemoveEmpty&&string.IsNullOrWhiteSpace(replacementValue))
        {
        
          var newLines = new List<string>();
          for (int i = 0; i < lines.Length; i++)
          {
            var line = lines[i];
            if (!line.Contains(placeHolderVariables.Name))
            {
              newLines.Add(line);
            }
          }
          lines = newLines.ToArray();
        }
        else 
        {
          if (placeHolderVariables.Inline)
          {
            asPlaceholder = new[] { replacementValue };
          }
          else
          {
            // The value "a\r\nb" on the line "  x = %V%" yields "  x = a\r\n  x = b", repeating
            // the line's indentation for each part.
            asPlaceholder = replacementValue.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
          }
     
            for (int i = 0; i < lines.Length; i++)
            {
              var line = lines[i];
              if (line.Contains(placeHolderVariables.Name))
              {
                var stringBuilder = new StringBuilder();
                foreach (var pl in asPlaceholder)
                {
                  if(stringBuilder.Length>0)
                    stringBuilder.Append("\r\n");
                  var stringLine = line.Replace(placeHolderVariables.Name, pl);
                  stringBuilder.Append(stringLine);
                }
                // The element now holds several lines joined by "\r\n"; later placeholders treat
                // it as one line, so a multi-line value for them repeats the whole block.
                lines[i] = stringBuilder.ToString();
              }
            }
        }
      }
     parent.FillRecursiveStepCount--;
      if (parent.FillRecursiveStepCount < 0)
      {
        parent.FillRecursiveStepCount = 0;
          throw new Exception(BRARANIX.LabCalc.Environment.Localizaton.Strings.Compiler_Too_many_returns_from_recursive_calls_when_building_a_body);
      }
      var source = new List<String>();
      for (int i = 0; i < lines.Length; i++)
      {
        var line = lines[i];
        // Lines containing "' stencil" are stripped after all substitution, including ones brought
        // in by values, and the joined result has no trailing line break.
        if (!line.Contains("' stencil")) source.Add(line);
      }
      return String.Join("\r\n",source);
    }
  }
}
