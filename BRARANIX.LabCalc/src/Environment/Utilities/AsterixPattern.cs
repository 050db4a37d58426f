/*
 * Matches strings against a list of wildcard patterns in which '*' stands for any run of
 * characters, including none. The constructor splits the input on ';' into patterns and each
 * pattern on '*' into literal pieces, keeping them in _allPatterns. Match then accepts a value as
 * soon as any one pattern fits, and accepts every value when no patterns were given.
 */
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Describes class of simple template matching by one symbol - *
    /// </summary>
    public class AsterixPattern
    {
        /// <summary>
        /// Each entry holds one pattern's literal pieces in order: the first must start the value,
        /// the last must end it, and those between must appear in order in the middle. A pattern
        /// without '*' is a single piece.
        /// </summary>
        private List<string[]> _allPatterns;

        private AsterixPattern()
        { }

        /// <summary>
        /// Ctor for the class
        /// </summary>
        /// <param name="inputString"></param>
        public AsterixPattern(string inputString)
        {
            _allPatterns = new List<string[]>();

            // Null or empty input leaves the list empty, so Match accepts every value.
            if (String.IsNullOrEmpty(inputString))
            {
                return;
            }

            // patterns are delimited by ';'
            string[] tmpPatterns = inputString.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            if (tmpPatterns == null || tmpPatterns.Length < 1)
            {
                return;
            }

            foreach (string tmpAsterixPattern in tmpPatterns)
            {
                // Split keeps empty pieces: "*.txt" gives ["", ".txt"] and "*" gives ["", ""].
                // Such patterns match any value that fits the other pieces, since every string
                // starts and ends with the empty string.
                string[] tmpPartOfPattern = tmpAsterixPattern.Split(new char[] { '*' }, System.StringSplitOptions.None);

                if (tmpPartOfPattern.Length>0)
                {
                    _allPatterns.Add(tmpPartOfPattern);
                }
            }
        }

        /// <summary>
        /// Match patterns from ctor with incoming string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Match(string value)
        {
            if (_allPatterns == null || _allPatterns.Count < 1)
            {
                // no patterns - all strings are match
                return true;
            }

            // A null value is matched as the empty string, so only patterns whose pieces are all
            // empty, such as "*", can accept it.
            if (value == null)
            {
                value = string.Empty;
            }

            foreach (var tmpPattern in _allPatterns)
            {
                bool returnValue = true;

                if (tmpPattern == null || tmpPattern.Length < 1)
                {
                    return true;
                }

                // A pattern with no '*' needs an exact, case-sensitive ordinal match of the whole
                // value.
                if (tmpPattern.Length == 1)
                {
                    if (tmpPattern[0].Equals(value) == true)
                    {
                        return true;
                    }

                    continue;
                }

                // check start and end
                string _endStr = tmpPattern[tmpPattern.Length - 1];

                if (value.StartsWith(tmpPattern[0]) && value.EndsWith(_endStr))
                {
                    // check middle
                    int valueScanIdx = tmpPattern[0].Length;
                    // This is the index where the suffix begins, and middle pieces must end at or
                    // before it. Example: value "abxc" with pattern "a*b*c" gives a scan start of
                    // 1 and a limit of 3.
                    int valueScanLimit = value.Length - _endStr.Length;

                    // check simple case first
                    if (tmpPattern.Length == 2)
                    {
                        // With no middle pieces, the prefix and suffix must not overlap. Pattern
                        // "a*a" against value "a" has start 1 and limit 0, so it is rejected,
                        // while "a*b" against "ab" has start 1 and limit 1, so it passes.
                        if (valueScanIdx > valueScanLimit)
                        {
                            continue;
                        }
                    }

                    for (int pattIdx = 1; pattIdx <= (tmpPattern.Length - 2); pattIdx++)
                    {
                        string pat = tmpPattern[pattIdx];

                        // Empty middle pieces come from consecutive asterisks, as in "a**b", and
                        // need nothing matched.
                        if (string.IsNullOrEmpty(pat))
                        {
                            continue;
                        }

                        // Each middle piece is taken at its leftmost occurrence after the previous
                        // one. For "abxc" and "a*b*c", "b" is found at 1, which moves the scan to
                        // 2; that is within the limit of 3, so the value matches.
                        int idx = value.IndexOf(pat, valueScanIdx);
                        if (idx < 0)
                        {
                            returnValue = false;
                            break;
                        }

                        valueScanIdx = idx + pat.Length;
                        if (valueScanIdx > valueScanLimit)
                        {
                            // A middle piece running into the suffix area rejects this pattern
                            // but still tries the remaining ones.
                            returnValue = false;
                            break;
                        }
                    }

                    if (returnValue == true)
                    {
                        return true;
                    }
                }
            }

            // No pattern accepted the value.
            return false;
        }
    }
}
