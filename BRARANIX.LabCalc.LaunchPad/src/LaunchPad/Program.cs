using System;
using System.IO;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using DevExpress.Skins;

namespace BRARANIX.LabCalc.LaunchPad
{
    /// <summary>
    /// Static class containing the entry point of the application.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application. The form reads the command line itself: it
        /// registers the .launch association and opens a .launch file passed as the first argument.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var assemblyResolver = new AssemblyResolver(Path.Combine("..", ".."));
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(assemblyResolver.OnAssemblyResolve);
            InternalMain();
        }

        /// <summary>
        /// Kept separate so the DevExpress types are loaded only once the resolver is in place.
        /// </summary>
        private static void InternalMain()
        {
            // Skins must be registered before any form is created, or forms use the default look.
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.SkinProject1).Assembly);
            SkinManager.EnableFormSkins();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LaunchPadForm());
        }
    }
}
