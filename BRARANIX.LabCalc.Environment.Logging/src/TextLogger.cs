using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Environment.Logging
{
    /// <summary>
    /// Provides functionality for a simple text file logger.
    /// </summary>
    public sealed class TextLogger : Logger
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextLogger"/> class.
        /// </summary>
        /// <param name="level">The level of logging, such as Verbose, Info, Warning, or Error.</param>
        /// <param name="ssid">A shared space ID that identifies that this thread belongs to.</param>
        /// <param name="instanceName">The name used to define the specific example of this class.</param>
        /// <param name="pathToFolderForLogging">The path to the folder where the log files should be stored.</param>
        /// <param name="historySize">The number of previous log files to store.</param>
        public TextLogger(LogLevel level,
                          string ssid,
                          string instanceName,
                          string pathToFolderForLogging,
                          int historySize)
            : base(level,
                   ssid,
                   instanceName,
                   pathToFolderForLogging)
        {
            try
            {
                this._historySize = historySize;
                this.Initialize();
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, and a localized prefix is
                // added to the message.
                throw new Exception(Localizaton.Strings.ErrorInitialization_ + e.Message, e);
            }
        }

        #region Variables
        private StreamWriter _logFile;
        private int _historySize;
        private bool _disposed;
        private readonly string _logFileExt = "log";
        #endregion

        #region Methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Old files are pruned before the new file exists, so the new file is never among the
            // deleted ones. If the folder is missing, pruning does nothing.
            ApplyingHistorySizeRule();

            if (!Directory.Exists(this.Connection))
            {
                Directory.CreateDirectory(this.Connection);
            }

            //find a filename that is unique
            int maxIterations = 0;
            string logFileString = null;
            do
            {
                // The Replace calls change the format pattern itself to "yyyy-MM-dd_HH-mm-ss.fff",
                // so the timestamp contains no path separators or colons.
                string dateTimeString = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss.fff"
                    .Replace('/', '-')
                    .Replace(':', '-')
                    .Replace(' ', '_'));

                // The counter goes up on every attempt, so two loggers started in the same
                // millisecond still end up with different names, such as "..._1_..." and
                // "..._2_...".
                logFileString = Path.Combine(Connection, string.Format("{0}_{1}_{2}_{3}.{4}",
                                                                        Environment.Deployment.ExeAssemblyName,
                                                                        dateTimeString,
                                                                        ++maxIterations,
                                                                        this.SSID,
                                                                        this._logFileExt));
            }
            while (File.Exists(logFileString));

            //creating a new log file
            this._logFile = new StreamWriter(logFileString, true, Encoding.UTF8);
        }

        /// <summary>
        /// Ensures that a specific number of the most recent log files are retained in the log directory,
        /// deleting older files if necessary. The method also dynamically adjusts the retention size 
        /// depending on the log level being used.
        /// </summary>
        /// <remarks>
        /// This method performs the following steps:
        /// 
        /// Verifies that the log directory exists before attempting any file operations.
        /// Prevents a zero or negative history size by enforcing a minimum retention count of 1.
        /// Adjusts the retention count slightly when the logger is running in certain log levels 
        /// (any level greater than Verbose) so that additional log files can still be created afterward.
        /// Enumerates all existing log files in the directory and determines whether the number of files 
        /// exceeds the configured retention size.
        /// If excess files exist, they are ordered by creation time and the oldest files are deleted 
        /// until only the allowed number remains.
        /// Any exceptions encountered while deleting individual files are safely ignored to allow the 
        /// process to continue.
        /// The method helps prevent the log directory from growing indefinitely and keeps only the most 
        /// recent session logs.
        /// </remarks>
        private void ApplyingHistorySizeRule()
        {
            if (!Directory.Exists(this.Connection))
            {
                return;
            }

            if (this._historySize < 1)
            {
                this._historySize = 1;
            }

            // Above Verbose, one slot is reserved for the file this session is about to create.
            // For example, historySize 5 at Info keeps 4 old files, and the new one brings the
            // total back to 5. A historySize of 1 becomes 0 here, which leaves no old files.
            if (this.LogLevel > LogLevel.Verbose)
            {
                this._historySize -= 1;
            }

            // Only files that start with the executable's name and end in ".log" are counted, so
            // other files in the folder are never deleted.
            string[] files = Directory.GetFiles(this.Connection, Environment.Deployment.ExeAssemblyName + "*." + this._logFileExt);
            if (files.Length >= this._historySize)
            {
                List<FileInfo> fileInfos = new List<FileInfo>();
                foreach (string file in files)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    fileInfos.Add(fileInfo);
                }

                // Files are ordered oldest first by creation time, so the loop below deletes from
                // the front and the newest ones survive.
                fileInfos = fileInfos.OrderBy(f => f.CreationTime).ToList();
                // This runs Count - historySize times. With 7 files and a size of 4, the three
                // oldest are removed. When the counts are equal, the loop does not run.
                for (int i = 0; i < fileInfos.Count - this._historySize; i++)
                {
                    try
                    {
                        // A file that cannot be deleted, for example one still open in another
                        // session, is skipped, and the rest are still processed.
                        fileInfos[i].Delete();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Releases the resources used by the logger.
        /// </summary>
        /// <param name="disposing">Whether the resources should be disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the writer is never closed twice.
            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this._logFile != null)
                {
                    // Buffered text is written out before the stream closes. Setting the field to
                    // null marks the writer as released.
                    this._logFile.Flush();
                    this._logFile.Close();
                    this._logFile = null;
                }
            }

            this._disposed = true;
        }

        /// <summary>
        /// This method signals the finalization of the instance of this class
        /// </summary>
        protected override void FinalizeLogger()
        {
            Dispose(true);
        }

        /// <summary>
        /// This function writes the log signal to a file
        /// </summary>
        protected override void WriteLine(string line)
        {
            this._logFile.WriteLine(line);
            // Flushing after every line keeps the file current if the process ends abruptly.
            this._logFile.Flush();
        }
        #endregion
    }
}
