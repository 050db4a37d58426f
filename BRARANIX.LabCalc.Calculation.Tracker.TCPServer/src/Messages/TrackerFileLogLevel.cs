/*
 * Byte log levels: everything, or everything without vector values.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public enum TrackerFileLogLevel : byte
    {
        All = 0x00,
        NoVectorValues = 0x01
    }
}
