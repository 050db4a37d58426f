/*
 * Tests for Bin.GetBins, which turns a vector into numbered bins that each hold index intervals.
 * They cover a null vector, an empty one, the bin count for one input, and the exact bins and
 * intervals for another; intervalCount and errors are never checked.
 */
using System;
using BRARANIX.LabCalc.TestData.DataModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    [TestClass]
    public class BinTest
    {
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException))]
        public void GetBinsNullThrowsArgumentNullException()
        {
            // The cast selects the VectorBase overload, so null reaches GetBins and is expected to
            // throw ArgumentNullException.
            Bin.GetBins((VectorBase)null, out int intervalCount, out string errors);
        }

        [TestMethod]
        public void GetBinsEmptyVectorReturnsEmptyArrayOfBins()
        {
            // An empty vector is expected to yield an empty array rather than null.
            Bin[] returnedBins = Bin.GetBins(new Vector<int>(Array.Empty<int>()), out int intervalCount, out string errors);
            Assert.AreEqual(0, returnedBins.Length);
        }

        [TestMethod]
        public void GetBinsVectorOfInt32Returns5Bins()
        {
            int[] testVector = new[] { 1, 1, 1, 2, 2, 2, 0, 0, 0, -1, 3, 3, 3, 1, 5, 5, 5 };
            Bin[] returnedBins = Bin.GetBins(new Vector<int>(testVector), out int intervalCount, out string errors);
            Assert.AreEqual(5, returnedBins.Length);
        }

        [TestMethod]
        public void GetBinsVectorOfInt32Returns3BinsWithProperIntervals()
        {
            // Interval endpoints are inclusive indices into this vector. Value 1 fills 4 to 6,
            // value 2 fills 9 to 12 and 18 to 20, and value 3 fills 14 to 17, while the entries at
            // 0 to 3, 7, 8 and 13 belong to no bin.
            int[] testVector = new[] { -2, -400, -1, 0, 1, 1, 1, -1, -1, 2, 2, 2, 2, -1, 3, 3, 3, 3, 2, 2, 2 };
            var expectedBinArray = new[] {
                new Bin(1,new Interval(4,6)),
                new Bin(2,new Interval(9,12),new Interval(18,20)),
                new Bin(3, new Interval(14,17))
            };
            Bin[] returnedBins = Bin.GetBins(new Vector<int>(testVector), out int intervalCount, out string errors);

            Assert.AreEqual(expectedBinArray.Length, returnedBins.Length);
            // Bins are compared in order by number, interval count and each interval. The result
            // must therefore list bins in this order, with each bin's intervals in ascending
            // order.
            for (int binNo = 0; binNo < expectedBinArray.Length; ++binNo)
            {
                Assert.AreEqual(expectedBinArray[binNo].OrdinalNumber, returnedBins[binNo].OrdinalNumber);
                Assert.AreEqual(expectedBinArray[binNo].Intervals.Length, returnedBins[binNo].Intervals.Length);
                for (int intervalNo = 0; intervalNo < expectedBinArray[binNo].Intervals.Length; ++intervalNo)
                {
                    Assert.AreEqual(expectedBinArray[binNo].Intervals[intervalNo], returnedBins[binNo].Intervals[intervalNo]);
                }
            }
        }
    }
}
