using System;
using System.Linq;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient
{
    /// <summary>
    /// Event data for one log entry. Source, message and type are fixed at construction and can
    /// only be read afterwards.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        #region Private members

        private LogSource sourceValue;
        private string messageValue;
        private MessageType typeValue;

        #endregion

        #region Constructors

        public LogEventArgs(LogSource source, string message, MessageType type)
        {
            sourceValue = source;
            messageValue = message;
            typeValue = type;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the source of the log entry.
        /// </summary>
        public LogSource Source
        {
            get { return sourceValue; }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Mesage
        {
            get
            {
                // Mesage never returns null. A null or empty message reads as an empty string, so
                // handlers need no null check.
                if (string.IsNullOrEmpty(messageValue))
                {
                    return string.Empty;
                }
                return messageValue;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public MessageType Type
        {
            get { return typeValue; }
        }

        #endregion

        #region Public types

        /// <summary>
        /// Value 1 has no name. Casting an int to this enum is not checked, so a 1 would pass
        /// through as an unnamed value.
        /// </summary>
        public enum LogSource : int
        {
            /// <summary>
            /// The receiver didn't work properly and didn't report the value source.
            /// </summary>
            Undefined = 0,
            ClientClass = 2,
            MessageAccumulator = 3
        }

        /// <summary>
        /// Type of a trace message.
        /// </summary>
        public enum MessageType : int
        {
            /// <summary>
            /// Issued from trace statements.
            /// </summary>
            Trace = 0,

            /// <summary>
            /// Issued from writing information being tracked as part of the product feature.
            /// </summary>
            Information = 1,

            /// <summary>
            /// Issued when a warning is detected.
            /// </summary>
            Warning = 2,

            /// <summary>
            /// Issued when a non-critical failure occurs, for example an exception was caught. The
            /// source of the trace will indicate what happened (e.g. application or framework).
            /// </summary>
            Error = 3,

            /// <summary>
            /// Issued when a critical failure has caused the application to enter a state that is not
            /// recoverable (e.g. runtime exceptions).
            /// </summary>
            Exception = 4
        }

        #endregion
    }
}
