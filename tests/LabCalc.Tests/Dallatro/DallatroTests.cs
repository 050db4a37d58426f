namespace LabCalc.Tests.Dallatro
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>015 dallatro: diff of two `7z l -slt` listings, printed as JSON.</summary>
    [TestClass]
    public class DallatroTests
    {
        /// <summary>
        /// With throwOnError set, a missing dallatro assembly fails the type's static setup, so
        /// every test here fails instead of meeting a null Type.
        /// </summary>
        static readonly Type Program = Type.GetType("dallatro.Program, dallatro", true);

        /// <summary>
        /// The left listing opens with an archive header block before the dashed line, and it ends
        /// with an svn temp path that has no Size or CRC.
        /// </summary>
        const string Left = "Path = left.7z\nType = 7z\n\n----------\nPath = x.txt\nSize = 4\nModified = 2024-01-01 10:00:00\nAttributes = A\nCRC = F817A89F\n\nPath = y.txt\nSize = 4\nCRC = 96170874\n\nPath = C:\\Temp\\svn-1\\t.txt\n";
        /// <summary>
        /// The right listing spells x.txt as X.TXT, changes y.txt's size and CRC, and adds
        /// dir\z.txt, which the left side lacks.
        /// </summary>
        const string Right = "Path = X.TXT\nSize = 4\nCRC = F817A89F\n\nPath = y.txt\nSize = 12\nCRC = 7A4D81E3\n\nPath = dir\\z.txt\nSize = 4\nCRC = 340A50C8\n";

        /// <summary>
        /// Parses both listings into one dictionary, left as side 0 and then right as side 1, and
        /// returns each entry's JSON joined by newlines in dictionary order.
        /// </summary>
        static string Diff(string left, string right)
        {
            MethodInfo parse = Program.GetMethod("ParseZipListing", BindingFlags.NonPublic | BindingFlags.Static);
            // The map parameter is by reference, so its element type is the dictionary type. The
            // case-insensitive comparer is what merges X.TXT into x.txt.
            object map = Activator.CreateInstance(parse.GetParameters()[1].ParameterType.GetElementType(), StringComparer.OrdinalIgnoreCase);
            object[] args = { left, map, 0 };
            parse.Invoke(null, args);
            // Reads the map back from args because a by-reference argument is written back into
            // the array by Invoke.
            args = new object[] { right, args[1], 1 };
            parse.Invoke(null, args);
            return string.Join("\n", ((IDictionary)args[1]).Values.Cast<object>()
                .Select(item => (string)item.GetType().GetMethod("ToJSON").Invoke(item, new object[] { "" })));
        }

        [TestMethod]
        public void Listings_AreMergedPerPath()
        {
            string json = Diff(Left, Right);
            StringAssert.Contains(json, "\"Path\": \"y.txt\",\n\"ML\": \"\",\n\"AL\": \"\",\n\"SL\": \"4\",\n\"CL\": \"96170874\",\n\"MR\": \"\",\n\"AR\": \"\",\n\"SR\": \"12\",\n\"CR\": \"7A4D81E3\"");
            // The key and path stay as first seen on the left, which is why X.TXT never appears
            // (asserted below).
            StringAssert.Contains(json, "\"Path\": \"x.txt\",\n\"ML\": \"2024-01-01 10:00:00\",\n\"AL\": \"A\",\n\"SL\": \"4\""); // X.TXT merges, case ignored
            // The backslash in dir\z.txt comes out escaped in the JSON, and every left field is
            // empty.
            StringAssert.Contains(json, "\"Path\": \"dir\\\\z.txt\",\n\"ML\": \"\",\n\"AL\": \"\",\n\"SL\": \"\",\n\"CL\": \"\",\n\"MR\": \"\",\n\"AR\": \"\",\n\"SR\": \"4\""); // right only
            Assert.IsFalse(json.Contains("svn-")); // svn temp paths are skipped
            Assert.IsFalse(json.Contains("X.TXT"));
        }

        [TestMethod]
        public void Main_ListsTwoArchivesWith7z()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "one");
            // Needs a 7z executable on PATH, run from the scratch folder so the archives hold a
            // bare a.txt.
            Run7z(dir, "a left.7z a.txt");
            File.WriteAllText(Path.Combine(dir, "a.txt"), "changed");
            Run7z(dir, "a right.7z a.txt");
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(output);
            int rc;
            // Main gets its string[] as the single element of the argument array. The finally
            // restores the console and removes the folder even when Main throws.
            try { rc = (int)Program.Assembly.EntryPoint.Invoke(null, new object[] { new[] { Path.Combine(dir, "left.7z"), Path.Combine(dir, "right.7z") } }); }
            finally { Console.SetOut(stdout); Directory.Delete(dir, true); }
            Assert.AreEqual(0, rc);
            string text = output.ToString();
            // StartsWith means Main prints nothing before the begin marker.
            StringAssert.StartsWith(text, "DALLATRO JSON BEGIN");
            // Sizes 3 and 7 are the lengths of "one" and "changed".
            StringAssert.Contains(text, "\"SL\": \"3\"");
            StringAssert.Contains(text, "\"SR\": \"7\"");
            StringAssert.Contains(text, "DALLATRO JSON END");
        }

        [TestMethod]
        public void Main_WithOneArgument_PrintsUsageAndReturnsMinusOne()
        {
            Assert.AreEqual(-1, (int)Program.Assembly.EntryPoint.Invoke(null, new object[] { new[] { "only.7z" } }));
        }

        static void Run7z(string dir, string arguments)
        {
            var psi = new ProcessStartInfo("7z", arguments) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            // Reading all of standard output before WaitForExit keeps 7z from blocking on a full
            // pipe.
            using (Process p = Process.Start(psi)) { p.StandardOutput.ReadToEnd(); p.WaitForExit(); Assert.AreEqual(0, p.ExitCode); }
        }
    }
}
