/*
 * Holds a section's header fields in the order TrackerFile.SectionHeaderToByte writes them, plus
 * the path of the file its frames are read from, which is not serialized.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class SectionHeader
    {
        private long sectionLength;
        private ApplicationType appType;
        private long sessionSsid;
        private long recentTransactionId;
        private byte sectionResult;
        private int numberofContext;
        /// <summary>
        /// Offsets of each context relative to the start of the section, one per context, so the
        /// header grows by 8 bytes for each context.
        /// </summary>
        private long[] contextsOffsets;
        /// <summary>
        /// For a section created in this session this is its .lctmp temp file; for a section read
        /// from a tracker file it is that file's path.
        /// </summary>
        private string sectionTempFileName;
        /// <summary>
        /// Set to 32 plus 8 per context, the size SectionHeaderToByte produces.
        /// </summary>
        long headerLenght;
        /// <summary>
        /// CreateSection sets this to the length of the header written at the start of the temp
        /// file, which is the first free byte after it.
        /// </summary>
        private long sectionTempFileNameOffset;



        public SectionHeader()
        {
        }

        public long SectionLenght { get => sectionLength; set => sectionLength = value; }
        public int NumberofContext { get => numberofContext; set => numberofContext = value; }
        public long[] ContextsOffsets { get => contextsOffsets; set => contextsOffsets = value; }
        public ApplicationType Apptype { get => appType; set => appType = value; }
        public long SessionSsid { get => sessionSsid; set => sessionSsid = value; }
        public long RecentTransactionId { get => recentTransactionId; set => recentTransactionId = value; }
        public byte SectionResult { get => sectionResult; set => sectionResult = value; }
        public string SectionTempFileName { get => sectionTempFileName; set => sectionTempFileName = value; }
        public long HeaderLenght { get => headerLenght; set => headerLenght = value; }
        public long SectionTempFileNameOffset { get => sectionTempFileNameOffset; set => sectionTempFileNameOffset = value; }
    }
}
