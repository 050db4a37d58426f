using System;
using System.IO;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    /// <summary>
    /// Defines the file info of the .dat file to import.
    /// The name of the file is the full path.
    /// If a .dat file is loaded, the names of the properties and vectors are available.
    /// The encode for reading the .dat file can be selected (Default, Unicode, UTF8, ASCII)
    /// </summary>
    public class ImportDatFileInfo : IEquatable<ImportDatFileInfo>
    {
        private DatFileReader reader;
        private string fullFileName;
        private Encoding datFileEncoding;

        /// <summary>
        /// Base constructor of the type. Not accessible for outside use.
        /// </summary>
        private ImportDatFileInfo() { }

        /// <summary>
        /// Contructor with parameters for the .dat file and the encoding.
        /// </summary>
        /// <param name="filePath">The full filename including path of the .dat file to import.</param>
        /// <param name="encoding">The encoding for reading the .dat, null input is the default encoding.</param>
        public ImportDatFileInfo(string filePath, Encoding encoding) 
        {
            // Null, empty and whitespace-only paths are all rejected before any file access.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentNullException(Strings.FilePathCannotBeEmpty);
            }
            if (!File.Exists(filePath))
            {
                throw new Exception(string.Format(Strings.FileDoesNotExist, filePath));
            }
            // is this really a dat file?
            string ext = Path.GetExtension(filePath);
            // The extension check ignores case, so ".DAT" is accepted as well as ".dat".
            if (!ext.Equals(".dat", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format(Strings.File0IsNotValidDatFile, filePath));
            }
            // A null encoding falls back to Encoding.Default, so DatFileEncoding is never null
            // after construction.
            datFileEncoding = encoding == null ? Encoding.Default : encoding;
            fullFileName = filePath;
            // Names, vectors and vector size are read once here, then the reader is terminated;
            // later value reads reuse the same reader.
            reader = new DatFileReader(filePath, datFileEncoding);
            PropertyNames = reader.GetPropertyNames();
            Vectors = reader.VectorInfos;
            VectorSize = reader.VectorLength;
            reader.Terminate();
            // A file is only rejected here if it has neither vectors nor properties; one of the
            // two is enough.
            if(Vectors.Length == 0 && PropertyNames.Length == 0)
            {
                throw new ArgumentException(string.Format(Strings.File0IsNotValidDatFile, filePath));
            }
        }
        /// <summary>
        /// Read only full file name including path.
        /// </summary>
        public string FullFileName { get { return fullFileName; } }
        /// <summary>
        /// Read only file name without path.
        /// </summary>
        public string Name
        {
            get
            {
                // Guards the instance built by the private constructor, where no file name is set.
                if (string.IsNullOrWhiteSpace(fullFileName))
                    return string.Empty;
                return Path.GetFileName(fullFileName);
            }
        }
        /// <summary>
        /// Read only encoding of the .dat file.
        /// </summary>
        public Encoding DatFileEncoding { get { return datFileEncoding; } }
        /// <summary>
        /// Read only vector size of the .dat file.
        /// </summary>
        public readonly int VectorSize;
        /// <summary>
        /// Read vector infos of the .dat file.
        /// </summary>
        public readonly VectorInfo[] Vectors;
        /// <summary>
        /// Read property names of the .dat file.
        /// </summary>
        public readonly string[] PropertyNames;

        /// <summary>
        /// Read the property value of the .dat file with the given name.
        /// </summary>
        /// <param name="propertyName">The property name of the .dat file.</param>
        /// <param name="propertyValue">The values as string.</param>
        /// <returns>Empty string if successfull, otherwise any error message.</returns>
        public string GetPropertyValue(string propertyName, out string propertyValue)
        {
            // The out value stays null on every error path, so callers must check the returned
            // message before using it.
            propertyValue = null;
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return Strings.NameOfPropIsEmpty;
            }
            // The name is checked against the names cached at construction, ignoring case, but the
            // reader is then asked with the caller's spelling.
            string struid = PropertyNames.Where(p => p.Equals(propertyName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (struid == null)
            {
                return string.Format(Strings.DatFile0NotContainProp1, fullFileName, propertyName);
            }
            propertyValue = reader.GetProperty(propertyName);
            // Terminated after each read, like in the constructor, so each call starts the reader
            // afresh.
            reader.Terminate();
            return string.Empty;
        }
        /// <summary>
        /// Read the vector values of the .dat file with the given name.
        /// </summary>
        /// <param name="vectorName">The vector name of the .dat file.</param>
        /// <param name="vectorValue">The values as string array.</param>
        /// <returns>Empty string if successfull, otherwise any error message.</returns>
        public string GetVectorValues(string vectorName, out string[] vectorValue)
        {
            vectorValue = null;
            if (string.IsNullOrWhiteSpace(vectorName))
            {
                return Strings.NameOfVectIsEmpty;
            }
            // Matching is left to VectorInfo.FindName on the reader's current vectors, not on the
            // Vectors cached at construction.
            VectorInfo vect = reader.VectorInfos.Where(v => v.FindName(vectorName)).FirstOrDefault();
            if (vect == null)
            {
                return string.Format(Strings.DatFile0NotContainVect1, fullFileName, vectorName);
            }
            try
            {
                // If the result is not a string array, the cast gives null and the method still
                // returns an empty message.
                vectorValue = reader.GetVectorValues(vect, TestData.DataModel.DataType.String) as string[];
                reader.Terminate();
            }
            catch (Exception e)
            {
                // Terminated on failure too, and the exception message is returned instead of
                // being thrown.
                reader.Terminate();
                return e.Message; 
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares to instances of the type. The compare works on the full file name.
        /// </summary>
        /// <param name="instance">The instance to compare with. Two instances are equal if their full file names are equal.</param>
        /// <returns>True if the instances are representing the same .dat file, else false.</returns>
        public bool Equals(ImportDatFileInfo instance)
        {
            if (instance == null)
                return false;
            // Equality uses only the full path, ignoring case; the encoding is not compared.
            if (fullFileName.Equals(instance.fullFileName, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }
    }
}
