/*
 * Holds the description of one channel: its name, unit, data type and text, the sub-vector slice
 * it covers given as start index and length, and its header byte length.
 */
using System;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    class ChannelHeader
    {
        public string ChannelName { get; set; }
        public string ChannelUnit { get; set; }
        public DataType Type { get; set; }
        public string ChannelDescription { get; set; }
        public VectorBase SubVector { get; set; }
        public int SubVectorStartIndex { get; set; }
        public int SubVectorLenght { get; set; }
        public long HeaderLenght { get; set; }
    }
}
