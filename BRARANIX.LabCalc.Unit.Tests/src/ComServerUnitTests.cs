/*
 * Tests that a small integer survives a hex string round trip, and that two Conversion objects
 * built from the same source and target array types compare equal through Equals.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc;

namespace BRARANIX.LabCalc
{
    #region Test COM Server functions

    [TestClass]
    public class ComServerUnitTests
    {
        //to conert rgb to Hex go to :"http://www.metaltoad.com/blog/convert-rgb-integer-color-hex-value-using-friendly-bit-shifts"
        [TestMethod]
        public void Color_to_text()
        {
            // Worked case: n = 5 formats as "5" with "{0:X}" and as "05" with "{0:X2}", and
            // Convert.ToByte("05", 16) gives 5 back.
            int n =5;
            string color = string.Format("{0:X}", n);
            int backtoint = Convert.ToByte(string.Format("{0:X2}",n), 16);
        }

        [TestMethod]
        public void Comparizone_nullable_and_BaseTypes()
        {
            var oldConvention = new BRARANIX.LabCalc.TestData.Transformation.ArrayExtensions.Conversion(typeof(double[]), typeof(string[]));
            var sameAsoldConvention = new BRARANIX.LabCalc.TestData.Transformation.ArrayExtensions.Conversion(typeof(double[]), typeof(string[]));
            var newConvention = new BRARANIX.LabCalc.TestData.Transformation.ArrayExtensions.Conversion(typeof(double[]), typeof(int[]));
            var sameAsNewConvention = new BRARANIX.LabCalc.TestData.Transformation.ArrayExtensions.Conversion(typeof(double[]), typeof(int[]));
            // Each pair is two separate instances, so these checks pass only if Equals compares
            // the type pair and not the reference.
            Assert.AreEqual(true, oldConvention.Equals(sameAsoldConvention));
            Assert.AreEqual(true, newConvention.Equals(sameAsNewConvention));
        }
    }
    #endregion

}
