/*
 * Serves one remote TCP client of the tracker server. Start takes a connected socket and begins an
 * asynchronous receive loop that feeds a ClientMessageAccumulator; each complete message comes
 * back through ItemAccumulated into OnItemAccumulated, which dispatches on the type byte and
 * replies through Send. A registration request fills the fields behind the read-only properties,
 * and ClientInitialized and MessageReceived let the server accept the client and supply replies.
 * Send, the receive callback and Dispose share one lock object guarding the socket field. Close
 * runs Dispose, which stops the accumulator, closes the socket and calls ReleaseClient on the
 * owning server.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;
using System.Net;
using System.Threading;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer
{
    /// <summary>
    /// Both dispose routes go through Close. Because Start resets registration and builds a new
    /// accumulator, the same instance can be started again on a new socket while keeping its client
    /// ID.
    /// </summary>
    public class ClientClass : IDisposable
    {
        /// <summary>
        /// This event is never raised in this class: Dispose passes its handlers to the owning
        /// server through AddClientDisconnectedHandler and then clears the event.
        /// </summary>
        public delegate void ClientDisconnectedEventHandler();
        public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs e);

        //this socket instance is used to:
        // - Send messages to the remote client
        // - Receive data from the remote client
        // - disconnect remote client
        Socket clientSocketValue;
        //since this instance is a managed wrapper it isn't guaranteed that the received messages are really
        //coming from the EXACT REGISTERED remote client. Thus the access on the managed socket is synchronized
        // with this synchronization object.
        object socketAccessSynchronizationObjectValue;
        /// <summary>
        /// Must be non-null at construction. It supplies ServerName for the accepting response and
        /// receives ReleaseClient during Dispose, which then sets it to null.
        /// </summary>
        ServerClass owningServerValue;
        //this ID is used to identify this client. It is assigned on instance creation and is also
        // returned in any event this instance fires. On reusing this instance the ID will remain the same.
        // Therefore different instances of this class will have different IDs.
        int clientIDValue;
        //Messages sent by remote clients are accumulated by the internal accumulator to have full messages to process them.
        ClientMessageAccumulator messageAccumulatorValue;
        // this flag is initially set to false. It is only used to check if remote client is registered at TRACKER,
        // because it has successfully transmitted a correct ConnectionRequest message. After TRACKER has confirmed
        // the REGISTER_CONFIRMATION via a ConnectionResponse message
        bool clientRegisteredValue;
        //Each server acts with a specific protocol version. This varriable holds the protocol used by this specific instance.
        // It is set to the protocol version the remote client has sent on registration.
        ServerProtocolVersion currentProtocolValue;
        /// <summary>
        /// Copied from the registration request; reset to ApplicationType.Undefined whenever
        /// ClientRegistered is set to false.
        /// </summary>
        ApplicationType applicationTypeValue;
        /// <summary>
        /// Copied from the registration request; holds long.MinValue while the client is not
        /// registered.
        /// </summary>
        long sessionSeedValue;
        //The registered client sends its preferred file logging level on registration. This is the value here.
        TrackerFileLogLevel trackerFileLogLevelValue;
        //The name the client used to identify itself.
        string applicationNameValue;
        //The instance name the client used to identify itself.
        string instanceNameValue;
        //The SSID the client used to identify itself.
        string ssidValue;
        //The TestName the client used to identify itself.
        string testNameValue;

        /// <summary>
        /// Throws ArgumentNullException for a null server. The socket stays null until Start.
        /// Setting ClientRegistered to false through the property also fills every registration
        /// field with its placeholder value.
        /// </summary>
        internal ClientClass(int clientID,ServerClass owningServer)
        {
            if (owningServer == null) throw new ArgumentNullException("owningServer");
            clientIDValue = clientID;
            owningServerValue = owningServer;
            clientSocketValue = null;
            socketAccessSynchronizationObjectValue = new object();
            ClientRegistered = false;
        }

        /// <summary>
        /// Raised only through PostLog and OnLog, and any exception thrown by a handler is
        /// swallowed.
        /// </summary>
        public event ServerClass.LogEventHandler Log;
        public event ServerClass.ClientConnectedEventHandler ClientInitialized;
        public event MessageReceivedEventHandler MessageReceived;
        public event ClientDisconnectedEventHandler ClientDisconnected;

        public int ClientId 
        {
            get { return clientIDValue; }
        }

        /// <summary>
        /// Returns the remote endpoint's address as text. It returns an empty string when there is
        /// no socket, no remote endpoint, an endpoint that is not an IPEndPoint, or when reading
        /// any of these throws.
        /// </summary>
        public string IP
        {
            get
            {
                try
                {
                    if ((clientSocketValue != null) && (clientSocketValue.RemoteEndPoint != null))
                    {
                        IPEndPoint localEndPoint = clientSocketValue.RemoteEndPoint as IPEndPoint;
                        if (localEndPoint != null) return IPAddress.Parse(localEndPoint.Address.ToString()).ToString();
                        else return string.Empty;
                    }
                    else return string.Empty;
                }
                catch 
                {
                    return string.Empty;
                }
            }
        }

        public bool ClientRegistered
        {
            get { return clientRegisteredValue; }
            // Setting false also resets the application type, sets the seed to long.MinValue and
            // the log level to All, and sets the name strings to the same placeholders the getters
            // fall back on. Setting true changes only the flag, so the fields must be filled
            // before it is set, as OnItemAccumulated does.
            private set 
            {
                //If the instance stops to be registered the internal protocol version is reset to undefined
                if (!value)
                {
                    currentProtocolValue = ServerProtocolVersion.Undefined;
                    applicationTypeValue = ApplicationType.Undefined;
                    sessionSeedValue = long.MinValue;
                    trackerFileLogLevelValue = TrackerFileLogLevel.All;
                    applicationNameValue = "UndefinedApplication";
                    instanceNameValue = "NoInstance";
                    ssidValue = "NoSsid";
                    testNameValue = "NoTest";
                }

                clientRegisteredValue = value;
            }
        }

        public ServerProtocolVersion CurrentProtocol
        {
            get { return currentProtocolValue; }
        }

        public ApplicationType ApplicationType
        {
            get { return applicationTypeValue; }
        }

        public long SessionSeed
        {
            get { return sessionSeedValue; }
        }


        public TrackerFileLogLevel TrackerFileLogLevel
        {
            get { return trackerFileLogLevelValue; }
        }

        /// <summary>
        /// A null or empty stored name, for example one sent empty in a registration request, reads
        /// as "UndefinedApplication", the same text the reset writes. InstanceName, Ssid and
        /// TestName follow the same pattern.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                if (string.IsNullOrEmpty(applicationNameValue)) return "UndefinedApplication";
                return applicationNameValue;
            }
        }

        public string InstanceName
        {
            get
            {
                if (string.IsNullOrEmpty(instanceNameValue)) return "NoInstance";
                return instanceNameValue;
            }
        }

        public string Ssid
        {
            get
            {
                if (string.IsNullOrEmpty(ssidValue)) return "NoSsid";
                return ssidValue;
            }
        }

        public string TestName
        {
            get
            {
                if (string.IsNullOrEmpty(testNameValue)) return "NoTest";
                return testNameValue;
            }
        }

        /// <summary>
        /// An explicit implementation, so code holding a ClientClass reference calls Close;
        /// using-statements and casts to IDisposable end up there too.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }

        /// <summary>
        /// Logs, disposes and suppresses finalization, and logs any exception instead of throwing
        /// it, so receive callbacks and thread-pool work can call it. A repeated call finds the
        /// socket, accumulator and server already null, so it only logs again and resets
        /// registration.
        /// </summary>
        public void Close()
        {
            try
            {
                PostLog("Shutting down client...", LogEventArgs.MessageType.Information);
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                PostLog("Exception on shutting down client: " + ex.ToString(),LogEventArgs.MessageType.Error);
            }
        }

        //Returns a string indicating reason of failure. If start working normally NULL is returned.
        internal string Start(Socket clientSocket)
        {
            // Registration is reset before the socket is checked, so even a rejected socket leaves
            // the client unregistered. A null or disconnected socket returns its reason without
            // changing the stored socket.
            try
            {
                ClientRegistered = false;
                if (clientSocket == null) return "The provided socket is NULL!";
                if (!clientSocket.Connected) return "The provided socket is not connected!";

                clientSocketValue = clientSocket;

                // Each Start gets a fresh accumulator, so no bytes from an earlier connection are
                // carried over. The handler is attached before the first receive, so no completed
                // message is raised before it is in place.
                messageAccumulatorValue = new ClientMessageAccumulator();
                messageAccumulatorValue.ItemAccumulated += new ClientMessageAccumulator.ItemAccumulatedEventHandler(OnItemAccumulated);

                // The first receive writes straight into the accumulator's buffer at its current
                // offset and capacity. OnsocketAsyncReceive then continues the loop.
                clientSocketValue.BeginReceive(messageAccumulatorValue.ReceptionBuffer,
                                                messageAccumulatorValue.CurrentReceptionBufferOffset,
                                                messageAccumulatorValue.CurrentReceptionBufferCapacity,
                                                SocketFlags.None, OnsocketAsyncReceive, null);

                return null;
            }
            catch (Exception ex)
            {
                return "Exception occurred: " + ex.ToString();
            }
        }

        //Sending a message with this method is thread save. But this method MUST NOT be called by any event handler provided by the 
        // server class.
        internal TransactionErrorCode Send(byte[] message)
        {
            // A null message returns General_InvalidMessage without taking the lock. Holding the
            // lock around the checks and the send keeps Dispose from setting the socket to null
            // halfway through. Once Dispose has run, Send returns General_SocketDisposed.
            try
            {
                if (message == null)
                {
                    PostLog("Send was called with a NullMessage!", LogEventArgs.MessageType.Information);
                    return TransactionErrorCode.General_InvalidMessage;
                }

                lock (socketAccessSynchronizationObjectValue)
                {
                    if (clientSocketValue == null)
                    {
                        PostLog("Sending message on socket failed due to disposed socket instance.", LogEventArgs.MessageType.Information);
                        return TransactionErrorCode.General_SocketDisposed;
                    }

                    if (!clientSocketValue.Connected)
                    {
                        PostLog("Sending message on socket failed due to socket disconnected state.", LogEventArgs.MessageType.Information);
                        return TransactionErrorCode.General_SocketConnectionDown;
                    }

                    try
                    {
                        SocketError sendingError;
                        // This Socket.Send overload reports socket failures through the out
                        // SocketError instead of throwing a SocketException, so any value other
                        // than Success becomes General_SocketError.
                        clientSocketValue.Send(message, 0, message.Length, SocketFlags.None, out sendingError);
                        if (sendingError != SocketError.Success)
                        {
                            PostLog("Sending a message on the socket caused a socket error: " + sendingError.ToString(), LogEventArgs.MessageType.Error);
                            return TransactionErrorCode.General_SocketError;
                        }
                    }
                    catch (Exception ex)
                    {
                        PostLog("Sending a message on the socket caused an exception: " + ex.ToString(), LogEventArgs.MessageType.Error);
                    }
                }

                return TransactionErrorCode.NoError;
            }
            catch (Exception ex)
            {
                PostLog("Exception on SocketSend: "+ex.ToString(), LogEventArgs.MessageType.Error);
                return TransactionErrorCode.Undefined;
            }
        }

        //Sending a message with this method is thread save. But this method MUST NOT be called by any event handler provided by the 
        // server class.
        internal TransactionErrorCode Send(MessageClassBase message)
        {
            // Serializes with ToTcpMessage and passes the bytes to the byte-array overload, so the
            // same lock and result codes apply. Null returns General_InvalidMessage, and a
            // serialization exception returns Undefined.
            try
            {
                if (message == null)
                {
                    PostLog("Send was called with an empty message!", LogEventArgs.MessageType.Information);
                    return TransactionErrorCode.General_InvalidMessage;
                }

                return Send(message.ToTcpMessage());
            }
            catch (Exception ex)
            {
                PostLog("Exception on SocketSend: " + ex.ToString(), LogEventArgs.MessageType.Error);
                return TransactionErrorCode.Undefined;
            }
        }

        /// <summary>
        /// Handler exceptions are dropped silently, because PostLog is called from nearly every
        /// catch block and reporting the failure would go back through this same event.
        /// </summary>
        protected void OnLog(object sender, LogEventArgs e)
        {
            try
            {
                if (e == null || Log == null) return;
                Log(sender, e);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// With no subscriber the args keep their initial HandlerResult,
        /// ConnectionRequest_HandlerNotAvailable, so the registration is refused with that code. If
        /// a handler throws, the exception is logged and the args keep whatever the handler had set
        /// before it threw.
        /// </summary>
        protected void OnClientInitialized(object sender, ClientConnectedEventArgs e)
        {
            try
            {
                if (e == null || ClientInitialized == null) return;
                ClientInitialized(sender, e);
            }
            catch (Exception ex)
            {
                PostLog("Exception on ClientInitializedHandler: "+ex.ToString(), LogEventArgs.MessageType.Exception);
            }
        }

        /// <summary>
        /// If there is no subscriber, no args or no received message, nothing is raised and
        /// ResponseMessage stays unset, which ProcessReceivedMessage logs as an error. A null
        /// sender is replaced with this instance.
        /// </summary>
        protected virtual void OnMessageReceived(object sender,MessageReceivedEventArgs e)
        {
            try
            {
                if (MessageReceived == null || e == null || e.ReceivedMessage == null) return;
                if (sender == null) MessageReceived(this, e);
                else MessageReceived(sender, e);
            }
            catch (Exception ex)
            {
                PostLog("Exception in MessageReceived EventHandler: " + ex.ToString(), LogEventArgs.MessageType.Error);
            }
        }

        //"Close" should be preferred for closing the client and it will call the Dispose method as well.
        protected virtual void Dispose(Boolean disposing)
        {
            // The order matters. First the accumulator is stopped. The socket is then shut down
            // and closed only while still connected. After that, under the lock, the socket is set
            // to null, so Send and the receive callback see it gone. Finally the client is
            // released to the server and its fields are cleared.
            if (disposing)
            {

                //stop receiver
                if (messageAccumulatorValue != null) messageAccumulatorValue.Stop();

                try
                {
                    if ((clientSocketValue != null) && clientSocketValue.Connected)
                    {
                        // Each step has its own try, so a failed Shutdown still lets Close run.
                        try { clientSocketValue.Shutdown(SocketShutdown.Send); }
                        catch (Exception) { }
                        try { clientSocketValue.Close(10000); } //give the socket 10 seconds to shutdown regularly.
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }

                // Setting the socket to null inside the lock makes a Send already in progress
                // finish first.
                lock (socketAccessSynchronizationObjectValue)
                {
                    clientSocketValue = null;
                    if (owningServerValue != null)
                    {
                        owningServerValue.ReleaseClient(this);
                        if (ClientDisconnected != null)
                        {
                            // Disconnect handlers are moved to the server and the event is
                            // cleared, so a repeated Dispose cannot pass them again.
                            owningServerValue.AddClientDisconnectedHandler(ClientDisconnected);
                            ClientDisconnected = null;
                        }
                    }
                }

                // ClientRegistered is set last, through its setter, so all registration fields go
                // back to placeholders.
                messageAccumulatorValue = null;
                owningServerValue = null;
                ClientRegistered = false;
            }
        }

        /// <summary>
        /// Completion callback of the receive loop. EndReceive runs under the lock and only if the
        /// socket still exists. A thrown EndReceive, or a socket already set to null, counts as 0
        /// bytes.
        /// </summary>
        private void OnsocketAsyncReceive(IAsyncResult state)
        {
            try
            {
                int bytesReceived = 0;
                lock (socketAccessSynchronizationObjectValue)
                {
                    if (clientSocketValue != null)
                    {
                        try { bytesReceived = clientSocketValue.EndReceive(state); }
                        catch (Exception ex)
                        {
                            PostLog("Exception ending SocketAsyncReceive: " + ex.ToString(), LogEventArgs.MessageType.Information);
                            bytesReceived = 0;
                        }
                    }
                }

                // The count goes to the accumulator before a new receive is issued, so the next
                // BeginReceive reads the offset and capacity after BytesReceived has taken the new
                // bytes.
                if (messageAccumulatorValue != null) messageAccumulatorValue.BytesReceived(bytesReceived);

                lock (socketAccessSynchronizationObjectValue)
                {
                    // The loop re-arms only when bytes arrived and the socket is still connected.
                    // A 0-byte read, which is how a peer's orderly close shows up, ends the loop.
                    if ((bytesReceived > 0) && (clientSocketValue != null) && (clientSocketValue.Connected))
                    {
                        clientSocketValue.BeginReceive(messageAccumulatorValue.ReceptionBuffer,
                                                        messageAccumulatorValue.CurrentReceptionBufferOffset,
                                                        messageAccumulatorValue.CurrentReceptionBufferCapacity,
                                                        SocketFlags.None, OnsocketAsyncReceive, null);
                    }
                }

                // These checks only log why the loop ended. After Dispose, for example, the socket
                // is null, so the byte count is 0 and both of the first two messages are written.
                if (bytesReceived < 1) PostLog("SocketAsyncReceive was stopped after receiving 0-Byte message.", LogEventArgs.MessageType.Information);
                if (clientSocketValue == null) PostLog("SocketAsyncReceive was stopped after socket was disposed.", LogEventArgs.MessageType.Information);
                if ((clientSocketValue != null) && (!clientSocketValue.Connected)) PostLog("SocketAsyncReceive was stopped after socket was disconnected.", LogEventArgs.MessageType.Information);
            }
            catch (Exception ex)
            {
                // Any unexpected failure in the callback closes the whole client, which runs
                // Dispose from inside the receive path.
                PostLog("Exception OnsocketAsyncReceive SocketAsyncReceive: " + ex.ToString(), LogEventArgs.MessageType.Exception);
                Close();
            }
        }

        /// <summary>
        /// Handles one complete message from the accumulator. A null args object, a null item or an
        /// item under 5 bytes is logged and dropped without a reply. The fifth byte, index 4, holds
        /// the type code: a 4-byte item is dropped, while a 5-byte item is dispatched on item[4].
        /// </summary>
        private void OnItemAccumulated(object sender, ItemAccumulatedEventArgs e)
        {
            try
            {
                TransactionErrorCode sendingError = TransactionErrorCode.NoError;

                if (e == null)
                {
                    PostLog("The message accumulator invoked the item processor with an empty argument container!", LogEventArgs.MessageType.Error);
                    return;
                }

                if (e.AccumulatedItem == null)
                {
                    PostLog("The message accumulator invoked the item processor with an empty message item!", LogEventArgs.MessageType.Error);
                    return;
                }

                if (e.AccumulatedItem.Length < 5)
                {
                    PostLog("The message accumulator invoked the item processor with a message shorter than 5 bytes!", LogEventArgs.MessageType.Error);
                    return;
                }

                MessageType messageType = MessageType.Undefined;
                // Only values that MessageType defines are cast. Any other byte becomes Undefined
                // and goes to the default branch.
                if (Enum.IsDefined(typeof(MessageType), e.AccumulatedItem[4])) messageType = (MessageType)e.AccumulatedItem[4];
                else messageType = MessageType.Undefined;

                switch (messageType)
                {
                    // The checks run in this order: a repeated request is refused, then the
                    // message is parsed, then the protocol must equal
                    // ServerClass.MaximumSupportedProtocol exactly. Every refusal response carries
                    // MaximumSupportedProtocol rather than the client's version.
                    case MessageType.ConnectionRequest:
                        try
                        {
                            //Multiple registration attempts are strictly forbidden. If the client is already registered and another registration 
                            // attempt is received from this instance the attempt is forbidden by rejecting with message.
                            if (ClientRegistered)
                            {
                                PostLog(String.Format("A repeated client registration attempt was detected and refused for ClientId:{0}, ClientAppName:{1}, ClientInstance:{2}, ClientSSID:{3}, ClientSessionSeed:{4}",
                                    ClientId, ApplicationName, InstanceName, Ssid, SessionSeed), LogEventArgs.MessageType.Warning);
                                sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, TransactionErrorCode.ConnectionRequest_RepeatedRegistrationAttempt, "Multiple registration attempts detected and rejected!"));
                                if (sendingError != TransactionErrorCode.NoError) PostLog("Error on sending rejection response for ConnectionRequestMssage: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                                break;
                            }
                            //Normally the remote client send a ConnectionRequest message, which has to be process here.
                            ConnectionRequestMessage requestMessage = new ConnectionRequestMessage(e.AccumulatedItem);
                            //If trackerProtocol used from registering client doesn't conform to the server application instance using protocol,
                            //it is stated.
                            if (requestMessage.ClientProtocol != ServerClass.MaximumSupportedProtocol)
                            {
                                sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, TransactionErrorCode.ConnectionRequest_ProtocolMissmatch, "The requested protocol version isn't supported by the server!"));
                                if (sendingError != TransactionErrorCode.NoError) PostLog("Error on sending rejection response for ConnectionRequestMssage caused by protocol mismatch: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                                break;
                            }
                            //If a registration with a proper protocol use is received, the required information is remembered for this client instance for all
                            //future actions.
                            currentProtocolValue = requestMessage.ClientProtocol;
                            applicationNameValue = requestMessage.ApplicationName;
                            applicationTypeValue = requestMessage.ApplicationType;
                            instanceNameValue = requestMessage.InstanceName;
                            sessionSeedValue = requestMessage.SessionSeed;
                            ssidValue = requestMessage.Ssid;
                            testNameValue = requestMessage.TestName;
                            trackerFileLogLevelValue = requestMessage.TrackerFileLogLevel;
                            // The flag is set after the fields are copied, because the true setter
                            // leaves them untouched. It is also set before ClientInitialized is
                            // raised, so the handler reads the new details through the properties.
                            ClientRegistered = true;
                            //Now the event hndling of TCP server is used to determin if the client registration may end up positive.
                            ClientConnectedEventArgs argsToBeSent = new ClientConnectedEventArgs(this);
                            OnClientInitialized(this, argsToBeSent);
                            //If the handler reports NoError, everything is fine, so the accepting response is sent back.
                            if (argsToBeSent.HandlerResult == TransactionErrorCode.NoError)
                            {
                                // The accepting response carries the client's protocol, the owning
                                // server's name and the TrackerFileLocation set by the handler,
                                // which is empty if the handler did not set it.
                                sendingError = Send(new ConnectionRequestResponseMessage(currentProtocolValue, owningServerValue.ServerName, argsToBeSent.TrackerFileLocation));
                                if (sendingError != TransactionErrorCode.NoError) PostLog("Error on sending positive response for ConnectionRequestMssage: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                                else ClientRegistered = true;
                            }
                            //Else, so the handler reported a problem, the client is rejected with the forwarded error code.
                            else
                            {
                                // The refusal passes on the handler's code and description. With
                                // no handler these are ConnectionRequest_HandlerNotAvailable and
                                // an empty string.
                                sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, argsToBeSent.HandlerResult, argsToBeSent.ErrorDescription));
                                if (sendingError != TransactionErrorCode.NoError) PostLog("Error on sending negative response, caused by HandlerError, for ConnectionRequestMssage: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                            }
                        }
                        catch (MessageParserException ex)
                        {
                            PostLog("Failed parsing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Warning);
                            // A parse failure is answered with the parser exception's own error
                            // code and description.
                            sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, ex.Error, ex.Description));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error on sending error response for ConnectionRequestMssage: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        catch (Exception ex)
                        {
                            PostLog("An exception occurred on parsing/processing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Error);
                            sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, TransactionErrorCode.Undefined, "An exception occurred on parsing a received ConnectionRequest message: " + ex.ToString()));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending exception response for ConnectionRequest message: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        break;
                    // Presence polls are answered whether or not the client has registered. The
                    // reply is a new poll that carries back the received Echo value.
                    case MessageType.PresencePoll:
                        try
                        {
                            PresencePollMessage presencePollMessage = new PresencePollMessage(e.AccumulatedItem);
                            sendingError = Send(new PresencePollMessage(presencePollMessage.Echo));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending response for PresencePoll message: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        catch (MessageParserException ex)
                        {
                            PostLog("Failed parsing a received PresencePoll message: " + ex.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        catch (Exception ex)
                        {
                            PostLog("An exception occurred while processing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Error);
                        }
                        break;
                    // Method invocations are parsed and passed to ProcessReceivedMessage without
                    // checking ClientRegistered. The reply comes from the MessageReceived handler.
                    case MessageType.MethodInvocation:
                        try
                        {
                            ProcessReceivedMessage(new MethodInvocationRequestMessage(e.AccumulatedItem));
                        }
                        catch (MessageParserException ex)
                        {
                            PostLog("Failed parsing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Warning);
                            sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, ex.Error, ex.Description));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending error response for ConnectionRequestMssage: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        catch (Exception ex)
                        {
                            PostLog("An exception occurred while processing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Error);
                            sendingError = Send(new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, TransactionErrorCode.Undefined, "An exception occurred on parsing a received ConnectionRequest message: " + ex.ToString()));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending exception response for ConnectionRequest message: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        }
                        break;
                    // The client's close reason is echoed back, or a fixed text is sent when the
                    // reason is empty. Parse failures and other exceptions still answer with a
                    // shutdown indication. Every path then reaches CloseAsync.
                    case MessageType.ShutdownIndication:
                        try
                        {
                            ShutdownIndicationMessage indicationMessage = new ShutdownIndicationMessage(e.AccumulatedItem);
                            if (string.IsNullOrEmpty(indicationMessage.CloseReason))
                            {
                                sendingError = Send(new ShutdownIndicationMessage("Shutting down on unknown client request reason."));
                                PostLog("Sending ShutdownIndicationMessage to the client with close reason: Shutting down on unknown client request reason.", LogEventArgs.MessageType.Information);
                            }
                            else
                            {
                                sendingError = Send(new ShutdownIndicationMessage(indicationMessage.CloseReason));
                                PostLog("Sending ShutdownIndicationMessage to the client with close reason: " + indicationMessage.CloseReason, LogEventArgs.MessageType.Information);
                            }

                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending ShutdownIndication message: " + sendingError.ToString(),LogEventArgs.MessageType.Information);
                        }
                        catch (MessageParserException ex)
                        {
                            PostLog("Failed parsing a received ShutdownIndication message: " + ex.ToString(), LogEventArgs.MessageType.Warning);
                            sendingError = Send(new ShutdownIndicationMessage("Shutting down after reception of a corrupt ShutdownIndicationMessage: " + ex.ToString()));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending ShutdownIndication message after parser exception: " + sendingError.ToString(), LogEventArgs.MessageType.Information);
                        }
                        catch (Exception ex)
                        {
                            PostLog("An exception occurred on processing a received ConnectionRequest message: " + ex.ToString(), LogEventArgs.MessageType.Error);
                            sendingError = Send(new ShutdownIndicationMessage("Shutting down after exception while processing a ShutdownIndicationMessage: " + ex.ToString()));
                            if (sendingError != TransactionErrorCode.NoError) PostLog("Error while sending ShutdownIndication message after message processor exception: " + sendingError.ToString(), LogEventArgs.MessageType.Information);
                        }
                        // Close is queued to a thread-pool thread instead of running inside this
                        // accumulator event handler, and it runs whether or not the reply was
                        // sent.
                        CloseAsync();
                        break;
                    // Every type without its own case, including Undefined, gets an
                    // IllegalMessageResponse carrying the raw type byte, and the client is then
                    // closed asynchronously.
                    default:
                        sendingError = Send(new IllegalMessageResponseMessage(e.AccumulatedItem[4]));
                        if (sendingError != TransactionErrorCode.NoError) PostLog("Error on response for illegal message: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                        CloseAsync();
                        break;
                }
            }
            catch (Exception ex)
            {
                PostLog("Exception in handler for accumulated message item: " + ex.ToString(), LogEventArgs.MessageType.Error);
            }
        }

        /// <summary>
        /// The work item is queued and forgotten; no handle is returned, so callers cannot wait for
        /// the close to finish.
        /// </summary>
        private void CloseAsync()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(AsyncCloseHandler));
        }

        private void AsyncCloseHandler(object state)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                PostLog("Exception in asynchronous close handler: " + ex.ToString(), LogEventArgs.MessageType.Exception);
            }
        }

        /// <summary>
        /// Empty messages are dropped. Each entry is tagged with LogSource.ClientClass and this
        /// client's ID so that log consumers can tell clients apart. It never throws.
        /// </summary>
        private void PostLog(string message, LogEventArgs.MessageType type)
        {
            try
            {
                if (string.IsNullOrEmpty(message)) return;
                OnLog(this, new LogEventArgs(LogEventArgs.LogSource.ClientClass, clientIDValue, message, type));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Raises MessageReceived with fresh args and sends any ResponseMessage the handler set. If
        /// the handler set none, an error is logged and the client gets no reply.
        /// </summary>
        private void ProcessReceivedMessage(MessageClassBase message)
        {
            try
            {
                TransactionErrorCode sendingError = TransactionErrorCode.NoError;
                if (message != null)
                {
                    MessageReceivedEventArgs argsToBeSent = new MessageReceivedEventArgs(this, message);
                    OnMessageReceived(this, argsToBeSent);
                    if (argsToBeSent.ResponseMessage != null)
                    {
                        sendingError = Send(argsToBeSent.ResponseMessage);
                        if (sendingError != TransactionErrorCode.NoError) PostLog("MessageProcessor detected error on sending response for handled message: " + sendingError.ToString(), LogEventArgs.MessageType.Warning);
                    }
                    else
                    {
                        PostLog("MessageReceived EventHandler didn't provided a response message!", LogEventArgs.MessageType.Error);
                    }
                }
                else
                {
                    PostLog("MessageProcessor has been called with a null message!", LogEventArgs.MessageType.Error);
                }
            }
            catch (Exception ex)
            {
                PostLog("Exception on processing received message: " + ex.ToString(), LogEventArgs.MessageType.Error);
            }
        }

    }
}
