/*
 * Runs two MSTest integration tests that each pass a feature ID and key code to
 * LicenseSupport.VerifyLabCalcLicense and assert that its out flag is true, using the returned
 * string as the failure message. The first test copies six DLLs from Binary\Shared into
 * Utilities\IntegrationTests, both under Constants_IT.relativePath, before checking; the second
 * copies nothing.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Environment.Utilities;
using System.Net.NetworkInformation;
using BRARANIX.LabCalc.Environment.Licensing;

namespace BRARANIX.LabCalc
{
    [TestClass]
    public class TestLicense_API
    {

        [TestMethod()]
        [Microsoft.VisualStudio.TestTools.UnitTesting.PriorityAttribute(1)]
        public void IntegrationTest_License_Test_CheckRuntimeFeature()
        {
            // Both tests pass the same number as feature ID and key code.
            int featureID = 3200;
            int licenseKeycode = 3200;
                
            // Each call passes the source folder, the destination folder and one file name, with
            // paths joined by backslashes, so they are Windows-style.
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities"+"\\"+"IntegrationTests", "hasp_windows_x64_85342.dll");
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities" + "\\" + "IntegrationTests", "INIx64.dll");
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities" + "\\" + "IntegrationTests", "Mailboxx64.dll");
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities" + "\\" + "IntegrationTests", "ntx64.dll");
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities" + "\\" + "IntegrationTests", "ptlibx64.dll");
            Tools_IT.FileCopy(Constants_IT.relativePath + "Binary" + "\\" + "Shared", Constants_IT.relativePath + "Utilities" + "\\" + "IntegrationTests", "REMOTEDBx64.dll");

            // Pass or fail comes only from the out flag; the returned string serves only as the
            // assertion message.
            string errMsg = LicenseSupport.VerifyLabCalcLicense(featureID, licenseKeycode, out bool result);

            Assert.IsTrue(result, errMsg);
        }

        [TestMethod()]
        [Microsoft.VisualStudio.TestTools.UnitTesting.PriorityAttribute(1)]
        public void IntegrationTest_License_CheckEnvelopingFeature()
        {
            int featureID = 4198;
            int licenseKeycode = 4198;

            // Unlike the first test, this check runs without copying any files first.
            string errMsg = LicenseSupport.VerifyLabCalcLicense(featureID, licenseKeycode, out bool result);

            Assert.IsTrue(result, errMsg);
        }
    }
}
