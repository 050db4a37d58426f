using System;

namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    ///     Containter for from-to indices.
    /// </summary>
    public struct Interval : IEquatable<Interval>
    {
        #region Properties

        /// <summary>
        ///     An index defining the beginning of the index interval.
        /// </summary>
        public int From { get; set; }

        /// <summary>
        ///     An index defining the ending of the index interval.
        /// </summary>
        public int To { get; set; }

        /// <summary>
        ///     Length of the Interval.
        /// </summary>
        public int Length
        {
            // Both ends are inclusive: From 3 and To 5 give length 3, and From equal to To gives
            // 1.
            get { return To - From + 1; }
        }

        #endregion

        #region c'tor

        /// <summary>
        ///     Default constructor
        /// </summary>
        /// <param name="from">Index defining the range beginning</param>
        /// <param name="to">
        ///     Index defining the range ending. Must not be less than <paramref name="from"/>.
        /// </param>
        public Interval(int from, int to)
        {
            // From equal to To is allowed and gives an interval of length 1. The public setters
            // can later change From or To without this check.
            if (from > to)
            {
                throw new ArgumentOutOfRangeException(string.Format("Value of parameter '{0}' must be greater than '{1}'.", nameof(to), nameof(from)), nameof(from));
            }

            this.From = from;
            this.To = to;
        }

        #endregion

        #region Equals

        /// <summary>
        ///     Serves as a hash function.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR is symmetric, so (2, 3) and (3, 2) hash the same. Equals still tells them apart.
            return From ^ To;
        }

        /// <summary>
        ///     Generic Equals solving boxing/unboxing problems.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The exact type check means only a boxed Interval can match. Any other type gives
            // false.
            if (obj.GetType() != typeof(Interval))
            {
                return false;
            }

            return Equals((Interval)obj);
        }

        /// <summary>
        ///     Overloaded Equals
        /// </summary>
        public bool Equals(Interval other)
        {
            // Two intervals are equal only when both ends match.
            return From == other.From && To == other.To;
        }

        #endregion

        public override string ToString()
        {
            // The output has the form "3; 5", with From first.
            return string.Format("{0}; {1}", From, To);
        }
    }
}
