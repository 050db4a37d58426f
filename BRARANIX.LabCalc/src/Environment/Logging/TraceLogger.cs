/*
 * Sends every line the Logger base class formats to System.Diagnostics.Trace, so the configured
 * trace listeners receive it.
 */
using System;
using System.Diagnostics;

namespace BRARANIX.LabCalc.Environment.Logging
{
    class TraceLogger : Logger
    {
        public TraceLogger(LogLevel level, string ssid, string instanceName, string connection) : base(level, ssid, instanceName, connection)
        {
        }

        protected override void FinalizeLogger()
        {
            
        }

        protected override void WriteLine(string line)
        {
            // If this throws, the base class catches it and switches logging off by setting
            // LogLevel to None.
            Trace.WriteLine(line);
        }
    }
}
