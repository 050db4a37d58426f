namespace BRARANIX.LabCalc.ITest.DatFileSupport.Import
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using BRARANIX.LabCalc.Environment.Localizaton;

    /// <summary>
    /// Class which represents functionalities for importing dat files
    /// </summary>
    public class ImportDatFiles
    {
        #region Private variables

        /// <summary>
        /// Holds all import dat files info
        /// </summary>
        private readonly List<ImportDatFileInfo> importDatFilesList;

        /// <summary>
        /// Holds all all unique vectors values for import dat files
        /// </summary>
        private readonly Dictionary<VectorInfo, List<string>> vectors;

        /// <summary>
        /// Holds attributes for all the import dat files
        /// </summary>
        private readonly Dictionary<string, List<string>> properties;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportDatFiles" /> class
        /// </summary>
        public ImportDatFiles()
        {
            importDatFilesList = new List<ImportDatFileInfo>();
            vectors = new Dictionary<VectorInfo, List<string>>();
            properties = new Dictionary<string, List<string>>();
        }

        #region Public properties

        /// <summary>
        /// Gets the all import dat files info
        /// </summary>
        public ImportDatFileInfo[] ImportDatFilesSet
        {
            // Returns a copy on every read, so callers cannot add or remove files except through
            // AddFile, RemoveFile and Clear.
            get { return importDatFilesList.ToArray(); }
        }

        /// <summary>
        /// Gets the collection of all vectors from all import dat files
        /// </summary>
        public Dictionary<VectorInfo, List<string>> Vectors
        {
            // The live dictionary is returned, so any change a caller makes bypasses the file
            // bookkeeping kept by AddFile and RemoveFile.
            get { return vectors; }
        }

        /// <summary>
        /// Gets the collection of all attributes from all import dat files
        /// </summary>
        public Dictionary<string, List<string>> Properties
        {
            get { return properties; }
        }
        #endregion

        #region Public functions
        
        /// <summary>
        /// Function which adds the file into the import collection.
        /// It loads all the vectors and attributes of the file and updates the vectors and attributes collections.
        /// </summary>
        /// <param name="filePath">file which needs to be added</param>
        /// <param name="encoding">Encoding information</param>
        /// <returns>
        /// string with error message if file loading fails
        /// </returns>
        public string AddFile(string filePath, Encoding encoding)
        {
            // Any exception from loading or indexing becomes the returned message, so a failing
            // file never throws to the caller.
            try
            {
                // Load and add the import file
                ImportDatFileInfo importFile = new ImportDatFileInfo(
                    filePath,
                    encoding);

                // Checks for duplicate file path
                if (importDatFilesList.Contains(importFile))
                {
                    // A duplicate is reported as success with an empty string, so AddFiles does
                    // not count it as an error.
                    return string.Empty;
                }

                // Adds the import file
                importDatFilesList.Add(importFile);

                // Add the vectors from the file
                foreach (VectorInfo vector in importFile.Vectors)
                {
                    // Keys are matched through VectorInfo.Equals, which ignores case on name and
                    // section, so "Temp" and "TEMP" in one section share one entry.
                    if (!vectors.ContainsKey(vector))
                    {
                        vectors.Add(
                            vector,
                            new List<string> { filePath });
                    }
                    else if (!vectors[vector].Contains(filePath))
                    {
                        // Each path is listed at most once per vector, so RemoveFile only ever
                        // needs to take one path out of each list.
                        vectors[vector].Add(filePath);
                    }
                }

                // Add the attributes from the file
                foreach (string attribute in importFile.PropertyNames)
                {
                    // Attribute names are compared with the default ordinal, case-sensitive
                    // comparer, unlike the case-insensitive vector keys.
                    if (!properties.ContainsKey(attribute))
                    {
                        properties.Add(
                            attribute,
                            new List<string> { filePath });
                    }
                    else if (!properties[attribute].Contains(filePath))
                    {
                        properties[attribute].Add(filePath);
                    }
                }
            }
            catch (Exception exception)
            {
                // If the exception happens part way through, the file may already be in the list
                // with only some of its vectors and attributes recorded.
                return exception.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Function which adds the group of files into the import collection.
        /// It loads all the vectors and attributes from all the files and updates the vectors and attributes collections.
        /// </summary>
        /// <param name="filePaths">file names which needs to be added</param>
        /// <param name="encoding">Encoding information</param>
        /// <param name="errorMsgs">string with error messages if file loading fails</param>
        public void AddFiles(string[] filePaths, Encoding encoding, out string[] errorMsgs)
        {
            // One failing file does not stop the rest; each message is collected and the loop goes
            // on.
            List<string> errMsgs = new List<string>();
            foreach (string filePath in filePaths)
            {
                string err = AddFile(
                    filePath,
                    encoding);
                if (!string.IsNullOrEmpty(err))
                {
                    errMsgs.Add(err);
                }
            }

            // Empty when every file loaded or was a duplicate; messages follow the input order.
            errorMsgs = errMsgs.ToArray();
        }

        /// <summary>
        /// Function which removes the file from the import collection
        /// it also removes the vectors and attributes references from the file from the vectors and attributes collections
        /// </summary>
        /// <param name="filePath">file which needs to be removed</param>
        /// <returns>
        /// string with error message if the file could not be removed, otherwise empty string
        /// </returns>
        public string RemoveFile(string filePath)
        {
            try
            {
                // The file is found ignoring case, but the vector and attribute lists are then
                // searched with the exact filePath string.
                ImportDatFileInfo importDatFile =
                    importDatFilesList.Where(i =>
                        i.FullFileName.Equals(
                            filePath,
                            StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                if (importDatFile != null)
                {
                    // The file leaves the list before its references are taken out of the vector
                    // and attribute lists.
                    importDatFilesList.Remove(importDatFile);

                    // Remove the file from vectors and attributes collections
                    RemoveFileFromList(filePath);
                    return string.Empty;
                }
                else
                {
                    return string.Format(Strings.FileNotPresentInCollection, filePath);
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// Function which clears all the import files and also clears the vectors and attribute collections
        /// </summary>
        public void Clear()
        {
            importDatFilesList.Clear();
            properties.Clear();
            vectors.Clear();
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Function which removes the file refences from vectors and attributes collections
        /// </summary>
        /// <param name="filePath">file which needs to be removed</param>
        private void RemoveFileFromList(string filePath)
        {
            // Keys to drop are gathered first, because removing a dictionary entry while
            // enumerating it throws.
            Dictionary<VectorInfo, List<string>> vectorsList =
                new Dictionary<VectorInfo, List<string>>();
            Dictionary<string, List<string>> attributesList =
                new Dictionary<string, List<string>>();

            foreach (KeyValuePair<VectorInfo, List<string>> vectorsPair in vectors)
            {
                if (vectorsPair.Value.Contains(filePath))
                {
                    vectorsPair.Value.Remove(filePath);
                }

                // A vector left with no source file is dropped, so Vectors only holds vectors that
                // some loaded file still supplies.
                if (vectorsPair.Value.Count <= 0)
                {
                    vectorsList.Add(
                        vectorsPair.Key,
                        vectorsPair.Value);
                }
            }

            // Removing the file from attributes
            foreach (KeyValuePair<string, List<string>> attributesPair in properties)
            {
                if (attributesPair.Value.Contains(filePath))
                {
                    attributesPair.Value.Remove(filePath);
                }

                if (attributesPair.Value.Count <= 0)
                {
                    attributesList.Add(
                        attributesPair.Key,
                        attributesPair.Value);
                }
            }

            foreach (var vectorPair in vectorsList)
            {
                vectors.Remove(vectorPair.Key);
            }

            foreach (var attributePair in attributesList)
            {
                properties.Remove(attributePair.Key);
            }
        }
        #endregion
    }
}
