/*
 * Holds the fields of a tracker file's header. TrackerFile.FileHeaderToByte writes the version,
 * the magic key, three length-prefixed names, a status byte, the section count and one 8-byte
 * offset per section, and ByteToFileHeader reads them back in the same order.
 */
using System;
using BRARANIX.LabCalc.Calculation.Tracker.File;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class FileHeader
    {
        private byte version;

        private UInt32 magicKey;

        private Int32 instanceNameLenght;

        private string instanceName;

        private Int32 ssidLenght;

        private string ssid;

        private Int32 testNameLenght;

        private string testName;

        private long hashCode;

        private long creationTime;

        /// <summary>
        /// One byte. The value ContextResult.Undefined marks a file that is still being written,
        /// and ReadHeaderFromTrackerFile reports such a file as busy.
        /// </summary>
        private byte overallstatus;

        private Int32 numOfSection;

        /// <summary>
        /// Absolute byte offsets of each section from the start of the file, one per section, so
        /// the array length must equal NumOfSection.
        /// </summary>
        private long[] sectionOffsets;

        /// <summary>
        /// Number of header bytes consumed by ByteToFileHeader, which is where the first section
        /// starts.
        /// </summary>
        private long headerLenght;

        /// <summary>
        /// Not part of the serialized header; Close uses it as the folder when the instance has no
        /// folder of its own.
        /// </summary>
        private string folderLocation;

        public byte Version { get => version; set => version = value; }
        public UInt32 MagicKey { get => magicKey; set => magicKey = value; }
        public int InstanceNameLenght { get => instanceNameLenght; set => instanceNameLenght = value; }
        public string InstanceName { get => instanceName; set => instanceName = value; }
        public int SsidLenght { get => ssidLenght; set => ssidLenght = value; }
        public string Ssid { get => ssid; set => ssid = value; }
        public int TestNameLenght { get => testNameLenght; set => testNameLenght = value; }
        public string TestName { get => testName; set => testName = value; }
        public long HashCode { get => hashCode; set => hashCode = value; }
        public long CreationTime { get => creationTime; set => creationTime = value; }
        public byte Overallstatus { get => overallstatus; set => overallstatus = value; }
        public int NumOfSection { get => numOfSection; set => numOfSection = value; }
        public long[] SectionOffsets { get => sectionOffsets; set => sectionOffsets = value; }
        public long HeaderLenght { get => headerLenght; set => headerLenght = value; }
        public string FolderLocation { get => folderLocation; set => folderLocation = value; }
    }
}
