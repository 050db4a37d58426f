/*
 * Sorts DirectoryInfo objects by full path in the reverse of string.CompareTo order. For different
 * paths it compares the second path with the first, so "x/b" comes before "x/a"; equal paths give
 * 0.
 */
using System.Collections.Generic;
using System.IO;

namespace BRARANIX.LabCalc.Equation.Library.UI.Utilities
{
    /// <summary>
    /// Compares two <see cref="DirectoryInfo"/> types
    /// </summary>
    public class DirectoryInfoComparer : IComparer<DirectoryInfo>
    {
        public int Compare(DirectoryInfo dirA, DirectoryInfo dirB)
        {
            // Starts at 1, which stays the result when both arguments are null; exactly one null
            // gives 0.
            var result = 1;
            try
            {
                if (dirA != null && dirB == null)
                {
                    result = 0;
                }
                else if (dirA == null && dirB != null)
                {
                    result = 0;
                }
                else if (dirA != null && dirB != null)
                {
                    if (dirA.FullName.Equals(dirB.FullName))
                    {
                        result = dirA.FullName.CompareTo(dirB.FullName);
                    }
                    else
                    {
                        result = dirB.FullName.CompareTo(dirA.FullName);
                    }
                }
            }
            catch { /* Dummy: Do nothing! */ }
            return result;
        }
    }
}
