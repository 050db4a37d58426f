/*
 * Carries one received message and the client it came from to event handlers, plus a writable
 * ResponseMessage slot that starts as null.
 */
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
    public class MessageReceivedEventArgs
    {
        private MessageClassBase receivedMessageValue = null;
        private MessageClassBase responseMessageValue = null;
        /// <summary>
        /// The client and received message are fixed by the constructor; only the response can
        /// change afterwards.
        /// </summary>
        private ClientClass clientValue = null;

        public MessageReceivedEventArgs(ClientClass client, MessageClassBase receivedMessage)
        {
            this.responseMessageValue = null;

            this.receivedMessageValue = receivedMessage;
            this.clientValue = client;
        }

        public ClientClass Client
        {
            get
            {
                return this.clientValue;
            }
        }

        public MessageClassBase ReceivedMessage
        {
            get
            {
                return this.receivedMessageValue;
            }
        }

        public MessageClassBase ResponseMessage
        {
            get
            {
                return this.responseMessageValue;
            }
            set
            {
                this.responseMessageValue = value;
            }
        }
    }
}
