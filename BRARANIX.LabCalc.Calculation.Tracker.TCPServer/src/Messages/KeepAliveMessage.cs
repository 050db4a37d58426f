#region Using directives
using System;
using System.Linq;
using System.Text;

using System.Net.Sockets;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the representation of a keep alive message. It carries the current server epoch time.
  /// 
  /// The message is asynchronous to a transaction.
  /// </summary>
  public class KeepAliveMessage : MessageClassBase
  {
    #region Variables
    private Int64 serverEpochTimeValue;
    #endregion

    /// <summary>
    /// This is the constructor of the class for a message to parse from a single message complete and byte array format.
    /// </summary>
    /// <param name="messageContent">This is the one complete TCP message as received from the TCP layer</param>
    /// <exception cref="ArgumentNullException">
    /// This exception is thrown if the given message is null.
    /// </exception>
    /// <exception cref="MessageParserException">
    /// This exception is thrown if the message content is garbled.
    /// </exception>
    public KeepAliveMessage(byte[] messageContent)
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      // The length must be exactly 13: 4 preamble + 1 type + 8 epoch time. Longer messages are
      // rejected too, even though the error code says too short.
      if (messageContent.Length != 13)
      {
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content must be 13 Bytes!");
      }

      if (messageContent[4] != (byte)MessageType)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserCalledWithWrongMessage,
          string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}"
          , messageContent[4], (byte)MessageType));
      }

      // Read out the current server time (epoch time)
      serverEpochTimeValue = BitConverter.ToInt64(messageContent, 5);
    }

    /// <summary>
    /// This constructor prepares a new keepalive message instance with the given server epoch time.
    /// </summary>
    /// <param name="serverEpochTime">The current server epoch time</param>
    public KeepAliveMessage(Int64 serverEpochTime)
    {
      serverEpochTimeValue = serverEpochTime;
    }

    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private KeepAliveMessage()
    {
      // This constructor is never chained to; the public constructors set the field themselves.
      serverEpochTimeValue = 0;
    }
    #endregion

    #region Properties

    /// <summary>
    /// This property provides read only access to the received keep alive message's epoch time provided by the server.
    /// </summary>
    public Int64 ServerEpochTime
    {
      get
      {
        return serverEpochTimeValue;
      }
    }

    #endregion


    #region IMessage implementation
    /// <summary>
    /// This property returns the message type. It serves as an indication of the type (and thereby the content) of the
    /// message.
    /// </summary>
    public override MessageType MessageType
    {
      get
      {
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.KeepAlive;
      }
    }

    /// <summary>
    /// Call this method to convert the message instance into a message byte array to send over TCP.
    /// </summary>
    /// <returns>The message converted into a byte array to send over the TCP connection. 
    /// Returns (null) in error case.</returns>
    public override byte[] ToTcpMessage()
    {
      try
      {
        byte[] returnValue;

        // Fixed 13 bytes, matching the exact length the parser demands.
        returnValue = new byte[13];

        returnValue[4] = (byte)this.MessageType;

        // Add the epoch time value
        Array.Copy(BitConverter.GetBytes(serverEpochTimeValue), 0, returnValue, 5, 8);

        // The preamble is written only after the content is in place.
        if (!Utilities.Converters.WriteLengthPreamble(returnValue))
        {
          return null;
        }

        return returnValue;
      }
      catch (Exception)
      {
        return null;
      }
    }

    #endregion
  }
}
