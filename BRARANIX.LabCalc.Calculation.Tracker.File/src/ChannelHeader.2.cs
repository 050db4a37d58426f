/*
 * Holds one channel's name, unit, data type, description and a window into its vector.
 * TrackerFile.ChannelHeaderToByte fills these fields and serializes them as the first argument of
 * a dumped-channel frame, and FrameHeaderToDumpChannel reads them back in the same order.
 */
using System;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Calculation.Tracker.File
{
    public class ChannelHeader
    {
        private string channelDescription;
        private string channelName;
        private string channelUnit;
        private DataType type;
        /// <summary>
        /// Начальный индекс фильтрующего вектора
        /// </summary>
        private int subVectorStartIndex;
        /// <summary>
        /// Размер фильтрующего вектора
        /// </summary>
        private int subVectorLenght;
        private VectorBase subVector;
        private Int32 headerLenght;

        public ChannelHeader()
        {
            // Both window fields start at -1 to mark a window that has not been set yet;
            // ChannelHeaderToByte overwrites both before anything is serialized.
            subVectorStartIndex = -1;
            subVectorLenght = -1;
        }

        public string ChannelDescription { get => channelDescription; set => channelDescription = value; }
        public string ChannelName { get => channelName; set => channelName = value; }
        public string ChannelUnit { get => channelUnit; set => channelUnit = value; }
        public DataType Type { get => type; set => type = value; }
        public int SubVectorStartIndex { get => subVectorStartIndex; set => subVectorStartIndex = value; }
        public int SubVectorLenght { get => subVectorLenght; set => subVectorLenght = value; }
        /// <summary>
        /// Holds the values copied from the channel's vector for the chosen window, or null when
        /// ChannelHeaderToByte has no case for the data type.
        /// </summary>
        public VectorBase SubVector { get => subVector; set => subVector = value; }
        /// <summary>
        /// Receives the byte count of the whole serialized channel blob, all 4-byte length prefixes
        /// included.
        /// </summary>
        public int HeaderLenght { get => headerLenght; set => headerLenght = value; }
    }
}
