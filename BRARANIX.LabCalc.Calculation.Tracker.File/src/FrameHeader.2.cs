/*
 * Holds one frame's header and arguments as TrackerFile.ByteToFrameHeader parses them. It also
 * records where the frame's bytes sit in the file they are copied from when a tracker file is
 * rewritten.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class FrameHeader
    {
        private long frameLenght;

        private long frameTransactionId;
        private UInt16 frameID;

        private byte frameResult;

        private byte numberofArgs;

        private Int32[] argLenght;

        /// <summary>
        /// Each argument is stored as a 4-byte length followed by its bytes, so ArgLenght[i] is the
        /// size of the body without its prefix.
        /// </summary>
        private byte[] argData;

        private long linkToContext;

        /// <summary>
        /// ByteToFrameHeader sets this to 22, the fixed part: 8-byte length, 8-byte transaction id,
        /// then 2 bytes each for id, result and argument count.
        /// </summary>
        private long headerLenght;

        /// <summary>
        /// Absolute byte position of the frame in the file named by its section or by
        /// MovedFromSection; MergeInto copies the frame from there.
        /// </summary>
        private long offsetInSectionTempfile;
        private long offsetInSectionTempfileForMergeFrame;

        public long FrameLenght { get => frameLenght; set => frameLenght = value; }
        public long FrameTransactionId { get => frameTransactionId; set => frameTransactionId = value; }
        public byte FrameResult { get => frameResult; set => frameResult = value; }
        public byte NumberofArgs { get => numberofArgs; set => numberofArgs = value; }
        public int[] ArgLenght { get => argLenght; set => argLenght = value; }
        public byte[] ArgData { get => argData; set => argData = value; }
        public ushort FrameID { get => frameID; set => frameID = value; }
        public long LinkToContext { get => linkToContext; set => linkToContext = value; }
        public long HeaderLenght { get => headerLenght; set => headerLenght = value; }
        public long OffsetInSectionTempfile { get => offsetInSectionTempfile; set => offsetInSectionTempfile = value; }
        public long OffsetInSectionTempfileForMergeFrame { get => offsetInSectionTempfileForMergeFrame; set => offsetInSectionTempfileForMergeFrame = value; }
    }
}
