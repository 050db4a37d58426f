#region Using directives
using System;
using System.Linq;
using System.Text;

using System.Net.Sockets;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the representation of a presence poll message. It carries an echo value that allows the remote
  /// end to check the exact source of the connection.
  /// 
  /// The message is asynchronous to a transaction.
  /// </summary>
  public class PresencePollMessage : MessageClassBase
  {
    #region Variables
    private Int64 echoValue;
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
    public PresencePollMessage(byte[] messageContent)
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      // Exactly 13 bytes: 4 preamble + 1 type + 8 echo. Any other length is refused.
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

      // Read out the echo value
      echoValue = BitConverter.ToInt64(messageContent, 5);
    }

    /// <summary>
    /// This constructor prepares a new presence poll message instance with the given echo value.
    /// </summary>
    /// <param name="echo">An echo value for remote end the check the exact source of the connection.</param>
    public PresencePollMessage(Int64 echo)
    {
      echoValue = echo;
    }

    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private PresencePollMessage()
    {
      // A distinct bit pattern is used as the default here; no public constructor chains to this
      // one.
      echoValue = 0x5555555555555555;
    }
    #endregion

    #region Properties

    /// <summary>
    /// This property provides read only access to the echo value of the presence poll message.
    /// </summary>
    public Int64 Echo
    {
      get
      {
        return echoValue;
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
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.PresencePoll;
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

        // Fixed 13 bytes, matching the exact length the parser checks.
        returnValue = new byte[13];

        returnValue[4] = (byte)this.MessageType;

        // Add the echo value
        Array.Copy(BitConverter.GetBytes(echoValue), 0, returnValue, 5, 8);

        // The preamble is written after the content, and any failure gives null.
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
