namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    /// <summary>
    /// Message Content description:
    ///     UINT     msgPreamble:
    ///         UINT 4 bytes: LengthPreamble: Total number of bytes following LengthPreamble
    /// </summary>
    public abstract class MessageClassBase
    {
        /// <summary>
        /// The 4-byte length preamble comes first, and the message type byte follows it at offset
        /// 4.
        /// </summary>
        public const int LengthPreambleOffset = 0;
        public const int MessageTypeOffset = 4;

        public abstract MessageType MessageType { get; }

        /// <summary>
        /// Returns the complete frame, including the length preamble, in the form the accumulator
        /// rebuilds.
        /// </summary>
        public abstract byte[] ToTcpMessage();
    }
}
