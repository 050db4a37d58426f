using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

using BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient
{
	/// <summary>
	/// The .NET class implementing the client side interface to a LabCalc tracker server.
	/// </summary>
	public class ClientClass : IDisposable
	{
		#region public constants
		/// <summary>
		/// The protocol version currently implemented by this code:
		/// </summary>
		public const ServerProtocolVersion ClientProtocolVersion = ServerProtocolVersion.InitialVersion;
		/// <summary>
		/// Maximum time [ms] after which a server is resetting the connection if not receiving an incomming keep-alive message.
		/// </summary>
		public const int MaxSocketKeepAliveTime = 5000;
		/// <summary>
		/// The default connection port of the LabCalc tracker server:
		/// </summary>
		public const ushort DefaultTCPPort = 49002;
		#endregion public constants
		#region public delegates
		/// <summary>
		/// Delegate type declaration of log event handlers.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void LogEventHandler(object sender, LogEventArgs e);
		#endregion public delegates
		#region public events
		/// <summary>
		/// The log event used for applications to get status update information.
		/// </summary>
		public event LogEventHandler Log;
		#endregion public events

		#region private constants
		/// <summary>
		/// The periodic duration of the internal state machine cycle.
		/// </summary>
		private const int StateTimerPeriod = 100;
		#endregion private constants
		#region private data
		/// <summary>
		/// This timer is used to run the internal state machine.
		/// </summary>
		private System.Timers.Timer stateTimerValue;
		/// <summary>
		/// Used for re-entrance protection of internal state machine.
		/// </summary>
		private int stateTimerEntranceCount;
		/// <summary>
		/// Is used internally to memorize the host we are communicating with across reconnection attempts.
		/// </summary>
		private string hostNameValue;
		/// <summary>
		/// Is used internally to memorize the host TCP port across reconnection attempts.
		/// </summary>
		private ushort hostPortValue;
		/// <summary>
		/// Holds the socket used to communicate with the server.
		/// </summary>
		private Socket clientSocketValue;
		/// <summary>
		/// A synchronization ojbect used to synchronize access to the currently active socket on a low level.
		/// </summary>
		private object socketAccessSynchronizationObjectValue;
		/// <summary>
		/// The type of the message the socket reception is waiting for.
		/// </summary>
		private MessageType waitingForMessageValue;
		/// <summary>
		/// In case we are waiting for a message this indicates the message received offered by the waiting loop.
		/// </summary>
		private byte[] awaitedMessageValue;
		/// <summary>
		/// Generic event used internally to signal receptions which are to be awaited from the server.
		/// </summary>
		private AutoResetEvent messageReceivedTriggerValue;
		/// <summary>
		/// The number of method invocation requests sent on the current connection whose response has not been received yet.
		/// </summary>
		private int pendingMethodResponseCount;
		/// <summary>
		/// The current timeout [ms] to be applied on interface disruption.
		/// </summary>
		private int timeoutValue;
		/// <summary>
		/// Holds the message accumulator extracting complete message skeletons out of server reception.
		/// </summary>
		private ServerMessageAccumulator messageAccumulatorValue;
		/// <summary>
		/// The current state of the internal state machine.
		/// </summary>
		private ServerConnectionState serverConnectionStateValue;
		/// <summary>
		/// The private synchronization object for access protection of serverConnectionStateValue.
		/// </summary>
		private object socketStateSyncObj;
		/// <summary>
		/// Application type information sent to server upon connection initialization.
		/// </summary>
		private ApplicationType applicationTypeValue;
		/// <summary>
		/// The protocol version in use for communicating to the server.
		/// </summary>
		private ServerProtocolVersion currentProtocolValue;
		/// <summary>
		/// The seed value used to generate the current session secret.
		/// </summary>
		private Int64 sessionSeedValue;
		/// <summary>
		/// The incremental transaction Id used for the next transaction. Reset to zero on connection reset.
		/// </summary>
		private Int64 currentTransactionIdValue;
		/// <summary>
		/// The current server logging level.
		/// </summary>
		private TrackerFileLogLevel trackerFileLogLevelValue;
		/// <summary>
		/// The application name send: During connection initialization, e.g. "SBus."
		/// </summary>
		private string applicationNameValue;
		/// <summary>
		/// The instance name send: During connection initialization identifies e.g. weighbridge number.
		/// </summary>
		private string instanceNameValue;
		/// <summary>
		/// The SSID send: During connection initialization identifies e.g. session name.
		/// </summary>
		private string ssidValue;
		/// <summary>
		/// The test name send: During connection initialization identifies e.g. test name.
		/// </summary>
		private string testNameValue;
		/// <summary>
		/// The URL of the tracker file provided by the server.
		/// </summary>
		private string trackerFileUrlValue;
		/// <summary>
		/// The servers identifier name provided by the server.
		/// </summary>
		private string serverNameValue;
		/// <summary>
		/// The local timestamp of the last received keep-alive message.
		/// </summary>
		private Int64 lastKeepAliveReceptionTime;
		/// <summary>
		/// The local epoch time ticks offset from 1. Jan. 1970.
		/// </summary>
		private readonly Int64 epochTimeTicksOffset = new DateTime(1970, 1, 1).Ticks;
		/// <summary>
		/// The time of the server as taken from the last received keep-alive message
		/// </summary>
		private Int64 currentServertimeValue;
		#endregion private data

		#region public properties
		/// <summary>
		/// The internal finite state machine indicator.
		/// </summary>
		public ServerConnectionState ConnectionStateValue
		{
			get { return serverConnectionStateValue; }
		}

		/// <summary>
		/// The current timestamp taken from server (Epoch time [ms]).
		/// </summary>
		public Int64 CurrentServerTimestamp
		{
			get { return Interlocked.Read(ref currentServertimeValue); }
		}

		/// <summary>
		/// The current server time taken from the last received keep-alive message.
		/// </summary>
		public DateTime CurrentServerTime
		{
			// CurrentServerTimestamp is in milliseconds since 1970, and a tick is 100 ns, so each
			// millisecond is 10000 ticks before the 1970 tick offset is added. For example, 1500
			// ms gives 15,000,000 ticks, which is 1.5 s after 1 Jan 1970.
			get { return new System.DateTime((CurrentServerTimestamp * 10000) + epochTimeTicksOffset); }
		}

		/// <summary>
		/// The URL of the tracker file provided by the server.
		/// </summary>
		public string TrackerFileUrl
		{
			get
			{
				if (string.IsNullOrEmpty(trackerFileUrlValue))
				{
					return string.Empty;
				}
				return trackerFileUrlValue;
			}
		}
		/// <summary>
		/// The servers descriptive name.
		/// </summary>
		public string ServerName
		{
			get
			{
				if (string.IsNullOrEmpty(serverNameValue))
				{
					return string.Empty;
				}
				return serverNameValue;
			}
		}
		/// <summary>
		/// The seed number used for session encryption secret generation.
		/// </summary>
		public Int64 SeesionSeed
		{
			get
			{
				return sessionSeedValue;
			}
		}

		/// <summary>
		/// The protocol version used in the current connection.
		/// </summary>
		public ServerProtocolVersion CurrentProtocol
		{
			get
			{
				return currentProtocolValue;
			}
		}
		#endregion public properties

		#region private properties
		/// <summary>
		/// A synchronized accessor of serverConnectionStateValue.
		/// </summary>
		ServerConnectionState ServerConnectionState
		{
			get
			{
				lock (socketStateSyncObj)
				{
					return serverConnectionStateValue;
				}
			}
			set
			{
				lock (socketStateSyncObj)
				{
					serverConnectionStateValue = value;
				}
			}
		}
		#endregion private properties

		#region public methods
		/// <summary>
		/// Interface constructor used to initiate a client TCP connection to a LabCalc tracker server.
		/// </summary>
		/// <param name="applicationType">The type of the application using this interface send to the server to provide details for server side reporting.</param>
		/// <param name="applicationName">The application name send to the server. E.g="SBus".</param>
		/// <param name="ssid">The session ID send to the server to indicate session information such as weighbridge number.</param>
		/// <param name="instanceName">The instance name send to the server to indicate test host information such as software instance information.</param>
		/// <param name="testName">The test name send to the server.</param>
		/// <param name="trackerFileLogLevel">The fiļe logging level desired by the application to be send to the server.</param>
		public ClientClass(ApplicationType applicationType, string applicationName, string ssid, string instanceName, string testName, TrackerFileLogLevel trackerFileLogLevel)
		{
			byte[] seedBytes = new byte[8];
			using (System.Security.Cryptography.RandomNumberGenerator randomNumberGenerator = System.Security.Cryptography.RandomNumberGenerator.Create())
			{
				randomNumberGenerator.GetBytes(seedBytes);
			}
			// The eight random bytes may form any Int64, including negative values. The seed is
			// fixed for the lifetime of the instance and is reused across reconnects.
			sessionSeedValue = BitConverter.ToInt64(seedBytes, 0);
			trackerFileLogLevelValue = trackerFileLogLevel;
			currentTransactionIdValue = 0;
			serverConnectionStateValue = ServerConnectionState.Undefined;
			applicationNameValue = applicationName;

			if (string.IsNullOrEmpty(ssid))
			{
				ssidValue = string.Empty;
			}
			else
			{
				ssidValue = ssid;
			}

			if (string.IsNullOrEmpty(instanceName))
			{
				instanceNameValue = string.Empty;
			}
			else
			{
				instanceNameValue = instanceName;
			}

			if (string.IsNullOrEmpty(testName))
			{
				testNameValue = string.Empty;
			}
			else
			{
				testNameValue = testName;
			}

			applicationTypeValue = applicationType;
			serverNameValue = string.Empty;
			trackerFileUrlValue = string.Empty;
			stateTimerEntranceCount = 0;
			// Int64.MinValue marks that no keep-alive has supplied a server time yet.
			currentServertimeValue = Int64.MinValue;
			waitingForMessageValue = MessageType.Undefined;
			messageReceivedTriggerValue = new AutoResetEvent(false);
			awaitedMessageValue = null;
			socketAccessSynchronizationObjectValue = new object();
			socketStateSyncObj = new object();
			// Start the internal state machine:
			stateTimerEntranceCount = 0;
			stateTimerValue = new System.Timers.Timer(StateTimerPeriod);
			stateTimerValue.Elapsed += OnStateTimerElapsed;
			stateTimerValue.AutoReset = true;
			stateTimerValue.Start();
		}
		/// <summary>
		/// "Best effort" wrapper for calling provided finalization functions:
		/// Is called by user software if acting in a controlled manner.
		/// </summary>
		public void Dispose()
		{
			// Dispose and Close do the same work, and both can be called more than once.
			Close();
		}
		/// <summary>
		/// Opens the the connection to a tracker server using a default TCP port.
		/// </summary>
		/// <param name="hostName">The hostname of the tracker server as IPv4 hostname or as valid FQN. The hostname to be used here can be obtained from mDNS/DNS service scanner information.</param>
		/// <param name="timeout">The timeout that should be used on all communications.</param>
		/// <param name="errorDescription">Description of the error (if any).</param>
		/// <returns>TransactionErrorCode indicating success or failure of the function call -> Please implement application action accordingly!.</returns>
		public TransactionErrorCode Connect(string hostName, int timeout, out string errorDescription)
		{
			return Connect(hostName, DefaultTCPPort, timeout, out errorDescription);
		}
		/// <summary>
		/// Opens the the connection to a tracker server using the TCP port provided.
		/// </summary>
		/// <param name="hostName">The hostname of the tracker server as IPv4 hostname or as valid FQN. The hostname to be used here can be obtained from mDNS/DNS service scanner information.</param>
		/// <param name="hostPort">The TCP socket port number on the server.</param>
		/// <param name="timeout">The timeout that should be used on all communications.</param>
		/// <param name="errorDescription">Description of the intercepted error (if any).</param>
		/// <returns>TransactionErrorCode indicating success or failure of the function call -> Please implement application action accordingly!.</returns>
		public TransactionErrorCode Connect(string hostName, ushort hostPort, int timeout, out string errorDescription)
		{
			try
			{
				errorDescription = string.Empty;
				IPAddress serverIPv4;
				// Before we start please make sure the state machine is not running already:
				if (ServerConnectionState != ServerConnectionState.Undefined)
				{
					errorDescription = "The client interface is already started / finalized! Current state: " + ServerConnectionState.ToString();
					return TransactionErrorCode.General_ConnectionBusy;
				}
				// An empty or null host falls back to the IPv4 loopback address.
				if (string.IsNullOrEmpty(hostName))
				{
					hostName = IPAddress.Loopback.ToString();
					PostLog("Connect(): The provided hostName was null or empty. Using Localhost instead.", LogEventArgs.MessageType.Information);
				}
				// Do some basic input testing:
				if (hostPort < 1)
				{
					errorDescription = "The provided hostPort must be in a range between 1..65535!";
					PostLog("Connect(): The provided hostPort was not in a range between 1..65535! Provided value: " + hostPort.ToString(), LogEventArgs.MessageType.Error);
					return TransactionErrorCode.ConnectionRequest_InvalidPort;
				}
				// Accepted timeout range is 10 to 100000 ms inclusive. The same value becomes the
				// socket send and receive timeout and the response wait.
				if (timeout < 10 || timeout > 100000)
				{
					errorDescription = "The timeout must be between 10ms...100,000ms!";
					PostLog("Connect(): The timeout was not between 10ms...100,000ms! Provided value: " + timeout.ToString(), LogEventArgs.MessageType.Error);
					return TransactionErrorCode.ConnectionRequest_InvalidTimeout;
				}
				timeoutValue = timeout;
				hostNameValue = hostName;
				hostPortValue = hostPort;
				// Resolve the given hostName to an IPv4 address:
				if (!ResolveHostToIpv4(hostNameValue, out serverIPv4))
				{
					errorDescription = "Failed to resolve the given hostName into a valid EndPoint: " + hostName;
					PostLog("Connect(): Failed to resolve the given hostName into a valid EndPoint: " + hostName, LogEventArgs.MessageType.Error);
					return TransactionErrorCode.ConnectionRequest_InvalidHost;
				};
				PostLog(string.Format("Connect(): Resolved host name:{0} into IPv4:{1}", hostNameValue, serverIPv4.ToString()), LogEventArgs.MessageType.Trace);
				// Allocate the client socket:
				lock (socketAccessSynchronizationObjectValue)
				{
					if (null != clientSocketValue)
					{
						try
						{
							clientSocketValue.Close();
						}
						catch (System.Exception) { }
						clientSocketValue = null;
					}
				}
				clientSocketValue = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				clientSocketValue.SendTimeout = timeoutValue;
				clientSocketValue.ReceiveTimeout = timeoutValue;
				//Now connect to the remote host and port:
				try
				{
					clientSocketValue.Connect(serverIPv4, hostPortValue);
				}
				catch (System.Exception innerException)
				{
					errorDescription = "Exception while connecting server: " + innerException.ToString();
					PostLog("Connect(): Exception while connecting server: " + innerException.ToString(), LogEventArgs.MessageType.Error);
					ServerConnectionState = ServerConnectionState.Undefined;
					return TransactionErrorCode.General_SocketError;
				}
				if (!clientSocketValue.Connected)
				{
					errorDescription = "Establishing socket connection to server failed.";
					PostLog("Connect(): Establishing socket connection to server failed.", LogEventArgs.MessageType.Error);
					ServerConnectionState = ServerConnectionState.Undefined;
					return TransactionErrorCode.General_SocketError;
				}
				// Now we have a sending socket but no reception engine:
				// Allocate the message accumulator:
				messageAccumulatorValue = new ServerMessageAccumulator();
				pendingMethodResponseCount = 0;
				// Subscribe to item received events:
				messageAccumulatorValue.ItemAccumulated += ItemReceived;
				// Now hook the reception engine onto the socket to get fetched the next stream of messages from server.
				// Get the receiption going (the next chunk of received data will trigger the event notifier):
				// Register an asynchronous reception callback...
				clientSocketValue.BeginReceive(
					messageAccumulatorValue.ReceptionBuffer, 
					messageAccumulatorValue.CurrentReceptionBufferOffset, 
					messageAccumulatorValue.CurrentReceptionBufferCapacity, 
					SocketFlags.None, 
					OnSocketAsyncReceive, 
					null);
				// Construct the connection request message:
				byte[] connectionRequestTcpMessage;
				try
				{
					// The request is built with protocol value 0. The version actually in use is
					// taken from the response.
					connectionRequestTcpMessage = new ConnectionRequestMessage(
						(ServerProtocolVersion)0,
						applicationTypeValue,
						this.sessionSeedValue,
						trackerFileLogLevelValue,
						applicationNameValue,
						instanceNameValue,
						ssidValue,
						testNameValue
					).ToTcpMessage();
				}
				catch (System.Exception exception)
				{
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog("Exception on creating the connection request message! Please check all connection parameters and try again. Exception: " + exception.ToString(),
						LogEventArgs.MessageType.Error);
					errorDescription = "Exception on creating the connection request message! Please check all connection parameters and try again. Exception: " + exception.ToString();
					return TransactionErrorCode.General_InvalidMessage;
				}
				if (null == connectionRequestTcpMessage)
				{
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog("Failed to build the connection request message! Please check all connection parameters and try again.",
						LogEventArgs.MessageType.Error);
					errorDescription = "Failed to build the connection request message! Please check all connection parameters and try again.";
					return TransactionErrorCode.General_InvalidMessage;
				}
				// These steps must come before Send. The awaited type and a cleared event have to
				// be in place before the server can answer, or a fast response could be missed or
				// matched against a stale signal.
				this.awaitedMessageValue = null;
				// Register the message to be polled:
				this.waitingForMessageValue = MessageType.ConnectionRequest;
				// Assume the message to be outsanding.
				this.messageReceivedTriggerValue.Reset();
				// Send it to the server:
				try
				{
					this.clientSocketValue.Send(connectionRequestTcpMessage);
				}
				catch (System.Exception sendException)
				{
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog("Exception on sending the connection request message!: " + sendException.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Exception on sending the connection request message!: " + sendException.ToString();
					return TransactionErrorCode.General_SocketError;
				}
				// Poll loop awaiting the connection request response (blocking call & no sporadic polling):
				if (!this.messageReceivedTriggerValue.WaitOne(timeoutValue))
				{
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog("Server timeout on connection request message!", LogEventArgs.MessageType.Error);
					errorDescription = "Server timeout on connection request message!";
					return TransactionErrorCode.General_ReceiveTimeout;
				}
				// Parse the request result:
				ConnectionRequestResponseMessage connectionRequestResponse;
				try
				{
					connectionRequestResponse = new ConnectionRequestResponseMessage(awaitedMessageValue);
				}
				catch (System.Exception ex)
				{
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog("Exception on parsing the connection request response!: " + ex.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Exception on parsing the connection request response!: " + ex.ToString();
					return TransactionErrorCode.General_InvalidMessage;
				}
				if (!connectionRequestResponse.IsPositiveResponse)
				{
					if (connectionRequestResponse.ErrorCode == TransactionErrorCode.ConnectionRequest_ClientAlreadyRegistered)
					{
						// An already-registered response still leaves the connection usable. The
						// state becomes Online, but the distinct code is returned so the caller
						// can tell it apart from NoError.
						lastKeepAliveReceptionTime = System.DateTime.Now.Ticks;
						this.ServerConnectionState = ServerConnectionState.Online;
						PostLog("Connection request response signaled that registration was already successfully done!: " + connectionRequestResponse.ErrorDescription, LogEventArgs.MessageType.Warning);
						errorDescription = "Connection request response signaled that registration was already successfully done!: " + connectionRequestResponse.ErrorDescription;
						return TransactionErrorCode.ConnectionRequest_ClientAlreadyRegistered;
					}
					this.ServerConnectionState = ServerConnectionState.Undefined;
					PostLog(string.Format("Connection request rejected with error: {0}, description: {1}", 
						connectionRequestResponse.ErrorCode.ToString(), 
						connectionRequestResponse.ErrorDescription), 
						LogEventArgs.MessageType.Warning);
					errorDescription = string.Format("Connection request rejected with error: {0}, description: {1}",
						connectionRequestResponse.ErrorCode.ToString(),
						connectionRequestResponse.ErrorDescription);
					return connectionRequestResponse.ErrorCode;
				}
				// Memorize the TrackerFileUrl and the protocol version:
				trackerFileUrlValue = connectionRequestResponse.TrackerFileUrl;
				currentProtocolValue = connectionRequestResponse.Protocol;
				serverNameValue = connectionRequestResponse.ServerName;
				// Set the connection state to Online:
				this.ServerConnectionState = ServerConnectionState.Online;
				// Memorize the time of the last keep-alive message
				lastKeepAliveReceptionTime = System.DateTime.Now.Ticks;
				return TransactionErrorCode.NoError;
			}
			catch (System.Exception ex)
			{
				this.ServerConnectionState = ServerConnectionState.Undefined;
				errorDescription = "Exception on ServerConnect: " + ex.ToString();
				return TransactionErrorCode.Undefined;
			}
		}
		/// <summary>
		/// Generic method invocation function on server.
		/// </summary>
		/// <param name="methodIndex">The method ID as provided by the function name.</param>
		/// <param name="methodSubIndex">The overload ID of the method as provided by the function name.</param>
		/// <param name="inputArguments">The list of byte encoded input arguments . 
		/// Please serialize the arguments appropriately using the ArgumentSerializer class before calling this function.
		/// </param>
		/// <param name="resultArguments">The list of byte encoded result arguments. 
		/// Please de-serialize the results appropriately using the ResultDeserializer class from within the calling function. 
		/// Please not, that a void method function would return zero output arguments for the positive response of being called, instead of failing with a Method_OutOfRange return code.
		/// </param>
		/// <param name="errorDescription">Description of the intercepted error (if any).</param>
		/// <returns>TransactionErrorCode indicating success or failure of the function call -> Please implement application action accordingly!.</returns>
		public TransactionErrorCode InvokeMethod(
			MethodIndex methodIndex, 
			ushort methodSubIndex, 
			List<byte[]> inputArguments, 
			out List<byte[]> resultArguments,
			out string errorDescription)
		{
			try
			{
				errorDescription = string.Empty;
				resultArguments = null;
				// Only proceed while the connection is online:
				if (ServerConnectionState < ServerConnectionState.Online)
				{
					errorDescription = "The connection wasn't properly initialized yet!";
					return TransactionErrorCode.General_ClientNotRegistered;
				}
				if (ServerConnectionState > ServerConnectionState.Online)
				{
					errorDescription = "The connection wasn't properly initialized yet!";
					return TransactionErrorCode.General_ClientNotRegistered;
				}
				// Construct the tcp level method invocation request:
				byte[] methodInvocationRequest;
				try
				{
					methodInvocationRequest = new MethodInvocationRequestMessage(currentTransactionIdValue, methodIndex, methodSubIndex, inputArguments).ToTcpMessage();
				}
				catch (MessageParserException mPEx)
				{
					PostLog("Parser exception on building the connection request message!: " + mPEx.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Failed building request message: " + mPEx.Description;
					return mPEx.Error;
				}
				catch (System.Exception generalEx)
				{
					PostLog("General exception on building the connection request message!: " + generalEx.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Exception while building request message: " + generalEx.ToString();
					return TransactionErrorCode.General_InvalidMessage;
				}
				if (null == methodInvocationRequest)
				{
					PostLog("Failed compiling request message!", LogEventArgs.MessageType.Error);
					errorDescription = "Failed compiling request message!";
					return TransactionErrorCode.General_InvalidMessage;
				}
				// This is the same ordering as in Connect. Register the awaited type and reset the
				// trigger before sending, so the response handled on the reception thread is
				// caught.
				this.awaitedMessageValue = null;
				// Register the message to be polled:
				this.waitingForMessageValue = MessageType.MethodInvocation;
				// Assume the message to be outsanding.
				this.messageReceivedTriggerValue.Reset();
				Interlocked.Increment(ref pendingMethodResponseCount);
				// Send it to the server:
				try
				{
					this.clientSocketValue.Send(methodInvocationRequest);
				}
				catch (System.Exception sendException)
				{
					Interlocked.Decrement(ref pendingMethodResponseCount);
					PostLog("Exception on sending the method invocation request message!: " + sendException.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Exception on sending the method invocation request message!: " + sendException.ToString();
					return TransactionErrorCode.General_SocketError;
				}
				// Poll loop awaiting the method invocation response (blocking call & no sporadic polling):
				if (!this.messageReceivedTriggerValue.WaitOne(timeoutValue))
				{
					PostLog("Server timeout on method invocation request message!", LogEventArgs.MessageType.Error);
					errorDescription = "Server timeout on method invocation request message!";
					return TransactionErrorCode.General_ReceiveTimeout;
				}
				// Parse the request result:
				MethodInvocationResponseMessage methodInvocationResponse;
				try
				{
					methodInvocationResponse = new MethodInvocationResponseMessage(awaitedMessageValue);
				}
				catch (MessageParserException mPEx)
				{
					PostLog("Parser exception on parsing the method invocation request response!: " + mPEx.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "Parser exception on parsing the method invocation request response!: " + mPEx.Description;
					return mPEx.Error;
				}
				catch (System.Exception generalEx)
				{
					PostLog(" General exception on parsing the method invocation request response!: " + generalEx.ToString(), LogEventArgs.MessageType.Error);
					errorDescription = "General Exception on parsing the method invocation request response!: " + generalEx.ToString();
					return TransactionErrorCode.General_InvalidMessage;
				}
				if (!methodInvocationResponse.IsPositiveResponse)
				{
					PostLog(string.Format("Method invocation request rejected by server with error: {0}, description: {1}",
						methodInvocationResponse.ErrorCode.ToString(),
						methodInvocationResponse.ErrorDescription),
						LogEventArgs.MessageType.Warning);
					errorDescription = string.Format("Method invocation request rejected by server with error: {0}, description: {1}",
						methodInvocationResponse.ErrorCode.ToString(),
						methodInvocationResponse.ErrorDescription);
					return methodInvocationResponse.ErrorCode;
				}
				// Increment the transaction ID:
				currentTransactionIdValue++;
				resultArguments = methodInvocationResponse.Arguments;
				return TransactionErrorCode.NoError;
			}
			catch (System.Exception ex)
			{
				errorDescription = "Exception on InvokeMethod: " + ex.ToString();
				resultArguments = null;
				return TransactionErrorCode.Undefined;
			}
		}

		/// <summary>
		/// Closes the tracker server connection.
		/// </summary>
		public void Close()
		{
			try
			{
				PostLog("Shutting down the connection to the LabCalc tracker server...", LogEventArgs.MessageType.Information);
				// Call the real function:
				Dispose(true);
				// Finalization is suppressed only after Dispose(true) returns. An exception in it
				// is logged and swallowed.
				GC.SuppressFinalize(this);
			}
			catch (System.Exception ex)
			{
				PostLog("Exception on shutting down server connection: " + ex.ToString(), LogEventArgs.MessageType.Error);
			}
		}
		#endregion public methods

		#region protected methods
		/// <summary>
		/// Helper function used to forward log messages to the subscribers of the log event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnLog(object sender, LogEventArgs e)
		{
			try
			{
				// Exceptions thrown by log subscribers are swallowed so that logging can never
				// break the state machine or the reception path.
				if ((null != e) && (null != this.Log))
				{
					this.Log(sender, e);
				}
			}
			catch (System.Exception) { }
		}
		/// <summary>
		/// Called on shutdown of the client connection (managed objects may be accessed as well as unmanaged objects or not):
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only proceed if not already finalized or on finalization state:
				if (this.ServerConnectionState < ServerConnectionState.Finalized)
				{
					// Only terminate when not in finalization state:
					if (this.ServerConnectionState < ServerConnectionState.Finalizing)
					{
						this.ServerConnectionState = ServerConnectionState.Finalizing;
					}
					// Now wait up to 10s for the state machine to finalize:
					for (int timeout = 10 * 1000; (this.ServerConnectionState != ServerConnectionState.Finalized) && (timeout > 0); timeout = timeout - StateTimerPeriod)
					{
						System.Threading.Thread.Sleep(StateTimerPeriod);
					}
					// The timer is stopped only after the wait, because the Finalizing step itself
					// runs on the timer.
					StopStateTimer();
					// Finally finalized?
					if (this.ServerConnectionState != ServerConnectionState.Finalized)
					{
						// No: The state machine timed out, so cleanup is performed here.
						PostLog("Dispose: Shutdown by state machine timed out!", LogEventArgs.MessageType.Exception);
						// Here comes the cleanup part for the one, the stare machine was not able to terminate in time.
						lock (this.socketAccessSynchronizationObjectValue)
						{
							if (null != messageAccumulatorValue)
							{
								messageAccumulatorValue.Stop();
								messageAccumulatorValue = null;
							}
							if (null != clientSocketValue)
							{
								try
								{
									clientSocketValue.Close();
								}
								catch (System.Exception) { }
								clientSocketValue = null;
							}
						}
						// Last man standing...
						this.ServerConnectionState = ServerConnectionState.Finalized;
					}
				}
			}
		}
		#endregion protected methods

		#region private methods
		/// <summary>
		/// The central state machine of the interface.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnStateTimerElapsed(object source, ElapsedEventArgs e)
		{
			try
			{
				ServerConnectionState serverState = ServerConnectionState.Undefined;
				// Ignore re-entrance:
				int TempStateTimerEntranceCount = Interlocked.CompareExchange(ref stateTimerEntranceCount, 1, 0);
				if (TempStateTimerEntranceCount > 0)
				{
					// Don't go in if an other thread is active inside the code block:
					return;
				}
				else if(TempStateTimerEntranceCount < 0)
				{
					// Don't go in if the internal state machine is ordered to stop:
					return;
				}
				// From here we are inside the state machine. We would normally never like to leave before passing finally block:
				try
				{
					{
						serverState = ServerConnectionState;
						PostLog("OnStateTimerElapsed: Entered with connection state: " + serverState.ToString(), LogEventArgs.MessageType.Trace);
						switch (serverState)
						{
							case ServerConnectionState.Online:
								// Check for incomming keepalive:
								{
									// This is the elapsed time since the last keep-alive,
									// converted from ticks to milliseconds. For example,
									// 60,000,000 ticks is 6000 ms, which exceeds 5000 and triggers
									// a reset.
									Int64 count = (System.DateTime.Now.Ticks - Interlocked.Read(ref lastKeepAliveReceptionTime)) / TimeSpan.TicksPerMillisecond;
									if (count > (MaxSocketKeepAliveTime))
									{
										PostLog("The reception of KeepAlive Messages from server was disrupted! The connection must be reset!",
											LogEventArgs.MessageType.Warning);
										ServerConnectionState = ServerConnectionState.Reset;
									}
								}
								break;
							case ServerConnectionState.Reset:
								// Shutdown the accumulator function:
								{
									lock (this.socketAccessSynchronizationObjectValue)
									{
										// The accumulator is stopped and dropped under the socket
										// lock so that a pending receive callback sees null rather
										// than a stopped engine.
										if (null != messageAccumulatorValue)
										{
											messageAccumulatorValue.Stop();
										}
										messageAccumulatorValue = null;
										// First the socket:
										if (null != clientSocketValue)
										{
											// The shutdown indication, Shutdown and Close are
											// attempted only on a connected socket. Each step is
											// guarded separately so that one failure does not skip
											// the rest.
											if (clientSocketValue.Connected)
											{
												try
												{
													clientSocketValue.Send(new ShutdownIndicationMessage("Client side state machine experienced the need to reset the connection").ToTcpMessage());
												}
												catch (System.Exception ex)
												{
													PostLog("OnStateTimerElapsed: Exception on sending shutdown indication message to server while connection reset: " + ex.ToString(),
														LogEventArgs.MessageType.Warning);
												}
												try
												{
													clientSocketValue.Shutdown(SocketShutdown.Both);
												}
												catch (System.Exception ex)
												{
													PostLog("OnStateTimerElapsed: Exception on socket shutdown while connection reset: " + ex.ToString(), 
														LogEventArgs.MessageType.Warning);
												}
												try
												{
													// Close with a timeout lets queued data, such as the
													// shutdown indication, be sent for up to
													// timeoutValue milliseconds.
													clientSocketValue.Close(timeoutValue);
												}
												catch (System.Exception ex)
												{
													PostLog("OnStateTimerElapsed: Exception on socket close while connection reset: " + ex.ToString(),
														LogEventArgs.MessageType.Warning);
												}
											}
											try
											{
												// The reference is cleared even when the socket was
												// not connected, so the next Connect always
												// allocates a fresh socket.
												clientSocketValue.Close();
												clientSocketValue = null;
											}
											catch (System.Exception ex)
											{
												PostLog("OnStateTimerElapsed: Exception on socket dispose while connection reset: " + ex.ToString(), 
													LogEventArgs.MessageType.Warning);
											}
										}
									}
									// Connect refuses to run unless the state is Undefined, so the
									// state must be lowered here before the reconnection attempt.
									this.ServerConnectionState = ServerConnectionState.Undefined;
									// Attempt reconnection with previously established connection:
									string errorDescription;
									TransactionErrorCode result = Connect(hostNameValue, hostPortValue, timeoutValue, out errorDescription);
									// Accepts the same two outcomes that Connect treats as Online.
									if ((result == TransactionErrorCode.NoError) || (result == TransactionErrorCode.ConnectionRequest_ClientAlreadyRegistered))
									{
										// Success:
										this.ServerConnectionState = ServerConnectionState.Online;
										PostLog("OnStateTimerElapsed: Reconnection attempt succeeded with ErrorCode: " + result.ToString(), 
											LogEventArgs.MessageType.Information);
									}
									else
									{
										// Try again soon:
										this.ServerConnectionState = ServerConnectionState.Reset;
										PostLog(string.Format("OnStateTimerElapsed: Reconnection attempt failed with ErrorCode:{0}, Description: {1}",
											result.ToString(), errorDescription),
											LogEventArgs.MessageType.Information); 
										// This sleeps while still holding the entrance gate, so
										// the ticks that elapse meanwhile are skipped. Failed
										// reconnects are therefore retried roughly once per second
										// rather than every 100 ms.
										System.Threading.Thread.Sleep(1000);
									}
								}
								break;
							case ServerConnectionState.Finalizing:
								// Shutdown the accumulator function:
								PostLog("OnStateTimerElapsed: Connection finalization initiated...", LogEventArgs.MessageType.Information);
								lock (this.socketAccessSynchronizationObjectValue)
								{
									if (null != messageAccumulatorValue)
									{
										messageAccumulatorValue.Stop();
									}
									messageAccumulatorValue = null;
									// First the socket:
									if (null != clientSocketValue)
									{
										if (clientSocketValue.Connected)
										{
											try
											{
												clientSocketValue.Send(new ShutdownIndicationMessage("Client side issued finalization of the connection").ToTcpMessage());
											}
											catch (System.Exception ex)
											{
												PostLog("OnStateTimerElapsed: Exception on sending shutdown indication message to server while connection finalization: " + ex.ToString(), 
													LogEventArgs.MessageType.Warning);
											}
											try
											{
												clientSocketValue.Shutdown(SocketShutdown.Both);
											}
											catch (System.Exception ex)
											{
												PostLog("OnStateTimerElapsed: Exception on socket shutdown while connection finalization: " + ex.ToString(), 
													LogEventArgs.MessageType.Warning);
											}
											try
											{
												clientSocketValue.Close(timeoutValue);
											}
											catch (System.Exception ex)
											{
												PostLog("OnStateTimerElapsed: Exception on socket close while connection finalization: " + ex.ToString(), 
													LogEventArgs.MessageType.Warning);
											}
										}
										try
										{
											clientSocketValue = null;
										}
										catch (System.Exception ex)
										{
											PostLog("OnStateTimerElapsed: Exception on socket dispose while connection reset: " + ex.ToString(),
												LogEventArgs.MessageType.Warning);
										}
									}
								}
								// And here comes the bare finalization going...
								this.ServerConnectionState = ServerConnectionState.Finalized;
								break;
							case ServerConnectionState.Finalized:
								// Limbo during resource deallocation
								stateTimerValue.Stop();
								break;
							case ServerConnectionState.Undefined:
								// Stay idle...
								break;
							default:
								PostLog("Invalid StateMachine state detected! The instance must be finalized for good!", LogEventArgs.MessageType.Exception);
								// Try to recover by finalizing...
								this.ServerConnectionState = ServerConnectionState.Finalizing;
								break;
						}
					}
				}
				catch (System.Exception)
				{
					PostLog("An exception occurred in the state machine!", LogEventArgs.MessageType.Error);
				}
				finally
				{
					// Releasing the gate in finally guarantees that the next tick can enter even
					// after an exception inside the switch.
					Interlocked.Exchange(ref stateTimerEntranceCount, 0);
					PostLog("OnStateTimerElapsed: Leaving state machine with state: " + this.ServerConnectionState.ToString(), LogEventArgs.MessageType.Trace);
				}
			}
			catch (System.Exception) {}
		}
		/// <summary>
		/// Data reception signal used by the intercept system to forward the new message chunk to the accumulation engine.
		/// </summary>
		/// <param name="state"></param>
		private void OnSocketAsyncReceive(IAsyncResult state)
		{
			try
			{
				int socketReceptionLength = 0;
				lock (socketAccessSynchronizationObjectValue)
				{
					if (null != clientSocketValue)
					{
						try
						{
							// EndReceive returns the number of bytes written into the
							// accumulator's buffer at the offset given to BeginReceive. The
							// accumulator is told that count so it can assemble complete messages.
							socketReceptionLength = clientSocketValue.EndReceive(state);
							PostLog(string.Format("Received {0} Bytes from socket.", socketReceptionLength), LogEventArgs.MessageType.Trace);
						}
						catch (System.Exception ex)
						{
							socketReceptionLength = 0;
							PostLog("OnSocketAsyncReceive(): Socket reception exception: " + ex.ToString(), LogEventArgs.MessageType.Information);
						}
					}
					if (null != messageAccumulatorValue)
					{
						messageAccumulatorValue.BytesReceived(socketReceptionLength);
					}
					else
					{
						PostLog("The message accumulation engine isn't available!", LogEventArgs.MessageType.Exception);
					}
				}
				lock (socketAccessSynchronizationObjectValue)
				{
					// Reception is re-armed only after a non-zero read on a connected socket. A
					// zero length, from a peer close or a caught EndReceive exception, ends the
					// receive loop.
					if (((socketReceptionLength > 0) && (null != clientSocketValue)) && clientSocketValue.Connected)
					{
						// Reschedule the reception from socket:
						PostLog("Re-Starting asynchronous socket reception...", LogEventArgs.MessageType.Trace);
						// The offset and capacity are read fresh each time, so the next chunk is
						// appended after any partial message the accumulator still holds.
						clientSocketValue.BeginReceive(
							messageAccumulatorValue.ReceptionBuffer,
							messageAccumulatorValue.CurrentReceptionBufferOffset,
							messageAccumulatorValue.CurrentReceptionBufferCapacity,
							SocketFlags.None,
							OnSocketAsyncReceive,
							null);
						return;
					}
				}
				// Only an Online connection is escalated to Reset. In other states, such as
				// Finalizing or during a connect attempt, the loss of reception is left to the
				// code driving that state.
				if (this.ServerConnectionState == ServerConnectionState.Online)
				{
					PostLog("Detected an unexpected socket shutdown from server side! Restarting connection...", LogEventArgs.MessageType.Warning);
					this.ServerConnectionState = ServerConnectionState.Reset;
				}
			}
			catch (System.Exception ex)
			{
				if (this.ServerConnectionState == ServerConnectionState.Online)
				{
					PostLog("Restarting connection after exception on socket reception: " + ex.ToString(), LogEventArgs.MessageType.Warning);
					this.ServerConnectionState = ServerConnectionState.Reset;
				}
			}
		}
		/// <summary>
		/// Item message handler invoked by the accumulation engine for each assembled complete message. May occur asynchronously.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ItemReceived(object sender, ItemAccumulatedEventArgs e)
		{
			try
			{
				if (null == e)
				{
					PostLog("The message accumulator invoked the item processor with an empty argument container!", LogEventArgs.MessageType.Error);
					return;
				}
				if (null == e.AccumulatedItem)
				{
					PostLog("The message accumulator invoked the item processor with an empty message item!", LogEventArgs.MessageType.Error);
					return;
				}
				// The type byte is read at offset 4, so shorter items cannot be classified and are
				// dropped.
				if (e.AccumulatedItem.Length < 5)
				{
					PostLog("The message accumulator invoked the item processor with a message shorter than 5 bytes!", LogEventArgs.MessageType.Error);
					return;
				}
				MessageType messageType;
				// Unknown type values are mapped to Undefined, which forces a connection reset
				// below.
				if(!Enum.IsDefined(typeof(MessageType), e.AccumulatedItem[4]))
				{ 
					messageType = MessageType.Undefined;
				}
				else
				{
					messageType = (MessageType)e.AccumulatedItem[4];
				}
				// Check, whether we are waiting for a message. The server answers the method invocations in
				// order, so while an earlier (timed out) request is still pending this response is its late answer:
				if ((messageType == waitingForMessageValue) &&
					((messageType != MessageType.MethodInvocation) || (0 == Interlocked.Decrement(ref pendingMethodResponseCount))))
				{
					awaitedMessageValue = e.AccumulatedItem;
					messageReceivedTriggerValue.Set();
				}
				else
				{
					switch (messageType)
					{
						case MessageType.Undefined:
							{
								PostLog("ItemReceived(): An undefined message type was received from server! Seems that interface became de-synchronized! Interface must re-start!", LogEventArgs.MessageType.Error);
								// An unrecognized type means the byte stream can no longer be
								// framed reliably, so the connection is rebuilt.
								ServerConnectionState = ServerConnectionState.Reset;
							}
							break;
						case MessageType.ConnectionRequest:
							{
								PostLog("ItemReceived(): A non awaited ConnectionRequest response has been received from server! Seems that interface became de-synchronized?", LogEventArgs.MessageType.Warning);
							}
							break;
						case MessageType.MethodInvocation:
							{
								PostLog("ItemReceived(): A non awaited MethodInvocation response (the late answer of a timed out call) has been received from server and is dropped!", LogEventArgs.MessageType.Warning);
							}
							break;
						case MessageType.KeepAlive:
							{
								// Just accept keep-alives (no acknowledge required by server...).
								try
								{
									// A keep-alive both refreshes the liveness timestamp and
									// updates the server clock. If it fails to parse, neither is
									// changed, so repeated bad keep-alives eventually cause a
									// reset.
									KeepAliveMessage keepAliveMessage = new KeepAliveMessage(e.AccumulatedItem);
									Interlocked.Exchange(ref currentServertimeValue, keepAliveMessage.ServerEpochTime);
									Interlocked.Exchange(ref lastKeepAliveReceptionTime, System.DateTime.Now.Ticks);
								}
								catch (System.Exception)
								{
									PostLog("ItemReceived(): Invalid KeepAlive message received from server!", LogEventArgs.MessageType.Warning);
								}
							}
							break;
						case MessageType.ShutdownIndication:
							{
								// Recode received shutdown indication:
								try
								{
									ShutdownIndicationMessage shutdownIndicationMessage = new ShutdownIndicationMessage(e.AccumulatedItem);
									PostLog("ItemReceived(): Received ShutdownIndication Message from server. CloseReason: " + shutdownIndicationMessage.CloseReason, LogEventArgs.MessageType.Information);
								}
								catch (System.Exception ex)
								{
									PostLog("ItemReceived(): Exception on ShutdownIndication Message from server!: " + ex.ToString(), LogEventArgs.MessageType.Information);
								}
								// The server will shutdown, so we can stay in idle state and no state changing is required here.
							}
							break;
					}
				}
			}
			catch (System.Exception) {}
		}
		/// <summary>
		/// Terminates activities of State timer of state machine.
		/// </summary>
		private void StopStateTimer()
		{
			try
			{
				PostLog("Stopping state timer...", LogEventArgs.MessageType.Trace);
				if (null == stateTimerValue)
				{
					return;
				}
				// A disabled timer has no pass to wait for, so it is disposed at once.
				if (!stateTimerValue.Enabled)
				{
					// No need to wait, if state timer function is not active:
					stateTimerValue.Dispose();
					stateTimerValue = null;
					return;
				}
				// Yet a code section could be pending for entry, which must be blocked now:
				stateTimerValue.Stop();
				// Wait until all entrances have terminated and ignore all new entrances:
				Thread.Sleep(1);
				// Waits until no state machine pass is active, then parks the counter at -1 so
				// that later ticks return at once instead of entering.
				while (0 != Interlocked.CompareExchange(ref stateTimerEntranceCount, -1, 0))
				{
					Thread.Sleep(1);
				}
				// Free resources:
				stateTimerValue.Dispose();
				stateTimerValue = null;
			}
			catch (System.Exception ex)
			{
				PostLog("Exception on stopping state timer: " + ex.ToString(), LogEventArgs.MessageType.Error); 
			}
		}

		/// <summary>
		/// Internal helper function used to post log event message to an application along with the LogSource identification.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="type"></param>
		private void PostLog(string message, LogEventArgs.MessageType type)
		{
			try
			{
				// Empty messages are never forwarded to log subscribers.
				if (string.IsNullOrEmpty(message))
				{
					return;
				}
				OnLog(this, new LogEventArgs(LogEventArgs.LogSource.ClientClass, message, type));
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Uses DNS mechanisms to resolve a given host name or IPv4 address to an IPv4 address.
		/// </summary>
		/// <param name="serverNameOrURL"></param>
		/// <param name="resolvedIPAddress"></param>
		/// <returns>True, if an IPv4 address could be resolved; false otherwise.</returns>
		private bool ResolveHostToIpv4(string serverNameOrURL, out IPAddress resolvedIPAddress)
		{
			const bool success = true;
			const bool failed = false;
			bool result = failed;
			IPHostEntry Host = null;
			IPAddress CandidateAddress = null;
			try
			{
				// A literal address string is used as parsed, without a DNS lookup.
				if (!IPAddress.TryParse(serverNameOrURL, out CandidateAddress))
				{
					// Try to resolve by using DNS mechanisms:
					Host = Dns.GetHostEntry(serverNameOrURL);
					if (null != Host)
					{
						if (((null != Host.AddressList) && (Host.AddressList.Length > 0)))
						{
							// With a single DNS result, that address is taken regardless of its
							// address family. Only with several results is the first IPv4 entry
							// chosen, and if none is IPv4 the method returns false.
							if (Host.AddressList.Length == 1)
							{
								// Single address only, no further decisions required!
								CandidateAddress = Host.AddressList[0];
								result = success;
							}
							else
							{
								// Multiple results available! Filter the best matching IPv4 adapter:
								foreach (IPAddress item in Host.AddressList)
								{
									if (item.AddressFamily == AddressFamily.InterNetwork)
									{
										CandidateAddress = item;
										result = success;
										break;
									}
								}
							}
						}
					}
				}
				else
				{
					result = success;
				}
			}
			catch (System.Exception)
			{
				result = failed;
				CandidateAddress = null;

			}
			finally
			{
				// The out value is assigned in finally, so it is set on every path and is null
				// after a DNS exception.
				resolvedIPAddress = CandidateAddress;
			}
			return result;
		}
		#endregion private methods

	}
}
