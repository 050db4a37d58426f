/*
 * Converts a string mixing Cyrillic and Latin letters, slashes and square brackets to UTF-8 bytes
 * and back, and checks it returns unchanged.
 */
using System;
using System.Text;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Calculation.Tracker
{
	[TestClass]
	public class CalculationTrackerTest
	{
		[TestMethod]
		public void TransformStrToByte()
		{
			String sStr = "Вадим/[Test]demo/[Section]Properties/[Channel]проvsSysTestRequestID";
			byte[] sBytes = Encoding.UTF8.GetBytes(sStr);
			String sResstr = Encoding.UTF8.GetString(sBytes);

			Assert.AreEqual(sStr, sResstr);
		}
	}
}
