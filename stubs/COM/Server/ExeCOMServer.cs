// Stand-in for the out-of-process COM server plumbing of the test data cache (compiled into 016,
// BRARANIX.LabCalc.Cache). There is no COM here: instead of registering a class factory with COM and
// running a message loop, ExeCOMServer publishes a class object over .NET Remoting (a TcpChannel bound
// to loopback, port [Cache] Port of the instance's environment settings) that gives every client's
// new TestDataAccessorCOMobject a TestDataAccessor of its own, as the COM class factory did. It serves
// until told to quit (Ctrl+C on its console) or until its reference counted objects are all released
// and it has been idle for Constants.Cache.TimeForInstanceDataUnload.
namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    using System;
    using System.Collections;
    using System.Net;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Remoting.Lifetime;
    using System.Runtime.Serialization.Formatters;
    using System.Threading;
    using BRARANIX.LabCalc.Environment.Logging;
    using BRARANIX.LabCalc.Environment.Settings;

    public sealed class ExeCOMServer
    {
        private static readonly ExeCOMServer _instance = new ExeCOMServer();
        private readonly ManualResetEvent _quit = new ManualResetEvent(false);
        private int _lockCount;
        private bool _locked;
        private DateTime _lastUse = DateTime.Now;
        private Logger _log;

        public static ExeCOMServer Instance
        {
            get { return _instance; }
        }

        public int Lock()
        {
            _locked = true;
            return Interlocked.Increment(ref _lockCount);
        }

        public int Unlock()
        {
            return Interlocked.Decrement(ref _lockCount);
        }

        public void NowInUse()
        {
            _lastUse = DateTime.Now;
        }

        public void WriteStdInfo(string message)
        {
            if (_log != null) _log.WriteStdInfo(message); else Console.WriteLine(message);
        }

        public void WriteStdError(string message)
        {
            if (_log != null) _log.WriteStdError(message); else Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Serves until quit. Every 5 seconds the released objects are collected and the inactive
        /// instances unloaded; once objects were handed out and all of them are released, the
        /// server ends after the idle time.
        /// </summary>
        public void Run(Logger log)
        {
            _log = log;
            string port = Manager.Instance.GetUniqueContext()._core.ApplicationSettings.SharedOptions[Constants.Uri.CachePortKey];
            var properties = new Hashtable { { "port", int.Parse(port) }, { "bindTo", IPAddress.Loopback.ToString() } };
            var channel = new TcpChannel(properties, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            var classObject = new ClassObject();
            RemotingServices.Marshal(classObject, TestDataAccessorCOMobject.ObjectUri, typeof(IServiceProvider));
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; _quit.Set(); };
            WriteStdInfo(string.Format("Cache serves tcp://{0}:{1}/{2}", IPAddress.Loopback, port, TestDataAccessorCOMobject.ObjectUri));

            while (!_quit.WaitOne(5000))
            {
                GC.Collect();
                Manager.Instance.UnloadUnusedInstances();
                if (_locked && _lockCount < 1 && DateTime.Now - _lastUse > Constants.Cache.TimeForInstanceDataUnload)
                {
                    break;
                }
            }

            RemotingServices.Disconnect(classObject);
            ChannelServices.UnregisterChannel(channel);
            Manager.Instance.UnloadAll();
        }

        /// <summary>Hands out a new TestDataAccessor, by reference, for each ITestDataAccessor asked for.</summary>
        private sealed class ClassObject : MarshalByRefObject, IServiceProvider
        {
            public object GetService(Type serviceType)
            {
                return serviceType == typeof(ITestDataAccessor) ? new TestDataAccessor() : null;
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }
    }

    /// <summary>
    /// A server object that keeps the server running while it lives. Its lease stands in for COM's
    /// release: once its client stops calling (or has ended), it is let go after the unload time.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ReferenceCountedObject : MarshalByRefObject
    {
        public ReferenceCountedObject()
        {
            ExeCOMServer.Instance.Lock();
        }

        ~ReferenceCountedObject()
        {
            ExeCOMServer.Instance.Unlock();
        }

        public override object InitializeLifetimeService()
        {
            var lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = Constants.Cache.TimeForInstanceDataUnload;
                lease.RenewOnCallTime = Constants.Cache.TimeForInstanceDataUnload;
            }
            return lease;
        }
    }
}
