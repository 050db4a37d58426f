/*
 * Byte message kinds: requests 1 to 3, keep-alive at 250 and shutdown at 255.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public enum MessageType: byte
    {
        Undefined = 0,
        ConnectionRequest = 1,
        PresencePoll = 2,
        MethodInvocation = 3,

        KeepAlive = 250,

        ShutdownIndication = 255
    }
}
