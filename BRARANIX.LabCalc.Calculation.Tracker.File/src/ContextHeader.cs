/*
 * Holds the header fields of one context: block length, type, transaction id, result byte, frame
 * count, URI with its length, and header length.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class ContextHeader
    {
        public long ContextLenght { get; set; }
        public ContextType Contexttype { get; set; }
        public Int64 ContextTID { get; set; }
        public Byte ContextResult { get; set; }
        public Int32 NumberofFrames { get; set; }
        public Int32 UriLenght { get; set; }
        public string UriName { get; set; }
        public Int64 HeaderLenght { get; set; }
    }
}
