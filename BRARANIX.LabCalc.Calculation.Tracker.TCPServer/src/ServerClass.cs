namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Net;
    using System.Net.Mime;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Timers;

    using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;

    /// <summary>
    /// Accepts at most the configured number of clients at once, gated by a semaphore that holds
    /// one count while an accept is pending. It sends each client a keep-alive frame every
    /// KeepalivePackagePeriod milliseconds and runs queued client-disconnected handlers on one
    /// background thread.
    /// </summary>
    public class ServerClass
    {
        #region Definitions

        /// <summary>
        /// Defines the maximum number of simultaneous server socket connections.
        /// </summary>
        public const int MaxSockets = 10;

        /// <summary>
        /// Defines the maximum supported protocol version that the TCP Server supports.
        /// </summary>
        public const ServerProtocolVersion MaximumSupportedProtocol = ServerProtocolVersion.InitialVersion;

        /// <summary>
        /// Defines how frequently the server will transmit keep alive packets to clients: value in milliseconds.
        /// </summary>
        public const int KeepalivePackagePeriod = 1000;

        /// <summary>
        /// Defines the factory preset default TCP port for the server.
        /// </summary>
        public const UInt16 DefaultTCPPort = 49002;

        /// <summary>
        /// Logs the event handler delegate.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e
        /// LogEventArgs
        /// </param>
        public delegate void LogEventHandler(object sender, LogEventArgs e);

        /// <summary>
        /// Defines the delegate for client connected event handler.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The event data with ClientConnectedEventArgs class.
        /// </param>
        public delegate void ClientConnectedEventHandler(object sender, ClientConnectedEventArgs e);

        #endregion 

        /// <summary>
        /// Defines the keep alive timer value for the sender timer functionality.
        /// </summary>
        private System.Timers.Timer keepAliveTimerValue;

        /// <summary>
        /// Defines the keep alive timer entry count in order to prevent reentry of the timer callback.
        /// </summary>
        private int keepAliveTimerEntranceCount;

        /// <summary>
        /// Defines the backing value for the IsRunning flag.
        /// </summary>
        private int isRunningValue;

        /// <summary>
        /// Defines the epoch time offset in ticks.
        /// </summary>
        private readonly long epochTimeOffset = new DateTime(1970, 1, 1).Ticks;

        /// <summary>
        /// Defines the blocker semaphore object for the max active connected clients.
        /// </summary>
        private Semaphore activeClientsLockValue;

        /// <summary>
        /// Defines the server side socket listener object.
        /// </summary>
        private Socket serverSocketValue;

        /// <summary>
        /// Defines the container object for Active Client instances.
        /// </summary>
        private List<ClientClass> activeClientsValue;

        /// <summary>
        /// Defines the backing value for ListenerPort.
        /// Defaults to -1.
        /// </summary>
        private int listenerPortValue = -1;

        /// <summary>
        /// Defines the backing value for number of sockets.
        /// Defaults to -1.
        /// </summary>
        private int numberOfSocketsValue = -1;

        /// <summary>
        /// Defines the container object for active client list access synchronization.
        /// </summary>
        private object clientListAccessSynchronizationObjectValue;

        /// <summary>
        /// Defines a queue of client disconnect events to be handled.
        /// </summary>
        private Queue clientDisconnectedEventsListValue;

        /// <summary>
        /// Defines the client disconnected event handler processor thread.
        /// </summary>
        private Thread clientDisconnectedEventsProcessorValue;

        /// <summary>
        /// Defines the barrier for event processor.
        /// </summary>
        private AutoResetEvent clientDisconnectedEventsProcessorBarrierValue;

        /// <summary>
        /// Defines the abort signal for the event processing thread.
        /// </summary>
        private int clientDisconnectedEventsProcessorAbortRequestValue;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerClass"/> class.
        /// </summary>
        public ServerClass()
        {
            #region Initialize object state

            this.listenerPortValue = -1;
            this.numberOfSocketsValue = -1;
            this.IsRunning = false;

            this.clientListAccessSynchronizationObjectValue = new object();
            this.clientDisconnectedEventsListValue = new Queue();
            this.clientDisconnectedEventsProcessorBarrierValue = new AutoResetEvent(false);

            #endregion 
        }


        #endregion 

        #region Event declarations

        /// <summary>
        /// Creates a Log event.
        /// </summary>
        public event LogEventHandler Log;

        /// <summary>
        /// Defines a client connected event declaration.
        /// </summary>
        public event ClientConnectedEventHandler ClientConnected;

        #endregion 

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the object state is currently running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                // CompareExchange with equal comparand and value reads the flag atomically without
                // changing it, so a write from another thread is seen.
                return Interlocked.CompareExchange(ref this.isRunningValue, 0, 0) != 0;
            }

            private set
            {
                if (value)
                {
                    Interlocked.Exchange(ref this.isRunningValue, 1);
                }
                else
                {
                    Interlocked.Exchange(ref this.isRunningValue, 0);
                }
            }
        }

        /// <summary>
        /// Gets the value of the current ListernerPort number.
        /// </summary>
        public int ListernerPort
        {
            get
            {
                return this.listenerPortValue;
            }
        }

        /// <summary>
        /// Gets the number of Active client connections.
        /// </summary>
        public int NumberOfActiveClients
        {
            get
            {
                lock (this.clientListAccessSynchronizationObjectValue)
                {
                    if (this.activeClientsValue == null)
                    {
                        return 0;
                    }

                    return this.activeClientsValue.Count;
                }
            }
        }

        /// <summary>
        /// Gets a collection of info string arrays about the currently connected client instances.
        /// </summary>
        public List<string[]> ActiveClients
        {
            get
            {
                lock (this.clientListAccessSynchronizationObjectValue)
                {
                    #region build a collection of info string arrays about the currently connected client instances.

                    // Declare a list of status strings
                    List<string[]> instanceList = new List<string[]>();

                    try
                    {
                        // Check if there are any active client instances.
                        if (this.activeClientsValue != null)
                        {
                            for (int i = 0; i < this.activeClientsValue.Count; i++)
                            {
                                if (this.activeClientsValue[i] != null)
                                {
                                    // The array is sized by MaxSockets only because ten info
                                    // fields are filled; adding a field past index 9 needs a
                                    // larger array.
                                    string[] instanceInfo = new string[ServerClass.MaxSockets];

                                    // The reported position is one-based, so the first client in
                                    // the list shows as "1".
                                    instanceInfo[0] = (i + 1).ToString();
                                    instanceInfo[1] = this.activeClientsValue[i].IP ?? string.Empty;
                                    instanceInfo[2] = this.activeClientsValue[i].ApplicationName ?? string.Empty;
                                    instanceInfo[3] = this.activeClientsValue[i].ApplicationType.ToString();
                                    instanceInfo[4] = this.activeClientsValue[i].ClientId.ToString();
                                    instanceInfo[5] = this.activeClientsValue[i].ClientRegistered.ToString();
                                    instanceInfo[6] = this.activeClientsValue[i].InstanceName ?? string.Empty;
                                    instanceInfo[7] = this.activeClientsValue[i].SessionSeed.ToString();
                                    instanceInfo[8] = this.activeClientsValue[i].Ssid ?? string.Empty;
                                    instanceInfo[9] = this.activeClientsValue[i].TestName ?? string.Empty;

                                    instanceList.Add(instanceInfo);
                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        string message = string.Format("{0}. {1}", "Could not report a collection of Active Clients to the Health Monitor", x.ToString());
                        this.PostLog(message, LogEventArgs.MessageType.Exception);
                    }

                    return instanceList;

#endregion
                }
            }
        }

        /// <summary>
        /// Gets the name of the server instance: Server name = assembly name + assembly version
        /// </summary>
        public string ServerName
        {
            get
            {
                AssemblyName serverAssemblyName = Assembly.GetExecutingAssembly().GetName();

                // Compose the name from the assembly full name and the assembly version.
                return string.Format("{0} (Version:{1})", serverAssemblyName.FullName, serverAssemblyName.Version.ToString());
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Start listening with default port.
        /// </summary>
        /// <param name="numberOfSockets">
        /// The number of sockets to create.
        /// </param>
        /// <returns>
        /// Error string if start fails, null on success.
        /// </returns>
        public string Start(int numberOfSockets)
        {
            // Forwards DefaultTCPPort, so the listener uses port 49002 unless another port is
            // given.
            return this.Start(ServerClass.DefaultTCPPort, numberOfSockets);
        }

        /// <summary>
        /// Starts to listen on all local computer IP addresses with the given port
        /// </summary>
        /// <param name="listenerPort">
        /// Port number to start listening with.
        /// </param>
        /// <param name="numberOfSockets">
        /// Number of client sockets to be used.
        /// </param>
        /// <returns>
        /// Error string if start fails, null on success.
        /// </returns>
        public string Start(int listenerPort, int numberOfSockets)
        {
            try
            {
                // Check for valid listener port
                if ((listenerPort < 1) || (listenerPort > 0xFFFF))
                {
                    this.PostLog("Failed starting server, as ListernerPort was out of range: " + listenerPort, LogEventArgs.MessageType.Error);
                    return "Invalid listener port! The port must be in a range of 1..65535.";
                }

                // Check for valid socket count
                if ((numberOfSockets < 1) || (numberOfSockets > ServerClass.MaxSockets))
                {
                    this.PostLog("Failed starting server, as number of sockets was out of range: " + numberOfSockets, LogEventArgs.MessageType.Error);
                    return string.Format("Invalid number of client sockets! The number of client sockets must be within a range of 1..{0}", ServerClass.MaxSockets);
                }

                // Stop server if already running
                string stopResult = this.Stop();
                if (!string.IsNullOrEmpty(stopResult))
                {
                    this.PostLog("Starting server failed to stop previous execution: " + stopResult, LogEventArgs.MessageType.Error);
                    return "Failed to stop currently running server core: " + stopResult;
                }

                // Prepare the event handler signaling
                this.clientDisconnectedEventsProcessorAbortRequestValue = 0;
                this.clientDisconnectedEventsProcessorValue = new Thread(this.ProcessClientDisconnectedEventHandlers);
                this.clientDisconnectedEventsProcessorValue.IsBackground = true;
                this.clientDisconnectedEventsProcessorValue.Start();

                // Record user properties
                this.listenerPortValue = listenerPort;
                this.numberOfSocketsValue = numberOfSockets;

                // Create new list for keeping client sockets
                this.activeClientsLockValue = new Semaphore(this.numberOfSocketsValue, this.numberOfSocketsValue);
                this.activeClientsValue = new List<ClientClass>();

                this.PostLog(string.Format("Starting up server with ListernerPort={0}, MaxClients={1}", this.listenerPortValue, this.numberOfSocketsValue), LogEventArgs.MessageType.Information);

                // Create server socket
                this.serverSocketValue = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Bind it to given port and listen for client connections
                this.serverSocketValue.Bind(new IPEndPoint(0, this.listenerPortValue));
                // The backlog is always MaxSockets, whatever numberOfSockets is; only the
                // semaphore limits active clients.
                this.serverSocketValue.Listen(ServerClass.MaxSockets);

                // Wait for client semaphore initially
                this.activeClientsLockValue.WaitOne();

                // Set var. We are running now...
                this.IsRunning = true;

                // Setup callback
                this.serverSocketValue.BeginAccept(this.OnAccept, this.serverSocketValue);

                // Setup the keep alive timer.
                this.keepAliveTimerEntranceCount = 0;
                // The timer fires on a thread-pool thread; callbacks can overlap, and
                // OnKeepAliveTimerElapsed guards against that.
                this.keepAliveTimerValue = new System.Timers.Timer(ServerClass.KeepalivePackagePeriod);
                this.keepAliveTimerValue.Elapsed += this.OnKeepAliveTimerElapsed;
                this.keepAliveTimerValue.AutoReset = true;
                this.keepAliveTimerValue.Start();

                this.PostLog("Server core was successfully started.", LogEventArgs.MessageType.Information);

                return null;
            }
            catch (Exception x)
            {
                this.IsRunning = false;

                this.PostLog("Starting server caused an exception: " + x.ToString(), LogEventArgs.MessageType.Exception);

                // IsRunning is cleared, but resources created before the failure, such as the
                // processor thread or a bound socket, stay until the next Stop.
                return "Exception occurred: " + x.ToString();
            }
        }


        /// <summary>
        /// Stops connections and releases the used resources.
        /// </summary>
        /// <returns>
        /// Error string, null if successful.
        /// </returns>
        public string Stop()
        {
            try
            {
                // Now not running.
                this.IsRunning = false;

                // Check active socket first
                if ((this.serverSocketValue != null) && this.serverSocketValue.IsBound)
                {
                    // Close connections
                    try
                    {
                        this.serverSocketValue.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Free memory
                    this.serverSocketValue = null;
                }

                // Clear state vars.
                this.listenerPortValue = -1;
                this.numberOfSocketsValue = -1;

                // Stop the keep alive timer
                this.StopKeepAliveTimer();

                // Stop and destroy all active clients
                if (this.activeClientsValue != null)
                {
                    // The clients are copied first because Close can call ReleaseClient, which
                    // removes items from activeClientsValue.
                    foreach (ClientClass activeClient in new List<ClientClass>(this.activeClientsValue.ToArray()))
                    {
                        activeClient.Close();
                    }
                }

                // Release active clients container object
                this.activeClientsValue = null;

                if (this.activeClientsLockValue != null)
                {
                    this.activeClientsLockValue.Close();
                }

                this.activeClientsLockValue = null;

                // Define event handling processor thread exit conditions.
                Interlocked.Exchange(ref this.clientDisconnectedEventsProcessorAbortRequestValue, 1);

                // Make sure the event handler thread is gone.
                if (this.clientDisconnectedEventsProcessorValue != null)
                {
                    if (this.clientDisconnectedEventsProcessorValue.ThreadState != ThreadState.Stopped)
                    {
                        // Join is skipped once the thread has stopped; Join on a running processor
                        // thread blocks until all queued handlers have finished.
                        this.clientDisconnectedEventsProcessorBarrierValue.Set();
                        this.clientDisconnectedEventsProcessorValue.Join();
                    }

                    this.clientDisconnectedEventsProcessorValue = null;
                }

                return null;
            }
            catch (Exception x)
            {
                return "Exception occurred: " + x.ToString();
            }
        }

        #endregion 

        #region Internal methods

        /// <summary>
        /// ReleaseClient after client has been disconnected.
        /// </summary>
        /// <param name="client">
        /// The client.
        /// </param>
        internal void ReleaseClient(ClientClass client)
        {
            try
            {
                lock (this.clientListAccessSynchronizationObjectValue)
                {
                    if (this.activeClientsValue != null)
                    {
                        // The semaphore is released only when the client was really in the list,
                        // so releasing the same client twice does not add extra counts.
                        if (this.activeClientsValue.Remove(client))
                        {
                            // This count may unblock an OnAccept waiting for a free slot.
                            this.activeClientsLockValue.Release();

                            this.PostLog("Successfully released a client instance!", LogEventArgs.MessageType.Information);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                this.PostLog("Exception on releasing a client instance!" + x.ToString(), LogEventArgs.MessageType.Error);
            }
        }

        /// <summary>
        /// Queues a Client disconnected message handler, so that the handler will be invoked error-free on a non-blocking thread.
        /// </summary>
        /// <param name="handler">
        /// The delegate of a client disconnected message handler.
        /// </param>
        internal void AddClientDisconnectedHandler(ClientClass.ClientDisconnectedEventHandler handler)
        {
            try
            {
                // A null handler is dropped silently, so it never wakes the processor thread.
                if (handler != null)
                {
                    lock (this.clientDisconnectedEventsListValue.SyncRoot)
                    {
                        this.clientDisconnectedEventsListValue.Enqueue(handler);
                    }

                    // AutoResetEvent merges several Sets into one wake-up; the drain loop below
                    // runs until the queue is empty so no handler is left behind.
                    this.clientDisconnectedEventsProcessorBarrierValue.Set();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Posts a Log event if there are any listeners
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void OnLog(object sender, LogEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (this.Log != null)
                    {
                        this.Log(sender, e);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Triggers the ClientConnected event.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        protected void OnClientConnected(object sender, ClientConnectedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (this.ClientConnected != null)
                    {
                        // The server, not the client object, is passed as sender, so subscribers
                        // always see the ServerClass instance.
                        this.ClientConnected(this, e);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion 

        #region Non-Public Methods

        /// <summary>
        /// Handle the client disconnected event handler delegates, which were queued via AddClientDisconnectedHandler(ClientClass.ClientDisconnectedEventHandler handler).
        /// </summary>
        private void ProcessClientDisconnectedEventHandlers()
        {

            // Runs each handler in queue order on one background thread, so one handler finishes
            // before the next starts. It returns only when an abort was requested after a drain
            // pass.
            try
            {
                bool moreItemsInQueueAvailable;
                object listItem = null;

                // Loop for until aborted.
                while (true)
                {
                    try
                    {
                        // Wait for an entry
                        this.clientDisconnectedEventsProcessorBarrierValue.WaitOne();

                        // Drains the whole queue per wake-up, because one signal can stand for
                        // several enqueued handlers.
                        do
                        {
                            // Retrieve a queued event handler to be executed.
                            lock (this.clientDisconnectedEventsListValue.SyncRoot)
                            {
                                if (this.clientDisconnectedEventsListValue.Count > 0)
                                {
                                    listItem = this.clientDisconnectedEventsListValue.Dequeue();
                                }
                            }

                            // Run the event handler, if it is available.
                            if ((listItem != null) && listItem is ClientClass.ClientDisconnectedEventHandler)
                            {
                                ((ClientClass.ClientDisconnectedEventHandler)listItem).Invoke();
                            }

                            // Reset so an empty dequeue on the next pass does not run the previous
                            // handler again.
                            listItem = null;

                            // Check if the event handler queue is not empty and there is more work to be done.
                            lock (this.clientDisconnectedEventsListValue.SyncRoot)
                            {
                                if (this.clientDisconnectedEventsListValue.Count > 0)
                                {
                                    moreItemsInQueueAvailable = true;
                                }
                                else
                                {
                                    moreItemsInQueueAvailable = false;
                                }
                            }
                        }
                        while (moreItemsInQueueAvailable);

                        // CompareExchange(1, 1) reads the flag atomically. The check comes after
                        // draining, so handlers queued before Stop still run.
                        if (Interlocked.CompareExchange(ref this.clientDisconnectedEventsProcessorAbortRequestValue, 1, 1) == 1)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // Drop the failed handler and wake again, so the rest of the queue and the abort check still run.
                        listItem = null;
                        this.clientDisconnectedEventsProcessorBarrierValue.Set();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handler for a new client connection attempt has been accepted in accepting a connection.
        /// </summary>
        /// <param name="ar">
        /// The ar.
        /// </param>
        private void OnAccept(IAsyncResult ar)
        {
            try
            {
                // # 78890 - handle connection attempt with disposed server socket.
                bool connectionFailed = false;

                Socket clientSocket = null;

                if (ar == null || ar.AsyncState == null)
                {
                    this.PostLog("OnAccept() was invoked with abnormal argument value!", LogEventArgs.MessageType.Error);
                    return;
                }

                Socket serverSocket = (Socket)ar.AsyncState;

                // Call EndAccept() to retrieve clientSocket
                try
                {
                    // EndAccept throws when the listener was closed by Stop. connectionFailed then
                    // skips the semaphore wait below.
                    clientSocket = serverSocket.EndAccept(ar);
                }
                catch (Exception)
                {
                    this.PostLog("OnAccept() accepted an already disposed client socket.", LogEventArgs.MessageType.Warning);
                    clientSocket = null;
                    connectionFailed = true; // return -> prevent restarting the listener.
                }

                // Was it successful
                if (clientSocket != null)
                {
                    this.PostLog("OnAccept() accepted a new client socket.", LogEventArgs.MessageType.Trace);

                    // Init the client
                    try
                    {
                        lock (this.clientListAccessSynchronizationObjectValue)
                        {
                            // Create client class
                            ClientClass activeClient = new ClientClass(this.activeClientsValue.Count, this);

                            activeClient.Log += this.OnLog;
                            activeClient.ClientInitialized += this.OnClientConnected;

                            // Start accepting data from client
                            string result = activeClient.Start(clientSocket);

                            // If previous operation fails, return an error
                            if (!string.IsNullOrEmpty(result))
                            {
                                this.PostLog("OnAccept() Failed initialization of a new client instance: " + result, LogEventArgs.MessageType.Warning);

                                connectionFailed = true;
                            }
                            else
                            {
                                // The client is added only after Start succeeds, so ReleaseClient
                                // has nothing to remove and no count to release for a failed
                                // client.
                                this.activeClientsValue.Add(activeClient);
                                connectionFailed = false;
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        this.PostLog("OnAccept() Initialization of a new client instance caused exception: " + x.ToString(), LogEventArgs.MessageType.Warning);

                        connectionFailed = true;
                    }
                }

                // If we were able to combine the task above properly, pull back the active client connection semaphore entry to wake it up for the next connection attempt.
                if ((serverSocket != null) && this.IsRunning)
                {
                    // Wait for client semaphore before restart
                    this.PostLog("OnAccept() Wait for ClientSemaphore before restarting socket acceptance...", LogEventArgs.MessageType.Trace);

                    // Wait for active client connection semaphore
                    if (!connectionFailed)
                    {
                        // Blocks this callback thread until a client leaves when all slots are in
                        // use; Stop closing the semaphore ends the wait with an exception.
                        this.activeClientsLockValue.WaitOne();
                    }

                    // Check if we are still listening...
                    if (this.IsRunning)
                    {
                        this.PostLog("OnAccept() Restarting socket acceptance...", LogEventArgs.MessageType.Trace);

                        // Restart listening
                        serverSocket.BeginAccept(this.OnAccept, serverSocket);
                    }
                    else
                    {
                        this.PostLog("OnAccept() Not restarting socket acceptance, because server is stopped.", LogEventArgs.MessageType.Information);
                    }
                }
                else
                {
                    this.PostLog("OnAccept() Not restarting socket acceptance, because server is stopped.", LogEventArgs.MessageType.Information);
                }
            }
            catch (Exception x)
            {
                this.PostLog("OnAccept() Exception occurred: " + x.ToString(), LogEventArgs.MessageType.Exception);
            }
        }

        /// <summary>
        /// Stops the keep alive timer.
        /// </summary>
        private void StopKeepAliveTimer()
        {
            try
            {
                // First of all disable the keepalive timer
                this.PostLog("Stopping keepAlive timer...", LogEventArgs.MessageType.Trace);
                if (this.keepAliveTimerValue != null)
                {
                    // If timer is currently not enabled dispose the timer
                    if (!this.keepAliveTimerValue.Enabled)
                    {
                        this.keepAliveTimerValue.Dispose();
                        this.keepAliveTimerValue = null;
                    }
                    else
                    {
                        // Stop the timer firing again
                        this.keepAliveTimerValue.Stop();

                        // Make sure there is no entrance on timer callback
                        Thread.Sleep(1);
                        // Swapping 0 to -1 succeeds only while no callback runs. Any callback
                        // still queued then finds -1 and returns without sending.
                        while (Interlocked.CompareExchange(ref this.keepAliveTimerEntranceCount, -1, 0) != 0)
                        {
                            Thread.Sleep(1);
                        }

                        // Destroy the timer.
                        this.keepAliveTimerValue.Dispose();
                        this.keepAliveTimerValue = null;
                    }
                }
            }
            catch (Exception x)
            {
                this.PostLog("Exception on stopping KeepAlive timer: " + x.ToString(), LogEventArgs.MessageType.Error);
            }
        }

        /// <summary>
        /// Sends a Keep Alive message on the keep alive timer elapsed callback.
        /// </summary>
        /// <param name="source">
        /// Source of the callback.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnKeepAliveTimerElapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                // Make sure that only one thread is in this code region at a time
                int oldTimerTaskRunning = Interlocked.CompareExchange(ref this.keepAliveTimerEntranceCount, 1, 0);
                if (oldTimerTaskRunning > 0)
                {
                    return;
                }

                // If timer is disabled during the code...
                if (oldTimerTaskRunning < 0)
                {
                    return;
                }

                try
                {
                    #region Send the message containing the current time to all connected client instances.

                    try
                    {
                        // Make sure the Keep Alive time frame is synchronized in the same mmm order below a second, as the other messages into the solution providing client.
                        byte[] frame = new KeepAliveMessage((DateTime.Now.Ticks - this.epochTimeOffset) / 10000 % 1000).ToTcpMessage();

                        lock (this.clientListAccessSynchronizationObjectValue)
                        {
                            // Check that there are any active clients
                            if (this.activeClientsValue != null)
                            {
                                // Sending under the list lock keeps clients from being added or
                                // removed during the loop; a slow Send delays OnAccept and
                                // ReleaseClient.
                                foreach (ClientClass client in this.activeClientsValue)
                                {
                                    client.Send(frame);
                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        this.PostLog("OnKeepAliveTimerElapsed(): Exception while sending keep Alive messages to clients!: " + x.ToString(), LogEventArgs.MessageType.Warning);
                    }

                    #endregion
                }
                finally
                {
                    // Restore the initial timer entrance count.
                    Interlocked.Exchange(ref this.keepAliveTimerEntranceCount, 0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Send a log event to listeners.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        private void PostLog(string message, LogEventArgs.MessageType type)
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                {
                    return;
                }

                // All server log events use source ServerClass and code 0.
                this.OnLog(this, new LogEventArgs(LogEventArgs.LogSource.ServerClass, 0, message, type));
            }
            catch (Exception)
            {
            }
        }

        #endregion 
    }
}
