using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    /// <summary>
    /// Defines a C# abstraction for the Solution Server protocol Solution CONNECTION_REQUEST message.
    /// </summary>
    public class ConnectionRequestMessage : MessageClassBase
    {
        /// <summary>
        /// Defines the application name that defines an undefined situation for the server.
        /// </summary>
        public const string UndefinedApplicationName = "UndefinedApplication";

        /// <summary>
        /// Defines the undefined instance name for the server.
        /// </summary>
        public const string UndefinedInstanceName = "NoInstance";

        /// <summary>
        /// Defines the undefined service set identifier name for the server.
        /// </summary>
        public const string UndefinedSsid = "NoSsid";

        /// <summary>
        /// Defines the undefined test name for the server.
        /// </summary>
        public const string UndefinedTest = "NoTest";

        /// <summary>
        /// Defines the client side protocol version used by the <see cref="ConnectionRequestMessage.ClientProtocol"/>.
        /// </summary>
        private ServerProtocolVersion clientProtocolValue;

        /// <summary>
        /// Defines the client side application type set in the <see cref="ConnectionRequestMessage.ApplicationType"/>.
        /// </summary>
        private ApplicationType applicationTypeValue;

        /// <summary>
        /// Defines the <see cref="ConnectionRequestMessage.SessionSeed"/> property backing value.
        /// </summary>
        private Int64 sessionSeedValue;

        /// <summary>
        /// Defines the <see cref="ConnectionRequestMessage.TrackerFileLogLevel"/> property Backing value.
        /// </summary>
        private TrackerFileLogLevel trackerFileLogLevelValue;

        /// <summary>
        /// Defines the client-side Application name property backing value.
        /// </summary>
        private string applicationNameValue;

        /// <summary>
        /// Defines the client-side Application Instance name property backing value.
        /// </summary>
        private string instanceNameValue;

        /// <summary>
        /// Defines the client-side Service Set Identifier name property backing value.
        /// </summary>
        private string ssidValue;

        /// <summary>
        /// Defines the client-side Test name property backing value.
        /// </summary>
        private string testNameValue;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionRequestMessage"/> class.
        /// </summary>
        /// <param name="messageContent">
        /// The message content buffer.
        /// </param>
        /// <exception cref="MessageParserException">
        /// Throws an exception if the messageContent is wrong.</exception>
        public ConnectionRequestMessage(byte[] messageContent)
            : this()
        {
            // Check that the message content is properly provided.
            if (null == messageContent) { throw new ArgumentNullException("messageContent"); }

            // Check the message content buffer length for de-serializing the 4 byte Length indicator, 1 byte message type and the message content = client side protocol version (1 byte), application type (2 byte), session seed (8 byte), track file log level(1 byte), application, instance, ssid and test length-prefixed strings.
            if (messageContent.Length < 29)
            {
                // 29 = 18 fixed bytes + four empty 4-byte strings, so the fixed fields below can
                // be read without an index check.
                throw new MessageParserException(TransactionErrorCode.FailedWrongFormat, "The message content must be at least 29 Bytes!");
            }

            // Make sure the message type is CONNECTION_REQUEST.
            int idx = 4;
            // The length prefix in bytes 0-3 is not checked; parsing relies on the buffer length
            // only.
            if (messageContent[idx] != (byte)MessageType)
            {
                throw new MessageParserException(TransactionErrorCode.FailedFormatError, string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}", messageContent[4], (byte)MessageType));
            }

            idx++;

            // Parse the requested client protocol version that was requested by the client side
            if (false == Enum.IsDefined(typeof(ServerProtocolVersion), messageContent[idx]))
            {
                throw new MessageParserException(TransactionErrorCode.FailedNotSupportingClientProtocol, "The requested client side protocol version isn't defined at the server side!");
            }

            this.clientProtocolValue = (ServerProtocolVersion)messageContent[idx];

            if (ServerProtocolVersion.Undefined == this.clientProtocolValue)
            {
                throw new MessageParserException(TransactionErrorCode.FailedNotSupportingClientProtocol, "The requested client side protocol version was undefined!");
            }

            idx++;

            // Read the client side application type
            UInt16 appType = BitConverter.ToUInt16(messageContent, idx);

            idx += 2;

            // Make sure that the Application type is within supported range.
            if (false == Enum.IsDefined(typeof(ApplicationType), appType))
            {
                throw new MessageParserException(TransactionErrorCode.FailedApplicationTypeNotSupported, string.Format("The client side application type of 0x{0:X} isn't defined at the server side!", appType));
            }

            this.applicationTypeValue = (ApplicationType)appType;

            // Make sure the application type is defined.
            if (0 == (UInt16)this.applicationTypeValue)
            {
                throw new MessageParserException(TransactionErrorCode.FailedApplicationTypeNotSupported, "The client side application registered with undefined application type!");
            }

            // Read the session seed from the message.
            this.sessionSeedValue = BitConverter.ToInt64(messageContent, idx);

            idx += 8;

            // Parse the requested tracker file log level.
            if (false == Enum.IsDefined(typeof(TrackerFileLogLevel), messageContent[idx]))
            {
                throw new MessageParserException(TransactionErrorCode.FailedUnknownTrackerFileLogLevel, string.Format("The client requested an unknown TrackerFile log level of 0x{0:X}!", messageContent[idx]));
            }

            this.trackerFileLogLevelValue = (TrackerFileLogLevel)messageContent[idx];

            idx++;

            // Read the client application from the message.
            int strLen = 0;
            // The index is advanced before the check, but on failure the throw makes that unused.
            strLen = Utilities.Converters.MessageStringToString(messageContent, idx, out this.applicationNameValue);
            idx += strLen;
            if (strLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.FailedApplicationNameNotSupported, "Failed to decode the ApplicationName!");
            }

            // An empty string on the wire becomes the placeholder name, so properties never return
            // an empty value.
            if (string.IsNullOrEmpty(this.applicationNameValue))
            {
                this.applicationNameValue = UndefinedApplicationName;
            }

            // Read the client instance name from the message.
            strLen = Utilities.Converters.MessageStringToString(messageContent, idx, out this.instanceNameValue);
            idx += strLen;
            if (strLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.FailedInstanceNameNotSupported, "Failed to decode the InstanceName!");
            }

            if (string.IsNullOrEmpty(this.instanceNameValue))
            {
                this.instanceNameValue = UndefinedInstanceName;
            }

            // Read the ssid from the message.
            strLen = Utilities.Converters.MessageStringToString(messageContent, idx, out this.ssidValue);
            idx += strLen;
            if (strLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.FailedSsidNotSupported, "Failed to decode the SSID!");
            }

            if (string.IsNullOrEmpty(this.ssidValue))
            {
                this.ssidValue = UndefinedSsid;
            }

            // Read the test name from the message.
            strLen = Utilities.Converters.MessageStringToString(messageContent, idx, out this.testNameValue);
            idx += strLen;
            if (strLen <= 0)
            {
                // Bytes after the test name are ignored; a longer buffer is accepted.
                throw new MessageParserException(TransactionErrorCode.FailedTestNameNotSupported, "Failed to decode the TestName!");
            }

            if (string.IsNullOrEmpty(this.testNameValue))
            {
                this.testNameValue = UndefinedTest;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionRequestMessage"/> class.
        /// </summary>
        /// <param name="clientProtocol">
        /// The client side protocol version that shall be used.
        /// </param>
        /// <param name="applicationType">
        /// The client side application type.
        /// </param>
        /// <param name="sessionSeed">
        /// The session seed for server side depletion algorithm initialization.
        /// </param>
        /// <param name="trackerFileLogLevel">
        /// The requested Tracker File logging level.
        /// </param>
        /// <param name="applicationName">
        /// The client side application name.
        /// </param>
        /// <param name="instanceName">
        /// The client side application instance name.
        /// </param>
        /// <param name="ssid">
        /// The client side service set identifier.
        /// </param>
        /// <param name="testName">
        /// The client side test name.
        /// </param>
        public ConnectionRequestMessage(ServerProtocolVersion clientProtocol, ApplicationType applicationType, Int64 sessionSeed, TrackerFileLogLevel trackerFileLogLevel, string applicationName, string instanceName, string ssid, string testName)
            : this()
        {
            // Record the client side protocol
            if (clientProtocol == ServerProtocolVersion.Undefined)
            {
                throw new ArgumentOutOfRangeException("clientProtocol", "The protocol must not be Undefined!");
            }

            this.clientProtocolValue = clientProtocol;

            // Only the value 0 is rejected; a value not defined in the enum is accepted here but
            // rejected when parsed.
            if (applicationType == 0)
            {
                throw new ArgumentOutOfRangeException("applicationType", "The application type must not be Undefined!");
            }

            this.applicationTypeValue = applicationType;

            this.sessionSeedValue = sessionSeed;

            this.trackerFileLogLevelValue = trackerFileLogLevel;

            if (string.IsNullOrEmpty(applicationName))
            {
                this.applicationNameValue = UndefinedApplicationName;
            }
            else
            {
                this.applicationNameValue = applicationName;
            }

            if (string.IsNullOrEmpty(instanceName))
            {
                this.instanceNameValue = UndefinedInstanceName;
            }
            else
            {
                this.instanceNameValue = instanceName;
            }

            if (string.IsNullOrEmpty(ssid))
            {
                this.ssidValue = UndefinedSsid;
            }
            else
            {
                this.ssidValue = ssid;
            }

            if (string.IsNullOrEmpty(testName))
            {
                this.testNameValue = UndefinedTest;
            }
            else
            {
                this.testNameValue = testName;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="ConnectionRequestMessage"/> class from being created.
        /// </summary>
        private ConnectionRequestMessage()
        {
            this.clientProtocolValue = ServerProtocolVersion.InitialVersion;
            this.applicationTypeValue = ApplicationType.Undefined;
            this.sessionSeedValue = 0;
            this.trackerFileLogLevelValue = TrackerFileLogLevel.All;
            this.applicationNameValue = UndefinedApplicationName;
            this.instanceNameValue = UndefinedInstanceName;
            this.ssidValue = UndefinedSsid;
            this.testNameValue = UndefinedTest;
        }

        /// <summary>
        /// Gets the client side protocol version.
        /// </summary>
        public ServerProtocolVersion ClientProtocol
        {
            get
            {
                return this.clientProtocolValue;
            }
        }

        /// <summary>
        /// Gets the client side application type.
        /// </summary>
        public ApplicationType ApplicationType
        {
            get
            {
                return this.applicationTypeValue;
            }
        }

        /// <summary>
        /// Gets the session seed value, that is utilized with the server side depletion algorithm.
        /// </summary>
        public Int64 SessionSeed
        {
            get
            {
                return this.sessionSeedValue;
            }
        }

        /// <summary>
        /// Gets the requested Solution Server Communications Hub Tracker File Log Level.
        /// </summary>
        public TrackerFileLogLevel TrackerFileLogLevel
        {
            get
            {
                return this.trackerFileLogLevelValue;
            }
        }

        /// <summary>
        /// Gets the client side Application name value.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                if (string.IsNullOrEmpty(this.applicationNameValue))
                {
                    return UndefinedApplicationName;
                }

                return this.applicationNameValue;
            }
        }

        /// <summary>
        /// Gets the client side Instance name value.
        /// </summary>
        public string InstanceName
        {
            get
            {
                if (string.IsNullOrEmpty(this.instanceNameValue))
                {
                    return UndefinedInstanceName;
                }

                return this.instanceNameValue;
            }
        }

        /// <summary>
        /// Gets the client side service set identifier value.
        /// </summary>
        public string Ssid
        {
            get
            {
                if (string.IsNullOrEmpty(this.ssidValue))
                {
                    return UndefinedSsid;
                }

                return this.ssidValue;
            }
        }

        /// <summary>
        /// Gets the client side test name value.
        /// </summary>
        public string TestName
        {
            get
            {
                if (string.IsNullOrEmpty(this.testNameValue))
                {
                    return UndefinedTest;
                }

                return this.testNameValue;
            }
        }

        /// <summary>
        /// Gets the message type that is defined for this message.
        /// </summary>
        /// <returns>
        /// The identifier for the CONNECTION_REQUEST message <see cref="MessageType.ConnectionRequest"/>.
        /// </returns>
        public override MessageType MessageType
        {
            get
            {
                return MessageType.ConnectionRequest;
            }
        }

        /// <summary>
        /// Composes a TCP Message representing this CONNECTION_REQUEST message.
        /// </summary>
        /// <returns>
        /// The byte-array holding the TCP transferable message on success or null on failure.
        /// </returns>
        public override byte[] ToTcpMessage()
        {
            try
            {
                // Prepare the CLIENT SIDE APPLICATION NAME
                byte[] applicationName = Utilities.Converters.StringToMessageString(this.applicationNameValue);

                if (applicationName == null)
                {
                    return null;
                }

                // Prepare the CLIENT SIDE APPLICATION INSTANCE name
                byte[] instanceName = Utilities.Converters.StringToMessageString(this.instanceNameValue);

                if (instanceName == null)
                {
                    return null;
                }

                // Prepare the CLIENT SIDE APPLICATION SSID
                byte[] ssid = Utilities.Converters.StringToMessageString(this.ssidValue);

                if (ssid == null)
                {
                    return null;
                }

                // Prepare the CLIENT SIDE APPLICATION TEST NAME
                byte[] testName = Utilities.Converters.StringToMessageString(this.testNameValue);

                if (testName == null)
                {
                    return null;
                }

                // Message = Length, Message type, client protocol, application type, session seed, tracker file log level, application name, instance name, ssid, test name.
                byte[] data = new byte[4 + 1 + 1 + 2 + 8 + 1 + applicationName.Length + instanceName.Length + ssid.Length + testName.Length];

                // Bytes 0-3 are skipped here and filled by WriteLengthPreamble once the total size
                // is known.
                int idx = 4;

                // MESSAGE TYPE
                data[idx] = (byte)this.MessageType;

                idx++;

                // CLIENT SIDE PROTOCOL VERSION
                data[idx] = (byte)this.clientProtocolValue;

                idx++;

                // CLIENT SIDE APPLICATION TYPE
                Array.Copy(BitConverter.GetBytes((UInt16)this.applicationTypeValue), 0, data, idx, 2);

                idx += 2;

                // SESSION SEED
                Array.Copy(BitConverter.GetBytes(this.sessionSeedValue), 0, data, idx, 8);

                idx += 8;

                // SOLUTION SERVER COMMUNICATIONS HUB TRACKER FILE LOG LEVEL
                data[idx] = (byte)this.trackerFileLogLevelValue;

                idx++;

                // CLIENT SIDE APPLICATION NAME
                Array.Copy(applicationName, 0, data, idx, applicationName.Length);
                idx += applicationName.Length;

                // CLIENT SIDE APPLICATION INSTANCE NAME
                Array.Copy(instanceName, 0, data, idx, instanceName.Length);
                idx += instanceName.Length;

                // CLIENT SIDE APPLICATION SERVICE SET IDENTIFIER
                Array.Copy(ssid, 0, data, idx, ssid.Length);
                idx += ssid.Length;

                // CLIENT SIDE APPLICATION TEST NAME
                Array.Copy(testName, 0, data, idx, testName.Length);
                idx += testName.Length;

                // A mismatch means the fields written do not match the size computed above; the
                // frame is dropped rather than sent with wrong bytes.
                if (idx != data.Length)
                {
                    return null;
                }

                // Write the length-indicator for the message.
                if (false == Utilities.Converters.WriteLengthPreamble(data))
                {
                    return null;
                }

                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
