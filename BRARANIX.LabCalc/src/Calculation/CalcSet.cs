/*
 * Base for calculation sets: subclasses supply the calculation and output channels for a test URI,
 * while the base loads the set's XML description from a resource embedded in the subclass's
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;

namespace BRARANIX.LabCalc.Calculation
{
    public abstract class CalcSet
    {
        private MemoryStream _xmlStream;

        public MemoryStream XMLStream
        {
            get
            {
                // Read once and cached; later calls return the same stream, rewound to the start.
                if (_xmlStream != null)
                {
                    _xmlStream.Position = 0;
                    return _xmlStream; // already read from resources
                }
                // GetType() gives the concrete subclass, so the resource is looked up in the
                // assembly that defines that subclass.
                var assembly = GetType().Assembly;
                var names = assembly.GetManifestResourceNames();
                // Exact, case-sensitive name match; when no resource matches, the result is null
                // and a LabCalcException is thrown.
                var resourceName = names.Where(name => string.Equals(name,
                            Constants.Compiler.CalcSetXmlEmbeddedResourceName)).Select(name => name).FirstOrDefault();
                if (resourceName == null)
                    throw new LabCalcException(Strings.NoCalcSetXmlWasFoundInResources, ConsoleExitCode.UnknownException);
                using (var buffer = new MemoryStream())
                {
                    var resourceStream = assembly.GetManifestResourceStream(resourceName);
                    resourceStream.CopyTo(buffer);
                    // bug fix: resource string assembly directive contains null symbols which need to be removed
                    // that un-needed symbols cause ill behavior when passing the XDocument.X
                    var shortenerBuffer = RemoveNulls(buffer.GetBuffer());
                    // GetBuffer returns the whole internal array, which can be longer than the
                    // copied bytes; cutting at the first zero also drops that unused tail.
                    _xmlStream = new MemoryStream(shortenerBuffer, false);
                }
                return _xmlStream;
            }
        }

        /// <summary>
        /// Keeps the bytes before the first zero, e.g. {5,7,0,9} gives {5,7}; with no zero the
        /// whole array is copied.
        /// </summary>
        private byte[] RemoveNulls(byte[] buffer)
        {
            var cutBuffer = Enumerable.Empty<byte>().ToList();
            for (var i = 0; i < buffer.Length; i++)
            {
                if (buffer[i] == 0)
                    break;
                cutBuffer.Add(buffer[i]);
            }

            return cutBuffer.ToArray();
        }

        public abstract string DoCalculation(string uriTest, bool debug);

        public abstract OutputChannel[] GetOutputChannels(string uriTest, bool debug);
    }
}
