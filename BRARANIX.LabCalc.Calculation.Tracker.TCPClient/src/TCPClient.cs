/*
 * Defines the enums and binary frames exchanged with a tracker server over TCP, plus two
 * event-argument holders. Each message class can be built in two ways: from raw bytes by a parsing
 * constructor, which throws MessageParserException with a TransactionErrorCode on bad input, or
 * from values. ToTcpMessage turns a message back into a byte array and returns null instead of
 * throwing on failure. Every frame keeps bytes 0–3 for a length preamble, filled last by
 * Converters.WriteLengthPreamble, and puts the type byte at offset 4, followed by fields in
 * BitConverter byte order. Strings and arguments carry their own lengths, which Converters encodes
 * and decodes.
 */
using BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages;
using BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient
{
    public enum ServerConnectionState
    {
        Undefined = 0x0,
        Online = 0x1,
        Reset = 0x2,
        Finalizing = 0x3,
        Finalized = 0x4,
        /// <summary>
        /// Disconnected shares the value 0 with Undefined, so the two compare equal and
        /// Enum.ToString may print either name for a zero value.
        /// </summary>
        Disconnected = Undefined
    }

    /// <summary>
    /// Byte-sized so it maps directly onto the single protocol byte of a connection request
    /// response; the parser accepts InitialVersion and rejects 0xFF even though Undefined is a
    /// defined member.
    /// </summary>
    public enum ServerProtocolVersion : byte
    {
        InitialVersion = 0x0,
        Undefined = 0xFF
    }
}

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages
{
    using static System.BitConverter;
    using static System.String;

    /// <summary>
    /// Two-byte codes written right after the message type byte of responses; the groups are
    /// numbered by range, general codes from 0x0001, connection request codes from 100 (0x64) and
    /// method invocation codes from 300 (0x12C).
    /// </summary>
    public enum TransactionErrorCode : ushort
    {
        NoError                                         = 0x0000,

        //System
        General_ClientNotRegistered                     = 0x0001,
        General_InvalidSessionSeed                      = 0x0003,

        //Server
        //Parser
        General_MessageParsingFailed                    = 0x0004,
        General_MessageSizeMismatch                     = 0x0005,
        General_MessageItemOutOfRange                   = 0x0006,
        General_UnknownMessageType                      = 0x0007,
        General_MessageDispatchError                    = 0x0008,
        //Connection
        General_SocketConnectionDown                    = 0x0009,
        General_SendTimeout                             = 0x000A,
        General_ReceiveTimeout                          = 0x000B,
        General_SocketDisposed                          = 0x000C,
        General_SocketError                             = 0x000D,
        General_InvalidMessage                          = 0x000E,
        General_ConnectionBusy                          = 0x000F,

        //100 - ConnectionRequest
        ConnectionRequest_InvalidHost                   = 0x0064,
        ConnectionRequest_InvalidPort                   = 0x0065,
        ConnectionRequest_InvalidTimeout                = 0x0066,
        ConnectionRequest_HandlerNotAvailable           = 0x0067,
        ConnectionRequest_ProtocolVersionMismatch       = 0x0068,
        ConnectionRequest_ClientAlreadyRegistered       = 0x0069,
        ConnectionRequest_InvalidApplicationType        = 0x006A,
        ConnectionRequest_InvalidLogLevel               = 0x006B,
        ConnectionRequest_InvalidApplicationName        = 0x006C,
        ConnectionRequest_InvalidInstanceName           = 0x006D,
        ConnectionRequest_InvalidSSID                   = 0x006E,
        ConnectionRequest_InvalidTestName               = 0x006F,

        ConnectionRequest_InvalidServerName             = 0x0070,
        ConnectionRequest_InvalidTrackerFileUrl         = 0x0071,
        ConnectionRequest_InvalidErrorDescription       = 0x0072,

        //300 - MethodInvocation
        MethodInvocation_InvalidMethodId                = 0x012C,
        MethodInvocation_InvalidArgument                = 0x012D,
        MethodInvocation_MethodNotFound                 = 0x012E,
        MethodInvocation_SubMethodNotFound              = 0x012F,
        MethodInvocation_ArgumentMismatch               = 0x0130,
        MethodInvocation_ArgumentTypeMismatch           = 0x0131,

        /// <summary>
        /// Response parsers map any code that is not defined here to this value, which is not
        /// NoError and so sends parsing down the negative-response path.
        /// </summary>
        Undefined                                       = 0xFFFF,
        /// <summary>
        /// The names from here on are aliases sharing values with codes above; Enum.IsDefined
        /// accepts them, but ToString on a shared value may return either name, so logs can show
        /// InvalidArgument where General_MessageSizeMismatch was meant.
        /// </summary>
        InvalidArgument = General_MessageSizeMismatch,
        InvalidState = General_InvalidMessage,
        InvalidProtocol = ConnectionRequest_ProtocolVersionMismatch,
        InvalidPortableManagerType = ConnectionRequest_InvalidApplicationType,
        InvalidLogLevel = ConnectionRequest_InvalidLogLevel,
        InvalidLogFile = ConnectionRequest_InvalidApplicationName,
        InvalidLogFileName = ConnectionRequest_InvalidInstanceName,
        InvalidSsid = ConnectionRequest_InvalidSSID,
        InvalidTestName = ConnectionRequest_InvalidTestName
    }

    /// <summary>
    /// Two-byte method identifiers carried in method invocation requests; the request parser
    /// rejects both values missing from this enum and Undefined (0).
    /// </summary>
    public enum MethodIndex : ushort
    {
        Undefined                                       = 0x0000,
        Framework_SetContext                            = 0x0001,
        Message                                         = 0x0002,
        AddDependency                                   = 0x0003,
        DumpVector                                      = 0x0004
    }

    // ReSharper disable once InconsistentNaming
    public enum TrackerFileLogLevel : byte
    {
        All                                             = 0x00,
        NoVectorValues                                  = 0x01
    }

    /// <summary>
    /// The byte stored at MessageTypeOffset (4) of every frame; each parsing constructor compares
    /// it with its own MessageType before reading any further field.
    /// </summary>
    public enum MessageType : byte
    {
        Undefined                                       = 0x00,
        ConnectionRequest                               = 0x01,
        PresencePoll                                    = 0x02,
        /// <summary>
        /// Method invocation requests and responses both use this byte, so the type byte alone does
        /// not tell the two directions apart.
        /// </summary>
        MethodInvocation                                = 0x03,
        KeepAlive                                       = 0xFA,
        ShutdownIndication                              = 0xFF
    }

    /// <summary>
    /// Pairs a parsed incoming message with the client it came from; ResponseMessage starts as null
    /// and is the only member that can change after construction.
    /// </summary>
    public class MessageReceivedEventArgs
    {
        #region private data members
        private MessageClassBase receivedMessageValue;
        private MessageClassBase responseMessageValue;
        private ClientClass clientValue;
        #endregion

        public MessageReceivedEventArgs(ClientClass client, MessageClassBase receivedMessage)
        {
            this.responseMessageValue = null;
            this.receivedMessageValue = receivedMessage;
            this.clientValue = client;
        }

        #region public propertys

        public ClientClass Client => this.clientValue;

        public MessageClassBase ReceivedMessage => this.receivedMessageValue;

        public MessageClassBase ResponseMessage
        {
            get { return this.responseMessageValue; }
            set { this.responseMessageValue = value; }
        }

        #endregion
    }

    /// <summary>
    /// The constructor stores the caller's array reference as is, so later changes the caller makes
    /// to that array are visible through AccumulatedItem.
    /// </summary>
    public class ItemAccumulatedEventArgs : EventArgs
    {
        #region private data members
        private byte[] accumulatedItemValue;
        #endregion

        #region ctors
        public ItemAccumulatedEventArgs(byte[] accumulatedItem)
        {
            this.accumulatedItemValue = accumulatedItem;
        }
        #endregion

        public byte[] AccumulatedItem => this.accumulatedItemValue;
    }

    /// <summary>
    /// Shared frame layout: bytes 0–3 hold the length preamble and byte 4 the message type, so
    /// type-specific fields always begin at offset 5.
    /// </summary>
    public abstract class MessageClassBase
    {
        #region public const

        public const int LengthPreambleOffset = 0x00;
        public const int MessageTypeOffset    = 0x04;

        #endregion

        #region abstracts
        public abstract MessageType MessageType { get; }

        /// <summary>
        /// Implementations return the complete frame including the preamble, or null when
        /// serialization fails, instead of throwing.
        /// </summary>
        public abstract byte[] ToTcpMessage();

        #endregion

    }

    /// <summary>
    /// Thrown by the parsing constructors to name the TransactionErrorCode that describes the
    /// malformed input, with an optional text.
    /// </summary>
    public class MessageParserException : Exception
    {
        #region private data members
        private TransactionErrorCode errorValue;
        private string descriptionValue;
        #endregion

        #region ctors
        public MessageParserException(TransactionErrorCode error, string description)
        {
            // NoError is replaced with Undefined here, so this constructor never records success
            // as the cause of a parse failure.
            if (error == TransactionErrorCode.NoError)
                error = TransactionErrorCode.Undefined;
            this.errorValue = error;
            this.descriptionValue = description;
        }

        public MessageParserException(TransactionErrorCode error)
        {
            this.errorValue = error;
            this.descriptionValue = null;
        }
        #endregion

        #region public properties

        public TransactionErrorCode Error => this.errorValue;

        /// <summary>
        /// Never returns null: a missing description is reported as an empty string.
        /// </summary>
        public string Description => IsNullOrEmpty(this.descriptionValue) ? Empty : this.descriptionValue;

        #endregion

        #region overrides
        public override string ToString()
        {
            // Prints the code as number and name, e.g. "11 (General_ReceiveTimeout)"; the catch
            // returns the formatting exception's own text, so ToString itself does not throw.
            try
            {
                return Format("MessageParserException with TransactionErrorCode: {0} ({1}), ErrorDescription: {2}",
                              (ushort) Error, Error.ToString(), Description);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        #endregion
    }

    /// <summary>
    /// Response to a connection request. After the header come a two-byte error code at 5–6 and the
    /// protocol byte at 7, then from offset 8 either the server name and tracker file URL strings
    /// (positive) or a single error description string (negative).
    /// </summary>
    public class ConnectionRequestResponseMessage : MessageClassBase
    {
        #region public const
        /// <summary>
        /// Fallback server name used when none is supplied or the decoded one is empty; the URL
        /// fallback below is an empty string.
        /// </summary>
        public const string UndefinedServerName = "UndefinedServerName";
        public const string UndefinedTrackerFileUrl = "";
        #endregion

        #region private data members
        private TransactionErrorCode errorCodeValue;
        private string errorDescriptionValue;
        private string serverNameValue;
        private string trackerFileUrlValue;
        private ServerProtocolVersion protocolValue;
        #endregion

        #region ctors
        public ConnectionRequestResponseMessage(byte[] messageContent) : this()
        {
            int offset;
            int length;

            if (messageContent == null)
                throw new ArgumentNullException(nameof(messageContent));

            // 12 bytes is the eight-byte fixed part plus one four-byte string length, the smallest
            // possible negative response.
            if (messageContent.Length < 12)
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                "The message content must be at least 12 Bytes!");

            // Checked before any field is read, so a frame meant for another parser fails with
            // General_MessageDispatchError instead of being misread.
            if (messageContent[MessageTypeOffset] != (byte)MessageType)
                throw new MessageParserException(TransactionErrorCode.General_MessageDispatchError,
                Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                        messageContent[MessageTypeOffset], (byte)MessageType));

            offset = MessageTypeOffset + 1;

            // Read in BitConverter byte order; an undefined code such as 0x1234 becomes Undefined,
            // which then takes the negative branch below.
            var error = ToUInt16(messageContent, offset);
            offset += 2;
            if (Enum.IsDefined(typeof(TransactionErrorCode), error) == false)
                this.errorCodeValue = TransactionErrorCode.Undefined;
            else
                this.errorCodeValue = (TransactionErrorCode)error;

            // The raw byte matches the enum's byte base type, as IsDefined needs; 0xFF passes this
            // check as a defined member and is only rejected by the check after the cast.
            if (Enum.IsDefined(typeof(ServerProtocolVersion), messageContent[offset]) == false)
                throw new MessageParserException(TransactionErrorCode.ConnectionRequest_ProtocolVersionMismatch,
                "The negotiated server side protocol version isn't defined!");
            this.protocolValue = (ServerProtocolVersion)messageContent[offset];
            offset++;
            if (this.protocolValue == ServerProtocolVersion.Undefined)
                throw new MessageParserException(TransactionErrorCode.ConnectionRequest_ProtocolVersionMismatch,
                "The negotiated server side protocol version was undefined!");

            if ((ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError)
            {
                // A positive response carries two strings, so it needs at least 8 + 2 × 4 = 16
                // bytes.
                if (messageContent.Length < 16)
                    throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                    "The message content of a positive response must be at least 16 Bytes!");

                length = 0;
                // The return value is used as the number of bytes consumed from offset, and zero
                // or less counts as a decoding failure; the offset moves before the check, but a
                // failure throws anyway.
                length = Converters.MessageStringToString(messageContent, offset, out this.serverNameValue);
                offset += length;
                if (length <= 0)
                    throw new MessageParserException(TransactionErrorCode.ConnectionRequest_InvalidServerName,
                    "Failed to decode the ServerName!");
                else if (IsNullOrEmpty(this.serverNameValue))
                    this.serverNameValue = UndefinedServerName;

                // Decoded from where the server name ended; an empty result is replaced with
                // UndefinedTrackerFileUrl.
                length = Converters.MessageStringToString(messageContent, offset, out this.trackerFileUrlValue);
                offset += length;
                if (length <= 0)
                    throw new MessageParserException(TransactionErrorCode.ConnectionRequest_InvalidTrackerFileUrl,
                    "Failed to decode the TrackerFile URL!");
                else if (IsNullOrEmpty(this.trackerFileUrlValue))
                    this.trackerFileUrlValue = UndefinedTrackerFileUrl;

                this.errorDescriptionValue = Empty;
            }
            else
            {
                // A negative response carries only the description; server name and URL keep the
                // private constructor's defaults, and their getters report empty strings for
                // negative responses in any case.
                int descrLen = 0;
                descrLen = Converters.MessageStringToString(messageContent, offset, out this.errorDescriptionValue);
                offset += descrLen;
                if (descrLen <= 0)
                    throw new MessageParserException(TransactionErrorCode.ConnectionRequest_InvalidErrorDescription,
                    "Failed to decode the ErrorDescription!");
                if (IsNullOrEmpty(this.errorDescriptionValue))
                    this.errorDescriptionValue = Empty;
            }

        }

        /// <summary>
        /// Builds a positive response; null or empty names are replaced with the fallbacks so
        /// serialization gets a non-null string to encode.
        /// </summary>
        public ConnectionRequestResponseMessage(ServerProtocolVersion protocol, string serverName,
                                                string trackerFileUrl) : this()
        {
            if (protocol == ServerProtocolVersion.Undefined)
                throw new ArgumentOutOfRangeException(nameof(protocol), "The protocol must not be Undefined!");

            this.errorCodeValue = TransactionErrorCode.NoError;
            this.errorDescriptionValue = Empty;

            this.protocolValue = protocol;
            if (IsNullOrEmpty(serverName))
                this.serverNameValue = UndefinedServerName;
            else
                this.serverNameValue = serverName;

            if (IsNullOrEmpty(trackerFileUrl))
                this.trackerFileUrlValue = UndefinedTrackerFileUrl;
            else
                this.trackerFileUrlValue = trackerFileUrl;

        }

        /// <summary>
        /// Builds a negative response; the protocol is checked and stored, and ToTcpMessage writes
        /// the stored byte, although the Protocol getter reports InitialVersion for negative
        /// responses.
        /// </summary>
        public ConnectionRequestResponseMessage(ServerProtocolVersion serverMaxProtocol, TransactionErrorCode error,
                                                string errorDescription) : this()
        {
            if (serverMaxProtocol == ServerProtocolVersion.Undefined)
                throw new ArgumentOutOfRangeException(nameof(serverMaxProtocol), "The protocol must not be Undefined!");
            this.protocolValue = serverMaxProtocol;

            if (error == TransactionErrorCode.NoError)
                throw new ArgumentOutOfRangeException(nameof(error), "The negative response constructor can't be used " +
                                                      "for a positive response! The error must not be NoError!");

            this.errorCodeValue = error;
            if (IsNullOrEmpty(errorDescription))
                this.errorDescriptionValue = Empty;
            else
                this.errorDescriptionValue = errorDescription;

            // Cleared so a negative response holds no server details.
            this.serverNameValue = Empty;
            this.trackerFileUrlValue = Empty;
        }

        /// <summary>
        /// Defaults shared by the public constructors through this(); each public constructor then
        /// overwrites the fields it receives.
        /// </summary>
        private ConnectionRequestResponseMessage()
        {
            this.errorCodeValue = TransactionErrorCode.NoError;
            this.errorDescriptionValue = Empty;
            this.serverNameValue = UndefinedServerName;
            this.trackerFileUrlValue = UndefinedTrackerFileUrl;
            this.protocolValue = ServerProtocolVersion.InitialVersion;
        }
        #endregion

        #region public properties

        public bool IsPositiveResponse => this.ErrorCode == TransactionErrorCode.NoError;

        public TransactionErrorCode ErrorCode => this.errorCodeValue;

        /// <summary>
        /// Empty for positive responses whatever is stored, and never null.
        /// </summary>
        public string ErrorDescription =>
            (ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError
                ? Empty
                : IsNullOrEmpty(this.errorDescriptionValue)
                      ? Empty
                      : this.errorDescriptionValue;

        /// <summary>
        /// Tied to the error code: a negative response reports an empty name even if a value is
        /// stored.
        /// </summary>
        public string ServerName
        {
            get
            {
                if ((ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError)
                    return IsNullOrEmpty(this.serverNameValue) ? Empty : this.serverNameValue;
                return Empty;
            }
        }

        public string TrackerFileUrl
        {
            get
            {
                if ((ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError)
                    return IsNullOrEmpty(this.trackerFileUrlValue) ? Empty : this.trackerFileUrlValue;
                return Empty;
            }
        }

        /// <summary>
        /// Returns the stored protocol only for positive responses; negative ones report
        /// InitialVersion.
        /// </summary>
        public ServerProtocolVersion Protocol =>
            (ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError
                ? this.protocolValue
                : ServerProtocolVersion.InitialVersion;

        public override MessageType MessageType => MessageType.ConnectionRequest;

        #endregion

        #region overrides

        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // Placeholder size; both branches below replace it with the exact frame size
                // before anything is written.
                var msg = new byte[8];
                int offset;

                if (IsPositiveResponse)
                {
                    // Converters encodes each string with its own length prefix; a null result
                    // aborts serialization.
                    var serverNameBytes = Converters.StringToMessageString(this.serverNameValue);
                    if (serverNameBytes == null)
                        return null;
                    var trackerFileUrlBytes = Converters.StringToMessageString(this.trackerFileUrlValue);
                    if (trackerFileUrlBytes == null)
                        return null;
                    // E.g. an encoded name of 10 bytes and a URL of 6 bytes give 8 + 10 + 6 = 24
                    // bytes, with the name at 8–17 and the URL at 18–23.
                    msg = new byte[8 + serverNameBytes.Length + trackerFileUrlBytes.Length];
                    offset = 8;
                    Array.Copy(serverNameBytes, 0, msg, offset, serverNameBytes.Length);
                    offset += serverNameBytes.Length;
                    Array.Copy(trackerFileUrlBytes, 0, msg, offset, trackerFileUrlBytes.Length);
                    offset += trackerFileUrlBytes.Length;
                }
                else
                {
                    var errorBytes = Converters.StringToMessageString(this.errorDescriptionValue);
                    if (errorBytes == null)
                        return null;
                    msg = new byte[8 + errorBytes.Length];
                    offset = 8;
                    Array.Copy(errorBytes, 0, msg, offset, errorBytes.Length);
                    offset += errorBytes.Length;
                }

                // Confirms that the copied pieces filled the buffer exactly before the header
                // fields are written.
                if (offset != msg.Length)
                    return null;

                // The header is written only after the body has fixed the buffer size, at offset
                // 4, with the error code at 5–6 and the protocol at 7.
                msg[MessageTypeOffset] = (byte)MessageType;

                // copy error code to buffer
                Array.Copy(GetBytes((ushort)this.errorCodeValue), 0, msg, MessageTypeOffset + 1,
                           sizeof(ushort));
                // copy protocol to buffer
                msg[MessageTypeOffset + 1 + sizeof(ushort)] = (byte)this.protocolValue;

                // Fills bytes 0–3; a false result discards the whole frame.
                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                // Any exception, for example from an out-of-range copy, becomes a null result, so
                // callers only need to check for null.
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Reply to a frame whose type was not recognised: a seven-byte frame that repeats the
    /// offending type byte at offset 4, followed by General_UnknownMessageType.
    /// </summary>
    public class IllegalMessageResponseMessage : MessageClassBase
    {
        #region private data members
        private byte illegalMessageTypeValue;
        #endregion

        #region ctors
        public IllegalMessageResponseMessage(byte illegalMessageType) : this()
        {
            this.illegalMessageTypeValue = illegalMessageType;
        }

        private IllegalMessageResponseMessage()
        { }
        #endregion

        #region public properties

        public byte IllegalMessageType => this.illegalMessageTypeValue;

        /// <summary>
        /// Reported as Undefined, but ToTcpMessage writes the stored illegal type byte into the
        /// type slot instead of this value.
        /// </summary>
        public override MessageType MessageType => MessageType.Undefined;

        #endregion

        #region overrides
        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // 4-byte preamble + 1 type byte + 2-byte error code = 7 bytes.
                var msg = new byte[7]; // LengthPreamble, IllegalMessageType, error code

                msg[MessageTypeOffset] = this.illegalMessageTypeValue;

                // copy error code to buffer
                Array.Copy(GetBytes((ushort)TransactionErrorCode.General_UnknownMessageType), 0,
                           msg, MessageTypeOffset + 1, sizeof(ushort));

                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Method call request. The fixed 18-byte part holds the header, an eight-byte transaction id
    /// at 5, the method id at 13, the sub id at 15 and the argument count at 17; the arguments
    /// follow, each as a four-byte length and its bytes.
    /// </summary>
    public class MethodInvocationRequestMessage : MessageClassBase
    {
        #region private data members

        private long transactionIdValue;
        private MethodIndex methodIdValue;
        private ushort methodSubIdValue;
        private List<byte[]> argumentsValue;

        #endregion

        #region ctors
        public MethodInvocationRequestMessage(byte[] messageContent) : this()
        {
            if (messageContent == null)
                throw new ArgumentNullException(nameof(messageContent));

            // 18 bytes is the fixed part with zero arguments: 4 + 1 + 8 + 2 + 2 + 1.
            if (messageContent.Length < 18) // minimum size with no arguments
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                                                 "The message content must be at least 18 Bytes!");

            // Rejects frames of another type before any field is read, so they are not decoded
            // with this layout.
            if (messageContent[MessageTypeOffset] != (byte)MessageType)
                throw new MessageParserException(TransactionErrorCode.General_MessageDispatchError,
                      Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                      messageContent[MessageTypeOffset], (byte)MessageType));

            var offset = MessageTypeOffset + 1;

            this.transactionIdValue = ToInt64(messageContent, offset);
            offset += 8;

            var methodID = ToUInt16(messageContent, offset);
            offset += 2;

            // Both unknown ids and Undefined are rejected with MethodInvocation_InvalidMethodId;
            // the ushort read matches the enum's base type, as IsDefined needs.
            if (Enum.IsDefined(typeof(MethodIndex), methodID) == false)
                throw new MessageParserException(TransactionErrorCode.MethodInvocation_InvalidMethodId,
                      "The MethodID isn't defined at the server!");

            this.methodIdValue = (MethodIndex)methodID;
            if (this.methodIdValue == MethodIndex.Undefined)
                throw new MessageParserException(TransactionErrorCode.MethodInvocation_InvalidMethodId,
                      "The MethodID must not be Undefined!");

            this.methodSubIdValue = ToUInt16(messageContent, offset);
            offset += 2;

            var receivedArgCount = messageContent[offset];
            offset++;

            // Each argument needs at least its four-byte length, so three arguments require 18 +
            // 12 = 30 bytes; this is only a lower bound, and the loop below catches payloads that
            // are too short.
            if (messageContent.Length < (18 + (receivedArgCount * 4)))
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                      Format("The message content must be at least {0} Bytes!", (18 + (receivedArgCount * 4))));

            this.argumentsValue = new List<byte[]>();

            for (int i = 0; i < receivedArgCount; i++)
            {
                int argLen;
                byte[] arg;
                // The return value is the number of bytes consumed at offset; zero or a null array
                // stops parsing and reports the argument's one-based position.
                argLen = Converters.MessageObjectToByteArray(messageContent, offset, out arg);
                offset += argLen;
                if (argLen == 0 || arg == null)
                    throw new MessageParserException(TransactionErrorCode.MethodInvocation_InvalidArgument,
                          Format("Failed to parse the method argument {0}/{1}!", i + 1, receivedArgCount));
                this.argumentsValue.Add(arg);
            }
        }

        /// <summary>
        /// Stores the caller's list without copying, so later changes to it appear in
        /// serialization; null becomes an empty list.
        /// </summary>
        public MethodInvocationRequestMessage(long transactionId, MethodIndex methodId, ushort methodSubId,
                                              List<byte[]> arguments) : this()
        {
            this.transactionIdValue = transactionId;
            if (methodId == MethodIndex.Undefined)
                throw new ArgumentOutOfRangeException(nameof(methodId),
                      "The enumerated method ID must not be Undefined!");
            this.methodIdValue = methodId;
            this.methodSubIdValue = methodSubId;
            if (arguments == null)
                this.argumentsValue = new List<byte[]>();
            else
                this.argumentsValue = arguments;
        }

        /// <summary>
        /// Starting values that the public constructors overwrite; arguments stay null until they
        /// are set or first read through Arguments.
        /// </summary>
        private MethodInvocationRequestMessage()
        {
            this.transactionIdValue = long.MinValue;
            this.methodIdValue = MethodIndex.Undefined;
            this.methodSubIdValue = 0;
            this.argumentsValue = null;
        }

        #endregion

        #region public properties

        public long TransactionId => this.transactionIdValue;

        public MethodIndex MethodId => this.methodIdValue;

        public ushort MethodSubId => this.methodSubIdValue;

        /// <summary>
        /// Creates the list on first read and returns the stored instance, so callers can add
        /// arguments in place before serializing.
        /// </summary>
        public List<byte[]> Arguments
        {
            get
            {
                if (this.argumentsValue == null)
                    this.argumentsValue = new List<byte[]>();
                return this.argumentsValue;
            }
        }

        public override MessageType MessageType => MessageType.MethodInvocation;

        #endregion

        #region overrides

        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                if (this.argumentsValue == null)
                    this.argumentsValue = new List<byte[]>();

                // The count is written as a single byte, so more than 255 arguments cannot be
                // encoded.
                if (this.argumentsValue.Count > byte.MaxValue)
                    return null;

                // E.g. arguments of 3 and 5 bytes give argsLen = (4 + 3) + (4 + 5) = 16, and so a
                // 34-byte frame.
                var argsLen = 0;
                foreach (var item in this.argumentsValue)
                    argsLen += 4 + item.Length;

                var msg = new byte[18 + argsLen]; // LengthPreamble + MessageType + var.Long + 2 * var.Short + var.Byte

                msg[MessageTypeOffset] = (byte)MessageType;

                int argOffset = MessageTypeOffset + 1;

                // transactionID is a var.LONG so its length must be 8 Bytes
                Array.Copy(GetBytes(this.transactionIdValue), 0, msg, argOffset, 8);
                argOffset += 8;

                // copy method ID to buffer
                Array.Copy(GetBytes((ushort)this.methodIdValue), 0, msg, argOffset, 2);
                argOffset += 2;

                // copy method SubID to buffer
                Array.Copy(GetBytes(this.methodSubIdValue), 0, msg, argOffset, 2);
                argOffset += 2;

                // write argument count to buffer
                msg[argOffset] = (byte)this.argumentsValue.Count;
                argOffset++;

                // Arguments are written in list order from offset 18; the running offset ends at
                // msg.Length because argsLen was summed in the same way.
                foreach (var item in this.argumentsValue)
                {
                    // length preamble of the argument in the buffer to the offset
                    Array.Copy(GetBytes(item.Length), 0, msg, argOffset, 4);
                    argOffset += 4;

                    // argument to mesg buffer at offset
                    Array.Copy(item, 0, msg, argOffset, item.Length);
                    argOffset += item.Length;
                }

                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Reply to a method invocation, carrying no transaction id. After the error code at 5–6, a
    /// positive response holds an argument count at 7 and then the arguments; a negative one holds
    /// an error description string starting at 7.
    /// </summary>
    public class MethodInvocationResponseMessage : MessageClassBase
    {
        #region private data members
        private TransactionErrorCode errorCodeValue;
        private string errorDescriptionValue;
        private List<byte[]> argumentsValue;
        #endregion

        #region ctors
        public MethodInvocationResponseMessage(byte[] messageContent) : this()
        {
            if (messageContent == null)
                throw new ArgumentNullException(nameof(messageContent));

            // 8 bytes is a positive response with no arguments: 4 + 1 + 2 + 1.
            if (messageContent.Length < 8) // minimum size with no arguments
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                      "The message content must be at least 8 Bytes!");

            if (messageContent[MessageTypeOffset] != (byte)MessageType)
                throw new MessageParserException(TransactionErrorCode.General_MessageDispatchError,
                      Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                      messageContent[MessageTypeOffset], (byte)MessageType));

            var offset = MessageTypeOffset + 1;

            var error = ToUInt16(messageContent, offset);
            offset += 2;
            if (Enum.IsDefined(typeof(TransactionErrorCode), error) == false)
                this.errorCodeValue = TransactionErrorCode.Undefined;
            else
                this.errorCodeValue = (TransactionErrorCode)error;

            //------------------------------------------------------------
            // parse the positive response
            //------------------------------------------------------------
            if ((ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError)
            {
                var argCount = messageContent[offset];
                offset++;

                // Same lower bound as in the request parser, counted from 8; e.g. two arguments
                // need at least 16 bytes.
                if (messageContent.Length < (8 + (argCount * 4)))
                    throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                          Format("The message content for a positive response must be at least {0} Bytes!",
                                 (8 + (argCount * 4))));

                this.argumentsValue = new List<byte[]>();

                for (int i = 0; i < argCount; i++)
                {
                    int argLen;
                    byte[] arg;
                    argLen = Converters.MessageObjectToByteArray(messageContent, offset, out arg);
                    offset += argLen;
                    if (argLen == 0 || arg == null)
                        throw new MessageParserException(TransactionErrorCode.MethodInvocation_InvalidArgument,
                              Format("Failed to parse the method response argument {0}/{1}!", i + 1, argCount));
                    this.argumentsValue.Add(arg);
                }
                this.errorDescriptionValue = Empty;
                // Returns early so the assignment at the end of the constructor does not clear the
                // parsed arguments.
                return;
            }

            //------------------------------------------------------------
            // parse the negative response
            //------------------------------------------------------------
            else
            {
                // 11 bytes is the seven-byte header plus the four-byte length of the description
                // string.
                if (messageContent.Length < 11)
                    throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                          "The message content for a negative response must be at least 11 Bytes!");

                int descrLen = 0;
                descrLen = Converters.MessageStringToString(messageContent, offset, out this.errorDescriptionValue);
                offset += descrLen;
                if (descrLen <= 0)
                    throw new MessageParserException(TransactionErrorCode.ConnectionRequest_InvalidErrorDescription,
                          "Failed to decode the ErrorDescription!");

                if (IsNullOrEmpty(this.errorDescriptionValue))
                    this.errorDescriptionValue = Empty;
            }

            // A negative response holds no arguments; the Arguments getter still returns an empty
            // list.
            this.argumentsValue = null;
        }

        public MethodInvocationResponseMessage(List<byte[]> arguments) : this()
        {
            this.errorCodeValue = TransactionErrorCode.NoError;
            this.errorDescriptionValue = Empty;
            if (arguments == null)
                this.argumentsValue = new List<byte[]>();
            else
                this.argumentsValue = arguments;
        }

        /// <summary>
        /// Clears the arguments first; NoError is refused because it would serialize as a positive
        /// response.
        /// </summary>
        public MethodInvocationResponseMessage(TransactionErrorCode error, string errorDescription) : this()
        {
            this.argumentsValue = null;

            if (error == TransactionErrorCode.NoError)
                throw new ArgumentOutOfRangeException(nameof(error), "The negative response constructor can't be used "
                                                      + "for a positive response! The error must not be NoError!");

            this.errorCodeValue = error;
            if (IsNullOrEmpty(errorDescription))
                this.errorDescriptionValue = Empty;
            else
                this.errorDescriptionValue = errorDescription;
        }

        private MethodInvocationResponseMessage()
        {
            this.errorCodeValue = TransactionErrorCode.NoError;
            this.errorDescriptionValue = Empty;
            this.argumentsValue = null;
        }
        #endregion

        #region public properties

        public bool IsPositiveResponse => this.ErrorCode == TransactionErrorCode.NoError;

        public TransactionErrorCode ErrorCode => this.errorCodeValue;

        public string ErrorDescription =>
            (ushort)this.errorCodeValue == (ushort)TransactionErrorCode.NoError
                ? Empty
                : IsNullOrEmpty(this.errorDescriptionValue)
                      ? Empty
                      : this.errorDescriptionValue;

        public List<byte[]> Arguments
        {
            get
            {
                if (this.argumentsValue == null)
                    this.argumentsValue = new List<byte[]>();
                return this.argumentsValue;
            }
        }

        public override MessageType MessageType => MessageType.MethodInvocation;

        #endregion

        #region overrides

        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // A null list, as a negative response holds, counts as zero arguments.
                if (this.argumentsValue == null)
                    this.argumentsValue = new List<byte[]>();

                // The count occupies a single byte at offset 7, so more than 255 arguments cannot
                // be encoded.
                if (this.argumentsValue.Count > byte.MaxValue)
                    return null;

                byte[] msg;
                int offset;

                if (IsPositiveResponse)
                {
                    var argsLen = 0;
                    foreach (var item in this.argumentsValue)
                        argsLen += 4 + item.Length;

                    msg = new byte[8 + argsLen];
                    // Byte 7 holds the argument count, directly after the error code at 5–6; e.g.
                    // one 2-byte argument gives 8 + 6 = 14 bytes.
                    offset = 7;

                    msg[offset] = (byte)this.argumentsValue.Count;
                    offset++;

                    foreach (var item in this.argumentsValue)
                    {
                        // length preamble of the argument in the buffer to the offset
                        Array.Copy(GetBytes(item.Length), 0, msg, offset, 4);
                        offset += 4;

                        // argument to mesg buffer at offset
                        Array.Copy(item, 0, msg, offset, item.Length);
                        offset += item.Length;
                    }
                }
                else
                {
                    var errorBytes = Converters.StringToMessageString(this.errorDescriptionValue);
                    if (errorBytes == null)
                        return null;
                    // Seven header bytes plus the encoded description, which starts at offset 7.
                    msg = new byte[7 + errorBytes.Length];
                    offset = 7;
                    Array.Copy(errorBytes, 0, msg, offset, errorBytes.Length);
                    offset += errorBytes.Length;
                }

                if (offset != msg.Length)
                    return null;

                msg[MessageTypeOffset] = (byte)MessageType;

                // copy error code to buffer
                Array.Copy(GetBytes((ushort)this.errorCodeValue), 0, msg, MessageTypeOffset + 1,
                           sizeof(ushort));

                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Echo probe of exactly 13 bytes: the header and an eight-byte value at offset 5, parsed and
    /// built in the same layout.
    /// </summary>
    public class PresencePollMessage : MessageClassBase
    {
        #region private data members
        private long echoValue;
        #endregion

        #region ctors
        public PresencePollMessage(byte[] messageContent)
        {
            if (messageContent == null)
                throw new ArgumentNullException(nameof(messageContent));

            // The size is fixed, so any longer or shorter frame is rejected rather than trimmed.
            if (messageContent.Length != 13)
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                "The message content must be 13 Bytes!");

            if (messageContent[MessageTypeOffset] != (byte)MessageType)
                throw new MessageParserException(TransactionErrorCode.General_MessageDispatchError,
                Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                        messageContent[MessageTypeOffset], (byte)MessageType));

            // Reads the echo in BitConverter order; ToTcpMessage writes it back the same way, so
            // parsing a built frame gives the same value.
            this.echoValue = ToInt64(messageContent, MessageTypeOffset + 1);
        }

        public PresencePollMessage(long echo)
        {
            this.echoValue = echo;
        }

        private PresencePollMessage()
        {
            this.echoValue = 0x5555555555555555;
        }
        #endregion

        #region public properties

        public long Echo => this.echoValue;

        public override MessageType MessageType => MessageType.PresencePoll;

        #endregion

        #region overrides
        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // 4-byte preamble + 1 type byte + 8-byte echo = 13 bytes.
                var msg = new byte[13]; // LengthPreamble, MessageType, var.Long

                msg[MessageTypeOffset] = (byte)MessageType;

                // copy the value at argument to buffer at offset
                Array.Copy(GetBytes(this.echoValue), 0, msg, MessageTypeOffset + 1, 8);

                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Shutdown notice carrying a close reason string directly after the type byte.
    /// </summary>
    public class ShutdownIndicationMessage : MessageClassBase
    {
        #region private data members
        private string closeReasonValue;
        #endregion

        #region ctors
        public ShutdownIndicationMessage(byte[] messageContent) : this()
        {
            if (messageContent == null)
                throw new ArgumentNullException(nameof(messageContent));

            // 9 bytes is 4 + 1 + the four-byte length of the reason string.
            if (messageContent.Length < 9) // minimum size with no arguments
                throw new MessageParserException(TransactionErrorCode.General_MessageSizeMismatch,
                "The message content must be at least 4 Bytes LengthPreamble + 1 Byte messageType + " +
                "4 Bytes length preamble of ReasonString!");

            if (messageContent[MessageTypeOffset] != (byte)MessageType)
                throw new MessageParserException(TransactionErrorCode.General_MessageDispatchError,
                Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                        messageContent[MessageTypeOffset], (byte)MessageType));

            // A result of zero or less from the decoder means the reason could not be read from
            // offset 5.
            if (Converters.MessageStringToString(messageContent, MessageTypeOffset + 1, out this.closeReasonValue) <= 0)
                throw new MessageParserException(TransactionErrorCode.General_MessageItemOutOfRange,
                "Failed to decode the close reason!");
        }

        /// <summary>
        /// Chains to the parameterless constructor, which sets null first, then stores the given
        /// reason, null included.
        /// </summary>
        public ShutdownIndicationMessage(string closeReason) : this()
        {
            this.closeReasonValue = closeReason;
        }

        public ShutdownIndicationMessage()
        {
            this.closeReasonValue = null;
        }

        #endregion

        #region public properties

        /// <summary>
        /// A missing reason is reported as an empty string, never null.
        /// </summary>
        public string CloseReason => this.closeReasonValue == null ? Empty : this.closeReasonValue;

        public override MessageType MessageType => MessageType.ShutdownIndication;

        #endregion

        #region overrides
        /// <returns>a byte array with the message or 'null' if serialization failed!</returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                var theString = Converters.StringToMessageString(this.closeReasonValue);
                // Fewer than four bytes cannot even hold the string's length prefix, so this is
                // treated as a failed encoding.
                if (theString == null || theString.Length < 4)
                    return null;

                // LengthPreamble, MessageType, close reason length + bytes
                var msg = new byte[5 + theString.Length];

                // E.g. an encoded reason of 12 bytes gives a 17-byte frame, with the reason at
                // bytes 5–16.
                msg[MessageTypeOffset] = (byte)MessageType;
                Array.Copy(theString, 0, msg, MessageTypeOffset + 1, theString.Length);

                if (Converters.WriteLengthPreamble(msg) == false)
                    return null;

                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }

}
