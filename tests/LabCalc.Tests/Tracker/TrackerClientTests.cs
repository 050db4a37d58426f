namespace LabCalc.Tests.Tracker
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.Calculation.Tracker.ServerUI;
    using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;
    using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;
    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Environment.Settings;
    using BRARANIX.LabCalc.TestData.DataModel;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Client = BRARANIX.LabCalc.Calculation.Tracker.TCPClient;

    /// <summary>
    /// 035's client, as Core.ConstructCalculationTracker builds it for the Calculator, against 029's
    /// server on loopback; and 030's TrackerClientWriter, which refuses to record without a licence.
    /// </summary>
    [TestClass]
    public class TrackerClientTests
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Static;

        [TestMethod]
        public void ClientSession_InvokesEachMethod_KeepsAlive_AndShutsDown()
        {
            var calls = new List<MethodInvocationRequestMessage>();
            var server = new ServerClass();
            server.ClientConnected += (s, e) =>
            {
                e.Client.MessageReceived += (c, m) =>
                {
                    lock (calls) calls.Add((MethodInvocationRequestMessage)m.ReceivedMessage);
                    m.ResponseMessage = new MethodInvocationResponseMessage(new List<byte[]>());
                };
                e.TrackerFileLocation = "T1.ltf";
                e.HandlerResult = TransactionErrorCode.NoError;
            };
            int port = FreePort();
            Assert.IsNull(server.Start(port, 2));
            try
            {
                CalculationTrackerBase tracker = CalculatorTracker(port);
                Client.ClientClass gateway = Gateway();
                Assert.AreEqual(Client.ServerConnectionState.Online, gateway.ConnectionStateValue);
                Assert.AreEqual("T1.ltf", gateway.TrackerFileUrl);
                Assert.AreEqual("CalculatorGeneric", server.ActiveClients.Single()[3]);

                tracker.Framework_SetContext("/[Section]S/[Channel]B", ContextType.ChannelCalculation, ContextResult.Ok);
                tracker.AddMessage("Info", "hello");
                tracker.Framework_AddDependency("B = 2 * A", "/[Section]S/[Channel]A");
                tracker.DumpChannelValues(new Channel(new[] { 1.0, 2.0 }) { Name = "B", Description = "b" }, 0, 2, "dump");
                CollectionAssert.AreEqual(new[] { MethodIndex.Framework_SetContext, MethodIndex.Message, MethodIndex.AddDependency, MethodIndex.DumpVector },
                    calls.Select(c => c.MethodId).ToArray(), "each frame is answered before the next is sent");
                Assert.AreEqual("/[Section]S/[Channel]B", Encoding.UTF8.GetString(calls[0].Arguments[2]));
                Assert.AreEqual("hello", Encoding.UTF8.GetString(calls[1].Arguments[2]));
                Assert.AreEqual("/[Section]S/[Channel]A", Encoding.UTF8.GetString(calls[2].Arguments[1]));
                Assert.AreEqual("B", Encoding.UTF8.GetString(calls[3].Arguments[4]));

                long before = gateway.CurrentServerTimestamp;
                Thread.Sleep(2500);
                Assert.IsTrue(gateway.CurrentServerTimestamp > before, "the server's keep-alives reach the client");
                Assert.AreEqual(Client.ServerConnectionState.Online, gateway.ConnectionStateValue);

                gateway.Close();
                for (int i = 0; i < 100 && server.NumberOfActiveClients > 0; i++) Thread.Sleep(100);
                Assert.AreEqual(0, server.NumberOfActiveClients, "the shutdown indication releases the client on the server");
            }
            finally
            {
                Reset();
                server.Stop();
            }
        }

        [TestMethod]
        public void EmptyTimeoutSetting_KeepsTheDefault_AndConnects()
        {
            var server = new ServerClass();
            server.ClientConnected += (s, e) => { e.TrackerFileLocation = "T2.ltf"; e.HandlerResult = TransactionErrorCode.NoError; };
            int port = FreePort();
            Assert.IsNull(server.Start(port, 2));
            try
            {
                CalculatorTracker(port, string.Empty);
                Assert.AreEqual(Client.ServerConnectionState.Online, Gateway().ConnectionStateValue);
            }
            finally
            {
                Reset();
                server.Stop();
            }
        }

        [TestMethod]
        public void UnknownMessageType_IsRefused()
        {
            var server = new ServerClass();
            int port = FreePort();
            Assert.IsNull(server.Start(port, 2));
            try
            {
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    byte[] frame = { 1, 0, 0, 0, 0x55, 0x66 };
                    stream.Write(frame, 0, frame.Length);
                    byte[] reply;
                    do { reply = ReadFrame(stream); } while (reply[4] == (byte)MessageType.KeepAlive);
                    Assert.AreEqual(7, reply.Length, "an illegal-message response");
                    Assert.AreEqual(0x55, reply[4], "naming the refused type");
                    Assert.ThrowsExactly<EndOfStreamException>(() => { while (true) ReadFrame(stream); }, "then the server closes the connection");
                }
            }
            finally { server.Stop(); }
        }

        [TestMethod]
        public void TimedOutCall_ItsLateAnswer_IsNotTheNextCallsResult()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // a server that answers the first call only once the second call has come, right before answering that
            var server = new Thread(() =>
            {
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    NetworkStream stream = peer.GetStream();
                    stream.ReadTimeout = 10000;
                    ReadFrame(stream);
                    byte[] reply = new ConnectionRequestResponseMessage(ServerClass.MaximumSupportedProtocol, "Fake", "T3.ltf").ToTcpMessage();
                    stream.Write(reply, 0, reply.Length);
                    ReadFrame(stream);
                    ReadFrame(stream);
                    foreach (string result in new[] { "first", "second" })
                    {
                        reply = new MethodInvocationResponseMessage(new List<byte[]> { Encoding.UTF8.GetBytes(result) }).ToTcpMessage();
                        stream.Write(reply, 0, reply.Length);
                    }
                    try { while (true) ReadFrame(stream); } catch (IOException) { }
                }
            }) { IsBackground = true };
            server.Start();
            var client = new Client.ClientClass(BRARANIX.LabCalc.Calculation.Tracker.ApplicationType.CalculatorGeneric, "Calculator", "S1", TrackerFileTests.Instance, "T3", Client.Messages.TrackerFileLogLevel.All);
            try
            {
                Assert.AreEqual(Client.Messages.TransactionErrorCode.NoError, client.Connect("127.0.0.1", (ushort)port, 500, out string error), error);
                var arguments = new List<byte[]> { new byte[] { 0 } };
                Assert.AreEqual(Client.Messages.TransactionErrorCode.General_ReceiveTimeout, client.InvokeMethod(Client.Messages.MethodIndex.Message, 0, arguments, out List<byte[]> results, out error));
                Assert.AreEqual(Client.Messages.TransactionErrorCode.NoError, client.InvokeMethod(Client.Messages.MethodIndex.Message, 0, arguments, out results, out error), error);
                Assert.AreEqual("second", Encoding.UTF8.GetString(results.Single()), "the first call's late answer is not the second call's result");
            }
            finally
            {
                client.Close();
                server.Join(10000);
                listener.Stop();
            }
        }

        [TestMethod]
        public void WithoutLicence_TheServerRefusesToRecord()
        {
            var server = new ServerClass();
            // as MainController.TrackerServer_ClientConnected does
            server.ClientConnected += (s, e) => { try { new TrackerClientWriter(e); } catch (Exception) { } };
            int port = FreePort();
            Assert.IsNull(server.Start(port, 2));
            var client = new Client.ClientClass(BRARANIX.LabCalc.Calculation.Tracker.ApplicationType.CalculatorGeneric, "Calculator", "S1", TrackerFileTests.Instance, "T9", Client.Messages.TrackerFileLogLevel.All);
            try
            {
                TrackerFileTests.InitCore();
                string folder = Deployment.GetPathToTrackerLogFolder(TrackerFileTests.Instance, "T9");
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                Assert.AreEqual(Client.Messages.TransactionErrorCode.ConnectionRequest_HandlerNotAvailable, client.Connect("127.0.0.1", (ushort)port, 5000, out string error));
                StringAssert.Contains(error, "3200");
                Assert.AreNotEqual(Client.ServerConnectionState.Online, client.ConnectionStateValue);
                // Create opens the file before `new TrackerFile` refuses: it stays empty.
                Assert.AreEqual(0L, new FileInfo(Directory.GetFiles(folder, "*.ltf").Single()).Length, "nothing is recorded");
            }
            finally
            {
                client.Close();
                for (int i = 0; i < 100 && server.NumberOfActiveClients > 0; i++) Thread.Sleep(100);
                server.Stop();
            }
        }

        [TestMethod]
        public void ResetContextResult_ToOk_LowersARaisedConditionAndChannel_UndefinedLeavesThem()
        {
            var channel = new ChannelRamModel { Uri = BRARANIX.LabCalc.Environment.Utilities.UriHandler.Create("/[Section]S/[Channel]B") };
            ConditionRamModel condition = channel.GetCondition("C");
            condition.ContextResult = ContextResult.Warning; // raises the channel too
            condition.ResetContextResult(ContextResult.Ok);
            channel.ResetContextResult(ContextResult.Ok);
            Assert.AreEqual(ContextResult.Ok, condition.ContextResult);
            Assert.AreEqual(ContextResult.Ok, channel.ContextResult);
            condition.ContextResult = ContextResult.Failed;
            condition.ResetContextResult(ContextResult.Undefined);
            channel.ResetContextResult(ContextResult.Undefined);
            Assert.AreEqual(ContextResult.Failed, condition.ContextResult, "Undefined resets nothing");
            Assert.AreEqual(ContextResult.Failed, channel.ContextResult);
        }

        /// <summary>The tracker the Calculator's Core builds from the shared settings (035 by reflection).</summary>
        private static CalculationTrackerBase CalculatorTracker(int port, string timeout = null)
        {
            Reset();
            TrackerFileTests.InitCore();
            string previous = Deployment.EntryAssemblyName;
            Deployment.EntryAssemblyName = "BRARANIX.LabCalc.Calculator";
            try
            {
                var settings = new ApplicationSettings(new[] { "-i", TrackerFileTests.Instance, "-ssid", "S1", "-l", "2" }, true);
                settings.SharedOptions[Constants.Uri.CalculationTrackerPortKey] = port.ToString();
                if (timeout != null) settings.SharedOptions[Constants.Uri.CalculationTrackerTimeoutKey] = timeout;
                return Core.Instance.ConstructCalculationTracker(settings).Value;
            }
            finally { Deployment.EntryAssemblyName = previous; }
        }

        /// <summary>035 keeps one gateway per process in static fields; each test starts with none.</summary>
        private static Client.ClientClass Gateway()
        {
            return (Client.ClientClass)typeof(Client.CalculationTrackerClient).GetField("serverGateway", Any).GetValue(null);
        }

        private static void Reset()
        {
            Gateway()?.Close();
            typeof(Client.CalculationTrackerClient).GetField("serverGateway", Any).SetValue(null, null);
            typeof(Client.CalculationTrackerClient).GetField("isServerOnline", Any).SetValue(null, false);
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static byte[] ReadFrame(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            byte[] rest = ReadExactly(stream, BitConverter.ToInt32(head, 0) + 1);
            return head.Concat(rest).ToArray();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0) throw new EndOfStreamException();
            return buffer;
        }
    }
}
