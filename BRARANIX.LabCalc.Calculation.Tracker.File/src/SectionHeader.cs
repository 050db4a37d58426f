/*
 * Holds a section header: block length, temp file name and the running write offset in that file,
 * application type, session SSID, latest transaction id, result byte, and context count with their
 * offsets.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class SectionHeader
    {
        public Int64 SectionLenght { get; set; }
        public string SectionTempFileName { get; set; }
        public ApplicationType Apptype { get; set; }
        public Int64 SessionSsid { get; set; }
        public Int64 RecentTransactionId { get; set; }
        public Byte SectionResult { get; set; }
        public Int32 NumberofContext { get; set; }
        public Int64[] ContextsOffsets { get; set; }
        public Int64 HeaderLenght { get; set; }
        public Int64 SectionTempFileNameOffset { get; set; }
    }
}
