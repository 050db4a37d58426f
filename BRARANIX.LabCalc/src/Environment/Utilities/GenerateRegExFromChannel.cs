using BRARANIX.LabCalc.Environment.Localizaton;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public class GenerateRegExFromChannel
    {
        /// <summary>
        /// Returns null for an empty name or an empty pattern list. Each {pattern} placeholder
        /// matches one or more characters other than braces, whitespace and dots.
        /// </summary>
        public static Regex RegExFromPatternedChannelName(string channelName, IList<string> patternChannels)
        {
            try
            {
                if (string.IsNullOrEmpty(channelName))
                    return null;
                if (patternChannels == null || patternChannels.Count < 1)
                    return null;

                string retVal = Regex.Escape(channelName);

                foreach (var patternChannel in patternChannels)
                    retVal = retVal.Replace(Regex.Escape("{" + patternChannel + "}"), "[^{}\\s.]+");

                // Escaping runs before substitution, so the dot inside the inserted class is
                // left as is, which in a class means a literal dot. For example, "Temp.{n}"
                // with pattern "n" gives ^Temp\.[^{}\s.]+$, matched ignoring case.
                retVal = "^" + retVal + "$";

                return new Regex(retVal, RegexOptions.IgnoreCase);

            }
            catch (Exception e)
            {
                throw new Exception(Strings.FailedRexExGeneration, e);
            }

        }
    }
}
