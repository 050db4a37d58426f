#region Using directives
using System;
using System.Linq;

using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

#endregion


namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the representation of a shutdown indication. This is the way the client gets informed about a
  /// server deciding to close the connection.
  /// 
  /// It is sent when the server decides to close the connection to the client and requires the clients to be
  /// prepared to receive it.
  /// </summary>
  public class ShutdownIndicationMessage : MessageClassBase
  {
    #region Variables
    /// <summary>
    /// This variable holds the reason for closing the connection that is sent with the indication.
    /// If no custom reason is provided, the variable will be null.
    /// </summary>
    private string closeReasonValue;
    #endregion


    /// <summary>
    /// This is the constructor of the ShutdownIndication class. It reads out the message content provided.
    /// </summary>
    /// <param name="messageContent">This is the content (byte array) of the message.</param>
    /// <exception cref="ArgumentNullException">
    /// This exception is thrown if the given message is null.
    /// </exception>
    /// <exception cref="MessageParserException">
    /// This exception is thrown if the message content is garbled.
    /// </exception>
    public ShutdownIndicationMessage(byte[] messageContent) : this()
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      // 9 bytes is 4 preamble + 1 type + the 4-byte prefix of the reason string, so even an empty
      // reason needs 9 bytes.
      if (messageContent.Length < 9) // 0-3 message length preamble
      {
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content must be at least 4 Bytes LengthPreamble + 1 Byte messageType + 4 Bytes length preamble of ReasonString!");
      }

      // Check the message type
      if (messageContent[4] != (byte)MessageType)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserCalledWithWrongMessage,
          string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}"
          , messageContent[4], (byte)MessageType));
      }

      // Parse the remaining bytes starting at index 5 into a string
      if (Utilities.Converters.MessageStringToString(messageContent, 5, out closeReasonValue) <= 0)
      {
        // Only a zero or negative return fails; anything left after the string is ignored.
        throw new MessageParserException(TransactionErrorCode.MessageDecoding, "Failed to decode the close reason!");
      }
    }

    /// <summary>
    /// This is the constructor of the class to create a message to send to the client
    /// </summary>
    /// <param name="closeReason">This is the reason for closing the connection to send to the client</param>
    public ShutdownIndicationMessage(string closeReason) : this()
    {
      // null is allowed; CloseReason turns it into an empty string.
      this.closeReasonValue = closeReason;
    }


    /// <summary>
    /// This is the constructor of the class to create a message to send from the server to the client
    /// </summary>
    public ShutdownIndicationMessage() : base()
    {
      // Public, unlike the other default constructors, so a shutdown can be sent without a reason.
      this.closeReasonValue = null;
    }


    #region Properties

    /// <summary>
    /// This property returns the reason string. It returns an empty string in case none was given.
    /// </summary>
    public string CloseReason
    {
      get
      {
        if (closeReasonValue == null)
        {
          return string.Empty;
        }
        else
        {
          return closeReasonValue;
        }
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
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.ShutdownIndication;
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
        byte[] reasonTelegramContent = Utilities.Converters.StringToMessageString(closeReasonValue);
        // Less than 4 bytes can't hold the string prefix the parser needs, so such encodings give
        // null rather than a message the other end rejects.
        if (reasonTelegramContent == null || reasonTelegramContent.Length < 4)
        {
          return null;
        }

        // Size is 4 Bytes length preamble plus 1 Byte message type plus the reason string length.
        returnValue = new byte[5 + reasonTelegramContent.Length];

        returnValue[4] = (byte)this.MessageType;

        Array.Copy(reasonTelegramContent, 0, returnValue, 5, reasonTelegramContent.Length);

        // Create length preamble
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
