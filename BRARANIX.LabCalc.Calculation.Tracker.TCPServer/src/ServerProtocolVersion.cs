/*
 * Byte protocol versions: 0x00 is the initial one and 0xff is unset.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer
{
    public enum ServerProtocolVersion : byte
    {
        InitialVersion = 0x00,

        Undefined = 0xff
    }
}
