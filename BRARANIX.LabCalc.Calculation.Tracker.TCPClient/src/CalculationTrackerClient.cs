/*
 * Sends tracing records about user calculations to a tracker server through a TCP client shared by
 * all instances, turning each call into a list of byte arrays addressed to a remote method index.
 * The constructor parses host, port, timeout and dump length from strings, falling back to
 * defaults, then calls InitConnection, which creates the shared gateway once and retries
 * connecting until the timeout runs out. Each public method returns at once when the log level is
 * None; otherwise it packs its arguments in a fixed order and passes them to InvokeMethod.
 * InvokeMethod tries up to three times and then clears a static online flag, after which every
 * instance drops its calls.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using TestData;
    using Environment.Localizaton;
    using Environment.Logging;
    using TestData.DataModel;

    /// <summary>
    /// A client to trace the behavior of the user defined calculation services under CLR
    /// </summary>
    public class CalculationTrackerClient : CalculationTrackerBase
    {

        #region Constence
        /// <summary>the default host</summary>
        public const string DefaultHost = "localhost";

        /// <summary>default listening port</summary>
        public const ushort DefaultPort = 49002;

        /// <summary>
        /// Per-attempt timeout passed to the gateway's Connect; it is separate from serverTimeout,
        /// which bounds the whole retry loop in seconds.
        /// </summary>
        public const int Timeout = 5000;

        #endregion

        /// <summary>
        /// Static, so it is shared by every instance: the first instance that reaches
        /// InitConnection with a usable type and log level creates it, and later instances reuse
        /// it.
        /// </summary>
        private static ClientClass serverGateway;

        /// <summary>
        /// Also static: it is set true when the gateway is created or a connect succeeds, and set
        /// false when connecting or invoking gives up. While it is false, InvokeMethod sends
        /// nothing.
        /// </summary>
        private static bool isServerOnline = false;

        private readonly ushort serverPort;

        private readonly LogLevel currentLogLevel;

        private readonly ApplicationType currentApplicationType;

        /// <summary>
        /// The constructor always replaces the initial values of ssid, instance and testName, using
        /// an empty string when the argument is null or empty.
        /// </summary>
        private readonly string ssid = "SSID0-345-435-4334534-3465346-4336-3463";

        private readonly string instance = "InstanceTest";

        private readonly string testName = string.Empty;

        private readonly string serverHost = DefaultHost;

        /// <summary>
        /// Total seconds InitConnection keeps retrying; it stays 10 unless the constructor parses a
        /// positive value.
        /// </summary>
        private readonly int serverTimeout = 10;

        public CalculationTrackerClient(ApplicationType appType, string instanceName, string ssid, string testName, string hostServer, string portServer, string timeOut, string dumpLengthToWrite, LogLevel systemLogLevel = LogLevel.Normal)
            : base(appType, systemLogLevel)
        {
            this.currentLogLevel = systemLogLevel;
            this.currentApplicationType = appType;

            // The parse targets start at 0, and a failed TryParse also writes 0, so a failure
            // leads to the defaults chosen below.
            ushort p = 0;
            int t = 0;
            int d = 0;
            if (!string.IsNullOrEmpty(portServer))
            {
                ushort.TryParse(portServer, out p);
            }
            // Port 0 means the value was missing or unparsable, for example "abc", or "70000",
            // which overflows ushort; in that case DefaultPort 49002 is used.
            this.serverPort = p <= 0 ? DefaultPort : p;

            this.serverHost = string.IsNullOrEmpty(hostServer) ? DefaultHost : hostServer;


            if (!string.IsNullOrEmpty(timeOut))
            {
                int.TryParse(timeOut, out t);
            }

            // DumpDefaultLength decides how much DumpChannelValues sends. A missing or unparsable
            // value gives -1, and a parsed value below -1 is raised to -1: "-7" gives -1, "0"
            // gives 0 and "200" gives 200.
            if (!string.IsNullOrEmpty(dumpLengthToWrite))
            {
                if (int.TryParse(dumpLengthToWrite, out d))
                {
                    base.DumpDefaultLength = Math.Max(-1, d);
                }
                else
                {
                    base.DumpDefaultLength = -1;
                }
            }
            else
            {
                base.DumpDefaultLength = -1;
            }
            // A missing, unparsable or non-positive timeout keeps the default of 10 seconds.
            this.serverTimeout = t > 0 ? t : this.serverTimeout;

            this.ssid = string.IsNullOrEmpty(ssid) ? string.Empty : ssid;
            this.instance = string.IsNullOrEmpty(instanceName) ? string.Empty : instanceName;
            this.testName = string.IsNullOrEmpty(testName) ? string.Empty : testName;

            // Connecting comes last because it reads the log level, application type, host, port,
            // timeout and ids set above.
            this.InitConnection();
        }

        public override void AddMessage(string tag, string message, string messageContextPath = "")
        {
            if (this.currentLogLevel == LogLevel.None)
            {
                return;
            }

            // The argument list is positional: one byte for the current context result, then the
            // UTF-8 tag, message and context path, with null strings sent as empty arrays.
            List<byte[]> inputArguments = new List<byte[]>();

            // context result
            byte[] valueContextResult = { (byte)base.CurrentContextResult };
            inputArguments.Add(valueContextResult);

            // tag
            tag = string.IsNullOrEmpty(tag) ? string.Empty : tag;
            byte[] valueTag = Encoding.UTF8.GetBytes(tag);
            inputArguments.Add(valueTag);

            // message
            message = string.IsNullOrEmpty(message) ? string.Empty : message;
            byte[] valueMessage = Encoding.UTF8.GetBytes(message);
            inputArguments.Add(valueMessage);

            // userMessage
            messageContextPath = string.IsNullOrEmpty(messageContextPath) ? string.Empty : messageContextPath;
            byte[] valueMessageContextPath = Encoding.UTF8.GetBytes(messageContextPath);
            inputArguments.Add(valueMessageContextPath);

            this.InvokeMethod(Messages.MethodIndex.Message, 0, inputArguments);
        }

        public override void DumpChannelValues(Channel channel, int startIndex = 0, int length = 0, string userMessage = "", ContextResult newContextResult = ContextResult.Undefined)
        {
            if (this.currentLogLevel == LogLevel.None)
            {
                return;
            }

            // The new result is stored even when the channel turns out to be null and nothing is
            // sent.
            base.CurrentContextResult = newContextResult;
            List<byte[]> inputArguments = new List<byte[]>();

            if (channel == null)
            {
                return;
            }
            // A length of 0 means one value, and a length larger than the vector is cut down to
            // the vector's size.
            if (length == 0)
            {
                length = 1;
            }
            // Reading the vector size can throw; the error is logged and the dump is skipped.
            try
            {
                if (channel.Vector != null &&
                    length > channel.Vector.Size)
                {
                    length = (int)channel.Vector.Size;
                }
            }
            catch (System.Exception ex)
            {
                BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorEncountered, LogLevel.Minimal,
                    string.Format(Strings.ErrorReadVectorStacktrace, channel.Name, ex.Message));
                return;
            }

            // The mode depends on DumpDefaultLength: a positive value caps the window, 0 sends an
            // empty typed vector, and a negative value sends the requested window unchanged.
            // Example: with DumpDefaultLength 100, startIndex 10 and length 500, the request is
            // for 100 values starting at 10.
            VectorBase vecBase = null;
            if (base.DumpDefaultLength > 0)
            {
                long d = Math.Min(base.DumpDefaultLength, length);
                vecBase = channel.Vector.GetSubVector(startIndex, d);
                length = (int)d;
                // When a subvector comes back, its own size becomes the reported length rather
                // than the requested count.
                if (vecBase != null)
                {
                    length = (int)vecBase.Size;
                }
            }

            if (base.DumpDefaultLength == 0)
            {
                // An empty array of the channel's type is wrapped as a vector, so the payload
                // stays typed while start and length are sent as 0.
                object vecArray = channel.Vector.GetSubArrayAsObject(0, 0);
                vecBase = Channel.CreateVector(channel.DataType, vecArray);
                startIndex = 0;
                length = 0;
            }

            if (base.DumpDefaultLength < 0)
            {
                vecBase = channel.Vector.GetSubVector(startIndex, length);
            }

            // Order: one result byte, start index and length as 4-byte BitConverter integers in
            // machine byte order, then message, name, unit, data type name, description and the
            // serialized values.
            byte[] newContextSucceed = { (byte)newContextResult };
            byte[] valueStartIndex = BitConverter.GetBytes(startIndex);
            byte[] valueLength = BitConverter.GetBytes(length);

            inputArguments.Add(newContextSucceed);
            inputArguments.Add(valueStartIndex);
            inputArguments.Add(valueLength);

            userMessage = string.IsNullOrEmpty(userMessage) ? string.Empty : userMessage;
            byte[] valueMessage = Encoding.UTF8.GetBytes(userMessage);
            inputArguments.Add(valueMessage);

            byte[] name = Encoding.UTF8.GetBytes(channel.Name);
            inputArguments.Add(name);

            byte[] unit = Encoding.UTF8.GetBytes(channel.ContextUnit);
            inputArguments.Add(unit);

            byte[] datyType = Encoding.UTF8.GetBytes(channel.ContextDataType.ToString());
            inputArguments.Add(datyType);

            byte[] descr = Encoding.UTF8.GetBytes(channel.Description);
            inputArguments.Add(descr);

            // The element type used for serializing comes from ContextDataType, not from the
            // vector object.
            byte[] vecSubTobyteArray = this.SubvectorToByteArray(vecBase, channel.ContextDataType);
            inputArguments.Add(vecSubTobyteArray);

            // This dump uses sub-index 1, while DumpChannelValueError uses sub-index 0 with the
            // same method index.
            this.InvokeMethod(Messages.MethodIndex.DumpVector, 1, inputArguments);
        }

        public override void DumpChannelValueError(Channel channel, int faultyIndex, int numOfNeighbors, string userMessage, ContextResult newContextResult = ContextResult.Failed)
        {
            if (this.currentLogLevel == LogLevel.None)
            {
                return;
            }
            if (channel == null)
            {
                return;
            }

            // Here the null checks run before the result is stored, so a null channel leaves
            // CurrentContextResult unchanged, unlike in DumpChannelValues.
            base.CurrentContextResult = newContextResult;

            List<byte[]> inputArguments = new List<byte[]>();

            // The layout is the same as in DumpChannelValues, with the faulty index and neighbor
            // count in place of start and length.
            byte[] byteNewContext = { (byte)newContextResult };
            byte[] byteFaultyIndex = BitConverter.GetBytes(faultyIndex);
            byte[] byteNumOfNeighbor = BitConverter.GetBytes(numOfNeighbors);

            inputArguments.Add(byteNewContext);
            inputArguments.Add(byteFaultyIndex);
            inputArguments.Add(byteNumOfNeighbor);

            userMessage = string.IsNullOrEmpty(userMessage) ? string.Empty : userMessage;
            byte[] byteMessage = Encoding.UTF8.GetBytes(userMessage);

            byte[] name = Encoding.UTF8.GetBytes(channel.Name);

            byte[] unit = Encoding.UTF8.GetBytes(channel.ContextUnit);

            byte[] typeof1 = Encoding.UTF8.GetBytes(channel.ContextDataType.ToString());

            byte[] description = Encoding.UTF8.GetBytes(channel.Description);

            inputArguments.Add(byteMessage);

            inputArguments.Add(name);

            inputArguments.Add(unit);

            inputArguments.Add(typeof1);

            inputArguments.Add(description);

            // The window is centred on the faulty index: faultyIndex 10 with 2 neighbors asks for
            // 5 values starting at 8. It does not use DumpDefaultLength.
            VectorBase subVector = channel.Vector.GetSubVector(faultyIndex - numOfNeighbors, numOfNeighbors * 2 + 1);

            byte[] vecSubTobyteArray = this.SubvectorToByteArray(subVector, channel.ContextDataType);

            inputArguments.Add(vecSubTobyteArray);

            this.InvokeMethod(Messages.MethodIndex.DumpVector, 0, inputArguments);
        }

        public override void Framework_AddDependency(string dependencyExpression, params string[] children)
        {
            if (this.currentLogLevel == LogLevel.None)
            {
                return;
            }
            // Nothing is sent unless there is at least one child.
            if (children == null || children.Length == 0)
            {
                return;
            }

            // The payload is the expression followed by one UTF-8 entry per child, in the given
            // order. Null children become empty entries, so there are always children.Length + 1
            // arguments.
            List<byte[]> inputArguments = new List<byte[]>();

            dependencyExpression = string.IsNullOrEmpty(dependencyExpression) ? string.Empty : dependencyExpression;
            var depExpress = System.Text.Encoding.UTF8.GetBytes(dependencyExpression);
            inputArguments.Add(depExpress);

            foreach (string child in children)
            {
                var childString = string.IsNullOrEmpty(child) ? string.Empty : child;
                var childBytes = System.Text.Encoding.UTF8.GetBytes(childString);
                inputArguments.Add(childBytes);
            }

            this.InvokeMethod(Messages.MethodIndex.AddDependency, 0, inputArguments);
        }

        public override void Framework_SetContext(string contextURI, ContextType typeOfContext, ContextResult initialResult = ContextResult.Undefined)
        {
            if (this.currentLogLevel == LogLevel.None)
            {
                return;
            }

            List<byte[]> inputArguments = new List<byte[]>();
            // The previous result is captured before it is replaced, so the message carries both
            // the old and the new result.
            byte[] byteOldResult = { (byte)base.CurrentContextResult };
            byte[] byteNewResult = { (byte)initialResult };

            base.CurrentContextResult = initialResult;

            inputArguments.Add(byteOldResult);
            inputArguments.Add(byteNewResult);

            // context URI
            contextURI = string.IsNullOrEmpty(contextURI) ? string.Empty : contextURI;
            var byteContextURI = System.Text.Encoding.UTF8.GetBytes(contextURI);
            inputArguments.Add(byteContextURI);

            // context type
            byte[] byteContextType = BitConverter.GetBytes((ushort)typeOfContext);
            inputArguments.Add(byteContextType);

            this.InvokeMethod(Messages.MethodIndex.Framework_SetContext, 0, inputArguments);
        }

        private void InvokeMethod(Messages.MethodIndex methodIndex, ushort methodSubIndex, List<byte[]> inputArguments)
        {
            string reason = string.Empty;
            List<byte[]> outputArguments = null;
            // Once the shared flag is false, calls return without sending anything.
            if (!isServerOnline)
                return;

            // 3 attemps to invoke a TCP server
            for (var methodInvoke = 0; methodInvoke < 3; methodInvoke++)
            {
                if (serverGateway.ConnectionStateValue == ServerConnectionState.Online)
                {
                    Messages.TransactionErrorCode err = serverGateway.InvokeMethod(methodIndex, methodSubIndex, inputArguments, out outputArguments, out reason);
                    // A dispatch error ends the loop just like success does, so it is neither
                    // retried nor allowed to mark the server offline.
                    if (err == Messages.TransactionErrorCode.NoError ||
                        err == Messages.TransactionErrorCode.General_MessageDispatchError)
                        return;
                }
                System.Threading.Thread.Sleep(1000);
            }

            // Giving up clears the static flag, which silences this and every other instance. The
            // logged reason comes from the last attempt, or stays empty if no attempt ran.
            isServerOnline = false;
            DateTime now = DateTime.Now;
            string output = Strings.TrackerServerUnreachable + $" {now:yyyy/MM/dd HH:mm:ss.fff} due to InvokeMethod() says " + reason;
            BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.TrackWrite, LogLevel.Minimal, output);
        }

        private byte[] SubvectorToByteArray(VectorBase vectorBase, DataType type)
        {
            byte[] ret = null;
            TypedVectorBase<bool> boolVecBase = null;
            TypedVectorBase<int> intVecBase = null;
            TypedVectorBase<double> doubleVecBase = null;
            TypedVectorBase<string> stringVecBase = null;

            // Each typed branch serializes the vector's array with BinaryFormatter. DataType.Null
            // yields an empty array, and any type without a case yields null.
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            switch (type)
            {
                case DataType.Null:
                    ret = Encoding.UTF8.GetBytes(string.Empty);
                    break;

                case DataType.Boolean:
                    // A null vector casts to null, so this branch returns null instead of
                    // throwing.
                    boolVecBase = (TypedVectorBase<bool>)vectorBase;
                    if (boolVecBase == null)
                    {
                        return null;
                    }
                    bool[] subBoolVector = boolVecBase.GetVectorAsArray;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        binaryFormatter.Serialize(memoryStream, subBoolVector);

                        ret = memoryStream.ToArray();
                    }
                    break;

                case DataType.Int32:
                    intVecBase = (TypedVectorBase<int>)vectorBase;
                    if (intVecBase == null)
                    {
                        return null;
                    }
                    int[] subIntVector = intVecBase.GetVectorAsArray;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        binaryFormatter.Serialize(memoryStream, subIntVector);

                        ret = memoryStream.ToArray();
                    }

                    break;

                case DataType.Double:
                    doubleVecBase = (TypedVectorBase<double>)vectorBase;
                    if (doubleVecBase == null)
                    {
                        return null;
                    }
                    double[] subDoubleVector = doubleVecBase.GetVectorAsArray;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        binaryFormatter.Serialize(memoryStream, subDoubleVector);

                        ret = memoryStream.ToArray();
                    }
                    break;

                case DataType.String:
                    stringVecBase = (TypedVectorBase<string>)vectorBase;
                    if (stringVecBase == null)
                    {
                        return null;
                    }
                    string[] subStringVector = stringVecBase.GetVectorAsArray;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        binaryFormatter.Serialize(memoryStream, subStringVector);

                        ret = memoryStream.ToArray();
                    }
                    break;
            }
            return ret;
        }

        private void InitConnection()
        {
            // With an undefined application type or log level None, no gateway is created and the
            // online flag is left as it was.
            if (this.currentApplicationType == ApplicationType.Undefined ||
                this.currentLogLevel == LogLevel.None)
            {
                return;
            }
            // Only the first qualifying instance builds the gateway, using its own type, ids and
            // test name; later instances share it even if their values differ.
            if (serverGateway == null)
            {
                serverGateway = new ClientClass(this.currentApplicationType, this.currentApplicationType.ToString(),
                                                this.ssid, this.instance, this.testName, Messages.TrackerFileLogLevel.All);
                isServerOnline = true;
            }
            // A gateway that is already online is reused without reconnecting. A cleared flag
            // means an earlier attempt gave up, so no retry is made.
            if (serverGateway.ConnectionStateValue == ServerConnectionState.Online)
                return;

            if (!isServerOnline)
                return;

            // Retries continue only while the gateway is Disconnected or Finalized and fewer than
            // serverTimeout seconds have passed. With the default of 10 and quick Connect
            // failures, that allows about ten tries one second apart.
            bool running = serverGateway.ConnectionStateValue == ServerConnectionState.Disconnected || serverGateway.ConnectionStateValue == ServerConnectionState.Finalized;
            long ticks = Environment.TickCount;
            string error = string.Empty;
            while (running && (Environment.TickCount < ticks + this.serverTimeout * 1000))
            {
                if (Messages.TransactionErrorCode.NoError == serverGateway.Connect(this.serverHost, this.serverPort, Timeout, out error))
                {
                    isServerOnline = true;
                    return;
                }

                System.Threading.Thread.Sleep(1000);
                running = serverGateway.ConnectionStateValue == ServerConnectionState.Disconnected || serverGateway.ConnectionStateValue == ServerConnectionState.Finalized;
            }

            // The dialog appears only in interactive sessions and is modal, so it blocks this
            // thread for up to 10 seconds before the failure is logged.
            if (Environment.UserInteractive)
            {
                string msgErrConn = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.TrackerServerHost, this.serverHost, this.serverPort);
                AutoCloseMessageBox autoClose = new AutoCloseMessageBox(10, this.currentApplicationType, msgErrConn);
                autoClose.ShowDialog();
            }
            // The static flag is cleared here too, so every instance stops sending.
            isServerOnline = false;
            DateTime now = DateTime.Now;
            string output = Strings.TrackerServerUnreachable + $" {now:yyyy/MM/dd HH:mm:ss.fff} due to " + error;
            BRARANIX.LabCalc.Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.TrackWrite, LogLevel.Minimal, output);
        }
    }
}
