/*
 * Application entry point. It hooks an assembly resolver, registers the skins and checks the
 * LabCalc license for feature 3201. Only then does it run the main editor form. Any exception that
 * escapes startup or the message loop is shown as a fatal error, first in a DevExpress box and, if
 * that throws, in a plain WinForms box.
 */
using System;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary>
    /// Static class containing the entry point of the application.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The resolver gets a path two folders up and is attached to AssemblyResolve before
            // InternalMain touches any DevExpress type, so failed loads there reach it.
            var assemblyResolver = new AssemblyResolver(System.IO.Path.Combine("..", ".."));
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(assemblyResolver.OnAssemblyResolve);
            try
            {
                InternalMain();
            }
            catch (Exception exception)
            {
                string message = exception.Message;
                // The inner message is appended with no separator, so both texts run together.
                if (exception.InnerException != null) message += exception.InnerException.Message;
                try
                {
                    TryShowXtraDialog(message);
                }
                catch (Exception)
                {
                    // Fallback used only when showing the DevExpress box itself throws.
                    MessageBox.Show(message, "Fatal error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static void TryShowXtraDialog(string message)
        {
            XtraMessageBox.Show(message, "Fatal error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void InternalMain()
        {
            // We need to register our custom assembly with our caption and with default skin.
            var myAssembly = typeof(DevExpress.UserSkins.SkinProject1).Assembly;
            // Skins are registered before any form is created, so MainEditorForm can use them.
            SkinManager.Default.RegisterAssembly(myAssembly);
            SkinManager.EnableFormSkins();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Программа не будет стартовать, если нет соответствующей лицензии
            bool isLicensed;
            // There are two ways to stop here. A non-empty error string means verification itself
            // failed, while an empty string with isLicensed false means no license was found. In
            // both cases the code logs, shows a box and returns without opening the editor.
            var stringError = LicenseSupport.VerifyLabCalcLicense(3201, 3201, out isLicensed);
            if (!string.IsNullOrEmpty(stringError))
            {
                stringError = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3201, "BRARANIX.LabCalc.EquationLibraryEditor", stringError);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.License, LogLevel.Level_0, stringError);
                MessageBox.Show(stringError, Strings.LicenseValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!isLicensed)
            {
                stringError = string.Format(Strings.CannotStartAppBecauseNoReqLicenseFound, "BRARANIX.LabCalc.EquationLibraryEditor", 3201);
                Core.Instance.Logger.WriteLogMessage(LogMessageType.License, LogLevel.Level_0, stringError);
                MessageBox.Show(stringError, Strings.LicenseValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This call blocks until the main form closes.
            Application.Run(new MainEditorForm());
        }
    }
}
