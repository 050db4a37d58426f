/*
 * Console tool that takes a product number and a feature number, hooks a folder-based assembly
 * resolver, then reports the master dongle state and whether a license is available. For each
 * check, it prints any error text that comes back; otherwise it prints a found or not-found
 * message.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Licensing;
using System;

namespace BRARANIX.LabCalc.LicenseChecker {
    class Program {
        private const string usage = "Usage: LicenseChecker [ProductNumber] [FeatureNumber]";

        static void Main(string[] args) {
            // The root ".." + ".." points two directories above the base directory. The handler is
            // registered before any licensing call, so referenced assemblies can be located from
            // there.
            var asAssemblyResolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            AppDomain.CurrentDomain.AssemblyResolve += asAssemblyResolver.OnAssemblyResolve;

            ReadLicenseStatus(args);
        }

        /// <summary>
        /// Shows whether or not a license is available for a certain product and feature
        /// </summary>
        /// <param name="args">transfer parameters from command line</param>
        private static void ReadLicenseStatus(string[] args) {
            // Exactly two arguments are required; anything else prints the usage text.
            if (args == null || args.Length != 2) {
                Console.WriteLine(usage);
                return;
            }

            int productNumber;
            int featureNumber;

            // Input that is not a number, or is negative, is rejected; for example "-1" parses but
            // fails the check.
            if (!int.TryParse(args[0], out productNumber) || productNumber < 0) {
                Console.WriteLine("ProductNumber not valid.");
                return;
            }
            if (!int.TryParse(args[1], out featureNumber) || featureNumber < 0) {
                Console.WriteLine("FeatureNumber not valid.");
                return;
            }

            string errImportingMasterDongle;
            bool isDongleFound;
            // A null or empty return means the check ran and isDongleFound is meaningful; any
            // other text is the error to show.
            errImportingMasterDongle = LicenseSupport.CheckMasterDongle(out isDongleFound);

            if (string.IsNullOrEmpty(errImportingMasterDongle)) {
                if (isDongleFound) {
                    Console.WriteLine("Successfully verified HASP master dongle.");
                }
                else {
                    Console.WriteLine("Could not find HASP master dongle on local system.");
                }
            }
            else {
                Console.WriteLine(errImportingMasterDongle);
            }

            string errCheckingLicense;
            bool isLicenseAvailable;

            // The license check runs whatever the dongle result was.
            errCheckingLicense = LicenseSupport.VerifyLabCalcLicense(productNumber, featureNumber, out isLicenseAvailable);

            if (string.IsNullOrEmpty(errCheckingLicense)) {
                if (isLicenseAvailable) {
                    Console.WriteLine("Successfully checked license for 'LabCalc' with product number {0} for feature number {1}.", productNumber, featureNumber);
                }
                else {
                    Console.WriteLine("Could not check license for 'LabCalc' with product number {0} for feature number {1}.", productNumber, featureNumber);
                }
            }
            else {
                Console.WriteLine(errCheckingLicense);
            }
        }
    }
}
