/*
 * Converts text between raw and escaped single-line forms: ToSpecialSymbols swaps '=', ',', quotes
 * and line breaks for entity tokens that FromSpecialSymbols turns back, while the other methods
 * double quotes or build a multi-line string literal.
 */
using BRARANIX.LabCalc.Environment.Settings;
using System.Linq;

namespace BRARANIX.LabCalc.Environment.Utilities
{
	public class SpecialSymbols
	{
		#region Standart symbols

		public static string ToSpecialSymbols(string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			// The \r characters are dropped and each \n becomes &entr2;, so FromSpecialSymbols
			// restores every line break as \r\n; tabs become four spaces and are not restored.
			return AsSingleLine(input
				.Replace("=", "&equal;")
				.Replace(",", "&coma;")
				.Replace("\"", "&apos;")
				.Replace("\r", "")
				.Replace("\n", "&entr2;")
				.Replace("\t", "    "));
		}

		public static string QuoteToDoubluQuote (string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			return AsSingleLine(input.Replace("\"", "\"\""));
		}

		public static string ConvertMultilineToSingleline(string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return "\"\"";

			var sourceTemp = input;
			var bokTerms = BRARANIX.LabCalc.Environment.Settings.Constants.Compiler.ReplacingSymbols;
			foreach (var term in bokTerms)
			{
				if (term != '"')
					sourceTemp = sourceTemp.Replace(term, '"');
			}
			input = sourceTemp.Replace("\"", "\"\"");

			// Splitting on \r and \n with empty entries removed drops blank lines, so "a\r\n\r\nb"
			// gives "a" + System.Environment.NewLine + _, then a line break and "b".
			var lines = input.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
			// proc string join end return string with \r\n and \"
			var temp = string.Join("\" + System.Environment.NewLine + _\r\n\"", lines);

			return "\""+ temp +"\"";
		}

        public static string FromSpecialSymbols(string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return string.Empty;

			return input
				.Replace("&equal;", "=")
				.Replace("&coma;", ",")
				.Replace("&apos;", "\"")
				.Replace("&entr2;", "\r\n");
		}

		#endregion
		
		#region Business case

		/// <summary>
		/// Converts text to single line by replacing "\r\n" to " "
		/// </summary>
		public static string AsSingleLine(string source)
		{
			if (string.IsNullOrWhiteSpace(source))
				return string.Empty;

			// Blank lines vanish as well, so "a\r\n\r\nb" becomes "a b".
			var temp = source.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

			return string.Join(" ", temp);
		}
		#endregion
	}
}
