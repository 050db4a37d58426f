/*
 * Carries a client to ClientInitialized handlers and brings back their decision: HandlerResult, an
 * optional TrackerFileLocation for the accepting response and an ErrorDescription for a refusal.
 * HandlerResult starts as ConnectionRequest_HandlerNotAvailable, so a request with no handler, or
 * one whose handler sets nothing, is refused.
 */
using System;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer
{
    public class ClientConnectedEventArgs :EventArgs
    {
        ClientClass clientValue;
        string trackerFileLocationValue;
        string errorDescriptionValue;

        public ClientConnectedEventArgs(ClientClass client)
        {
            clientValue = client;
            // ClientClass accepts a registration only when HandlerResult is exactly NoError, so a
            // handler must set it explicitly to accept.
            HandlerResult = TransactionErrorCode.ConnectionRequest_HandlerNotAvailable;
            trackerFileLocationValue = string.Empty;
            errorDescriptionValue = string.Empty;
        }

        public ClientClass Client
        {
            get { return clientValue; }
        }

        public string TrackerFileLocation
        {
            get
            {
                // A handler that assigns null still yields an empty string here, and
                // ErrorDescription behaves the same way.
                if (string.IsNullOrEmpty(trackerFileLocationValue)) return string.Empty;
                return trackerFileLocationValue;
            }
            set { trackerFileLocationValue = value; }
        }

        public TransactionErrorCode HandlerResult
        {
            get;
            set;
        }

        public string ErrorDescription
        {
            get
            {
                if (string.IsNullOrEmpty(errorDescriptionValue)) return string.Empty;
                return errorDescriptionValue;
            }
            set { errorDescriptionValue = value; }
        }
    }
}
