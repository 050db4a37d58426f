using System;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;


namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    /// <summary>
    /// Clipboard payload holding equation library XML and the related URIs.
    /// </summary>
    [Serializable]
    public class ClipBoardEquationLibraryStorage
    {
        public ClipBoardEquationLibraryStorage(string xmlStorage, List<string> uris)
        {
            XmlStorage = xmlStorage;
            UriCollection = uris;
        }

        public string XmlStorage { get; }
        public List<string> UriCollection { get; }
    }
}
