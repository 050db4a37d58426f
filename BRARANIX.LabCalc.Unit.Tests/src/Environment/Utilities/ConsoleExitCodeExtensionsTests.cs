/*
 * Checks that GetDescription, called on a ConsoleExitCode made from the integer -65566, returns
 * the fixed unknown-error text.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.Environment.Utilities
{
	[TestClass]
	public class ConsoleExitCodeExtensionsTests
	{
		[TestMethod]
		public void GetDescriptionUnknownExceptionReturnsValidUnformattedString()
		{
			var actual   = ((ConsoleExitCode)(-65566)).GetDescription();
			var expected = "Unknown error occurred.";
			Assert.AreEqual(actual, expected);
		}
	}
}
