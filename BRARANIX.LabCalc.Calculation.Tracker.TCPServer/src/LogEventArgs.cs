/*
 * Carries one log entry: the component that wrote it, the instance ID (for ClientClass, its client
 * ID), the text and the severity. All four values are fixed by the constructor, and the Mesage
 * getter turns a null text into an empty string.
 */
using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer
{
    public class LogEventArgs : System.EventArgs
    {
        /// <summary>
        /// ClientClass.PostLog always uses ClientClass as the source, so InstanceId then holds the
        /// client ID.
        /// </summary>
        public enum LogSource
        {
            Undefined = 0,
            ServerClass = 1,
            ClientClass = 2,
            MessageAccumulator = 3
        }

        public enum MessageType
        {
            Trace = 0,
            Information=1,
            Warning=2,
            Error=3,
            Exception=4
        }

        private LogSource sourceValue;
        private Int32 instanceIdValue;
        private String messageValue;
        private MessageType typeValue;

        public LogEventArgs(LogSource source, Int32 instanceId, String message, MessageType type)
        {
            sourceValue = source;
            instanceIdValue = instanceId;
            messageValue = message;
            typeValue = type;
        }

        public LogSource Source { get { return sourceValue; } }
        public Int32 InstanceId { get { return instanceIdValue; } }
        /// <summary>
        /// A null or empty stored text reads as String.Empty, so handlers never receive null.
        /// </summary>
        public String Mesage
        {
            get
            {
                if (String.IsNullOrEmpty(messageValue)) return String.Empty;
                else return messageValue;
            }
        }
        public MessageType Type { get { return typeValue; } }

    }
}
