/*
 * Finds, renames and deletes hashtags, meaning a '#' followed by word characters, in equation
 * text. Parse reports each distinct tag and the position of every occurrence. The rename and
 * delete helpers turn tag lists into a map of replacements, which ReplaceTags applies one regular
 * expression at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Finds Hashtags #.._.. in any text
    /// </summary>
    public static class HashtagParser
    {
        /// <summary>
        ///  Regular expression pattern finds hastags in any equation text.
        /// <para>Example:</para>
        /// <para>sqrt(i) * 3 + #_125 calc equation _calc</para>
        /// <para>Found hash tag is:</para>
        /// <para>_125</para>
        /// </summary>
        public static string Parse(string parsingText, out string[] foundHashTags, out Tuple<int, int>[] positions)
        {
            // Hash tag
            // https://stackoverflow.com/questions/10488692/regex-to-find-a-hashtag-that-is-case-insensitive
            var pattern = @"(?<=#)\w+";

            // Tags compare case-insensitively here, so "#X1" and "#x1" give one tag, while
            // positionMap keeps both occurrences.
            var uniqueHashTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var positionMap = new List<Tuple<int, int>>();
            // The out arrays get empty arrays before any early return, so callers never receive
            // null.
            foundHashTags = uniqueHashTags.ToArray();
            positions = positionMap.ToArray();
            if (string.IsNullOrWhiteSpace(parsingText))
            {
                return string.Empty;
            }
            try
            {
                // Get all matches of hashtags.
                var matches = Regex.Matches(parsingText, pattern, RegexOptions.CultureInvariant);
                foreach (Match item in matches)
                {
                    uniqueHashTags.Add(item.Value);
                    // Each position is the index just after the '#' and the tag length without it:
                    // in "a #X1 + #x1" the positions are (3,2) and (9,2).
                    positionMap.Add(new Tuple<int, int>(item.Index, item.Value.Length));
                }
                foundHashTags = uniqueHashTags.ToArray();
                positions = positionMap.ToArray();
            }
            catch (Exception exc)
            {
                // Errors come back as text with the method name in front, not as exceptions.
                return "HashtagParser.Parse: " + exc.Message;
            }
            return string.Empty;
        }


        public static string RenameTagsWithNewTag(
            string parsingText,
            List<string> tagsToRename,
            string renameToNewTag,
            out bool isRenamed)
        {
            // An empty new tag leaves the text untouched and reports no rename.
            if (string.IsNullOrEmpty(renameToNewTag))
            {
                isRenamed = false;
                return parsingText;
            }
            var replacementMap = new Dictionary<string, string>();
            var newTag = "#" + renameToNewTag;
            foreach (var tag in tagsToRename ?? new List<string>())
            {
                // Dictionary.Add throws if the same tag is listed twice.
                replacementMap.Add(tag, newTag);
            }
            return ReplaceTags(parsingText, replacementMap, out isRenamed);
        }

        public static string DeleteTags(
            string parsingText,
            List<string> tagsToDelete,
            bool deleteHashCharsOnly,
            out bool isDeleted)
        {
            var replacementMap = new Dictionary<string, string>();
            foreach (var tag in tagsToDelete ?? new List<string>())
            {
                // With deleteHashCharsOnly the tag is replaced by its bare name, so "#abc" becomes
                // "abc"; otherwise the whole "#abc" is removed.
                replacementMap.Add(tag, deleteHashCharsOnly ? tag : string.Empty);
            }
            return ReplaceTags(parsingText, replacementMap, out isDeleted);
        }

        public static string ReplaceTags(
            string parsingText,
            Dictionary<string, string> tagsToReplace,
            out bool isReplaced)
        {
            string resultText = parsingText;
            isReplaced = false;
            if (string.IsNullOrEmpty(parsingText) ||
                tagsToReplace == null ||
                tagsToReplace.Count == 0)
            {
                return resultText;
            }

            foreach (var replacementPair in tagsToReplace)
            {
                // The \b stops "#ab" from matching inside "#abc", and the match ignores case.
                // Pairs run in sequence on the growing result, so text produced by one pair can be
                // matched by a later pair.
                string pattern = string.Format(@"#{0}\b", replacementPair.Key);
                resultText = Regex.Replace(
                    resultText,
                    pattern,
                    replacementPair.Value,
                    RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            }
            // The comparison ignores case, so a change that only alters letter case, such as
            // "#abc" renamed to "#ABC", reports false.
            isReplaced = !(parsingText.Equals(resultText, StringComparison.OrdinalIgnoreCase));
            return resultText;
        }
    }
}
