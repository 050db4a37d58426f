/*
 * Parses a fragment such as "#x=1, y = 2" into a string dictionary of trimmed keys and values, and
 * writes it back as "#x=1,y=2". Used through UriFragments, the indexer returns an empty string for
 * a missing or blank key and removes a key when given a blank value. ToString skips blank values,
 * so blank entries never reach the output.
 */
using System.Collections.Generic;
using System.Text;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public class UriFragments : Dictionary<string, string>
    {
        public UriFragments(string fragments)
        {
            if (string.IsNullOrWhiteSpace(fragments))
                return;

            // Every '#' is removed, not only a leading one.
            fragments = fragments.Replace("#", "");

            var valPairs = fragments.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (valPairs == null && valPairs.Length < 1)
                return;
          
            foreach(var valPair in valPairs)
            {
                // Empty entries are dropped, so "a==b" gives a=b, "a=b=c" keeps only b, and "a="
                // is skipped; a later duplicate key overwrites an earlier one.
                var pair = valPair.Split(new char[] { '=' }, System.StringSplitOptions.RemoveEmptyEntries);
                if(pair.Length > 1)
                {
                    var key = pair[0].Trim();
                    base[key] = pair[1].Trim();
                }
            }


        }

        public long AsLong(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                return 0;

            var key0 = key.Trim();
            if (!this.TryGetValue(key0, out string value))
                return 0;

            // The value is parsed as int, so text that is not numeric or lies outside the int
            // range gives 0, as does a blank or missing key.
            if (!int.TryParse(value, out int retInt))
                return 0;

            return retInt;
            
        }

        public new string this[string key]
        {
            get
            {
                if (string.IsNullOrWhiteSpace(key))
                    return string.Empty;

                var key0 = key.Trim();

                if (this.TryGetValue(key0, out string value))
                    return value;
                else
                    return string.Empty;
            }

            set
            {
                if (string.IsNullOrWhiteSpace(key))
                    return;

                var key0 = key.Trim();

                if (string.IsNullOrWhiteSpace(value))
                {
                    base.Remove(key0);
                    return;
                }
                base[key0] = value.Trim();
            }

        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            var firstParam = true;
            foreach(var param in this.Keys)
            {
                var val = base[param];
                if (!string.IsNullOrWhiteSpace(val))
                {
                    // A '#' starts the output and a ',' separates pairs; if every value is blank,
                    // the result is an empty string.
                    if (firstParam)
                        sb.Append("#");
                    else
                        sb.Append(",");

                    sb.AppendFormat("{0}={1}", param, val);
                    firstParam = false;
                }
            }

            return sb.ToString();
        }

    }
}
