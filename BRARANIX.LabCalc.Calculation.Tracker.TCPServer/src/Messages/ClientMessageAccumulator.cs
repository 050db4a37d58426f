/*
 * Cuts a stream of received bytes into length-prefixed messages and hands each complete one to
 * ItemAccumulated subscribers on a dedicated background thread. New bytes are written into
 * ReceptionBuffer at CurrentReceptionBufferOffset and reported through BytesReceived.
 * BytesReceived reads a four-byte length preamble, gathers the message in its own growing buffer
 * and enqueues it. The queue, guarded by its SyncRoot, and an AutoResetEvent link the receiving
 * side to ProcessAccumulatedItem, which drains the queue and raises the event. A zero-byte
 * receive, a parse error or Stop/Dispose queues a shutdown indication and marks the accumulator
 * terminated, after which new data is ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public class ClientMessageAccumulator : IDisposable
    {
        /// <summary>
        /// Five bytes hold the four-byte length preamble plus at least one more byte, which
        /// BytesReceived needs before it reads the preamble.
        /// </summary>
        public const int MinReceptionBufferSize = 5;
        public const int RecommmendedRecptionBufferSize = 1024;

        private byte[] receptionBufferValue = null;
        /// <summary>
        /// Number of unprocessed bytes in receptionBufferValue; unprocessed data is always kept
        /// starting at index 0.
        /// </summary>
        private int currentReceptionBufferOffsetValue = 0;

        private byte[] currentMessageBufferValue = null;
        /// <summary>
        /// -1 means no preamble has been read for the current message; otherwise it is the number
        /// of bytes still to be copied into currentMessageBufferValue.
        /// </summary>
        private int currentMessageBytesRemainValue = -1;
        /// <summary>
        /// Full message size including the four-byte preamble and one extra byte: a preamble value
        /// of 10 gives 15.
        /// </summary>
        private int currentMessageLengthValue = 0;

        private Thread messageProcessorThread = null;
        private AutoResetEvent messageProcessorBarrier = null;

        /// <summary>
        /// Holds completed messages as byte arrays; its SyncRoot also guards isTerminatedValue.
        /// </summary>
        private Queue messageQueueValue = null;

        /// <summary>
        /// Set to 1 through Interlocked by Dispose; the processor thread leaves its wait loop once
        /// it reads 1.
        /// </summary>
        private int messageProcessorThreadAbortRequestValue = 0;

        private bool isTerminatedValue = false;

        public ClientMessageAccumulator()
            : this(RecommmendedRecptionBufferSize)
        {
        }

        public ClientMessageAccumulator(int bufferSize)
        {
            // Smaller sizes are raised to the minimum rather than rejected, so 2 becomes 5.
            if (bufferSize < MinReceptionBufferSize)
            {
                bufferSize = MinReceptionBufferSize;
            }

            this.receptionBufferValue = new byte[bufferSize];
            this.currentReceptionBufferOffsetValue = 0;
            this.currentMessageBufferValue = null;
            this.currentMessageBytesRemainValue = -1;

            this.messageProcessorBarrier = new AutoResetEvent(false);
            this.messageQueueValue = new Queue();

            this.isTerminatedValue = false;

            this.messageProcessorThread = new Thread(new ThreadStart(this.ProcessAccumulatedItem));
            // As a background thread it does not keep the process alive if Dispose is never
            // called.
            this.messageProcessorThread.IsBackground = true;

            this.messageProcessorThreadAbortRequestValue = 0;

            this.messageProcessorThread.Start();
        }

        public delegate void ItemAccumulatedEventHandler(object sender, ItemAccumulatedEventArgs e);

        public event ItemAccumulatedEventHandler ItemAccumulated = null;

        public bool IsTerminated
        {
            get
            {
                // Once Dispose has released the queue, the accumulator reports itself terminated.
                if ((this.messageQueueValue == null) || (this.messageQueueValue.SyncRoot == null))
                {
                    return true;
                }

                lock (this.messageQueueValue.SyncRoot)
                {
                    return this.isTerminatedValue;
                }
            }
        }

        public byte[] ReceptionBuffer
        {
            get
            {
                return this.receptionBufferValue;
            }
        }

        public int CurrentReceptionBufferOffset
        {
            get
            {
                return this.currentReceptionBufferOffsetValue;
            }
        }

        /// <summary>
        /// Free space after the unprocessed bytes; new data must be written here so BytesReceived
        /// can add its count to the offset.
        /// </summary>
        public int CurrentReceptionBufferCapacity
        {
            get
            {
                return this.receptionBufferValue.Length - this.currentReceptionBufferOffsetValue;
            }
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Takes byteCount bytes just written at CurrentReceptionBufferOffset and extracts every
        /// message they complete. Partial data is kept across calls in one of two ways. While the
        /// preamble is incomplete, the bytes stay unread at the buffer start. Once it is read, they
        /// are copied into currentMessageBufferValue and the remaining count is tracked. Any
        /// exception, including an invalid preamble, is caught here and becomes a queued shutdown
        /// indication plus the terminated state.
        /// </summary>
        public void BytesReceived(int byteCount)
        {
            try
            {
                //---------------------------------------------------------
                if (byteCount < 1)
                {
                    // A zero byte read indicates the disconnection
                    lock (this.messageQueueValue.SyncRoot)
                    {
                        // This check makes repeated zero-byte calls queue only one shutdown
                        // indication.
                        if (!this.isTerminatedValue)
                        {
                            this.messageQueueValue.Enqueue((new ShutdownIndicationMessage("Received 0-Byte Message from the client.")).ToTcpMessage());

                            this.isTerminatedValue = true;

                            this.messageProcessorBarrier.Set();
                        }
                    }

                    return;
                }
                //---------------------------------------------------------
                lock (this.messageQueueValue.SyncRoot)
                {
                    if (this.isTerminatedValue)
                    {
                        return;
                    }
                }

                // We have new data at the end of the receiving buffer...
                this.currentReceptionBufferOffsetValue = this.currentReceptionBufferOffsetValue + byteCount;

                int m = 0;

                while (m < this.currentReceptionBufferOffsetValue)
                {
                    if (this.currentMessageBytesRemainValue < 0)
                    {
                        // The preamble is read from index 0, which holds the next unprocessed
                        // byte; with four or fewer bytes buffered, the call waits for more data.
                        if (this.currentReceptionBufferOffsetValue <= 4)
                        {
                            return; // Not enough data to have the length preamble in place...
                        }

                        // We have at least the length preamble...
                        int lengthPreamble = BitConverter.ToInt32(this.receptionBufferValue, 0);

                        // The upper bound keeps lengthPreamble + 5 within int: int.MaxValue - 5
                        // gives exactly int.MaxValue.
                        if ((lengthPreamble < 0) || (lengthPreamble > int.MaxValue - 1 - 4))
                        {
                            throw new InvalidOperationException("Invalid length preamble received from the client: " + lengthPreamble);
                        }

                        this.currentMessageLengthValue = lengthPreamble + 1 + 4;
                        this.currentMessageBytesRemainValue = this.currentMessageLengthValue;

                        try
                        {
                            // The message buffer grows with the data actually received...
                            this.currentMessageBufferValue = new byte[Math.Min(this.currentMessageLengthValue, this.receptionBufferValue.Length)];
                        }
                        catch (Exception)
                        {
                            this.currentMessageBufferValue = null;
                        }

                        // Loops again with the preamble parsed; the preamble bytes are still at
                        // the buffer start and become the message's first four bytes.
                        continue;
                    }

                    int availableBytes = this.currentReceptionBufferOffsetValue - m;
                    // Bytes of this message already stored: a length of 15 with 5 remaining gives
                    // offset 10.
                    int messageBufferOffset = this.currentMessageLengthValue - this.currentMessageBytesRemainValue;

                    // Grows the message buffer to hold what this call will copy before any
                    // Array.Copy runs.
                    this.EnsureMessageBufferCapacity(messageBufferOffset + Math.Min(availableBytes, this.currentMessageBytesRemainValue));

                    // The chunk ends inside the message: everything buffered moves into the
                    // message buffer and the reception buffer is emptied.
                    if (availableBytes < this.currentMessageBytesRemainValue)
                    {
                        if (this.currentMessageBufferValue != null)
                        {
                            Array.Copy(this.receptionBufferValue, 0, this.currentMessageBufferValue, messageBufferOffset, availableBytes);
                        }

                        // This Message is not complete, and all of the data has been consumed...
                        this.currentReceptionBufferOffsetValue = 0; 

                        this.currentMessageBytesRemainValue = this.currentMessageBytesRemainValue - availableBytes;

                        return; // for (it all been consumed):  m = 0;
                    }
                    else if (availableBytes == this.currentMessageBytesRemainValue)
                    {
                        this.currentReceptionBufferOffsetValue = 0;
                        this.currentMessageBytesRemainValue = -1;

                        if (this.currentMessageBufferValue != null)
                        {
                            Array.Copy(this.receptionBufferValue, 0, this.currentMessageBufferValue, messageBufferOffset, availableBytes);

                            lock (this.messageQueueValue.SyncRoot)
                            {
                                this.messageQueueValue.Enqueue(this.currentMessageBufferValue);
                            }

                            this.messageProcessorBarrier.Set();
                        }

                        return; // for (it all been consumed);  m = 0;
                    }
                    else if (availableBytes > this.currentMessageBytesRemainValue)
                    {
                        if (this.currentMessageBufferValue != null)
                        {
                            Array.Copy(this.receptionBufferValue, 0, this.currentMessageBufferValue, messageBufferOffset, this.currentMessageBytesRemainValue);

                            lock (this.messageQueueValue.SyncRoot)
                            {
                                this.messageQueueValue.Enqueue(this.currentMessageBufferValue);
                            }

                            this.messageProcessorBarrier.Set();
                        }

                        m = m + this.currentMessageBytesRemainValue;
                        availableBytes = availableBytes - this.currentMessageBytesRemainValue;
                        this.currentMessageBytesRemainValue = -1;

                        Array.Copy(this.receptionBufferValue, m, this.receptionBufferValue, 0, availableBytes);
                        this.currentReceptionBufferOffsetValue = availableBytes;

                        // The remaining data now starts at the beginning of the buffer...
                        m = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Dispose may already have released the queue, so it is checked before locking.
                if ((this.messageQueueValue != null) && (this.messageQueueValue.SyncRoot != null))
                {
                    lock (this.messageQueueValue.SyncRoot)
                    {
                        // An Eternal Server Error has been generated...

                        this.messageQueueValue.Enqueue((new ShutdownIndicationMessage("Server-Exception on MessageAccumulator: " + e.ToString())).ToTcpMessage());

                        this.isTerminatedValue = true;
                    }
                }

                this.messageProcessorBarrier.Set();
            }
        }

        /// <summary>
        /// Same effect as disposing.
        /// </summary>
        public void Stop()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Queues a shutdown indication unless already terminated. It then sets the abort flag and
        /// wakes the processor so it drains the queue and exits. It waits up to 100 seconds before
        /// trying Thread.Abort, ignoring any exception that raises. Finally it releases the
        /// buffers, queue and event; the event is closed only after the thread has been joined or
        /// abandoned.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.messageQueueValue != null) && (this.messageQueueValue.SyncRoot != null))
                {
                    lock (this.messageQueueValue.SyncRoot)
                    {
                        if (!this.isTerminatedValue)
                        {
                            this.messageQueueValue.Enqueue((new ShutdownIndicationMessage("MessageAccumulator was commanded to stop")).ToTcpMessage());

                            this.isTerminatedValue = true;
                        }
                    }

                    this.messageProcessorBarrier.Set();
                }

                if (this.messageProcessorThread != null)
                {
                    if (
                            (this.messageProcessorThread.ThreadState != ThreadState.Running) ||
                            (this.messageProcessorThread.ThreadState != ThreadState.Suspended) ||
                            (this.messageProcessorThread.ThreadState != ThreadState.Background)
                       )
                    {
                        Interlocked.Exchange(ref this.messageProcessorThreadAbortRequestValue, 1);

                        this.messageProcessorBarrier.Set();

                        // The Join timeout is in milliseconds: 100000 is 100 seconds.
                        if (!this.messageProcessorThread.Join(100000))
                        {
                            try
                            {
                                this.messageProcessorThread.Abort();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Releasing the queue below makes IsTerminated return true from now on.
                this.messageProcessorThread = null;

                this.receptionBufferValue = null;

                this.currentMessageBufferValue = null;

                this.messageQueueValue = null;

                if (this.messageProcessorBarrier != null)
                {
                    this.messageProcessorBarrier.Close();

                    this.messageProcessorBarrier = null;
                }
            }
        }

        /// <summary>
        /// A null sender is replaced by this accumulator, and a null argument raises nothing.
        /// Exceptions from handlers are swallowed so the processor thread keeps running.
        /// </summary>
        protected virtual void OnItemAccumulated(object sender, ItemAccumulatedEventArgs e)
        {
            try
            {
                if (this.ItemAccumulated != null && e != null)
                {
                    if (sender == null)
                    {
                        this.ItemAccumulated(this, e);
                    }
                    else
                    {
                        this.ItemAccumulated(sender, e);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Body of the processor thread. Each signal drains the whole queue, one item per lock,
        /// because several Set calls before a wait count as one AutoResetEvent signal. The outer
        /// loop repeats until the abort flag is set, after which the queue is drained once more.
        /// Handlers run while the queue lock is held, so BytesReceived waits at its own lock until
        /// they return.
        /// </summary>
        private void ProcessAccumulatedItem()
        {
            try
            {
                bool hasItemsAccumulated = false;

                do
                {
                    this.messageProcessorBarrier.WaitOne();

                    do
                    {
                        try
                        {
                            lock (this.messageQueueValue.SyncRoot)
                            {
                                if (this.messageQueueValue.Count > 0)
                                {
                                    this.PostItemAccumulated(this.messageQueueValue.Dequeue());
                                }

                                if (this.messageQueueValue.Count > 0)
                                {
                                    hasItemsAccumulated = true;
                                }
                                else
                                {
                                    hasItemsAccumulated = false;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    } while (hasItemsAccumulated);

                } while (Interlocked.CompareExchange(ref this.messageProcessorThreadAbortRequestValue, 1, 1) == 0);

                // This final drain after the abort flag is seen still delivers anything queued
                // during Dispose, such as its shutdown indication.
                do
                {
                    try
                    {
                        lock (this.messageQueueValue.SyncRoot)
                        {
                            if (this.messageQueueValue.Count > 0)
                            {
                                this.PostItemAccumulated(this.messageQueueValue.Dequeue());
                            }

                            if (this.messageQueueValue.Count > 0)
                            {
                                hasItemsAccumulated = true;
                            }
                            else
                            {
                                hasItemsAccumulated = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                } while (hasItemsAccumulated);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Grows the message buffer by doubling, never past the full message length. A 5000-byte
        /// message starting at 1024 gets 2048, then 4096, then 5000. A null buffer stays null, and
        /// a failed resize also leaves it null, so the message is skipped.
        /// </summary>
        private void EnsureMessageBufferCapacity(int requiredLength)
        {
            if ((this.currentMessageBufferValue == null) || (this.currentMessageBufferValue.Length >= requiredLength))
            {
                return;
            }

            // Computed as long so doubling a large length cannot overflow int.
            long grownLength = Math.Max((long)this.currentMessageBufferValue.Length * 2, requiredLength);

            try
            {
                Array.Resize(ref this.currentMessageBufferValue, (int)Math.Min(grownLength, this.currentMessageLengthValue));
            }
            catch (Exception)
            {
                this.currentMessageBufferValue = null;
            }
        }

        /// <summary>
        /// Only byte arrays are delivered; other queued objects are dropped.
        /// </summary>
        private void PostItemAccumulated(object accumulatedItem)
        {
            try
            {
                if (accumulatedItem != null)
                {
                    if (accumulatedItem is byte[])
                    {
                        this.OnItemAccumulated(this, new ItemAccumulatedEventArgs((byte[])accumulatedItem));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
