#region Using directives
using System;
using System.Linq;
using System.Text;

using System.Net.Sockets;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the representation of a ConnectionRequest response. There is only one per connection allowed!
  /// 
  /// The message is asynchronous to a transaction.
  /// 
  /// This message may be sent either as a positive or as a negative response. A positive response carries the
  /// negotiated protocol, the server name and the TrackerFile URL, a negative response carries the error code and an
  /// error description.
  /// </summary>
  public class ConnectionRequestResponseMessage : MessageClassBase
  {
    #region Constants and variables
    /// <summary>
    /// This is the name of the server used if none is provided with the connection request response.
    /// </summary>
    public const string UndefinedServerName = "UndefinedServerName";

    /// <summary>
    /// Use this constant if no TrackerFileUrl was defined for the client during negotiation.
    /// </summary>
    public const string UndefinedTrackerFileUrl = "";

    /// <summary>
    /// This error code, enumerated by TransactionErrorCode is set for indication of the transport level condition.
    /// </summary>
    private TransactionErrorCode errorCodeValue;

    /// <summary>
    /// This information about the event is used during indication of a negative response condition. If no error detail
    /// is available, the variable may be empty (NULL).
    /// </summary>
    private string errorDescriptionValue;

    /// <summary>
    /// This is the name of the server to display.
    /// </summary>
    private string serverNameValue;

    /// <summary>
    /// This is a string value with the Url of the TrackerFile that may be downloaded to sideload the active
    /// enumeration specification.
    /// </summary>
    private string trackerFileUrlValue;

    /// <summary>
    /// This serves to indicate the protocol that is used by the server for the content of the messages
    /// </summary>
    private ServerProtocolVersion protocolValue;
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
    public ConnectionRequestResponseMessage(byte[] messageContent) : this()
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      if (messageContent.Length < 12)
      {
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content must be at least 12 Bytes!");
      }

      // Bytes 0 to 3 hold the length preamble, so the message type is always the fifth byte; every
      // message in this namespace shares that layout.
      if (messageContent[4] != (byte)MessageType)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserCalledWithWrongMessage,
          string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}"
          , messageContent[4], (byte)MessageType));
      }

      // Layout after the type: error code as a 16-bit value at bytes 5 and 6, protocol byte at 7,
      // then the strings from byte 8 on. With 12 bytes as the minimum, the fixed header leaves 4
      // bytes for at least one string.
      int messageContentIndex = 5;
      // Get the error code
      UInt16 errorCodeUint16 = BitConverter.ToUInt16(messageContent, messageContentIndex);
      messageContentIndex += 2;
      // An error code this side doesn't know is kept as Undefined rather than rejected, so a newer
      // peer's negative response still reads as negative.
      if (!Enum.IsDefined(typeof(TransactionErrorCode), errorCodeUint16))
      {
        // Unknown/undefined error, convert it to Undefined
        this.errorCodeValue = TransactionErrorCode.Undefined;
      }
      else
      {
        this.errorCodeValue = (TransactionErrorCode)errorCodeUint16;
      }

      // Get the protocol version
      if (!Enum.IsDefined(typeof(ServerProtocolVersion), messageContent[messageContentIndex]))
      {
        // Enum.IsDefined is checked on the raw byte before the cast, because a cast alone would
        // accept any byte value.
        throw new MessageParserException(TransactionErrorCode.MessageParserServerProtocolUndefined, "The negotiated server side protocol version isn't defined!");
      }
      this.protocolValue = (ServerProtocolVersion)messageContent[messageContentIndex];
      messageContentIndex++;
      // Undefined passes IsDefined as a member of the enum, so it needs its own rejection.
      if (this.protocolValue == ServerProtocolVersion.Undefined)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserServerProtocolUndefined, "The negotiated server side protocol version was undefined!");
      }

      int strLength;

      // Zero is NoError: only a positive response carries a server name and a URL; a negative one
      // carries just the description.
      if (errorCodeValue == 0)
      {
        // 16 bytes is 8 header bytes plus 4 for each of the two strings, which suggests each
        // string has a 4-byte prefix, e.g. two empty strings give 8 + 4 + 4 = 16.
        if (messageContent.Length < 16)
        {
          throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content of a positive response must be at least 16 Bytes!");
        }

        // The connection is a positive response
        strLength = 0;

        // Decode the ServerName
        strLength = Utilities.Converters.MessageStringToString(
            messageContent, messageContentIndex, out serverNameValue);
        // The index is moved before the check; on a zero or negative return the throw follows, so
        // the bad index is never used.
        messageContentIndex += strLength;
        if (strLength <= 0)
        {
          throw new MessageParserException(TransactionErrorCode.MessageParserHandshakeDecodingServerName, "Failed to decode the ServerName!");
        }

        // Use string default if none was provided
        if (String.IsNullOrEmpty(serverNameValue))
        {
          // Empty or null names fall back to the constant, so ServerName stays non-empty on a
          // positive response.
          serverNameValue = ConnectionRequestResponseMessage.UndefinedServerName;
        }

        // Decode the TrackerFileUrl
        strLength = Utilities.Converters.MessageStringToString(
            messageContent, messageContentIndex, out trackerFileUrlValue);
        messageContentIndex += strLength;
        if (strLength <= 0)
        {
          throw new MessageParserException(TransactionErrorCode.MessageParserHandshakeDecodingSideloadMethod, "Failed to decode the TrackerFile URL!");
        }

        // Use string default if none was provided
        if (String.IsNullOrEmpty(trackerFileUrlValue))
        {
          trackerFileUrlValue = ConnectionRequestResponseMessage.UndefinedTrackerFileUrl;
        }

        // Default initialize the error description.
        this.errorDescriptionValue = string.Empty;
      }
      else
      {
        // The connection is a negative response, no server name shall be attached, and the trackerFileURL shall be empty 
        // Get the error description
        strLength = 0;
        // The negative branch reads only the description; its strings begin at byte 8, the same
        // offset as the positive branch.
        strLength = Utilities.Converters.MessageStringToString(
            messageContent, messageContentIndex, out errorDescriptionValue);
        messageContentIndex += strLength;
        if (strLength <= 0)
        {
          throw new MessageParserException(TransactionErrorCode.MessageParserHandshakeStringDecoding, "Failed to decode the ErrorDescription!");
        }

        if (String.IsNullOrEmpty(errorDescriptionValue))
        {
          this.errorDescriptionValue = string.Empty;
        }
      }
    }


    /// <summary>
    /// This constructor prepares a positive response message instance with the information from the connection parameters
    /// collected during connect.
    /// </summary>
    /// <param name="protocol">
    /// The protocol field holds the protocol commonly supported by client and server
    /// </param>
    /// <param name="serverName">
    /// This string defines the name of the server displayed in the UI
    /// </param>
    /// <param name="trackerFileUrl">
    /// This string defines the URL of the TrackerFile to be downloaded for side loading
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// This exception is thrown if the protocol is Undefined.
    /// </exception>
    public ConnectionRequestResponseMessage(ServerProtocolVersion protocol, string serverName, string trackerFileUrl) : this()
    {
      // Undefined is refused here just as the parser refuses it, so a built message always reads
      // back.
      if (protocol == ServerProtocolVersion.Undefined)
      {
        throw new ArgumentOutOfRangeException(nameof(protocol), "The protocol must not be Undefined!");
      }

      // protocolValue is assigned twice in this constructor; both assignments use the same value.
      this.protocolValue = protocol;
      this.errorCodeValue = TransactionErrorCode.NoError;
      this.errorDescriptionValue = string.Empty;

      // The connection is a positive response
      this.protocolValue = protocol;

      // Process the ServerName
      if (String.IsNullOrEmpty(serverName))
      {
        serverNameValue = ConnectionRequestResponseMessage.UndefinedServerName;
      }
      else
      {
        serverNameValue = serverName;
      }

      // Process the TrackerFileUrl
      if (String.IsNullOrEmpty(trackerFileUrl))
      {
        trackerFileUrlValue = ConnectionRequestResponseMessage.UndefinedTrackerFileUrl;
      }
      else
      {
        trackerFileUrlValue = trackerFileUrl;
      }
    }

    /// <summary>
    /// This constructor prepares a negative response message instance with the information determining the reason of the
    /// negative response.
    /// </summary>
    /// <param name="serverMaxProtocol">
    /// The protocol field holds the protocol supported by server, while indicating a redundant response
    /// </param>
    /// <param name="error">
    /// This is the error code of the negative response.
    /// </param>
    /// <param name="errorDescription">
    /// This error description holds further information of the reason/cause for the error indication.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// This exception is thrown if either the protocol is Undefined, or the error is NoError.
    /// </exception>
    public ConnectionRequestResponseMessage(ServerProtocolVersion serverMaxProtocol, TransactionErrorCode error,
        string errorDescription) : this()
    {
      // Even a negative response must carry a defined protocol, because the parser throws on
      // Undefined regardless of the error code.
      if (serverMaxProtocol == ServerProtocolVersion.Undefined)
      {
        throw new ArgumentOutOfRangeException(nameof(serverMaxProtocol), "The protocol must not be Undefined!");
      }

      this.protocolValue = serverMaxProtocol;

      // The error code decides positive versus negative everywhere, so NoError here would make
      // ToTcpMessage emit a positive layout.
      if (error == 0)
      {
        throw new ArgumentOutOfRangeException(nameof(error), "The negative response constructor can't be used for a positive response! The error must not be NoError!");
      }
      this.errorCodeValue = error;

      if (String.IsNullOrEmpty(errorDescription))
      {
        this.errorDescriptionValue = string.Empty;
      }
      else
      {
        this.errorDescriptionValue = errorDescription;
      }

      // Empty strings here, unlike the defaults from the private constructor; the getters return
      // empty for negative responses anyway.
      this.serverNameValue = string.Empty;
      this.trackerFileUrlValue = string.Empty;
    }


    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private ConnectionRequestResponseMessage()
    {
      // Every public constructor chains here first, so these values hold for any field a
      // constructor doesn't set.
      this.errorCodeValue = TransactionErrorCode.NoError;
      this.errorDescriptionValue = string.Empty;
      this.serverNameValue = UndefinedServerName;
      this.trackerFileUrlValue = UndefinedTrackerFileUrl;
      this.protocolValue = ServerProtocolVersion.InitialVersion;
    }
    #endregion


    #region Properties
    /// <summary>
    /// This flag indicates if this response is a positive response to the negotiation attempt.
    /// </summary>
    public bool IsPositiveResponse
    {
      get
      {
        return ErrorCode == TransactionErrorCode.NoError;
      }
    }

    /// <summary>
    /// This property returns the error code
    /// </summary>
    public TransactionErrorCode ErrorCode
    {
      get
      {
        return this.errorCodeValue;
      }
    }

    /// <summary>
    /// This property provides access to the error description string of the received event.
    /// </summary>
    public string ErrorDescription
    {
      get
      {
        if (this.errorCodeValue == 0)
        {
          // Return an empty string in error free case
          return string.Empty;
        }

        // Check the stored value
        if (String.IsNullOrEmpty(errorDescriptionValue))
        {
          return string.Empty;
        }
        else
        {
          return errorDescriptionValue;
        }
      }
    }

    /// <summary>
    /// This property returns the server name
    /// </summary>
    public string ServerName
    {
      get
      {
        if (this.errorCodeValue == 0)
        {
          // Return the server name in error free case
          if (String.IsNullOrEmpty(serverNameValue))
          {
            return string.Empty;
          }
          else
          {
            return serverNameValue;
          }
        }
        else
        {
          // Return an empty string in error case
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// This property returns the TrackerFile URL, that this server uses.
    /// </summary>
    public string TrackerFileUrl
    {
      get
      {
        if (this.errorCodeValue == 0)
        {
          // Return the TrackerFile URL in error free case
          if (String.IsNullOrEmpty(trackerFileUrlValue))
          {
            return string.Empty;
          }
          else
          {
            return trackerFileUrlValue;
          }
        }
        else
        {
          // Return an empty string in error case
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// This property returns the protocol version that is desired by the server.
    /// It returns the received protocol field or InitialVersion in error case.
    /// </summary>
    public ServerProtocolVersion Protocol
    {
      // A negative response reports InitialVersion, not the protocol byte it carries, so callers
      // can't read the server maximum through this property.
      get
      {
        if (this.errorCodeValue == TransactionErrorCode.NoError)
        {
          // The connection is a positive response
          return this.protocolValue;
        }
        else
        {
          // Return the first defined version in error case
          return ServerProtocolVersion.InitialVersion;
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
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.ConnectionRequest;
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
        byte[] messageContent;
        int messageContentIndex;

        // Bytes 0 to 7 stay reserved for preamble, type, error code and protocol; they are filled
        // after the payload is placed.
        if (this.IsPositiveResponse)
        {
          // The connection is a positive response
          byte[] serverNameByteArray = Utilities.Converters.StringToMessageString(serverNameValue);
          if (serverNameByteArray == null)
          {
            return null;
          }

          byte[] trackerFileUrlByteArray = Utilities.Converters.StringToMessageString(trackerFileUrlValue);
          if (trackerFileUrlByteArray == null)
          {
            return null;
          }

          // 8 Bytes
          messageContent = new byte[8 + serverNameByteArray.Length + trackerFileUrlByteArray.Length];
          messageContentIndex = 8;

          Array.Copy(serverNameByteArray, 0, messageContent, messageContentIndex, serverNameByteArray.Length);
          messageContentIndex += serverNameByteArray.Length;

          Array.Copy(trackerFileUrlByteArray, 0, messageContent, messageContentIndex, trackerFileUrlByteArray.Length);
          messageContentIndex += trackerFileUrlByteArray.Length;
        }
        else
        {
          // The connection is a negative response, no server name shall be attached, and the trackerFileURL shall be empty 
          byte[] errorDescriptionByteArray = Utilities.Converters.StringToMessageString(errorDescriptionValue);
          if (errorDescriptionByteArray == null)
          {
            return null;
          }

          // 8 Bytes
          messageContent = new byte[8 + errorDescriptionByteArray.Length];
          messageContentIndex = 8;

          Array.Copy(errorDescriptionByteArray, 0, messageContent, messageContentIndex, errorDescriptionByteArray.Length);
          messageContentIndex += errorDescriptionByteArray.Length;
        }

        // The index must land exactly on the end; any mismatch means the size sum and the copies
        // disagree, and null is returned instead of a malformed message.
        if (messageContentIndex != messageContent.Length)
        {
          return null;
        }

        messageContent[4] = (byte)this.MessageType;
        // BitConverter uses the machine's byte order, so both ends rely on agreeing on it; the
        // parser reads with the same class.
        Array.Copy(BitConverter.GetBytes((UInt16)this.errorCodeValue), 0, messageContent, 5, 2);
        messageContent[7] = (byte)protocolValue;

        // Create length preamble
        if (!Utilities.Converters.WriteLengthPreamble(messageContent))
        {
          return null;
        }

        return messageContent;
      }
      catch (Exception)
      {
        return null;
      }
    }
    #endregion
  }
}
