/*
 * Builds and reads the connection request message that opens a tracker session, in both directions
 * between objects and bytes. The byte constructor walks a received buffer with a running offset:
 * the type byte at index 4, protocol version, a 2-byte application type, an 8-byte session seed
 * and a log-level byte, then four length-prefixed UTF-8 strings decoded through Converters. The
 * value constructor checks arguments instead, and ToTcpMessage writes the same layout back out and
 * fills in the 4-byte length preamble last. Both public constructors first run the private one, so
 * every field starts from a default before parsing or assignment.
 */
using System;
using System.Text;
using BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Utilities;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages
{
    /// <summary>
    /// This class contains all members to send a connection request to
    /// the BRARANIX LabCalc Tracker for Tracking purpose. 
    /// </summary>
    public class ConnectionRequestMessage : MessageClassBase
    {
        #region Public constants       

        /// <summary>
        /// Placeholders that stand in for any null or empty string, both when parsing and when
        /// building, so a message always carries four non-empty strings.
        /// </summary>
        public const string UndefinedApplicationName = "UndefinedApplication";
        public const string UndefinedInstanceName = "NoInstance";
        public const string UndefinedSsid = "NoSsid";
        public const string UndefinedTest = "NoTest";
              
        #endregion

        #region Private members

        /// <summary>
        /// Each field holds one wire field; all are set in the constructors and only read after
        /// that.
        /// </summary>
        private ServerProtocolVersion clientProtocolValue;
        private ApplicationType applicationTypeValue;
        private Int64 sessionSeedValue;
        private TrackerFileLogLevel trackerFileLogLevelValue;
        
        private string applicationNameValue;
        private string instanceNameValue;
        private string ssidValue;
        private string testNameValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor creates a connection request with the given
        /// parameters and will create a valid message with it!
        /// </summary>
        /// <param name="messageContent">Connection request message content.</param>
        /// <exception cref="ArgumentNullException">If the given data argument is null</exception>
        /// <exception cref="MessageParserException">If the received messaga data appear invalid.</exception>
        public ConnectionRequestMessage(Byte[] messageContent) : this()
        {
            // Checks run in wire order, so the first bad field decides which exception and error
            // code the caller sees.
            if (messageContent == null)
            {
                throw new ArgumentNullException("messageContent");
            }
            // This only rejects obviously short input; if the strings later run past the end,
            // Converters.MessageStringToString returns 0 and the matching string check below
            // throws.
            if (messageContent.Length < 29)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidArgument,
                    "The message content must be at least 29 Bytes!");
            }
            // Byte 4 carries the message type, right after the 4-byte length preamble that this
            // parser does not read.
            if (messageContent[4] != (Byte)MessageType)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidState,
                    string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}",
                    messageContent[4], (Byte)MessageType));
            }
            int offset = 5;
            // The byte must be a defined value and, after the cast, also not Undefined; both
            // checks raise InvalidProtocol.
            if (Enum.IsDefined(typeof(ServerProtocolVersion), messageContent[offset]) == false)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidProtocol,
                    "The requested client side protocol version isn't defined at the server side!");
            }
            clientProtocolValue = (ServerProtocolVersion)messageContent[offset];
            if (clientProtocolValue == ServerProtocolVersion.Undefined)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidProtocol,
                    "The requested client side protocol version was undefined!");
            }
            // Offset is now 6, the start of the 2-byte application type.
            offset++;

            // BitConverter reads in the host's byte order, the same order ToTcpMessage writes
            // with, so both ends must share it.
            UInt16 clientApplicationTypeValue = BitConverter.ToUInt16(messageContent, offset);
            offset += 2;
            if (Enum.IsDefined(typeof(ApplicationType), clientApplicationTypeValue) == false)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidPortableManagerType,
                    string.Format("The client side application type of 0x{0:X} isn't defined at the server side!",
                    clientApplicationTypeValue));
            }
            applicationTypeValue = (ApplicationType)clientApplicationTypeValue;
            if (applicationTypeValue == ApplicationType.Undefined)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidPortableManagerType,
                    "The client side application registered with undefined application type!");
            }


            // The seed is taken as-is with no range check; offset moves from 8 to 16.
            sessionSeedValue = BitConverter.ToInt64(messageContent, offset);
            offset += 8;


            // Only defined log-level values are accepted, and unlike the other enums no value is
            // refused after the cast.
            if (Enum.IsDefined(typeof(TrackerFileLogLevel), messageContent[offset]) == false)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidLogLevel,
                    string.Format("The client requested an unknown TrackerFile log level of 0x{0:X}!",
                    messageContent[offset]));
            }
            trackerFileLogLevelValue = (TrackerFileLogLevel)messageContent[offset];
            offset++;

           // From offset 17 each string is a 4-byte length followed by that many UTF-8 bytes, and
           // the return value (length + 4) moves the offset to the next string.
           int readStrLen = 0;
            // 1.) ApplicationName
            readStrLen = Converters.MessageStringToString(messageContent, offset, out applicationNameValue);
            offset += readStrLen;
            // A return of 0 means the prefix or its content did not fit in the buffer; a present
            // but empty string returns 4 and passes.
            if (readStrLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidLogFile,
                    "Failed to decode the ApplicationName!");
            }
            // An empty decoded name is accepted and swapped for the placeholder, so a zero-length
            // string on the wire reads back as UndefinedApplicationName.
            if (string.IsNullOrEmpty(applicationNameValue))
            {
                applicationNameValue = ConnectionRequestMessage.UndefinedApplicationName;
            }


            // 2.) Instance Name
            readStrLen = Converters.MessageStringToString(messageContent, offset, out instanceNameValue);
            // Same pattern as the application name: advance, fail on 0, then replace an empty
            // result with its placeholder.
            offset += readStrLen;
            if (readStrLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidLogFileName,
                    "Failed to decode the InstanceName!");
            }
            if (string.IsNullOrEmpty(instanceNameValue))
            {
                instanceNameValue = ConnectionRequestMessage.UndefinedInstanceName;
            }


            // 3.) SSID
            readStrLen = Converters.MessageStringToString(messageContent, offset, out ssidValue);
            // Same decode-advance-check sequence for the SSID.
            offset += readStrLen;
            if (readStrLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidSsid,
                    "Failed to decode the SSID!");
            }
            if (string.IsNullOrEmpty(ssidValue))
            {
                ssidValue = ConnectionRequestMessage.UndefinedSsid;
            }


            // 4.) Test Name
            readStrLen = Converters.MessageStringToString(messageContent, offset, out testNameValue);
            // The test name is the last field; bytes after it are not checked, so trailing data is
            // ignored.
            offset += readStrLen;
            if (readStrLen <= 0)
            {
                throw new MessageParserException(TransactionErrorCode.InvalidTestName,
                    "Failed to decode the TestName!");
            }
            if (string.IsNullOrEmpty(testNameValue))
            {
                testNameValue = ConnectionRequestMessage.UndefinedTest;
            }
        }

        /// <summary>
        /// Constructor creates a connection request with the given
        /// parameters and will create a valid message with it!
        /// </summary>
        /// <param name="clientProtocol">The requested client-protocol version.</param>
        /// <param name="applicationType">The requested client-application-type.</param>
        /// <param name="sessionSeed">The requested client session seed.</param>
        /// <param name="trackerFileLogLevel">The level of log file entries.</param>
        /// <param name="applicationName">The application name to use.</param>
        /// <param name="instanceName">The instance name to use.</param>
        /// <param name="ssid">The SSID to use.</param>
        /// <param name="testName">The test name to add.</param>
        public ConnectionRequestMessage(ServerProtocolVersion clientProtocol, ApplicationType applicationType, 
            Int64 sessionSeed, TrackerFileLogLevel trackerFileLogLevel,
            string applicationName, string instanceName, string ssid, string testName)  : this()
        {
            // Undefined is refused here just as the parser refuses it, so a built message can
            // always be parsed back.
            if (clientProtocol == ServerProtocolVersion.Undefined)
            {
                throw new ArgumentOutOfRangeException("clientProtocol", "The protocol must not be Undefined!");
            }
            else
            {
                clientProtocolValue = clientProtocol;
            }
            if (applicationType == ApplicationType.Undefined)
            {
                throw new ArgumentOutOfRangeException("applicationType", "The application type must not be Undefined!");
            }
            else
            {
                applicationTypeValue = applicationType;
            }
            sessionSeedValue = sessionSeed;
            // The log level is stored without a check, whereas the parser rejects undefined
            // levels.
            trackerFileLogLevelValue = trackerFileLogLevel;


            // Null and empty arguments both become the placeholder, matching how the parser treats
            // an empty string on the wire.
            if (string.IsNullOrEmpty(applicationName))
            {
                applicationNameValue = UndefinedApplicationName;
            }
            else
            {
                applicationNameValue = applicationName;
            }
            if (string.IsNullOrEmpty(instanceName))
            {
                instanceNameValue = UndefinedInstanceName;
            }
            else
            {
                instanceNameValue = instanceName;
            }
            if (string.IsNullOrEmpty(ssid))
            {
                ssidValue = UndefinedSsid;
            }
            else
            {
                ssidValue = ssid;
            }
            if (string.IsNullOrEmpty(testName))
            {
                testNameValue = UndefinedTest;
            }
            else
            {
                testNameValue = testName;
            }
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        private ConnectionRequestMessage()
        {
            // Defaults for both public constructors; the parser and the value constructor then
            // overwrite every field or throw.
            clientProtocolValue = ServerProtocolVersion.InitialVersion;
            applicationTypeValue = ApplicationType.Undefined;
            sessionSeedValue = 0;            
            trackerFileLogLevelValue = TrackerFileLogLevel.All;


            applicationNameValue = UndefinedApplicationName;
            instanceNameValue = UndefinedInstanceName;
            ssidValue = UndefinedSsid;
            testNameValue = UndefinedTest;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the requested client-protocol version received with this message.
        /// </summary>
        public ServerProtocolVersion ClientProtocol
        {
            get
            {
                return clientProtocolValue;
            }            
        }

        /// <summary>
        /// Gets the requested client application type.
        /// 2 Bytes
        /// </summary>
        public  ApplicationType ApplicationType
        {
            get
            {
                return applicationTypeValue;
            }
        }

        /// <summary>
        /// Gets the requested client-session seed received with this message.
        /// 8 Bytes
        /// </summary>
        public Int64 SessionSeed
        {
            get
            {
                return sessionSeedValue;
            }
        }

         /// <summary>
         /// Gets the requested TrackerFile log level received with this message.
         /// 1 Byte
         /// </summary>        
        public TrackerFileLogLevel TrackerFileLogLevel
        {
            get
            {
                return trackerFileLogLevelValue;
            }
        }

        /// <summary>
        /// Gets the application name.
        /// Format : CafeString
        /// Compulsory
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // The constructors already swap empty values for placeholders, so this getter
                // applies the same rule once more when it returns.
                if (string.IsNullOrEmpty(applicationNameValue))
                {
                    return UndefinedApplicationName;
                }
                return applicationNameValue;
            }
        }

        /// <summary>
        /// Gets the instance name.
        /// Format : CafeString
        /// Compulsory
        /// </summary>
        public string InstanceName
        {
            get
            {
                if (string.IsNullOrEmpty(instanceNameValue))
                {
                    return UndefinedInstanceName;
                }
                return instanceNameValue;
            }
        }

        /// <summary>
        /// Gets the SSID.
        /// Format : CafeString
        /// Compulsory
        /// </summary>
        public string Ssid
        {
            get
            {
                if (string.IsNullOrEmpty(ssidValue))
                {
                    return UndefinedSsid;
                }
                return ssidValue;
            }
        }

        /// <summary>
        /// Gets the test name.
        /// Format : CafeString
        /// Compulsory
        /// </summary>
        public string TestName
        {
            get
            {
                if (string.IsNullOrEmpty(testNameValue))
                {
                    return UndefinedTest;
                }
                return testNameValue;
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
                // This value is what the parser expects at byte 4 and what ToTcpMessage writes
                // there.
                return Messages.MessageType.ConnectionRequest;
            }
        }

        /// <summary>
        /// Converts the message into a TCP message.
        /// </summary>
        /// <returns>If no error occured a byte array containing the message; otherwise <code>null</code>.</returns>
        public override byte[] ToTcpMessage()
        {
            // Every failure, whether a null from a converter, a size mismatch or an exception,
            // ends with a null return instead of a throw.
            try
            {
                // Encode the variable length strings first!
                Byte[] applicationNameBytes = Converters.StringToMessageString(applicationNameValue);
                // The strings are encoded first because their byte lengths decide the buffer size;
                // for example, with all four placeholders the encoded sizes are 24, 14, 10 and 10
                // bytes, so the buffer holds 4 + 13 + 58 = 75 bytes.
                if (applicationNameBytes == null)
                    return null;
                Byte[] instanceNameBytes = Converters.StringToMessageString(instanceNameValue);
                if (instanceNameBytes == null)
                    return null;
                Byte[] ssidNameBytes = Converters.StringToMessageString(ssidValue);
                if (ssidNameBytes == null)
                    return null;
                Byte[] testNameBytes = Converters.StringToMessageString(testNameValue);
                if (testNameBytes == null)
                    return null;
                // Now create the message object
                Byte[] headerBytes = new byte[4 + 13 + 
                    applicationNameBytes.Length + instanceNameBytes.Length + 
                    ssidNameBytes.Length + testNameBytes.Length];
                // Bytes 0 to 3 are skipped here and filled in at the end by WriteLengthPreamble;
                // the 13 fixed bytes are type 1, protocol 1, application type 2, seed 8 and log
                // level 1.
                int offset = 4;
                headerBytes[offset] = (Byte)MessageType;
                offset++;
                headerBytes[offset] = (Byte)clientProtocolValue;
                offset++;
                // The enum is cast to UInt16 so it always takes exactly the 2 bytes the parser
                // reads with ToUInt16.
                Array.Copy(BitConverter.GetBytes((UInt16)applicationTypeValue), 0, headerBytes, offset, 2);
                offset += 2;
                Array.Copy(BitConverter.GetBytes(sessionSeedValue), 0, headerBytes, offset, 8);
                offset += 8;
                headerBytes[offset] = (Byte)trackerFileLogLevelValue;
                offset++;

                Array.Copy(applicationNameBytes, 0, headerBytes, offset, applicationNameBytes.Length);
                offset += applicationNameBytes.Length;
                Array.Copy(instanceNameBytes, 0, headerBytes, offset, instanceNameBytes.Length);
                offset += instanceNameBytes.Length;
                Array.Copy(ssidNameBytes, 0, headerBytes, offset, ssidNameBytes.Length);
                offset += ssidNameBytes.Length;
                Array.Copy(testNameBytes, 0, headerBytes, offset, testNameBytes.Length);
                offset += testNameBytes.Length;

                // Confirms that the offset landed exactly on the end of the buffer, meaning every
                // byte was written once.
                if (offset != headerBytes.Length)
                    return null;
                // The preamble stores the length minus 5, the byte count after the type byte; in
                // the 75-byte placeholder example it holds 70.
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
