extern alias CompilerLibrary;

namespace LabCalc.Tests.Compiler
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Parsers;
    using BRARANIX.LabCalc.Equation.Library.StorageXML;
    using CompilerLibrary::BRARANIX.LabCalc.Calculation.Compiler;
    using LabCalc.Tests.Equation;

    /// <summary>
    /// The Compiler (032, 036) run from just behind its licence checks, which refuse here. An application domain
    /// stands for the Compiler's process: the deployed exe's Main runs in it and refuses (-205), and the exe stays its
    /// entry assembly, so Deployment and CodeStencils (deploy/Binary/Compiler/Stencils) find what the Compiler finds.
    /// In it run the kernel as Main calls it after LicenseSupport, and CalcSetBuilder.Build as it goes on after
    /// CalcsetDefinition.Connect has passed its own licence check.
    /// </summary>
    internal static class CompilerFixture
    {
        internal static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Compiler", "Data");
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly object Gate = new object();
        private static AppDomain s_domain;

        private static int s_refusal;

        /// <summary>The exit code of the Compiler's Main in the domain.</summary>
        internal static int Refusal => Domain == null ? 0 : s_refusal;

        private static AppDomain Domain
        {
            get
            {
                lock (Gate)
                {
                    if (s_domain == null)
                    {
                        s_domain = AppDomain.CreateDomain("Compiler", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
                        s_refusal = s_domain.ExecuteAssembly(Path.Combine(EquationFixture.Deploy, "Binary", "Compiler", "BRARANIX.LabCalc.Compiler.exe"), new[] { "-h" });
                    }
                    return s_domain;
                }
            }
        }

        private static object Run(CrossAppDomainDelegate job, params object[] arguments)
        {
            lock (Gate)
            {
                Domain.SetData("arguments", arguments);
                Domain.DoCallBack(job);
                return Domain.GetData("result");
            }
        }

        /// <summary>Kernel.Run(args) in the domain, with a Core of its own as in the Compiler's process; its console text.</summary>
        internal static int Kernel(out string output, params string[] args)
        {
            var result = (object[])Run(RunKernel, new object[] { args });
            output = (string)result[1];
            return (int)result[0];
        }

        private static void RunKernel()
        {
            var args = (string[])((object[])AppDomain.CurrentDomain.GetData("arguments"))[0];
            TextWriter console = Console.Out;
            var text = new StringWriter();
            int exit = 0;
            try
            {
                typeof(Core).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Console.SetOut(text);
                Type kernel = Assembly.GetEntryAssembly().GetType("BRARANIX.LabCalc.Calculation.Compiler.Kernel");
                exit = Convert.ToInt32(kernel.GetMethod("Run", Hidden).Invoke(Activator.CreateInstance(kernel, true), new object[] { args }));
            }
            finally
            {
                Console.SetOut(console);
                AppDomain.CurrentDomain.SetData("result", new object[] { exit, text.ToString() });
            }
        }

        /// <summary>
        /// What CalcSetBuilder.Build does for the context that the kernel makes of -s -t -n -p [-recompile], from the
        /// point where CalcsetDefinition.Connect has passed its licence check: the definition read as Connect reads it,
        /// then the calculation tree, the functions, the code and the compile. Its result: empty, or the errors.
        /// </summary>
        internal static string Build(string folder, string name, bool preserve, bool recompile = false)
        {
            return (string)Run(RunBuild, "CompilerTests", folder, name, preserve, recompile);
        }

        private static void RunBuild()
        {
            var a = (object[])AppDomain.CurrentDomain.GetData("arguments");
            string folder = (string)a[1], name = (string)a[2];
            string result;
            try
            {
                typeof(Core).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                Core core = Core.Initialize(new ApplicationSettings(new[] { "-i", (string)a[0], "-ssid", "s1" }, true));
                var context = new CalcSetBuilderContext(Path.Combine(folder, "XML", name + ".xml"), Path.Combine(folder, "Source"), Path.Combine(folder, "Binary"), name, (bool)a[3], (bool)a[4]);
                result = BuildBehindConnect(new CalcSetBuilder(core), context, core);
            }
            catch (Exception e)
            {
                result = "Exception: " + e;
            }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        private static string BuildBehindConnect(CalcSetBuilder builder, CalcSetBuilderContext context, Core core)
        {
            var definition = new CalcsetDefinition();
            typeof(CalcsetDefinition).GetField("connection", Hidden).SetValue(definition, context.FullPathToCalcSetXmlFile);
            using (var content = File.OpenRead(context.FullPathToCalcSetXmlFile))
                typeof(CalcsetDefinition).GetMethod("ParseContent", Hidden).Invoke(definition, new object[] { content });

            var equations = EquationStorage.GetEquationStorage(definition, core);
            string error = CalculationTreeBuilder.CreateCalcTree(null, equations, out var calcTree, true);
            if (!string.IsNullOrWhiteSpace(error))
                return error;
            error = calcTree.GetFunctions(null, "", false, out var functions);
            if (!string.IsNullOrWhiteSpace(error))
                return error;
            var paths = (List<string>)typeof(CalcSetBuilder).GetField("_listAssemblyLocationOfFunctions", Hidden).GetValue(builder);
            foreach (var perChannel in functions)
                foreach (var function in perChannel)
                    if (!paths.Contains(function.AssemblyPath))
                        paths.Add(function.AssemblyPath);

            error = (string)typeof(CalcSetBuilder).GetMethod("CodeGenerate", Hidden).Invoke(builder, new object[] { equations.OutputChannels, context, calcTree });
            if (!string.IsNullOrWhiteSpace(error))
                return error;
            return (string)typeof(CalcSetBuilder).GetMethod("CodeCompile", Hidden).Invoke(builder, new object[] { context });
        }

        /// <summary>A calc set folder CalculationSets/&lt;name&gt; of the instance, with a calc set XML of Data in its XML folder.</summary>
        internal static string CalcSetFolder(string instance, string name, string xml = "CS.xml")
        {
            string folder = Path.Combine(EquationFixture.Deploy, "Data", instance, "CalculationSets", name);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(Path.Combine(folder, "XML"));
            File.Copy(Path.Combine(DataDir, xml), Path.Combine(folder, "XML", name + ".xml"));
            return folder;
        }
    }
}
