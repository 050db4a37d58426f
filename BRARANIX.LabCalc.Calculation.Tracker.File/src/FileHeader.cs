/*
 * Holds the header of a tracker file: version byte, magic key, the length and text of the instance
 * name, SSID and test name, overall status, section count with section offsets, header length and
 * folder location.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class FileHeader
    {
       public Byte Version { get; set; }
       public UInt32 MagicKey { get; set; }
       public int InstanceNameLenght { get; set; }
       public string InstanceName { get; set; }
       public int SsidLenght { get; set; }
       public string Ssid { get; set; }
       public int TestNameLenght { get; set; }
       public string TestName { get; set; }
       public Byte Overallstatus { get; set; }
        public int NumOfSection { get; set; }
        public long[] SectionOffsets { get; set; }
        public long HeaderLenght { get; set; }
        public string FolderLocation { get; set; }
    }
}
