/*
 * Copies a Bin array element by element through each Bin's Clone, returning null for a null array.
 */
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    public static class BinExtensions
    {
        public static Bin[] CloneDeep(this Bin[] binArray)
        {
            Bin[] cloneBins = null;

            try
            {
                if (binArray != null)
                {
                    cloneBins = new Bin[binArray.Length];

                    for (int i = 0; i < binArray.Length; i++)
                        cloneBins[i] = binArray[i].Clone();
                }
            }
            catch
            {
            }

            // An exception during cloning is swallowed, so the array may hold clones only up to
            // the failing element and nulls after it.
            return cloneBins;
        }


    }
}
