/*
 * UInt16 result codes for message handling, grouped by range: 1-99 general, 100-199 connection
 * request and 300-399 method invocation. NoError is 0 and Undefined is the type's maximum. Many
 * members are alias names that share another member's value. Such members compare equal, and
 * formatting their value may print any of the names.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public enum TransactionErrorCode: UInt16
    {
        NoError = 0,

        // 1-99: General
        General_ClientNotRegistered = 1,
        /// <summary>
        /// No member uses the value 2.
        /// </summary>
        General_InvalidSessionSeed = 3,
        General_MessageParsingFailed = 4,
        General_MessageSizeMismatch = 5,
        General_MessageItemOutOfRange = 6,
        General_UnknownMessageType = 7,
        General_MessageDispatchError = 8,
        General_SocketConnectionDown = 9,
        General_SendTimeout = 10,
        General_ReceiveTimeout = 11,
        General_SocketDisposed = 12,
        General_SocketError = 13,
        General_InvalidMessage = 14,
        General_ConnectionBusy = 15,
        /// <summary>
        /// Aliases for the general codes above: MessageContentTooShort and FailedWrongFormat, for
        /// example, both equal 5.
        /// </summary>
        MessageDecoding = General_MessageParsingFailed,
        MessageContentTooShort = General_MessageSizeMismatch,
        FailedWrongFormat = General_MessageSizeMismatch,
        MessageParserCalledWithWrongMessage = General_InvalidMessage,
        FailedFormatError = General_InvalidMessage,

        // 100-199: ConnectionRequest Errors
        ConnectionRequest_InvalidHost = 100,
        ConnectionRequest_InvalidPort = 101,
        ConnectionRequest_InvalidTimeout = 102,
        ConnectionRequest_HandlerNotAvailable = 103,
        ConnectionRequest_ProtocolVersionMismatch = 104,
        ConnectionRequest_ClientAlreadyRegistered = 105,
        ConnectionRequest_InvalidApplicationType = 106,
        ConnectionRequest_InvalidLogLevel = 107,
        ConnectionRequest_InvalidApplicationName = 108,
        ConnectionRequest_InvalidInstanceName = 109,
        ConnectionRequest_InvalidSSID = 110,
        ConnectionRequest_InvalidTestName = 111,
        ConnectionRequest_InvalidServerName = 112,
        ConnectionRequest_InvalidTrackerFileUrl = 113,
        ConnectionRequest_InvalidErrorDescription = 114,
        /// <summary>
        /// Alias names for connection request codes; three of them equal 104, the same as
        /// ConnectionRequest_ProtocolVersionMismatch.
        /// </summary>
        ConnectionRequest_ProtocolMissmatch = ConnectionRequest_ProtocolVersionMismatch,
        FailedNotSupportingClientProtocol = ConnectionRequest_ProtocolVersionMismatch,
        MessageParserServerProtocolUndefined = ConnectionRequest_ProtocolVersionMismatch,
        ConnectionRequest_RepeatedRegistrationAttempt = ConnectionRequest_ClientAlreadyRegistered,
        FailedApplicationTypeNotSupported = ConnectionRequest_InvalidApplicationType,
        FailedUnknownTrackerFileLogLevel = ConnectionRequest_InvalidLogLevel,
        FailedApplicationNameNotSupported = ConnectionRequest_InvalidApplicationName,
        FailedInstanceNameNotSupported = ConnectionRequest_InvalidInstanceName,
        FailedSsidNotSupported = ConnectionRequest_InvalidSSID,
        FailedTestNameNotSupported = ConnectionRequest_InvalidTestName,
        MessageParserHandshakeDecodingServerName = ConnectionRequest_InvalidServerName,
        MessageParserHandshakeDecodingSideloadMethod = ConnectionRequest_InvalidTrackerFileUrl,
        MessageParserHandshakeStringDecoding = ConnectionRequest_InvalidErrorDescription,

        // 300-399: MethodInvocation Errors
        MethodInvocation_InvalidMethodId = 300,
        MethodInvocation_InvalidArgument= 301,
        MethodInvocation_MethodNotFound = 302,
        MethodInvocation_SubMethodNotFound = 303,
        MethodInvocation_ArgumentMismatch = 304,
        MethodInvocation_ArgumentTypeMismatch = 305,
        MethodInvocation_ProcessingException = 306,
        /// <summary>
        /// Alias names for method invocation codes: RemoteControlNotImplemented, for example, is
        /// 300.
        /// </summary>
        RemoteControlNotImplemented = MethodInvocation_InvalidMethodId,
        RemoteControlParametersInvalid = MethodInvocation_InvalidArgument,
        NumOfArgsNotValid = MethodInvocation_ArgumentMismatch,
        MethodNotImplemeneted = MethodInvocation_SubMethodNotFound,
        InternalCodeError = MethodInvocation_ProcessingException,

        /// <summary>
        /// 65535 is UInt16.MaxValue, outside every numbered range.
        /// </summary>
        Undefined = 65535
    }
}
