using System;
using System.Collections.Generic;
using System.Threading;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Messages
{
    /// <summary>
    /// This class contains methods and data members to read messages from the network
    /// stream an so to let them accessible from the connection supervisor.
    /// </summary>
    public class ServerMessageAccumulator : IDisposable
    {
        #region Public types

        /// <summary>
        /// Defines a delegate for methods that are used when an item accumulated.
        /// </summary>
        /// <param name="sender">The object which triggers the event, provided as reference.</param>
        /// <param name="e">Event related data and methods.</param>
        public delegate void ItemAccumulatedEventHandler(Object sender, ItemAccumulatedEventArgs e);

        #endregion

        #region Public constants

        /// <summary>
        /// This (low) minimum value won't allow the accumulator to be fully propper. 
        /// But this value must not be exceeded!
        /// </summary>
        public const int MinReceptionBufferSize = 5;

        /// <summary>
        /// Recommended reception buffer size in bytes.
        /// </summary>
        public const int RecommmendedRecptionBufferSize = 1024;

        #endregion

        #region Private members

        private Byte[] receptionBufferValue;
        private int currentReceptionBufferOffsetValue;
        private Byte[] currentMessageBufferValue;
        private Int32 currentMessageBytesRemainValue;
        private Int32 currentMessageBytesFilledValue;

        private Thread messageProcessorThread;
        private AutoResetEvent messageProcessorBarrier;
        private System.Collections.Queue messageQueueValue;
        private int messageProcessorThreadAbortRequestValue;
        private bool isTerminatedValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor creating the message accumulator with a reception buffer
        /// of 1024 bytes.
        /// </summary>
        public ServerMessageAccumulator()
            : this(1024)
        {
        }

        /// <summary>
        /// Constructor creating a message accumulator with a reception buffer
        /// of <code>bufferSize</code> bytes.
        /// </summary>
        /// <param name="bufferSize">Array size of the reception buffer in bytes.</param>
        public ServerMessageAccumulator(Int32 bufferSize)
        {
            if (bufferSize < MinReceptionBufferSize)
            {
                bufferSize = MinReceptionBufferSize;
            }
            receptionBufferValue = new byte[bufferSize];
            currentReceptionBufferOffsetValue = 0;
            currentMessageBufferValue = null;
            currentMessageBytesRemainValue = -1;
            currentMessageBytesFilledValue = 0;
            messageProcessorBarrier = new AutoResetEvent(false);
            messageQueueValue = new System.Collections.Queue();
            isTerminatedValue = false;
            messageProcessorThread = new Thread(new ThreadStart(ProcessAccumulatedItem));
            messageProcessorThread.IsBackground = true;
            messageProcessorThreadAbortRequestValue = 0;
            messageProcessorThread.Start();
        }

        #endregion

        #region Public events

        /// <summary>
        /// Event occurrs when a complete message item was accumulated.
        /// </summary>
        public event ItemAccumulatedEventHandler ItemAccumulated;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether the accumulator is terminated.
        /// </summary>
        public bool IsTerminated{
            get
            {
                if (messageQueueValue == null || messageQueueValue.SyncRoot == null)
                {
                    return true;
                }
                lock (messageQueueValue.SyncRoot)
                {
                    return isTerminatedValue;
                }
            }
        }

        /// <summary>
        /// Gets the reception buffer whose content is to be read
        /// after the current offset.
        /// </summary>
        public Byte[] ReceptionBuffer
        {
            get
            {
                return receptionBufferValue;
            }
        }

        /// <summary>
        /// Gets the current offset within the reception buffer.
        /// </summary>
        public int CurrentReceptionBufferOffset
        {
            get
            {
                return currentReceptionBufferOffsetValue;
            }
        }

        /// <summary>
        /// Gets the capacity for incomtings bytes after the current reception buffer offset.
        /// </summary>
        public int CurrentReceptionBufferCapacity
        {
            get
            {
                return receptionBufferValue.Length - currentReceptionBufferOffsetValue;
            }
        }

        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); 
        }

        #endregion
         
        #region Public methods
        
        /// <summary>
        /// Method used by the connection supervisor to inform the message
        /// accumulator that a certain amount of bytes ere successfully written to the
        /// given reception buffer.
        /// </summary>
        /// <param name="byteCount">Amount of bytes written to the buffer.</param>
        public void BytesReceived(Int32 byteCount)
        {
            //Handle Exceptin
            try
            {
                // If no more bytes are to read the connection must be broken!
                if (byteCount < 1)
                {
                    // Now post shutdown indication message

                    lock (messageQueueValue.SyncRoot)
                    {
                        if (isTerminatedValue == false)
                        {
                            messageQueueValue.Enqueue(
                                new ShutdownIndicationMessage("Received 0-Byte Message from the server.").ToTcpMessage());
                            isTerminatedValue = true;
                            messageProcessorBarrier.Set();
                        }
                    }
                    // Stop monitoring service.
                    return;
                } // End if (byteCount <= 0)

                lock (messageQueueValue.SyncRoot)
                {
                    if (isTerminatedValue)
                    {
                        return;
                    }
                }

                currentReceptionBufferOffsetValue += byteCount;

                // Keep on going until all bytes in the reception buffer are processes completely.
                Int32 index = 0;
                while (index < currentReceptionBufferOffsetValue)
                {
                    // Check whether we already received and validated a complete header or not!
                    if (currentMessageBytesRemainValue < 0)
                    {
                        // If we still have not enough bytes to determine the length of the upcoming
                        // message. wait for the next signal telling the amount of new bytes received!
                        if (currentReceptionBufferOffsetValue <= 4)
                        {
                            return;
                        }
                        Int32 messageLen = BitConverter.ToInt32(receptionBufferValue, 0);
                        if (messageLen < 0 || messageLen > Int32.MaxValue - 5)
                        {
                            throw new InvalidOperationException("Invalid message length announced by the server.");
                        }
                        currentMessageBytesRemainValue = 4 + messageLen + 1;
                        // Must be validated, because the server might provide an invalid message
                        // counter.
                        try
                        {
                            // The message buffer grows with the bytes actually received, up to the
                            // announced message length.
                            currentMessageBufferValue = new byte[Math.Min(currentMessageBytesRemainValue, receptionBufferValue.Length)];
                            currentMessageBytesFilledValue = 0;
                        }
                        catch (Exception)
                        {
                            currentMessageBufferValue = null;
                            continue;
                        }
                        // Now the message buffer is allocated and we can start accumulating the message
                        // content within the next pass of the while loop    
                    }
                    else
                    {
                        // At this point we know how many bytes a complete message has. So we
                        // have to check whether the already read bytes within the reception buffer
                        // are sufficient to construct the first message!
                        Int32 remainingRcptBytes = currentReceptionBufferOffsetValue - index;
                        Int32 curRcptBufferObjectOffset = currentMessageBytesFilledValue;
                        if (remainingRcptBytes < currentMessageBytesRemainValue)
                        {
                            // The received bytes are not sufficient to construct a complete message!
                            // So copy the remaining received bytes to the current message buffer and
                            // collect new bytes on the next incoming data!
                            if (currentMessageBufferValue != null)
                            {
                                EnsureMessageBufferCapacity(curRcptBufferObjectOffset + remainingRcptBytes);
                                Array.Copy(
                                    receptionBufferValue, 0,
                                    currentMessageBufferValue, curRcptBufferObjectOffset,
                                    remainingRcptBytes);
                            }
                            currentMessageBytesFilledValue += remainingRcptBytes;
                            currentReceptionBufferOffsetValue = 0;
                            currentMessageBytesRemainValue -= remainingRcptBytes;
                            return;
                        }
                        if (remainingRcptBytes == currentMessageBytesRemainValue)
                        {
                            // The received bytes are sufficient to construct a complete message!
                            currentReceptionBufferOffsetValue = 0;
                            currentMessageBytesRemainValue = -1;
                            if (currentMessageBufferValue != null)
                            {
                                EnsureMessageBufferCapacity(curRcptBufferObjectOffset + remainingRcptBytes);
                                Array.Copy(
                                    receptionBufferValue, 0,
                                    currentMessageBufferValue, curRcptBufferObjectOffset,
                                    remainingRcptBytes);
                                //Post the  message and also re-trigger the consumer thread!
                                lock (messageQueueValue.SyncRoot)
                                {
                                    messageQueueValue.Enqueue(currentMessageBufferValue);
                                }
                                messageProcessorBarrier.Set();
                            }
                            return;
                        }
                        if (remainingRcptBytes > currentMessageBytesRemainValue)
                        {
                            // The received bytes are sufficient to construct a complete message!
                            if (currentMessageBufferValue != null)
                            {
                                EnsureMessageBufferCapacity(curRcptBufferObjectOffset + currentMessageBytesRemainValue);
                                Array.Copy(
                                    receptionBufferValue, 0,
                                    currentMessageBufferValue, curRcptBufferObjectOffset,
                                    currentMessageBytesRemainValue);
                                //Post the  message and also re-trigger the consumer thread!
                                lock (messageQueueValue.SyncRoot)
                                {
                                    messageQueueValue.Enqueue(currentMessageBufferValue);
                                }
                                messageProcessorBarrier.Set();
                            }
                            index += currentMessageBytesRemainValue;
                            remainingRcptBytes -= currentMessageBytesRemainValue;
                            currentMessageBytesRemainValue = -1;
                            Array.Copy(receptionBufferValue, index, receptionBufferValue, 0, remainingRcptBytes);
                            currentReceptionBufferOffsetValue = remainingRcptBytes;
                            // The remaining bytes now start at the beginning of the reception buffer.
                            index = 0;
                        }
                    }
                } // while (offset < bytesRead)   
            }
            catch (Exception exce)
            {
                if (messageQueueValue != null && messageQueueValue.SyncRoot != null)
                {
                    lock (messageQueueValue.SyncRoot)
                    {
                        messageQueueValue.Enqueue(new ShutdownIndicationMessage(
                            "Client-Exception on MessageAccumulator: " + exce.ToString())
                            .ToTcpMessage());
                        isTerminatedValue = true;
                    }
                }
                messageProcessorBarrier.Set();
            }
        }

        /// <summary>
        /// Steops the internal thread processing the messages.
        /// </summary>
        public void Stop()
        {
            Dispose(true);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Disposes the members of the class.
        /// </summary>
        /// <param name="disposing">If false, the method is called by the garbage
        /// collector doing a Finalize.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stop everything that the accumulator is not rstil accumulating.
                if (messageQueueValue != null && messageQueueValue.SyncRoot != null)
                {
                    lock (messageQueueValue.SyncRoot)
                    {
                        if (isTerminatedValue == false)
                        {
                            messageQueueValue.Enqueue(
                                new ShutdownIndicationMessage("Server-MessageAccumulator was commanded to stop")
                                .ToTcpMessage());
                            isTerminatedValue = true;
                        }
                    }
                    messageProcessorBarrier.Set();
                }
                if (messageProcessorThread != null)
                {
                    if (
                        messageProcessorThread.ThreadState != System.Threading.ThreadState.Running ||
                        messageProcessorThread.ThreadState != System.Threading.ThreadState.Suspended ||
                        messageProcessorThread.ThreadState != System.Threading.ThreadState.Background
                        )
                    {
                        System.Threading.Interlocked.Exchange(ref messageProcessorThreadAbortRequestValue, 1);
                        messageProcessorBarrier.Set();
                        if (!messageProcessorThread.Join(100000))
                        {
                            try
                            {
                                messageProcessorThread.Abort();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                messageProcessorThread = null;
                receptionBufferValue = null;
                currentMessageBufferValue = null;
                messageQueueValue = null;

                if (messageProcessorBarrier != null)
                {
                    messageProcessorBarrier.Close();
                    messageProcessorBarrier = null;
                }
            } // End if (disposing)
        }

        protected virtual void OnItemAccumulated(Object sender, ItemAccumulatedEventArgs e)
        {
            //Handle Exceptin
            try
            {
                if (ItemAccumulated != null && e != null)
                {
                    if (sender == null)
                    {
                        ItemAccumulated(this, e);
                    }
                    else
                    {
                        ItemAccumulated(sender, e);
                    }
                }
            }
            catch (Exception)
            {
                // Indicate an not further distinguished error.
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Method monitors the message queue and invokes the ItemAccumulated method for
        /// each finished message, if the message queue is not empty the method loops in an
        /// enclosed loop until the queue is empty, if empty it will wait until it is signaled
        /// that there are new messages.
        /// </summary>
        private void ProcessAccumulatedItem()
        {
            //Handle Exceptin
            try
            {
                bool msgRcvd = false;
                do
                {
                    messageProcessorBarrier.WaitOne();
                    do
                    {
                        try
                        {
                            lock (messageQueueValue.SyncRoot)
                            {
                                if (messageQueueValue.Count > 0)
                                {
                                    PostItemAccumulated(messageQueueValue.Dequeue());
                                }
                                if (messageQueueValue.Count > 0)
                                {
                                    msgRcvd = true;
                                }
                                else
                                {
                                    msgRcvd = false;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        } // Ignore any error and continue                    
                    }
                    while (msgRcvd == true);
                } while (System.Threading.Interlocked.CompareExchange(ref messageProcessorThreadAbortRequestValue, 1, 1) == 0);
                // Post a the accumulated events (at least the last one which stopped the thread
                // from looping over the while above!
                do
                {
                    try
                    {
                        lock (messageQueueValue.SyncRoot)
                        {
                            if (messageQueueValue.Count > 0)
                            {
                                PostItemAccumulated(messageQueueValue.Dequeue());
                            }
                            if (messageQueueValue.Count > 0)
                            {
                                msgRcvd = true;
                            }
                            else
                            {
                                msgRcvd = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    } // Ignore any error and continue                    
                }
                while (msgRcvd == true);
            }
            catch (Exception)
            {
                // Ignore any errors and terminate!
            }
        }

        private void EnsureMessageBufferCapacity(int requiredLength)
        {
            if (currentMessageBufferValue != null && currentMessageBufferValue.Length < requiredLength)
            {
                long totalLength = (long)currentMessageBytesFilledValue + currentMessageBytesRemainValue;
                int newLength = (int)Math.Max(requiredLength,
                    Math.Min((long)currentMessageBufferValue.Length * 2, totalLength));
                Array.Resize(ref currentMessageBufferValue, newLength);
            }
        }

        private void PostItemAccumulated(System.Object accumulatedItem)
        {
            try
            {
                if (accumulatedItem != null && accumulatedItem is Byte[])
                {
                    OnItemAccumulated(this, new ItemAccumulatedEventArgs((Byte[])accumulatedItem));
                }
            }
            catch (Exception)
            {
            } // Ignore any error and continue             
        }

        #endregion
    }
}
