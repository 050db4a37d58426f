namespace LabCalc.Tests.Equation
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.Equation.Library.Storage;

    /// <summary>
    /// A Core over the deploy/ tree for the equation tests, and equation libraries loaded the way
    /// IEquationAccessor.Connect loads them once its licence check has passed (the check refuses here).
    /// </summary>
    internal static class EquationFixture
    {
        internal static readonly string Deploy = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        internal static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Equation", "Data");
        internal const string Instance = "EquationTests";
        private static readonly object Gate = new object();
        internal static readonly RecordingTracker Tracker = new RecordingTracker();

        /// <summary>
        /// The test host is not under Binary/, so Deployment takes the root two folders above the
        /// working directory, as for a program in Binary/Shared/.
        /// </summary>
        internal static Core Core
        {
            get
            {
                lock (Gate)
                {
                    var slot = typeof(Core).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                    if (slot.GetValue(null) == null)
                    {
                        System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                        Deployment.EntryAssemblyName = "BRARANIX.LabCalc";
                        Core.Initialize(new ApplicationSettings(new[] { "-i", Instance }, true));
                    }
                    return Core.Instance;
                }
            }
        }

        /// <summary>A new library from Core, filled from the stream as Connect(stream) does after the licence check.</summary>
        internal static IEquationAccessor Load(Stream content)
        {
            return Fill(BRARANIX.LabCalc.Environment.Core.CreateEquationAccessor(), null, "Memory stream" + content.GetHashCode(), content);
        }

        internal static IEquationAccessor LoadText(string xml)
        {
            return Load(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        /// <summary>A library opened from an .xml file as Connect(path) does after the licence check.</summary>
        internal static IEquationAccessor Open(string path)
        {
            using (var fs = File.OpenRead(path))
            {
                return Fill(BRARANIX.LabCalc.Environment.Core.CreateEquationAccessor(), Path.GetFileNameWithoutExtension(path), path, fs);
            }
        }

        internal static IEquationAccessor LoadDemo()
        {
            return Open(Path.Combine(DataDir, "Demo.xml"));
        }

        private static IEquationAccessor Fill(IEquationAccessor el, string name, string connection, Stream content)
        {
            var t = el.GetType();
            if (name != null) t.GetProperty("Name").SetValue(el, name);
            t.GetProperty("Connection").SetValue(el, connection);
            t.GetMethod("ParseContent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(el, new object[] { content });
            return el;
        }

        /// <summary>A fresh scratch folder under deploy/Data for files the tests write.</summary>
        internal static string Scratch(string name)
        {
            string dir = Path.Combine(Deploy, "Data", Instance, "Scratch", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
