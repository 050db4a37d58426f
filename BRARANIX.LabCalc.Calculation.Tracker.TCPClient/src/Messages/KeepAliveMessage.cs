using System;
using System.Linq;
using System.Text;
using BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Utilities;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages
{
    /// <summary>
    /// This class contains all members which are required to send a "keep alive" message to
    /// and from BRARANIX IEXPANDER servers.
    /// </summary>
    public class KeepAliveMessage : MessageClassBase
    {
        #region Private members

        private Int64 serverEpochTimeValue;

        #endregion

        #region Constructors

        /// <summary>
        ///  Constructor parsing a byte value array into a keep-alive message container.
        /// </summary>
        /// <param name="messageContent">Keep-Alive message content.</param>
        /// <exception cref="ArgumentNullException">If the given data argument is null</exception>
        /// <exception cref="MessageParserException">If the received messaga data appear invalid.</exception>
        public KeepAliveMessage(Byte[] messageContent) : base()
        {
            if (messageContent == null)
            {
                throw new ArgumentNullException("messageContent");
            }
            // Exactly 13 bytes: a 4-byte preamble, a 1-byte type and an 8-byte epoch time. Any
            // other length is rejected, including trailing data.
            if (messageContent.Length != 13)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidArgument,
                    "The message content must be 13 Bytes!");
            }
            if (messageContent[4] != (Byte)MessageType)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidState,
                    string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                    messageContent[4], (Byte)MessageType));                
            }
            // Reads bytes 5-12 in host byte order, mirroring the GetBytes call in ToTcpMessage.
            serverEpochTimeValue = BitConverter.ToInt64(messageContent, 5);
        }

        /// <summary>
        /// Constructor which creates keep-alive message.
        /// </summary>
        /// <param name="serverEpochTime">The current server epoch time in milliseconds.</param>
        public KeepAliveMessage(Int64 serverEpochTime)
        {
            serverEpochTimeValue = serverEpochTime;
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        private KeepAliveMessage()
        {
            serverEpochTimeValue = 0;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Service Time of Keep Alive Message
        /// Format: 8 Byte
        /// Description: Server epoch timestamp of the keep-alive request.
        /// </summary>
        public Int64 ServerEpochTime
        {
            get
            {
                return serverEpochTimeValue;
            }
        }

        #endregion

        /// <summary>
        /// Gets the type of the message.
        /// </summary>
        public override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.KeepAlive;
            }
        }

        /// <summary>
        /// Converts the message into a TCP message.
        /// </summary>
        /// <returns>If no error occured a byte array containing the message; otherwise <code>null</code>.</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // Same 13-byte frame as the parser expects. Bytes 0-3 are left for the preamble.
                Byte[] headerBytes = new byte[13];
                headerBytes[4] = (Byte)MessageType;
                Array.Copy(BitConverter.GetBytes(serverEpochTimeValue), 0, headerBytes, 5, 8);
                // Fills bytes 0-3 with 8, which is 13 minus the 4 preamble bytes and the type
                // byte.
                if (Converters.WriteLengthPreamble(headerBytes) == false)
                    return null;
                return headerBytes;
            }
            catch (Exception)
            {
                // Indicate an error if any exception occures!
                return null;
            }
        }
    }
}
