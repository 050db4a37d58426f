namespace LabCalc.Tests.TrackerTcpServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;
    using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>029: tracker TCP server messages, framing and client registration on loopback.</summary>
    [TestClass]
    public class TrackerTcpServerTests
    {
        [TestMethod]
        public void MethodInvocationRequest_RoundTrips()
        {
            var args = new List<byte[]> { new byte[] { 1, 2, 3 }, new byte[0] };
            byte[] frame = new MethodInvocationRequestMessage(42, MethodIndex.Message, 1, args).ToTcpMessage();
            // The five header bytes are the four-byte length and the type byte. For example, a
            // frame of 40 bytes carries 35 in its first four.
            Assert.AreEqual(frame.Length - 5, BitConverter.ToInt32(frame, 0)); // preamble counts the bytes after the type byte
            var parsed = new MethodInvocationRequestMessage(frame);
            Assert.AreEqual(42L, parsed.TransactionId);
            Assert.AreEqual(MethodIndex.AddMessage, parsed.MethodId);
            Assert.AreEqual((ushort)1, parsed.MethodSubId);
            CollectionAssert.AreEqual(args[0], parsed.Arguments[0]);
            Assert.AreEqual(0, parsed.Arguments[1].Length);
        }

        [TestMethod]
        public void TruncatedOrUnknownMethod_IsRefused()
        {
            byte[] frame = new MethodInvocationRequestMessage(1, MethodIndex.DumpVector, 0, new List<byte[]>()).ToTcpMessage();
            // Ten zero bytes end before offset 13, where the method id is read, so the parser
            // refuses them as too short.
            var e = Assert.ThrowsExactly<MessageParserException>(() => new MethodInvocationRequestMessage(new byte[10]));
            Assert.AreEqual(TransactionErrorCode.MessageContentTooShort, e.Error);
            // Offset 13 follows the four length bytes, the type byte and the eight bytes of the
            // long transaction id.
            frame[13] = 0x99; // method id
            e = Assert.ThrowsExactly<MessageParserException>(() => new MethodInvocationRequestMessage(frame));
            Assert.AreEqual(TransactionErrorCode.MethodInvocation_InvalidMethodId, e.Error);
        }

        [TestMethod]
        public void Accumulator_JoinsSplitFrames()
        {
            byte[] frame = Request().ToTcpMessage();
            var got = new List<byte[]>();
            var done = new ManualResetEvent(false);
            var acc = new ClientMessageAccumulator();
            acc.ItemAccumulated += (s, e) => { got.Add(e.AccumulatedItem); done.Set(); };
            // Each pair is {offset, count}. The first seven bytes arrive alone, so the accumulator
            // has to keep a partial frame until the rest comes.
            foreach (int[] part in new[] { new[] { 0, 7 }, new[] { 7, frame.Length - 7 } })
            {
                // Copying at CurrentReceptionBufferOffset matters because the first part has
                // already moved that offset on.
                Array.Copy(frame, part[0], acc.ReceptionBuffer, acc.CurrentReceptionBufferOffset, part[1]);
                acc.BytesReceived(part[1]);
            }
            // ItemAccumulated may be raised on another thread, so the test waits on the event
            // rather than checking got right away.
            Assert.IsTrue(done.WaitOne(5000));
            CollectionAssert.AreEqual(frame, got[0]);
            Assert.AreEqual("ssid-1", new ConnectionRequestMessage(got[0]).Ssid);
            acc.Stop();
        }

        [TestMethod]
        public void Server_AcceptsAndRegistersClientOnLoopback()
        {
            // Binding port 0 lets the system pick a free port, which is released again for the
            // server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new ServerClass();
            ClientClass registered = null;
            server.ClientConnected += (s, e) => { registered = e.Client; e.TrackerFileLocation = "run.ltf"; e.HandlerResult = TransactionErrorCode.NoError; };
            // Start returns null when it succeeds.
            Assert.IsNull(server.Start(port, 2));
            try
            {
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    byte[] request = Request().ToTcpMessage();
                    stream.Write(request, 0, request.Length);
                    byte[] reply;
                    // Byte 4 is the type byte of a frame.
                    do { reply = ReadFrame(stream); } while (reply[4] != (byte)MessageType.ConnectionRequest); // skip keep-alives
                    var response = new ConnectionRequestResponseMessage(reply);
                    Assert.IsTrue(response.IsPositiveResponse, response.ErrorDescription);
                    Assert.AreEqual("run.ltf", response.TrackerFileUrl);
                    Assert.AreEqual("test-1", registered.TestName);
                    Assert.AreEqual(ApplicationType.CalculatorGeneric, registered.ApplicationType);
                    Assert.AreEqual(1, server.NumberOfActiveClients);
                }
                // The client closing its socket releases it on the server; Stop waits for that
                // (under Mono, releasing the client slot after Stop has closed it aborts the process).
                for (int i = 0; i < 100 && server.NumberOfActiveClients > 0; i++) Thread.Sleep(100);
                // This fails if the server still holds the client after about ten seconds.
                Assert.AreEqual(0, server.NumberOfActiveClients);
            }
            finally { server.Stop(); }
        }

        static ConnectionRequestMessage Request()
        {
            return new ConnectionRequestMessage(ServerProtocolVersion.InitialVersion, ApplicationType.CalculatorGeneric, 7, TrackerFileLogLevel.All, "Calculator", "inst", "ssid-1", "test-1");
        }

        static byte[] ReadFrame(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            // The length field counts neither itself nor the type byte, hence the extra byte read
            // after it.
            byte[] rest = ReadExactly(stream, BitConverter.ToInt32(head, 0) + 1);
            byte[] frame = new byte[4 + rest.Length];
            head.CopyTo(frame, 0);
            rest.CopyTo(frame, 4);
            return frame;
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            // Read may return fewer bytes than asked for. Zero means the peer has closed the
            // stream, and the frame can never be completed.
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0) throw new EndOfStreamException();
            return buffer;
        }
    }
}
