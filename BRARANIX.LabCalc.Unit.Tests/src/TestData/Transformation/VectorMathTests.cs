/*
 * Checks that VectorMath combines two vectors of different element types element by element, with
 * the result typed as string for Add and as Int32 for Divide and Multiply. Each test builds two
 * operand vectors and an expected vector, runs one operation, and compares the outcome through
 * VectorMath.Equals.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.TestData.Transformation
{
    [TestClass]
    public class VectorMathTests
    {
        [TestMethod]
        public void AddVectorOfStringAndVectorOfBooleanReturnsProperVectorOfString()
        {
            Vector<string> firstVector = new Vector<string>(
                new string[] { "a", "b", "c", });
            Vector<bool> secondeVector = new Vector<bool>(
                new bool[] { true, false, true, });
            Vector<string> result = new Vector<string>(
                new string[] { "aTrue", "bFalse", "cTrue", });

            // Boolean elements join their string partners as "True" or "False", so "a" with true
            // gives "aTrue".
            VectorBase calcResult = VectorMath.Add(firstVector, secondeVector);

            // The result comes back as VectorBase, so the comparison goes through
            // VectorMath.Equals.
            Assert.IsTrue(VectorMath.Equals(result, calcResult));
        }

        [TestMethod]
        public void DivideVectorOfBooleanAndVectorOfInt32ReturnsProperVectorOfInt32()
        {
            Vector<bool> firstVector = new Vector<bool>(
                new bool[] { true, false, false, });
            Vector<int> secondeVector = new Vector<int>(
                new int[] { 1, 1, 1, });
            Vector<int> result = new Vector<int>(
                new int[] { 1, 0, 0, });

            // True counts as 1 and false as 0, so true/1 gives 1 and false/1 gives 0.
            VectorBase calcResult = VectorMath.Divide(firstVector, secondeVector);

            Assert.IsTrue(VectorMath.Equals(result, calcResult));
        }

        [TestMethod]
        public void MultiplyVectorOfInt32AndVectorOfStringReturnsProperVectorOfInt32()
        {
            Vector<int> firstVector = new Vector<int>(
                new int[] { 55, -333, 0, 1, -5, });
            Vector<string> secondeVector = new Vector<string>(
                new string[] { "1", "1", "12", "123", "9", });
            Vector<int> result = new Vector<int>(
                new int[] { 55, -333, 0, 123, -45, });

            // String elements are read as numbers: 1 times "123" gives 123, and -5 times "9" gives
            // -45.
            VectorBase calcResult = VectorMath.Multiply(firstVector, secondeVector);

            Assert.IsTrue(VectorMath.Equals(result, calcResult));
        }
    }
}
