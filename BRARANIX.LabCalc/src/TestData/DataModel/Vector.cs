namespace BRARANIX.LabCalc.TestData.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using BRARANIX.LabCalc.Environment.Utilities;

    /// <summary>
    /// A typed one-dimensional array, i. e. a vector.
    /// </summary>
    /// <typeparam name="T">The element type of the vector.</typeparam>
    public class Vector<T> : TypedVectorBase<T>
    {
        /// <summary>
        /// Gets or sets a value in the vector.
        /// </summary>
        /// <param name="index">The index</param>
        /// <returns>The value.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> greater than or equal Size or lower than 0.</exception>
        public override T this[int index]
        {
            get
            {
                // Bounds are checked explicitly so the message names the vector instead of the
                // array.
                if (index < 0 || index >= this.m_array.Length)
                {
                    throw new ArgumentOutOfRangeException("Index must refer to a location withing the vector.");
                }

                return this.m_array[index];
            }

            set
            {
                if (index < 0 || index >= this.m_array.Length)
                {
                    throw new ArgumentOutOfRangeException("Index must refer to a location withing the vector.");
                }

                this.m_array[index] = value;
            }
        }

        ///<summary>
        /// Gets the type of the elements in the vector.
        ///</summary>
        public override DataType ElementType { get; }

        /// <summary>
        /// Gets the number of elements in the vector.
        /// </summary>
        public override int Size
        {
            get
            {
                return this.m_array.Length;
            }
        }

        public override T[] GetVectorAsArray
        {
            get
            {
                // This returns the live internal array, not a copy, so writes to it change the
                // vector.
                return this.m_array;
            }
        }

        public override string[] GetAsStrings()
        {
            if (this.m_array == null)
            {
                return null;
            }

            var array = new string[this.m_array.Length];
            for (var index = 0; index < this.m_array.Length; ++index)
            {
                // The invariant culture keeps number formatting independent of the machine's
                // locale.
                array[index] = Convert.ToString(this.m_array[index], CultureInfo.InvariantCulture);
            }

            return array;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Vector{T}"/> class to wrap an existing one-dimensional array. The array will not be duplicated so it must not be components of e. g. a <see cref="System.Data.DataTable"/> that 
        /// remain used.
        /// </summary>
        /// <param name="internalArray">The internal array.</param>
        /// <exception cref="ArgumentNullException"><paramref name="internalArray"/> is null.</exception>
        public Vector(params T[] internalArray)
        {
            if (internalArray == null)
            {
                throw new ArgumentNullException("internalArray");
            }

            // Nullable bool, int and double arrays are rejected. Other nullable element types are
            // not checked here.
            if (typeof(bool?[]) == internalArray.GetType() ||
                typeof(int?[]) == internalArray.GetType() ||
                typeof(double?[]) == internalArray.GetType())
            {
                throw new NotSupportedException(LabCalc.Environment.Localizaton.Strings.NotSupportedNullableValueTypeByVector);
            }

            this.ElementType = typeof(T).ToDataType();
            // The caller's array is kept without copying, so later writes through either reference
            // are shared.
            this.m_array = internalArray;
        }

        public override void Append(VectorBase vectorBase)
        {
            // A vector of a different element type is ignored silently.
            var vec = vectorBase as Vector<T>;
            if (vec != null)
            {
                var array = vec.GetVectorAsArray;
                this.Append(array);
            }
        }

        public override void Append(T[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // Every append allocates a new array and copies both parts, so cost grows with the
            // total size each time.
            var newSize = this.m_array.Length + array.Length;
            var newArray = new T[newSize];
            System.Array.Copy(this.m_array, newArray, this.m_array.Length);
            System.Array.Copy(array, 0, newArray, this.m_array.Length, array.Length);
            this.m_array = newArray;
        }

        /// <summary>
        /// Out-of-range requests are clamped rather than rejected. For example, length 5 from index
        /// 8 of 10 returns 2 elements, and a start at or beyond the end returns an empty array.
        /// </summary>
        protected override T[] GetSubarrayCore(long startIndex, long length)
        {
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            var arrayLengthRest = this.m_array.Length - startIndex;
            if (arrayLengthRest > 0)
            {
                if (arrayLengthRest < length)
                {
                    length = arrayLengthRest;
                }

                var newArray = new T[length];
                System.Array.Copy(this.m_array, startIndex, newArray, 0, length);
                return newArray;
            }

            return new T[0];
        }

        protected override TypedVectorBase<T> SliceCore(System.Collections.Generic.IEnumerable<Interval> intervals)
        {
            // The intervals are normalized by Shrink first, and the total length is summed from
            // the result to size the output.
            var shrinkedIntervals = intervals.Shrink();
            var length = shrinkedIntervals.Sum(i => i.Length);
            var array = new T[length];
            int position = 0;
            for (var tempInterval = 0; tempInterval < shrinkedIntervals.Count; tempInterval++)
            {
                var interval = shrinkedIntervals[tempInterval];
                System.Array.Copy(this.m_array, interval.From, array, position, interval.Length);
                position += interval.Length;
            }
            
            return new Vector<T>(array);
        }

        protected override TypedVectorBase<T> SliceCore(Interval interval)
        {
            return new Vector<T>(this.GetSubarrayCore(interval.From, interval.Length));
        }

        public override System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)this.m_array).GetEnumerator();
        }

        /// <summary>
        /// Updates the array with array vectorToUpdateWith.
        /// </summary>
        /// <param name="vectorToUpdateWith">The vector containing new values to (partially) overwrite the respective values of the existing vector.</param>
        /// <param name="offset">If the vector is larger than its offset the  will be extend to the required size. Default is 0.</param>
        public override string Update(VectorBase vectorToUpdateWith, long offset)
        {
            // An offset equal to Size means the update is appended at the end.
            if (offset < 0 || offset > this.Size)
            {
                return "Vector.Update() fails due to offset < 0 || offset > this.Size. Offset, Size= " + offset.ToString() + ", " + this.Size.ToString();
            }

            if (vectorToUpdateWith == null)
            {
                throw new ArgumentNullException("Vector.Update() fails due to vectorToUpdateWith");
            }

            if (offset == this.Size)
            {
                this.Append(vectorToUpdateWith);

                return string.Empty;
            }

            T[] internalArrayToUpdateWith = null;
            var vec = vectorToUpdateWith as Vector<T>;
            if (vec != null)
            {
                internalArrayToUpdateWith = vec.m_array;
            }
            else
            {
                return "Vector.Update() fails due to vectorToUpdateWith having a different element type.";
            }

            var currentInternalArray = this.m_array;
            // If the update runs past the end, the array grows. For example, Size 10 with offset 8
            // and 5 values grows it to 13.
            var temp = internalArrayToUpdateWith.Length + offset;
            if (temp > currentInternalArray.Length)
            {
                var newInternalArray = new T[temp];
                System.Array.Copy(currentInternalArray, newInternalArray, currentInternalArray.Length);
                this.m_array = newInternalArray;
                currentInternalArray = newInternalArray;
            }

            // Values at the offset are overwritten, and elements before the offset are kept.
            System.Array.Copy(internalArrayToUpdateWith, 0, currentInternalArray, offset, internalArrayToUpdateWith.Length);

            return string.Empty;
        }

        #region Private Fields
        /// <summary>
        /// The internal <see cref="Array"/>.
        /// </summary>
        protected T[] m_array;
        #endregion
    }
}
