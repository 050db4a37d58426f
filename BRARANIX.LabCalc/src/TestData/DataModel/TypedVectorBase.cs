/*
 * Typed vector layer that puts range checks in front of abstract copy and slice routines that
 * subclasses implement. GetSubarray and every Slice overload return null instead of throwing on
 * out-of-range input, then delegate to GetSubarrayCore or SliceCore. The Bin overloads turn their
 * bins into one interval sequence and reuse the interval overload, so all slice paths share one
 * check.
 */
namespace BRARANIX.LabCalc.TestData.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class TypedVectorBase<T> : VectorBase, System.Collections.Generic.IEnumerable<T>
    {
        public abstract T this[int index] { get; set; }

        /// <summary>
        /// The result is a Vector&lt;T&gt; over the copied part, whatever subclass this is.
        /// </summary>
        public override VectorBase GetSubVector(long startIndex, long length)
        {
            return new Vector<T>(this.GetSubarrayCore(startIndex, length));
        }

        public override object GetSubArrayAsObject(long startIndex, long length)
        {
            return this.GetSubarrayCore(startIndex, length);
        }

        protected abstract T[] GetSubarrayCore(long startIndex, long length);

        /// <summary>
        /// Returns null for a negative start or length, a start at or past Size, or a range running
        /// past the end; e.g. Size 10, start 8, length 3 gives 11 &gt; 10 and null.
        /// </summary>
        public T[] GetSubarray(int startIndex, int length)
        {
            if (startIndex < 0)
            {
                return null;
            }

            if (startIndex >= Size)
            {
                return null;
            }

            if (length < 0)
            {
                return null;
            }

            if ((startIndex + length) > Size)
            {
                return null;
            }

            return this.GetSubarrayCore(startIndex, length);
        }

        public TypedVectorBase<T> Slice(Interval value)
        {
            if (value.From < 0)
            {
                return null;
            }

            if (value.From >= this.Size)
            {
                return null;
            }

            if (value.To >= this.Size)
            {
                return null;
            }

            return this.SliceCore(value);
        }

        public TypedVectorBase<T> Slice(System.Collections.Generic.IEnumerable<Interval> intervals)
        {
            if (intervals == null)
            {
                return null;
            }

            // One interval out of range voids the whole slice; an empty sequence passes on to
            // SliceCore.
            if (intervals.Any(interval => ((interval.From < 0) || !(interval.To < this.Size))))
            {
                return null;
            }

            return this.SliceCore(intervals);
        }

        public TypedVectorBase<T> Slice(Bin bin)
        {
            if (bin == null)
            {
                return null;
            }

            // A bin with no intervals slices as an empty interval list rather than returning null.
            return this.Slice(bin.Intervals ?? new Interval[0]);
        }

        public TypedVectorBase<T> Slice(IEnumerable<Bin> bins)
        {
            if (bins == null)
            {
                return null;
            }

            // Null bins and bins without intervals are skipped, and the remaining intervals are
            // concatenated in bin order.
            return this.Slice(bins.Where(b => (b != null) && (b.Intervals != null)).SelectMany(b => b.Intervals));
        }

        protected abstract TypedVectorBase<T> SliceCore(Interval interval);

        protected abstract TypedVectorBase<T> SliceCore(System.Collections.Generic.IEnumerable<Interval> intervals);

        public abstract void Append(T[] array);

        public abstract T[] GetVectorAsArray { get; }

        public abstract System.Collections.Generic.IEnumerator<T> GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public override string ToString()
        {
            int bundledSize = 50;
            // Asks the core for the first 50 elements and relies on it to return fewer when the
            // vector is shorter.
            var array = GetSubarrayCore(0, bundledSize);
            var values = "";
            if (array.Length > 0)
            {
                values = string.Join(", ", array);
                if (Size >= bundledSize)
                {
                    values += "...";
                }
            }

            return String.Format(" Element={0}, Size={1}, Values=\"{2}\"", ElementType, Size, values);
        }
    }
}
