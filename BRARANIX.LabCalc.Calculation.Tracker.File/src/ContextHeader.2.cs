/*
 * Holds one context's header as TrackerFile.ByteToContextHeader reads it and ContextHeaderToByte
 * writes it: length, type, transaction id, result, frame count and URI.
 */
using BRARANIX.LabCalc.Calculation.Tracker.File;
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class ContextHeader
    {
        private long contextTID;
        private long contextLength;
        private ContextType contextType;
        private byte contextResult;
        private Int32 numberofFrames;
        private Int32 uriLenght;
        private string uriName;
        private long headerLenght;
        public ContextHeader()
        {
            // A new context has the PASS_FAIL type until a value read from a file replaces it.
            contextType=  ContextType.PASS_FAIL;
        }
        /// <summary>
        /// Covers the header and all of the context's frames; MergeInto recomputes it as
        /// HeaderLenght plus the sum of the frame lengths.
        /// </summary>
        public long ContextLenght { get => contextLength; set => contextLength = value; }
        public ContextType Contexttype { get => contextType; set => contextType = value; }
        public int NumberofFrames { get => numberofFrames; set => numberofFrames = value; }
        public int UriLenght { get => uriLenght; set => uriLenght = value; }
        public string UriName { get => uriName; set => uriName = value; }
        public long ContextTID { get => contextTID; set => contextTID = value; }
        public byte ContextResult { get => contextResult; set => contextResult = value; }
        /// <summary>
        /// Set to 28 plus the URI's byte count, which is the fixed part followed by the name.
        /// </summary>
        public long HeaderLenght { get => headerLenght; set => headerLenght = value; }
    }
}
