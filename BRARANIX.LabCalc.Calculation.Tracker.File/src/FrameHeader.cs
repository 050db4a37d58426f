/*
 * Holds one frame's header: frame length, transaction id, frame id, result byte, argument count
 * with per-argument lengths and raw data, node type, header length, temp-file offset and a faulty
 * flag.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class FrameHeader
    {
        public Int64 FrameLenght { get; set; }
        public Int64 FrameTransactionId { get; set; }
        public UInt16 FrameID { get; set; }
        public Byte FrameResult { get; set; }
        public Byte NumberofArgs { get; set; }
        public Int32[] ArgLenght { get; set; }
        public byte[] ArgData { get; set; }
        public NodeType Type { get; set; }
        public Int64 HeaderLenght { get; set; }
        public long OffsetInSectionTempfile { get; set; }
        public bool Faulty { get; set; }
    }
}
