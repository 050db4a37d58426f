// Each test class stops the programs it started (Caches, servers) when it ends, not at the end of the run.
[assembly: Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanupExecution(Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanupBehavior.EndOfClass)]

namespace LabCalc.Tests.Strings
{
    using BRARANIX.LabCalc.Environment.Localizaton;
    using BRARANIX.LabCalc.Environment.Settings;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>008's Strings table: texts come from the embedded Strings.resources, and Constants initialise from them.</summary>
    [TestClass]
    public class StringsTests
    {
        [TestMethod]
        public void Texts_AreReadFromTheEmbeddedTable()
        {
            Assert.AreEqual("There is no channel T in the storage L.", string.Format(Strings.NoChannel0InStorage1, "T", "L"));
            StringAssert.Contains(Strings.CalculationTracker_ExceptionOccurredDuringGraphNodeSelection, "graph node selection"); // first gap
            Assert.AreEqual("Please wait", Strings.PleaseWait); // second gap
        }

        [TestMethod]
        public void Constants_InitialiseFromTheTable()
        {
            Assert.AreEqual(Strings.Constants_StandartComments_KeyI, Constants.StandartComments[Constants.Uri.KeyI]);
            Assert.IsFalse(string.IsNullOrEmpty(Constants.StandartComments[Constants.Uri.KeyI]));
        }
    }
}
