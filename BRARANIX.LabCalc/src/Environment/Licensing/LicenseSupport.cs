using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BRARANIX.LabCalc.Environment.Licensing
{
    /// <summary>
    /// Provides access to methods of partitioned license library ptlib.dll
    /// </summary>
    public static class LicenseSupport
    {
        #region Delegates of methods of the ptlib.dll

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Boolean CheckDongleLocalMaster();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate Int32 ProductLicensed(String productName, Int32 productNumber, Int32 featureNumber);
        #endregion

        #region Delegates objects
        private static ProductLicensed prodLicensed = null;

        private static CheckDongleLocalMaster checkDongle = null;
        #endregion

        #region dll wrappers

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibraryEx(String libraryPath, IntPtr reserved, UInt32 flags);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, String procedureName);

        [DllImport("kernel32.dll")]
        private static extern Boolean FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr AddDllDirectory(String fullFolderPath); 

        #endregion
        /// <summary>
        /// Try to verify dongle
        /// </summary>
        /// <param name="donglePresent">If dongle present and valid function
        /// returns <value>true</value></param>
        /// <returns><see cref="String.Empty"/> in case of success, or a message with error details
        /// in case of errors</returns>
        public static String CheckMasterDongle(out Boolean donglePresent)
        {
            donglePresent = false;

            // The native library is loaded lazily, on the first call that finds its delegate
            // unset. A failed load leaves both delegates null, so the next call tries again.
            if (checkDongle == null)
            {
                var msg = InitLicenseDll();

                if (!String.IsNullOrEmpty(msg))
                    return msg;
            }

            // This is reached only after a successful initialization, which sets both delegates or
            // neither. An empty return string therefore means the dongle was actually queried.
            donglePresent = checkDongle();

            return String.Empty;
        }

        /// <summary>
        /// Try to check the feature license
        /// </summary>
        /// <param name="productNumber">Must read <value>1000</value>.
        /// This is ProductName number.</param>
        /// <param name="featureNumber"><list type=number> 
        ///   <item><description><value>1</value> - import file format</description></item>
        ///   <item><description><value>2</value> - export file format</description></item>
        ///   <item><description><value>3</value> - compiler</description></item>
        ///   <item><description><value>1000</value> - basic license with LabCalculator</description></item>
        /// </list>
        /// List of feature numbers. Feature numbers are Export/Import/Compiler numbers.
        /// Import number will be <term>PlugIn</term> number</param>
        /// <param name="featureLicensed">Has value <value>true</value> if feature is licensed.</param>
        /// <returns><see cref="String.Empty"/> in case of success, or a message with error details
        /// in case of errors</returns>
        public static String VerifyLabCalcLicense(Int32 productNumber, Int32 featureNumber, out Boolean featureLicensed)
        {
            featureLicensed = false;

            var errorMessage = String.Empty;

            if (prodLicensed == null)
            {
                // The outer check covers only this method's delegate. A success here also
                // refreshes the dongle delegate, because initialization always rebinds both.
                errorMessage = InitLicenseDll();
                if (!String.IsNullOrEmpty(errorMessage))
                    return errorMessage;
            }

            // The native call returns an integer. Any positive value counts as licensed, and zero
            // or a negative value counts as not licensed.
            featureLicensed = prodLicensed("LabCalc", productNumber, featureNumber) > 0 ? true : false;

            return String.Empty;
        }

        /// <summary>
        /// Initialize methods to access partitioned license library
        /// </summary>
        /// <returns><see cref="String.Empty"/> in case of success, or a message with error details
        /// in case of errors</returns>
        private static String InitLicenseDll()
        {
            // The library file name depends on the process bitness, because a 64-bit process
            // cannot load a 32-bit library.
            var dllName = System.Environment.Is64BitProcess ? "ptlibx64.dll" : "ptlib.dll";

            var sharedFolderPath = Deployment.GetPathToBinaryFolder()
              + Path.DirectorySeparatorChar + "Shared";

            // The Shared folder is added to the process library search directories before loading,
            // presumably so the license library's own dependencies can be found there. A zero
            // return means the folder was not registered, and loading stops.
            var cookie = AddDllDirectory(sharedFolderPath);
            if (cookie == IntPtr.Zero)
            {
                return String.Format(Localizaton.Strings.LicenseErrorAddSearchPathForDll0, dllName);
            }

            var fullPath = Path.Combine(sharedFolderPath, dllName);

            // Checking for the file first gives a "not found" message that is distinct from a load
            // failure on a file that exists.
            if (!File.Exists(fullPath))
            {  
                return String.Format(Localizaton.Strings.LicenseErrorLicenseDllNotFound0, fullPath);
            }


            var hDll = LoadLibraryEx(fullPath, IntPtr.Zero, 8);

            if (hDll == IntPtr.Zero)
            {
                return String.Format(Localizaton.Strings.LicenseErrorLicenseDllNotLoaded0, fullPath);
            }

            try
            {
                // get method address and create CheckDongleLocalMaster object

                checkDongle = null;
                var ptrMethod = GetProcAddress(hDll, "CheckDongleLocalMaster");

                if (ptrMethod == IntPtr.Zero)
                    throw new Exception(String.Format(Localizaton.Strings.LicenseErrorGetDelegate0FromLicenseDll1,
                        "CheckDongleLocalMaster#1", fullPath));

                checkDongle = (CheckDongleLocalMaster)Marshal.GetDelegateForFunctionPointer
                    (ptrMethod, typeof(CheckDongleLocalMaster));

                if (checkDongle == null)
                    throw new Exception(String.Format(Localizaton.Strings.LicenseErrorGetDelegate0FromLicenseDll1,
                        "CheckDongleLocalMaster#2", fullPath));

                // get method address and create ProductLicensed object

                prodLicensed = null;
                ptrMethod = GetProcAddress(hDll, "ProductLicensed");

                if (ptrMethod == IntPtr.Zero)
                    throw new Exception(String.Format(Localizaton.Strings.LicenseErrorGetDelegate0FromLicenseDll1,
                        "ProductLicensed#1", fullPath));

                prodLicensed = (ProductLicensed)Marshal.GetDelegateForFunctionPointer
                    (ptrMethod, typeof(ProductLicensed));

                if (prodLicensed == null)
                    throw new Exception(String.Format(Localizaton.Strings.LicenseErrorGetDelegate0FromLicenseDll1,
                        "ProductLicensed#2", fullPath));
            }
            catch (Exception e)
            {
                // On any failure the library handle is released and both delegates are reset. This
                // keeps the all-or-nothing state that the public methods rely on.
                if (hDll != IntPtr.Zero)
                    FreeLibrary(hDll);

                checkDongle = null;

                prodLicensed = null;

                // Errors go back to the caller as text instead of being thrown, which matches the
                // public methods' return contract.
                return e.Message;
            }

            return String.Empty;
        }
    }
}
