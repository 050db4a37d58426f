[assembly: System.Runtime.InteropServices.Guid("0E6B1F52-7C3A-4D8E-B1A4-9F2C6D3E8A17")]

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    using System;
    using System.IO;
    using BRARANIX.LabCalc.Environment;

    /// <summary>
    /// BRARANIX.LabCalc.Cache: the test data cache server.
    /// </summary>
    public sealed class Program
    {
        public static int Main(string[] args)
        {
            AssemblyResolver resolver = new AssemblyResolver(Path.Combine("..", ".."));
            AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;

            int exitCode;
            try
            {
                exitCode = MainKernel(args);
            }
            catch (Exception ex)
            {
                exitCode = -4;
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine();
            Console.WriteLine(exitCode == 0
                ? string.Format("{0} finished successfully", "BRARANIX.LabCalc.Cache")
                : string.Format("{0} terminated with error code {1}.", "BRARANIX.LabCalc.Cache", exitCode));
            return exitCode;
        }

        private static int MainKernel(string[] args)
        {
            return (int)new KernelCache().Run(args);
        }
    }
}
