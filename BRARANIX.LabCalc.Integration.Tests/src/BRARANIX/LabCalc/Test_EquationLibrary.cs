/*
 * MSTest integration tests that connect an XML-backed equation accessor to the syntax example
 * calculation set, then check URI parsing, property names, output and root tags, and channel data
 * types. Each test that reads the storage calls Initialize first, which connects lazily and throws
 * on a connection error; the URI parsing test needs no connection. ProcessExtensions finds a
 * process's windows by enumerating the windows of each of its threads through Win32, then sends or
 * posts messages to the first window found, or posts to a thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc
{
    [TestClass]
    public class Test_EquationLibrary
    {
        /// <summary>
        /// Null until Initialize connects it to the calculation set file.
        /// </summary>
        IEquationAccessor EL;
        public void Initialize()
        {
            // Repeat calls on the same instance keep the existing connection instead of connecting
            // again.
            if(EL != null)
            {
                return;
            }

            EL = new Equation.Library.StorageXML.CalcsetDefinition();
            var result = Equation.BehindLicenceCheck.Connect(EL, Constants_IT.XML_file_SyntaxExample_CS, false);
            // Connect reports failure as a non-blank message; turning it into an exception makes
            // the calling test fail with that text.
            if (!string.IsNullOrWhiteSpace(result))
            {
                throw new ApplicationException(result);
            }
        }

        [TestMethod, Priority(1)]
        public void EL_Uri_parse_test()
        {
            // Four bracket-tagged segments; the parser should yield their names without tags, keep
            // the spaces inside the parentheses, and take the entity type from the last tag,
            // [cond].
            string uri = @"/[sect]Conditional/[ch]VectorCondition/[cond]Input_C(0)_bigger_Constants_Zero/[cond]Input_A( i)_bigger_Input_B( i)";
            var parser = new UriELHandler(uri);
            Assert.AreEqual(4, parser.Length);
            Assert.AreEqual("Conditional", parser[0]);
            Assert.AreEqual("VectorCondition", parser[1]);
            Assert.AreEqual("Input_C(0)_bigger_Constants_Zero", parser[2]);
            Assert.AreEqual("Input_A( i)_bigger_Input_B( i)", parser[3]);
            Assert.AreEqual(ELtagsInXML.cond, parser.EntityType);

            // Rebuilding the string must reproduce the input exactly, proving the parse loses
            // nothing.
            string recoveryURI = parser.ToString();
            Assert.AreEqual(uri, recoveryURI);
        }

        [TestMethod, Priority(1)]
        public void XMLReader_FIle_properties_names()
        {
            Initialize();

            String[] names;
            EL.GetPropertyNames(EquationEntity.Section, TestData.Cache.PropertyKind.All, out names);
            Assert.AreEqual(15, names.Length);

            EL.GetPropertyNames(EquationEntity.Section, TestData.Cache.PropertyKind.All, out names);
            Assert.AreEqual(5, names.Length);

            EL.GetPropertyNames(EquationEntity.Condition, TestData.Cache.PropertyKind.All, out names);
            Assert.AreEqual(7, names.Length);

            EL.GetPropertyNames(EquationEntity.Channel, TestData.Cache.PropertyKind.All, out names);
            Assert.AreEqual(7, names.Length);
        }

        [TestMethod, Priority(1)]
        public void XMLReader_tags_in_Storage()
        {
            Initialize();
            EquationPropertyValue[] properties;

            // Reads the properties of the empty path and expects OutputName and CalculationRoots
            // to hold string arrays in a fixed order.
            EL.GetProperties("", TestData.Cache.PropertyKind.All, out properties);
            var tags = Array.Find(properties, p => p.Name == "Tags");
            var OutputName = Array.Find(properties, p => p.Name == "OutputName");
            Assert.AreNotEqual(OutputName, null, "cannot find outputName");
            Assert.AreEqual("Arithmetical:Func1", (OutputName.Value as string[])[0]);
            Assert.AreEqual("Arithmetical:Func2", (OutputName.Value as string[])[1]);
            Assert.AreEqual("Arithmetical:Func3", (OutputName.Value as string[])[2]);

            var calculationRoots = Array.Find(properties, p => p.Name == "CalculationRoots").Value as string[];
            Assert.IsTrue(calculationRoots.Length != 0, "no calculation roots detected: calculationRoots.Length == 0");
            Assert.AreEqual("ContinuousResults:Time.Quantum", calculationRoots[0], string.Format("ContinuousResults:Time.Quantum !={0}", calculationRoots[0]));
            Assert.AreEqual("ContinuousResults1:Time.Quantum1", calculationRoots[1], string.Format("ContinuousResults1:Time.Quantum1 !={0}", calculationRoots[1]));
        }

        [TestMethod, Priority(1)]
        public void XMLReader_datatype_in_channel()
        {
            Initialize();

            EquationPropertyValue[] properties;
            // Asks only for scalar properties of the VectorCondition channel in the Conditional
            // section.
            EL.GetProperties("/[sect]Conditional/[ch]VectorCondition", TestData.Cache.PropertyKind.Scalar, out properties);

            var dataTypeProperty = Array.Find(properties, p => p.Name == "DataType");
            var tags = Array.Find(properties, p => p.Name == "Tags");

            Assert.AreEqual(dataTypeProperty.DataType, BRARANIX.LabCalc.TestData.DataModel.DataType.String);
            // Array.Find returns null when nothing matches, so this asserts that Tags is not among
            // the scalar properties returned.
            Assert.AreEqual(null, tags);
        }
    }

    public static class ProcessExtensions
    {
        /// <summary>
        /// Takes the first window found; with none, it returns IntPtr.Zero without sending, and
        /// hwnd is left as IntPtr.Zero.
        /// </summary>
        public static IntPtr SendMessage(this System.Diagnostics.Process p,  out IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            hwnd = p.WindowHandles().FirstOrDefault();
            if (hwnd != IntPtr.Zero)
                return Win32.SendMessage(hwnd, msg, wParam, lParam);
            return IntPtr.Zero;
        }

        public static bool PostMessage(this System.Diagnostics.Process p, out IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            hwnd = p.WindowHandles().FirstOrDefault();
            // Short-circuits to false when the process has no window, so no post is attempted.
            return (hwnd != IntPtr.Zero && Win32.PostMessage(hwnd, msg, wParam, lParam));
        }

        /// <summary>
        /// posting messages to a thread rather than to just a window
        /// </summary>
        public static bool PostThreadMessage(this Process p, uint msg, IntPtr wParam, IntPtr lParam, bool ensureTargetThreadHasWindow = true) //Win32.PostThreadMessage
        {
            // Get a thread id
            uint targetThread = 0;

            // By default the target is the thread that owns the first window; if no window exists,
            // targetThread stays 0 and the method returns false.
            if (ensureTargetThreadHasWindow)
            {
                IntPtr firstWindow = p.WindowHandles().FirstOrDefault();
                uint ignore;
                if (firstWindow != IntPtr.Zero)
                    targetThread = Win32.GetWindowThreadProcessId(firstWindow, out ignore);
            }
            else
            {
                targetThread = (uint)p.Threads[0].Id; //can fail
            }
            // do not wait for processing of the message
            //If it fails, returns false;To get extended error information, call GetLastError.
            return targetThread != 0 && Win32.PostThreadMessage(targetThread, msg, wParam, lParam);
        }

        /// <summary>
        /// Enumerates all unmanaged windows owned by all threads owned by the process represented by this process id.
        /// </summary>
        public static IEnumerable<IntPtr> WindowHandles(this Process process)
        {
            // Collects handles eagerly into a list; the callback returns true so enumeration
            // continues through every window of each thread, in the order the threads are listed.
            var handles = new List<IntPtr>();
            foreach (ProcessThread thread in process.Threads)
                Win32.EnumThreadWindows((uint)thread.Id, (hWnd, lParam) => { handles.Add(hWnd); return true; }, IntPtr.Zero);
            return handles;
        }
    }

    [TestClass]
    public class Test_Cache_post_message
    {
        public Test_Cache_post_message() { }
    }
}
