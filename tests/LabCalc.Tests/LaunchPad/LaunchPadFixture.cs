namespace LabCalc.Tests.LaunchPad
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;

    /// <summary>
    /// The instance the LaunchPad tests use (the calc set HDDT_DEMO as built for Demo, a .dat with the channel
    /// FuelIn, its map file, free ports for the Cache and the tracker) and Deployment as the LaunchPad sees it.
    /// </summary>
    internal static class LaunchPadFixture
    {
        internal static readonly string Deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        internal const string Instance = "LaunchPadTests";
        internal static string Data => Path.Combine(Deploy, "Data", Instance);
        internal static string CalcSet => Path.Combine(Data, "CalculationSets", "HDDT_DEMO", "Binary");
        internal static string Dat => Path.Combine(Data, "Import", "iTest", "Run.dat");
        private static bool s_made;

        internal static void Init()
        {
            System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.LaunchPad";
            if (!s_made)
            {
                s_made = true;
                AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver(Path.Combine("..", "..")).OnAssemblyResolve;
                if (Directory.Exists(Data)) Directory.Delete(Data, true);
                Directory.CreateDirectory(CalcSet);
                File.Copy(Path.Combine(Deploy, "Data", "Demo", "CalculationSets", "HDDT_DEMO", "Binary", "HDDT_DEMO.dll"), Path.Combine(CalcSet, "HDDT_DEMO.dll"));
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Data, "Configuration", "Shared")).FullName, "BRARANIX.LabCalc.EnvironmentConfig.ini"),
                    "[UnitProvider]\nAssembly=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.dll\n" +
                    "Type=BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.UnitProvider\n[Cache]\nPort=" + FreePort() +
                    "\n[CalculationTracker]\nPort=" + FreePort() + "\nConnectionToServerTimeOut=1\n");
                Directory.CreateDirectory(Path.GetDirectoryName(Dat));
                File.WriteAllText(Dat, "1\t\t\t\tPARAMS\tFuelIn\r\n1\t\t\t\tUNITS\tC\r\n" +
                    string.Concat(Enumerable.Range(0, 12061).Select(i => "1\t" + (1600000000 + i) + "\tLog\tT\tDATA\t" + (20 + i % 11) + "\r\n")));
                File.WriteAllText(Dat + ".map", "<labcalcmaps><map><lcname>Trans:tEng1FuelInlet</lcname><datname>FuelIn</datname></map></labcalcmaps>");
            }
            Core.Instance = Core.StandAloneInitialize(new ApplicationSettings(new[] { "-i", Instance, "-l", "0" }, true));
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            finally { listener.Stop(); }
        }

        /// <summary>A .launch project beside the calc set: the Demo settings, each "Key=Value" of settings replacing its line.</summary>
        internal static string Launch(string name, params string[] settings)
        {
            var lines = new[] { "CalcSetLocation=HDDT_DEMO", "SourceLocation=" + Dat, "TargetLocation=*Auto", "TestName=" + name, "TestDataBase=Cache",
                "MapInputFile=" + Dat + ".map", "MapOutputFile=", "UnitDataBase=none", "Encoding=Windows-1252", "LogLevel=0", "Persistance=1" }
                .Select(l => settings.FirstOrDefault(s => s.Split('=')[0] == l.Split('=')[0]) ?? l);
            string path = Path.Combine(CalcSet, name + ".launch");
            File.WriteAllText(path, "[LastRunStatus]\nExitCode=Undefined\nExitCodeCleanUpTest=Undefined\nSessionID=*Auto\n[Settings]\n" + string.Join("\n", lines) + "\n");
            return path;
        }

        internal static object Get(object target, string member)
        {
            FieldInfo field = target.GetType().GetField(member, BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(member, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);

        /// <summary>Sets a project property the way the project page does (its setter, through reflection); returns the setter's refusal or null.</summary>
        internal static string Set(object project, string property, object value)
        {
            try { project.GetType().GetProperty(property).SetValue(project, value); return null; }
            catch (TargetInvocationException e) { return e.InnerException.Message; }
        }

        /// <summary>Pumps the UI thread until the condition holds (or the seconds pass).</summary>
        internal static bool Pump(Func<bool> done, int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            return done();
        }

        /// <summary>Answers the next message box with the given button (a timer on the UI thread); returns the box's text when it has been answered.</summary>
        internal static Func<string> Answer(DialogResult answer)
        {
            string text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text;
                box.DialogResult = answer;
            };
            timer.Start();
            return () => text;
        }
    }
}
