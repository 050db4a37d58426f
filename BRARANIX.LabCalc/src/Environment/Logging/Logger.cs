using System;
using System.Diagnostics;
using BRARANIX.LabCalc.Environment.Settings;

namespace BRARANIX.LabCalc.Environment.Logging
{
    /// <summary>
    /// log writer, provide all actions to log to the log infrastructure    
    /// </summary>
    public abstract class Logger : IDisposable
    {
        /// <summary>
        /// The log level
        /// </summary>
        protected LogLevel LogLevel;
        /// <summary>
        /// The ssid
        /// </summary>
        protected string SSID;
        /// <summary>
        /// The instance name
        /// </summary>
        protected string InstanceName;
        /// <summary>
        /// The start time
        /// </summary>
        protected long StartTime;

        protected abstract void WriteLine(string line);
        protected abstract void FinalizeLogger();
        /// <summary>
        /// Ticks of 100 ns since Constants.EpochUnix, in UTC. One millisecond is 10,000 ticks.
        /// </summary>
        protected long EpochUnixUtcTicks
        {
            get
            {
                return DateTime.UtcNow.Ticks - Constants.EpochUnix.Ticks;
            }
        }

        /// <summary>
        /// The connection
        /// </summary>
        protected string Connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="Logger" /> class.
        /// </summary>
        /// <param name="level">The log level.</param>
        /// <param name="ssid">The ssid.</param>
        /// <param name="instanceName">Name of the instance.</param>
        /// <param name="pathToFolder">The connection.</param>
        /// <exception cref="System.ArgumentNullException">ssid
        /// or
        /// instanceName
        /// or
        /// pathToFolder</exception>
        public Logger(LogLevel level, string ssid, string instanceName, string pathToFolder)
        {
            // A blank string is rejected the same way as null, and both raise
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(ssid)) throw new ArgumentNullException("ssid");
            if (string.IsNullOrWhiteSpace(instanceName)) throw new ArgumentNullException("instanceName");
            if (string.IsNullOrWhiteSpace(pathToFolder)) throw new ArgumentNullException("pathToFolder");
            LogLevel = level;
            SSID = ssid;
            InstanceName = instanceName;
            Connection = pathToFolder;
        }

        /// <summary>
        /// Gets the log location?
        /// </summary>
        /// <value>
        /// The log location.
        /// </value>
        public virtual string LogLocation
        {
            get { return Connection; }
        }

		/// <summary>
		/// writes the loggers start-up header
		/// </summary>
        public string WriteApplicationStartUpHeader()
        {
            // RelTime in later lines is measured from this moment. If this header is never
            // written, StartTime stays 0 and RelTime is absolute epoch ticks.
            StartTime = EpochUnixUtcTicks;
            string commandLine = "*******************************************" + System.Environment.NewLine +
                   "*SSID        : " + SSID + System.Environment.NewLine +
                   "*ProcessName : " + Process.GetCurrentProcess().ProcessName + System.Environment.NewLine +
                   string.Format("*ProcessID   : {0}", Process.GetCurrentProcess().Id) + System.Environment.NewLine +
                   string.Format("*LogLevel    : {0}", (int)LogLevel) + System.Environment.NewLine +
                   "*Computer    : " + System.Environment.MachineName + System.Environment.NewLine +
                   "*User        : " + System.Environment.UserName  + System.Environment.NewLine +
                   "*StartUpTime : " + DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff") + System.Environment.NewLine +
                   string.Format("*StartTS     : {0}", StartTime) + System.Environment.NewLine +
                   "*******************************************" + System.Environment.NewLine +
                   "Ssid\tRelTime\tMesType\tMessage";
            
            try
            {
                // Any write failure sets the level to None, which silences this logger for good
                // instead of throwing to the caller.
                if (LogLevel > LogLevel.None)
                    WriteLine(commandLine);
            }
            catch (Exception)
            {
                LogLevel = LogLevel.None;
            }
            return commandLine;
        }

        /// <summary>
        /// Writes a log message.
        /// </summary>
        /// <param name="msgType">Type of the MSG.</param>
        /// <param name="level">The level.</param>
        /// <param name="message">The message.</param>
        public string WriteLogMessage(LogMessageType msgType, LogLevel level, string message)
        {
            // A message is written when its level is at or below the configured level. A null
            // return means it was filtered out.
            if (level > LogLevel) return null;
            long timeStamp = EpochUnixUtcTicks - StartTime;
            // Tab-separated and matching the header columns Ssid, RelTime, MesType, Message. The
            // message itself should contain no tabs or newlines.
            string line = string.Format("{0}\t{1}\t{2}\t{3}", SSID, timeStamp, (int)msgType, message);
            try
            {
                WriteLine(line);
            }
            catch (Exception)
            {
                // The formatted line is still returned after a failed write, even though it never
                // reached the log.
                LogLevel = LogLevel.None;
            }
            return line;
			
		}

        /// <summary>
        /// Writes a profiling message.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="action">The action.</param>
        public string WriteProfilingMessage(LogLevel level, TimeSpan duration, string action)
        {
            if (level > LogLevel)
                return null;
            
            return WriteLogMessage(LogMessageType.Profiling, level, duration.TotalMilliseconds + " ms " + action);
        }

        public string WriteProfilingMessage(LogLevel level, long startTicks, long endTicks, string action)
        {
            // Ticks are converted to a TimeSpan, so 10,000,000 ticks is reported as "1000 ms".
            var diff = new TimeSpan(endTicks - startTicks);
            return WriteProfilingMessage(level, diff, action); 
        }

        public string WriteProfilingMessage(long startTicks, long endTicks, string action)
        {
            var diff = new TimeSpan(endTicks - startTicks);
            return WriteProfilingMessage(LogLevel.AdvancedLocalAndCalculationTracker, diff, action);
        }

        /// <summary>
        /// Releases un. resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Releases un. resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that s.t. the current <see cref="Logger" />.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that s.t. this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("#{0} '{1}' [{2}] = {3}", (int)LogLevel, InstanceName, SSID, Connection);
        }

        /// <summary>
        /// Logs the standard information.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteStdInfo(string message)
        {
            // Line breaks are removed so one message stays on one tab-separated record. A null
            // message throws here.
            message = message.Replace("\r", "").Replace("\n", "");
            WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, message);
        }

        /// <summary>
        /// Logs the standard error.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteStdError(string message)
        {
            message = message.Replace("\r", "").Replace("\n", "");
            WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
        }

        /// <summary>
        /// Logs the standard exception.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteStdException(string message)
        {
            message = message.Replace("\r", "").Replace("\n", "");
            WriteLogMessage(LogMessageType.Exception, LogLevel.StandardLocalAndCalculationTracker, message);
        }
    }
}
