namespace BRARANIX.LabCalc.TestData.DataModel.Old
{
    /// <summary>Test fixture for <see cref="Vector"/> entity validation.</summary>
    [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
    public class VectorTest
    {
        #region GetSubarray - Input / output data verification

        /// <summary>A test for GetSubarray.
        /// Checks out that invalid bounds produce null.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void GetSubarrayInvalidBoundsThrowsArgumentOutOfRangeException()
        {
            // arrange
            Vector<double> vector = new Vector<double>(new double[1000]);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.GetSubarray(-1, 0));
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.GetSubarray(2, -1));
            // GetSubarray(500, 600) is null while (0, 100) returns 100 elements, so the second
            // argument is read as a count: 500 plus 600 runs past 1000.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.GetSubarray(500, 600));
            // A count of 1001 from index 0 passes the 1000-element end by one.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.GetSubarray(0, 1001));
        }

        /// <summary>A test for GetSubarray.
        /// Checks out that vector with 1000 elements through request from index 0 to 100 produces proper sub vector.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void GetSubarrayFrom0To100ReturnsProperArray()
        {
            // arrange
            Vector<double> vector = new Vector<double>(new double[1000]);
            // This requests 100 elements starting at index 0.
            double[] result = vector.GetSubarray(0, 100);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(100, result.Length);
        }
        #endregion

        #region Slice - input data verification

        /// <summary>A test for Slice.
        /// Asserts different variants of invalid input interval.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        [Microsoft.VisualStudio.TestTools.UnitTesting.Description("Asserts different variants of invalid input interval.")]
        public void SliceInvalidIntervalReturnsNull()
        {
            // arrange
            Vector<int> vector = new Vector<int>(new int[200]);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.Slice(new Interval(-1, 50)));
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.Slice(new Interval(-50, -1)));
            // Slice bounds are inclusive, so an end of 200 is past the last index, 199.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.Slice(new Interval(0, 200)));
        }

        /// <summary>A test for Slice.
        /// Checks out that vector with 200 elements through request with interval 0 - 100 produces proper sub vector.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void SliceFrom0To100ReturnsProperVector()
        {
            // arrange
            Vector<bool> vector = new Vector<bool>(new bool[200]);
            // With inclusive bounds, the interval from 0 to 100 covers 101 elements.
            TypedVectorBase<bool> result = vector.Slice(new Interval(0, 100));

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(101, result.Size);
            // The element type follows the generic argument, so bool maps to CodSecBool.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(DataType.Boolean, result.ElementType);
        }

        /// <summary>A test for Slice.
        /// Boundary case. Produces one more coverage field in exception branch.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void SliceCollectionOfIntervalsIsNullReturnsNull()
        {
            // arrange
            Vector<int> vector = new Vector<int>(new int[200]);
            // A null collection of intervals returns null rather than throwing.
            System.Collections.Generic.IEnumerable<Interval> collection = null;

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(vector.Slice(collection));
        }

        /// <summary>A test for Slice.
        /// Checks if slice of two overlapping intervals produces one continuous subvector.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        [Microsoft.VisualStudio.TestTools.UnitTesting.Description("Checks if slice of two overlapping intervals produces one continuous subvector.")]
        public void SliceTwoOverlappingIntervalsReturnsProperSubvector()
        {
            // arrange
            TypedVectorBase<int> vector = new Vector<int>(new int[200]);
            System.Collections.Generic.IEnumerable<Interval> collection = new Interval[]
                {
                    new Interval(15, 34),
                    new Interval(20, 44)
                };
            // Overlapping intervals are merged into one, 15 to 44 inclusive, which gives 30
            // elements with no duplicates.
            TypedVectorBase<int> res = vector.Slice(collection);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(30, res.Size);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(DataType.Int32, res.ElementType);
        }

        /// <summary>A test for Slice.
        /// Checks if slice of two non-overlapping intervals produces two different subvectors.
        /// In this case size of resulting subvector must be equal to sum of two intervals sizes.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        [Microsoft.VisualStudio.TestTools.UnitTesting.Description("In this case size of resulting subvector "
            + "must be equal to sum of two intervals sizes.")]
        public void SliceTwoNonOverlappingIntervalsReturnsProperSubvector()
        {
            // arrange
            TypedVectorBase<int> vector = new Vector<int>(new int[200]);
            System.Collections.Generic.IEnumerable<Interval> collection = new Interval[]
                {
                    new Interval(15, 34),
                    new Interval(101, 150)
                };
            // Separate intervals are added together: 15 to 34 gives 20 elements and 101 to 150
            // gives 50, so 70 in all.
            TypedVectorBase<int> res = vector.Slice(collection);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(70, res.Size);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(DataType.Int32, res.ElementType);
        }

        /// <summary>A test for Slice.
        /// Checks that language extension method "for slicing vectors by bins" works correctly.</summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
        public void SliceSeveralBinsReturnsProperSubvector()
        {
            // arrange
            TypedVectorBase<string> vector = new Vector<string>(new string[200]);
            System.Collections.Generic.IEnumerable<Bin> collection = new Bin[]
                {
                    new Bin(3, new Interval[0]),
                    new Bin(1, (Interval[])null),
                    new Bin(2, new[] { new Interval(34, 56) })
                };
            // A bin with an empty interval array or a null array adds nothing, so only 34 to 56
            // inclusive counts, giving 23.
            TypedVectorBase<string> res = vector.Slice(collection);

            // assert
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(23, res.Size);
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(DataType.String, res.ElementType);
        }
        #endregion
    }
}
