namespace BRARANIX.LabCalc.TestData.DataModel
{
    using System;

    /// <summary>
    /// Abstract base of all vectors.
    /// </summary>
    public abstract class VectorBase
    {
        /// <summary>
        /// Gets a vector for irregular or unknown values, in the following called 'null-vector'.
        /// </summary>
        public static readonly VectorBase Null = new NullVector();

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        public abstract DataType ElementType
        {
            get;
        }

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public abstract int Size
        {
            get;
        }

        /// <summary>
        /// Returns a clone of a part of the vector underlying array. Vector's methods should use this, base classes might override this for better performance.
        /// </summary>
        /// <param name="startIndex">The start position (array index) within the vector.</param>
        /// <param name="length">The length of the part.</param>
        /// <returns>The array.</returns>
        public abstract object GetSubArrayAsObject(long startIndex, long length);

        /// <summary>
        /// Returns a clone of a part of the vector.
        /// </summary>
        /// <param name="startIndex">The start position (array index) within the vector.</param>
        /// <param name="length">The length of the part.</param>
        /// <returns>The vector.</returns>
        public abstract VectorBase GetSubVector(long startIndex, long length);

        /// <summary>
        /// Appends an array to this typed vector.
        /// </summary>
        /// <param name="vectorBase">Another instance of Vector or any inherited class.</param>
        public abstract void Append(VectorBase vectorBase);

        /// <summary>
        /// Updates this vector (partially) with vectorToUpdateWith.
        /// </summary>
        /// <param name="vectorToUpdateWith">The vector containing new values to (partially) overwrite the respective values of the existing vector.</param>
        /// <param name="offset">If the vector is larger than its offset the  will be extend to the required size. Default is 0.</param>
        public abstract string Update(VectorBase vectorToUpdateWith, long offset);

        /// <summary>
        /// Using the typed array, the methos creates an array of strings, whereas the String representation of each non-Null element is returned as ITEM.ToString().
        /// </summary>
        /// <returns>The String representation of each non-Null element is returned as ITEM.ToString(), with Null - equivalents as "".</returns>
        public abstract string[] GetAsStrings();

        /// <summary>
        /// Gets the vector as a string which contains the element type and the size.
        /// </summary>
        /// <returns>A string representing the vector.</returns>
        public override string ToString()
        {
            return string.Format("({0}), Size={1}", ElementType.ToString(), Size);
        }

        /// <summary>
        /// Returns true if the specified vector is of type VectorBase.Null.
        /// </summary>
        /// <param name="vector">The vector to test.</param>
        /// <returns><code>true</code> if <paramref name="vector"/> is of type <code>VectorBase.Null</code>, otherwise <code>false</code>.</returns>
        public static bool IsNull(VectorBase vector)
        {
            // IsNull only checks for a null reference or a Null element type. A non-null vector
            // with zero elements is not treated as null.
            return vector == null || vector.ElementType == DataType.Null;
        }

        /// <summary>
        /// Indicates whether the specified vector is Null or <see cref="VectorBase.Null"/>-Vector.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <returns>true if vector is Null; otherwise, false.</returns>
        public static bool IsNullOrNullType(VectorBase vector)
        {
            if (vector == null)
            {
                return true;
            }

            // Unlike IsNull, an empty typed vector also counts as null here.
            if (vector.ElementType == DataType.Null || vector.Size == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The null vector has no elements. Appends and updates do nothing, and sub-vectors and
        /// sub-arrays come back as null.
        /// </summary>
        private sealed class NullVector : VectorBase
        {
            public override DataType ElementType
            {
                get
                {
                    return DataType.Null;
                }
            }

            public override int Size
            {
                get
                {
                    return 0;
                }
            }

            public override void Append(VectorBase vectorBase)
            {
            }

            public override string[] GetAsStrings()
            {
                return new string[0];
            }

            public override object GetSubArrayAsObject(long startIndex, long length)
            {
                return null;
            }

            public override VectorBase GetSubVector(long startIndex, long length)
            {
                return null;
            }

            public override string Update(VectorBase vectorToUpdateWith, long offset)
            {
                return string.Empty;
            }
        }
    }
}
