/*
 * Orders OpenFilesTreeListModel nodes by name in descending order, for use as a tree list
 * comparer.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Environment.Utilities
{
    using System.Collections.Generic;
    using BRARANIX.LabCalc.Equation.Library;
    using BRARANIX.LabCalc.Equation.Library.UI;

    /// <summary>
    /// Comparer for tree lists filled with <see cref="OpenFilesTreeListModel"/> nodes.
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{OpenFilesTreeListModel}" />
    public class OpenFilesTreeListModelComparer : IComparer<OpenFilesTreeListModel>
    {
        public int Compare(OpenFilesTreeListModel modelA, OpenFilesTreeListModel modelB)
        {
            // Results by case: both null gives 1, exactly one null gives 0, and an exception such
            // as a null Name leaves 1.
            int ret = 1;

            try
            {
                if (modelA != null && modelB == null)
                {
                    ret = 0;
                }
                else if (modelA == null && modelB != null)
                {
                    ret = 0;
                }
                else if (modelA != null && modelB != null)
                {
                    if (modelA.Name.Equals(modelB.Name))
                    {
                        ret = modelA.Name.CompareTo(modelB.Name);
                    }
                    else
                    {
                        // The arguments are swapped to reverse the order: for names a and b,
                        // Compare returns b.CompareTo(a), which is positive, so b sorts first.
                        ret = modelB.Name.CompareTo(modelA.Name);
                    }
                }
            }
            catch
            {
                // ignore if error.
            }

            return ret;
        }
    }
}
