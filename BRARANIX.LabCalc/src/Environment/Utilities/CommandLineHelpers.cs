/*
 * Turns command-line input into key/value dictionaries and validates option values for console
 * kernels. There are two parsers. One works over the argument array and groups tokens under the
 * preceding "-" key; the other scans a raw command-line string character by character and can take
 * its first token as the program path. The validators print a localized message through the
 * kernel, log it as an error and return a ConsoleExitCode, with NoError meaning the value is
 * usable. CheckParamValueEmpty reads the parsed arguments from Core.Instance to tell a missing
 * option from one given without a value.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace BRARANIX.LabCalc.Environment.Utilities
{
    public static class CommandLineHelpers
    {
        /// <summary>
        /// This splits the command line into its key-value pairs.
        /// </summary>
        /// <param name="raw">The raw command line arguments.</param>
        /// <param name="ignoreCase">Whether or not to ignore case for keys.</param>
        /// <returns>A dictionary of key-value pairs of the arguments.</returns>
        public static Dictionary<string, string> BreakCommandLine(this string[] raw, bool ignoreCase = true)
        {
            // Key comparison follows ignoreCase, which also governs the duplicate check: with the
            // default, "-A" and "-a" count as the same option.
            Dictionary<string, string> ret = new Dictionary<string, string>(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);

            if (raw.Length == 0)
            {
                return ret;
            }

            string currKey = "";

            System.Collections.IEnumerator itr = raw.GetEnumerator();
            // Length was checked above, so the first MoveNext always lands on an element and the
            // do-while can read Current straight away.
            itr.MoveNext();

            do
            {
                string currRaw = (string)itr.Current;
                if (!String.IsNullOrWhiteSpace(currRaw) && currRaw.StartsWith("-"))
                {
                    currKey = currRaw;
                    if (ret.ContainsKey(currKey))
                    {
                        throw new LabCalcException(string.Format(Strings.ParameterIsSpecifiedMoreThanOnce_, currKey), ConsoleExitCode.ParameterIsSpecifiedMoreThanOnce);
                    }
                    else
                    {
                        // Add a blank value for now, because we don't know if it has a Value or not
                        ret.Add(currKey, String.Empty);
                    }
                }
                else
                {
                    // is continuation of a value so add it to the currValue if it is assigned.
                    if (!ret.ContainsKey(currKey))
                    {
                        // Tokens before any option are collected under the empty key "".
                        // Consecutive tokens after one key are concatenated without separators, so
                        // "-f a b" gives "ab".
                        ret.Add(currKey, String.Empty);
                    }

                    // The key is matched ordinally against the raw token, so only the exact
                    // spelling "-udb" gets quoting. Each of its tokens is quoted on its own, so
                    // "-udb a b" gives "\"a\"\"b\"".
                    if (string.Equals(currKey, "-udb"))
                    {
                        currRaw = NormalizeUdb(currRaw);
                    }

                    ret[currKey] += currRaw;
                }
            } while (itr.MoveNext());

            return ret;
        }

        private static string NormalizeUdb(string udb)
        {
            // Adds a double quote at either end that lacks one. A lone quote character already
            // starts and ends with one, so it is returned unchanged.
            string normalized = udb;

            if (!normalized.StartsWith("\""))
            {
                normalized = "\"" + normalized;
            }

            if (!normalized.EndsWith("\""))
            {
                normalized = normalized + "\"";
            }

            return normalized;
        }

        /// <summary>
        /// This splits the command line into its key-value pairs.
        /// </summary>
        /// <param name="raw">The raw command line (use Environment.CommandLine in a console app).</param>
        /// <param name="ignoreCase">Whether or not to ignore case for keys.</param>
        /// <param name="withoutFirsKey">true if the app path is file name</param>
        /// <returns>A dictionary of key-value pairs of the arguments.</returns>
        public static Dictionary<string, string> BreakCommandLine(this string raw, bool ignoreCase = true, bool withoutFirsKey = false)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);

            if (String.IsNullOrEmpty(raw))
            {
                return ret;
            }

            StringBuilder cmdLine = new StringBuilder(raw);
            string key = String.Empty;
            string value = String.Empty;

            // The loop runs one position past the end, where c stays a space, so a pending key is
            // flushed.
            for (int i = 0; i < cmdLine.Length + 1; i++)
            {
                char c = ' ';

                if (i < cmdLine.Length)
                {
                    c = cmdLine[i];
                }

                // Until a non-blank first token has been read, that token is treated as the
                // program path and stored as a key with an empty value. The path may be quoted to
                // hold spaces, and the quotes are removed. Example: "app.exe -a 1" gives
                // {"app.exe": "", "-a": "1"}.
                if (!withoutFirsKey)
                {
                    // Check for first quotation
                    if (c != '\"')
                    {
                        key += c.ToString();
                        i++;
                        if (i >= cmdLine.Length)
                        {
                            break;
                        }

                        c = cmdLine[i];
                    }

                    if (c == '\"')
                    {
                        do
                        {
                            key += c.ToString();
                            i++;
                            if (i >= cmdLine.Length)
                            {
                                break;
                            }

                            c = cmdLine[i];
                        } while (c != '\"');

                        key += c.ToString();

                        i++;

                        if (i < cmdLine.Length)
                        {
                            c = cmdLine[i];
                        }
                    }
                    else
                    {
                        do
                        {
                            key += c.ToString();
                            i++;
                            if (i >= cmdLine.Length)
                            {
                                break;
                            }

                            c = cmdLine[i];
                        } while (c != ' ');
                    }

                    if (!String.IsNullOrWhiteSpace(key))
                    {
                        withoutFirsKey = true;
                    }
                }

                // Text outside options is not kept: words that are neither an option nor the first
                // word after one are dropped.
                if (c == ' ')
                {
                    if (key != " ")
                    {
                        if (key.Length > 2 && key[0] == '"' && key[key.Length - 1] == '"')
                        {
                            key = key.Substring(1, key.Length - 2);
                        }

                        if (value.Length > 2 && value[0] == '"' && value[value.Length - 2] == '"')
                        {
                            value = value.Substring(1, value.Length-3);
                        }

                        if (!string.IsNullOrWhiteSpace(key))
                        {
                            key = key.Trim(' ');
                            ret[key] = value;
                            key = String.Empty;
                            value = String.Empty;
                        }
                        else
                        {
                            key = String.Empty;
                            value = String.Empty;
                        }
                    }
                }

                if (c == '-')
                {
                    // A pending key left from the first token is stored with an empty value before
                    // the new option starts.
                    if (!String.IsNullOrWhiteSpace(key))
                    {
                        key = key.Trim(' ');
                        ret[key] = String.Empty;
                    }

                    key = String.Empty;
                    key += c.ToString();
                    i++;

                    if (i < cmdLine.Length)
                    {
                        c = cmdLine[i];
                    }

                    // The option name runs to the next space. After blanks are skipped, one word
                    // is taken as its value; a quoted value may contain spaces and dashes, and its
                    // quotes are removed below.
                    while (c != ' ' && i < cmdLine.Length)
                    {
                        key += c.ToString();
                        i++;
                        if (i < cmdLine.Length)
                        {
                            c = cmdLine[i];
                        }
                    }

                    // skip empty space
                    while (c == ' ' || c == '\t')
                    {
                        i++;
                        if (i >= cmdLine.Length)
                        {
                            break;
                        }

                        c = cmdLine[i];
                    }

                    while (c != ' ' && i < cmdLine.Length)
                    {
                        // handle quoted value which may contain spaces, e.g. a file path
                        if (c == '"')
                        {
                            do
                            {
                                value += c.ToString();
                                i++;
                                if (i >= cmdLine.Length)
                                {
                                    break;
                                }

                                c = cmdLine[i];
                            } while (c != '"');
                        }

                        // A dash ends the value, and the index steps back so the outer loop starts
                        // a new option there. So "-a -b" gives "-a" an empty value, and a negative
                        // number after an option is read as an option itself.
                        if (c == '-')
                        {
                            i--;
                            break;
                        }

                        value += c.ToString();
                        i++;
                        if (i < cmdLine.Length)
                        {
                            c = cmdLine[i];
                        }
                    }

                    key.Trim(' ');

                    if (key.Length > 2 && key[0] == '"' && key[key.Length - 2] == '"')
                    {
                        key = key.Substring(1, key.Length - 3);
                    }

                    if (value.Length > 2 && value[0] == '"' && value[value.Length - 1] == '"')
                    {
                        value = value.Substring(1, value.Length - 2);
                    }

                    // Assignment through the indexer means a repeated option keeps its last value,
                    // without the duplicate error the array overload raises.
                    ret[key] = value;
                    key = String.Empty;
                    value = String.Empty;
                }
            }

            return ret;
        }

        public static ConsoleExitCode CheckParamValueEmpty(this KernelBase kernel, string paramName, string value)
        {
            // A blank value is reported as a missing option, unless the parsed command line
            // contains paramName. In that case it is an option given without a value and gets its
            // own message and exit code.
            if (string.IsNullOrWhiteSpace(value))
            {
                ConsoleExitCode tmpExitCode = ConsoleExitCode.RequiredOptionIsMissing;
                string _message = string.Format(Strings.RequiredOptionMissing_, paramName);

                if (Core.Instance.ApplicationSettings.CommandLineArguments.ContainsKey(paramName))
                {
                    _message = string.Format(Strings.OptionWithoutValue_, paramName);
                    tmpExitCode = ConsoleExitCode.CommandLineOptionWithoutValue;
                }

                kernel.OutputToConsole(_message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
                return tmpExitCode;
            }

            return ConsoleExitCode.NoError;
        }

        public static ConsoleExitCode TryGetIntValueFromParam(this KernelBase kernel, string paramName, string paramValue, out int value)
        {
            // On failure, value is 0 and WrongOptionValue is returned after the message is printed
            // and logged.
            if (!int.TryParse(paramValue, out value))
            {
                string _message = string.Format(Strings.IncorrectOption1Value0, paramValue, paramName);
                kernel.OutputToConsole(_message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
                return ConsoleExitCode.WrongOptionValue;
            }
            return ConsoleExitCode.NoError;
        }

        /// <summary>
        /// Returns an error text, or an empty string on success. Null is an error, but blank input
        /// succeeds with an empty values array. Otherwise the text must be in parentheses, and the
        /// only accepted contents are "-1" and "-1,1", both giving [-1, 1]; "(3)" and "(-1,2)"
        /// fail. Non-numeric parts, more than two parts or a missing part fail through the caught
        /// conversion or index exceptions.
        /// </summary>
        public static string TryGetSliceDescriptorValuesFromParam(string paramValue, out int[] values)
        {
            int index;
            values = new int[0];
            var tmpValues = new int[0];

            if (paramValue == null)
            {
                return Strings.WrongSliceValues;
            }

            if (string.IsNullOrWhiteSpace(paramValue))
            {
                return string.Empty;
            }

            if (paramValue.StartsWith("(") && paramValue.EndsWith(")"))
            {
                // Trims every leading '(' and trailing ')' character, so "((-1))" is also
                // unwrapped.
                paramValue = paramValue.TrimStart("(".ToCharArray()[0]).TrimEnd(")".ToCharArray()[0]);
            }
            else
                return Strings.WrongSliceValues;

            if (paramValue.Contains(","))
            {
                tmpValues = new int[2];
                index = -1;

                try { paramValue.Split(',').ToList().ForEach(v => tmpValues[++index] = Convert.ToInt32(v)); }
                catch { return Strings.WrongSliceValues; }
                if (tmpValues[1] <= 0) { return Strings.WrongSliceValues; }
                if (tmpValues[0] != -1 || tmpValues[1] != 1) { return Strings.WrongSliceValues; }
            }
            else
            {
                tmpValues = new int[2];

                try
                {
                    tmpValues[0] = Convert.ToInt32(paramValue);
                    tmpValues[1] = 1;
                }
                catch { return Strings.WrongSliceValues; }
                if (tmpValues[0] != -1) { return Strings.WrongSliceValues; }
            }

            values = tmpValues;
            return string.Empty;
        }

        public static ConsoleExitCode TryGetEncodingValueFromParam(this KernelBase kernel, string paramName, string paramValue, out System.Text.Encoding value)
        {
            value = null;
            try
            {
                // Names unknown to the runtime, and null, throw and are reported as a wrong option
                // value.
                value = Encoding.GetEncoding(paramValue);
                // Code page 65001 is UTF-8; it is replaced with an instance that writes no byte
                // order mark.
                if (65001 == value.CodePage)
                    value = new UTF8Encoding(false);
            }
            catch (Exception)
            {

                string _message = string.Format(Strings.IncorrectOption1Value0, paramValue, paramName);
                kernel.OutputToConsole(_message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
                return ConsoleExitCode.WrongOptionValue;
            }
            return ConsoleExitCode.NoError;
        }

        public static ConsoleExitCode CheckParamValueValidForFileSystem(this KernelBase kernel, string paramName, string value)
        {
            // The emptiness check runs first and reports its own message, so value is non-blank
            // below.
            var messageNoError = kernel.CheckParamValueEmpty(paramName, value);
            if (messageNoError != ConsoleExitCode.NoError)
            {
                return messageNoError;
            }

            // Invalid path characters are tested before Path.GetFileName is given the value. After
            // that, only the final file-name part is checked against the stricter file-name set.
            if (value.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                string _message = string.Format(Strings.Parameter0HasValue1WithInvalidCharactersForPath, paramName, value);

                messageNoError = ConsoleExitCode.ParameterHasValueContainingInvalidPathChars;
                kernel.OutputToConsole(_message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
                return messageNoError;
            }

            if (Path.GetFileName(value).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                string _message = string.Format(Strings.Parameter0HasValue1WithInvalidCharactersForFile, paramName, value);
                messageNoError = ConsoleExitCode.ParameterHasValueContainingInvalidFileNameChars;
                kernel.OutputToConsole(_message);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
                return messageNoError;
            }


            return ConsoleExitCode.NoError;
        }

        public static ConsoleExitCode LogAndReturnCodeRequiredOptionIsMissing(this KernelBase kernel, string paramName)
        {
            // Reports without checking anything; callers use it when they already know the option
            // is absent.
            string _message = string.Format(Strings.RequiredOptionMissing_, paramName);
            kernel.OutputToConsole(_message);
            Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, _message);
            return ConsoleExitCode.RequiredOptionIsMissing;
        }
    }
}
