// Stand-in for the machine-wide named System.Threading.Mutex of Windows (compiled into 016,
// BRARANIX.LabCalc.Cache, whose KernelCache keeps one Cache running at a time with it, and into 030,
// the tracker server, which keeps one server running the same way). Under Mono on
// Linux a named mutex is local to its process, so the mutex is a lock on the file <temp>/<name>.lock,
// which the system releases when the owning process ends.
namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    using System;
    using System.IO;
    using System.Threading;

    internal sealed class Mutex
    {
        private readonly string _path;
        private FileStream _owner;

        public Mutex(bool initiallyOwned, string name)
        {
            _path = Path.Combine(Path.GetTempPath(), name + ".lock");
            if (initiallyOwned)
            {
                TryTake();
            }
        }

        /// <summary>True when this process owns the mutex or takes it within the timeout.</summary>
        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            DateTime end = DateTime.Now + timeout;
            while (!TryTake() && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            return _owner != null;
        }

        private bool TryTake()
        {
            if (_owner != null)
            {
                return true;
            }
            var stream = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                stream.Lock(0, 1);
                _owner = stream;
                return true;
            }
            catch (IOException)
            {
                stream.Dispose();
                return false;
            }
        }
    }
}
