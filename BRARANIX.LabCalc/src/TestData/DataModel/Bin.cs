#region Related Namespaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;

#endregion // Related Namespaces

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Represents the bin in the histogram
    /// </summary>
    public sealed class Bin
    {
        /// <summary>
        /// Minimum value of the <see cref="OrdinalNumber"/> property of the <see cref="Bin"/> class instance 
        /// </summary>
        public static readonly int MinimalOrdinalNumber = 1;
        /// <summary>
        /// Maximum value of the <see cref="OrdinalNumber"/> property of the <see cref="Bin"/> class instance 
        /// </summary>
        public static readonly int MaximalOrdinalNumber = 10000;

        /// <summary>
        /// The maximum capacity of the bad values registry built during density function <see cref="Bin.GetBins"/> is the interrupt analysis if more errors appear
        /// </summary>
        private static readonly int CapacityOfBadValueIndexRegistry = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bin"/> class.
        /// </summary>
        /// <param name="ordinalNumber">Ordinal number of a bin</param>
        /// <param name="intervals">The set of <see cref="Interval"/> instances denoting the growing group of elements in data vector.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if <i>ordinalNumber</i> value is outside the range defined by minimal and maximal ordinal number</exception>
        /// <seealso cref="Bin.MinimalOrdinalNumber"/>
        /// <seealso cref="Bin.MaximalOrdinalNumber"/>
        public Bin(int ordinalNumber, params Interval[] intervals)
        {
            // Ordinal 0 is reserved, because GetBins skips zero values, so valid ordinals start at
            // 1.
            if (ordinalNumber < Bin.MinimalOrdinalNumber || ordinalNumber > Bin.MaximalOrdinalNumber)
            {
                string msg = "The given ordinal number {0} of a bin should be within the range [{1} ... {2}]";
                throw new ArgumentOutOfRangeException("ordinalNumber", string.Format(msg, ordinalNumber, Bin.MinimalOrdinalNumber, Bin.MaximalOrdinalNumber));
            }

            this.OrdinalNumber = ordinalNumber;
            // The array is stored by reference; Clone copies it element by element.
            this.Intervals = intervals;
        }

        /// <summary>
        /// Gets the ordinal number of the bin
        /// </summary>
        /// <value>The method returns ordinal number of hte bin as an integer</value>
        public int OrdinalNumber { get; }

        /// <summary>
        /// Gets the value that determines whether the bin is valid
        /// </summary>
        /// <value><i>true</i> in case the bin is valid; otherwise, <i>false</i></value>
        /// <remarks>The given <see cref="Bin"/> instance is considered as valid if it consists of at least one instance of the <see cref="Interval"/> class</remarks>
        public bool IsValid
        {
            get { return this.Intervals != null && this.Intervals.Length != 0; }
        }

        /// <summary>
        /// Gets the list of intervals for the given bin
        /// </summary>
        /// <value>The <see cref="Interval"/> array for this bin</value>
        public Interval[] Intervals { get; set; }

        #region Public Static Methods

        /// <summary>
        /// Computes the density function of the given <paramref name="vector"/>.
        /// </summary>
        /// <param name="vector">The data vector to compute on.</param>
        /// <param name="counterOutOfRangeBins">The counter of bins with the values out of allowed range, see <seealso cref="Bin.MinimalOrdinalNumber"/> and <seealso cref="Bin.MaximalOrdinalNumber"/> properies</param>
        /// <param name="outOfRangeIndexes">The string representing the unique synthetic enumeration of incorrect values that appeared in the computed density function</param>
        /// <returns>The <see cref="Bin"/> array instance</returns>
        /// <exception cref="ArgumentNullException">Thrown if <i>vector</i> is <i>null</i></exception>
        /// <exception cref="ArgumentException">Thrown if data type of vector cannot be converted to the <i>Int32</i> (integer) data type or any of the <i>null</i>-instances are provided as an argument instead</exception>
        public static Bin[] GetBins(VectorBase vector, out int counterOutOfRangeBins, out string outOfRangeIndexes)
        {
            // the function gets the important counters to the output parameters
            counterOutOfRangeBins = 0;
            // The outputs are assigned before the null check, so they are set even when the method
            // throws.
            outOfRangeIndexes = String.Empty;

            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            // invoke layered casting to int32 vector
            Vector<Int32> BinIndexes = vector as Vector<Int32>;
            // Conversion is tried only when the vector is not already Int32, and an empty or
            // whitespace result from Convert is taken to mean success.
            if (BinIndexes == null && string.IsNullOrWhiteSpace(TypeCastServices.Convert(vector, DataType.Null, out var targetVector, DataType.Int32,CultureInfo.InvariantCulture)))
            {
                BinIndexes = targetVector as Vector<Int32>;
            }

            if (BinIndexes == null)
            {
                throw new ArgumentException("Cannot derive Int32 vector out of the given vector", "vector");
            }

            // Because the dictionary is sorted, the returned bins come out in ascending ordinal
            // order.
            IDictionary<Int32, List<Interval>> bins = new SortedDictionary<Int32, List<Interval>>();
            StringBuilder sb = new StringBuilder("{ ");

            // the container that gathers the indexes windows that correspond to ignored by histogram indexes that correspond to out of range BinIndexes
            HashSet<int> badIndexWindow = new HashSet<int>(Bin.CapacityOfBadValueIndexRegistry);
            for (Int32 i = 0; i < BinIndexes.Size; i++)
            {
                Int32 BinIndex = BinIndexes[i];
                // attention the histogram ignores the zero value, otherwise, excessively huge lisgt of critical BinIndexes may occur 
                if (BinIndex != 0)
                {
                    // assertion block: check the bin exceeds allowed range and bypass the granule by concatenating the gap
                    if (BinIndex < 0 || BinIndex > Bin.MaximalOrdinalNumber)
                    {
                        counterOutOfRangeBins++;
                        // Details are recorded only for the first 99 bad values; the 100th appends
                        // "..." once, and after that values are only counted.
                        if (counterOutOfRangeBins < Bin.CapacityOfBadValueIndexRegistry)
                        {
                            sb.Append(String.Format("{0}, ", i)); // concatenate index window that corresponds to ignored sequlence of values in histogram
                            // Because this is a set, repeated bad values appear once in the Values
                            // list, while every bad position is listed in Indexes.
                            badIndexWindow.Add(BinIndex); // dump wrong values
                        }
                        else if (counterOutOfRangeBins == Bin.CapacityOfBadValueIndexRegistry)
                        {
                            // ensure we dont get huge and informaiton-increasing things to register 
                            sb.Append("..., "); // concatenate index window that corresponds to ignored sequlence of values in histogram
                        }
                        // ignoring all values out of the allowed range
                        continue;
                    }

                    List<Interval> binIntervals;
                    // check the bin exists
                    if (bins.ContainsKey(BinIndex))
                    {
                        binIntervals = bins[BinIndex];
                    }
                    else
                    {
                        binIntervals = new List<Interval>();
                        bins.Add(BinIndex, binIntervals);
                    }
                    // Consecutive positions with the same value extend the last interval; any gap
                    // starts a new one. For example, the values 2,2,0,2 give bin 2 the intervals
                    // [0,1] and [3,3].
                    if (binIntervals.Count == 0 || ((i - binIntervals[binIntervals.Count - 1].To) > 1))
                    {
                        Interval interval = new Interval(i, i);
                        binIntervals.Add(interval);
                    }
                    else
                    {
                        Interval interval = (binIntervals[binIntervals.Count - 1]);
                        interval.To = i;
                        // Interval is read back and written again, which keeps this update correct
                        // if Interval is a value type.
                        binIntervals[binIntervals.Count - 1] = interval;
                    }
                }
            }

            // finalize analyses by analysing out of range index container
            if (counterOutOfRangeBins > 0)
            {
                // Replaces the trailing ", " with " }"; for example, "{ 3, 7, " becomes "{ 3, 7
                // }".
                sb.Replace(",", " }", sb.Length - 2, 1);
                StringBuilder sbErr = new StringBuilder();
                sbErr.Append("Values={");
                foreach (int err in badIndexWindow)
                {
                    sbErr.Append($"{err}, ");
                }
                sbErr.Replace(",", " }", sbErr.Length - 2, 1);
                outOfRangeIndexes = sbErr.ToString();
                outOfRangeIndexes += " Indexes=";
                outOfRangeIndexes += sb.ToString();
            }

            // histogram generation final actions: checking the amount of bins equals to maximum one except of zero value;
            // otherwise, add the bins with zero amount of BinIndexes
            if (bins.Count > 0)
            {
                // Every ordinal from 1 up to the largest seen is filled in with an empty bin, so
                // the histogram has no gaps; for example, keys {2,5} produce bins 1 through 5.
                int maxKey = bins.Max(p => p.Key);
                for (int i = 1; i <= maxKey; i++)
                {
                    // do not cover the situation of zero value facing - it is ignored
                    if (bins.ContainsKey(i)) continue;
                    bins.Add(i, new List<Interval>());
                }
            }

            return
                bins.Select(p => new Bin(p.Key, p.Value.ToArray()))
                    .ToArray();            
        }

        #endregion // Public Static Methods


        #region Public Methods

        /// <summary>
        /// Clones this instance to the new instance of <see cref="Bin"/> class.
        /// </summary>
        /// <returns>
        /// New <see cref="Bin"/> instance
        /// </returns>
        public Bin Clone()
        {
            // When Intervals is null, the Length access throws and is swallowed, so the clone gets
            // an empty array instead of null.
            Interval[] ints = new Interval[0];
            try
            {
                ints = new Interval[Intervals.Length];
                for (int i = 0; i < Intervals.Length; i++)
                {
                    ints[i] = Intervals[i];
                }
            }
            catch
            {
            }
            return new Bin(OrdinalNumber, ints);
        }

        #endregion // Public Methods
    }
}
