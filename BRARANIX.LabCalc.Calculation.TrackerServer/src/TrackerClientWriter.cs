using System;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using System.Collections.Generic;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer;
using BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages;
using BRARANIX.LabCalc.TestData.DataModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    /// <summary>
    /// Specific tracker client connection implementation
    /// </summary>
    public  class TrackerClientWriter
    {
        /// <summary>
        /// Current tracker file writer (primy keys client parameters)
        /// </summary>
        private TrackerFile writer = null;
        /// <summary>
        /// Current tracker section
        /// </summary>
        private TrackerSection currentSection = null;
        /// <summary>
        /// Current tracker context
        /// </summary>
        private TrackerContext currentContext = null;
        /// <summary>
        /// Current Ssid
        /// </summary>
        private long currentSsid;

        /// <summary>
        /// Currently handled transaction id 
        /// </summary>
        private long TransactionId;
        /// <summary>
        /// Constructor, create an instance in the context of connected client
        /// Client connected args can be validated with parameters required for serve by this class
        /// </summary>
        /// <param name="e">Client connected arguments</param>
        public TrackerClientWriter(ClientConnectedEventArgs e)
        {
            void raiseExceptionOn(string errorDescription, ClientConnectedEventArgs ev)
            {
                if (!string.IsNullOrEmpty(errorDescription))
                {
                    ev.ErrorDescription = errorDescription;
                    throw new System.Exception(errorDescription);
                }
            }

            ApplicationType supported = 0;

            string errorDescription = string.Empty;
            supported = (ApplicationType)e.Client.ApplicationType;

            if (supported == ApplicationType.Undefined)
            {
                errorDescription = " Not implemented environment " + supported.ToString();
            }
            raiseExceptionOn(errorDescription, e);

            raiseExceptionOn(TrackerFile.OpenOrCreate(e.Client.InstanceName, e.Client.TestName, e.Client.Ssid, out this.writer), e);

            if( this.currentSection == null)
            {
                raiseExceptionOn(writer.CreateSection(supported, e.Client.SessionSeed, out currentSection),e);
            }
            this.currentSsid = e.Client.SessionSeed;
            e.Client.MessageReceived += ClientMessageReceived;
            e.Client.ClientDisconnected += ClientDisconnected;
            //Retrun with File full path etc
            e.TrackerFileLocation = this.writer.FullPathToFile;
            e.HandlerResult = TransactionErrorCode.NoError;
            e.ErrorDescription = null;

            // Accpet the new client to serve, using this specific client as its connection manager
            string messageAccepted = "Created TrackerClientWriter with parameters " +
                $"ApplicationType = {supported.ToString()}, InstanceName = {e.Client.InstanceName}, TestName= {e.Client.TestName}, Ssid{e.Client.Ssid}, " +
                $"Tracker file full path = {this.writer.FullPathToFile}";

            Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Debug, LogLevel.LogLevel2, messageAccepted);


        }
        public long SSID { get { return currentSsid; } private set { } }
        /// <summary>
        /// Assume that session is changed, close tracker file - which might be merged
        /// </summary>
        private void ClientDisconnected()
        {
            /***********************************************************
             * Currently it is assumed that one session means single -
             * file. So in the event of disconnect it is time tp
             * close current file. The current sections are closed
             * and merged.
             **********************************************************/
            string errorDescription = this.writer.Close();
            this.writer.Sections.Clear();

            this.writer.Dispose();
            this.writer = null;
            //return if close operation fails
            if (!string.IsNullOrEmpty(errorDescription))
            {
                Environment.Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.LogLevel2, errorDescription);
            }
        }
        /// <summary>
        /// Dispatch arrived message for writer handling, Currently only MethodInvocation supported
        /// </summary>
        /// <param name="sender">Event hosting initiator</param>
        /// <param name="e">Message received arguments includes the received message itself</param>
        private void ClientMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            //Initialize output variables
            TransactionErrorCode lastError = TransactionErrorCode.NoError;
            string lastErrorMessage = string.Empty;
            List<byte[]> lastOutput = null;

            if (e.ReceivedMessage.MessageType == MessageType.MethodInvocation)
            {
                MethodInvocationRequestMessage received = (MethodInvocationRequestMessage)e.ReceivedMessage;
                this.TransactionId = received.TransactionId;
                switch (received.MethodId)
                {
                    case MethodIndex.Set_FrameContext:
                        {
                            lastError = Framework_SetContext(received.MethodSubId, received.Arguments, out lastOutput, out lastErrorMessage);
                        }
                        break;
                    case MethodIndex.AddMessage:
                        {
                            lastError = AddMessage(received.MethodSubId, received.Arguments, out lastOutput, out lastErrorMessage);
                        }
                        break;
                    case MethodIndex.Framework_AddDependency:
                        {
                            lastError = Framework_AddDependency(received.MethodSubId, received.Arguments, out lastOutput, out lastErrorMessage);
                        }
                        break;
                    case MethodIndex.DumpChannelValues:
                        {
                            lastError = DumpChannelValues(received.MethodSubId, received.Arguments, out lastOutput, out lastErrorMessage);
                        }
                        break;
                }

                //Prepare response for the dispatched request
                if (lastError != TransactionErrorCode.NoError)
                {
                    e.ResponseMessage = new MethodInvocationResponseMessage(lastError, lastErrorMessage);
                }
                else
                {
                    e.ResponseMessage = new MethodInvocationResponseMessage(lastOutput);
                }
            }
        }

        /// <summary>
        /// Global Dispatcher of the AddMessage methos (global Tag tag ands)
        /// </summary>
        /// <param name="subId">Index of the method to be called</param>
        /// <param name="args">A list of input arguments for the specified method - depends on the method</param>
        /// <param name="resultArgs">A list of output parameters of the specified method</param>
        /// <param name="errorDescription">Error description to be returned by the server if execution failed</param>
        /// <returns></returns>
        private TransactionErrorCode AddMessage(int subId, List<byte[]> args, out List<byte[]> resultArgs, out string errorDescription)
        {
            //Initializeer variables
            resultArgs = null;
            errorDescription = null;
            try
            {
                if (currentContext == null && currentSection != null)
                {
                    TrackerContext writtenContext = null;
                    currentSection.CreateContext(ContextType.Undefined, "DummyContextForMergeSections", ContextResult.Undefined, 0, out writtenContext);
                    currentContext = writtenContext;
                }
                // Handle each sub methos at the server side seperately
                switch (subId)
                {
                    case 0:
                        // On sub zero only common parameters are available
                        {
                            //check output parameters norms retruned (none)
                            if (args == null)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with no arguments!", subId);
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            if (args.Count != 4)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with {1} arguments, but it requires 2!", subId, args.Count);
                                resultArgs = null;
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }

                            byte prevTrackerResultCode = 0;
                            byte initTrackerResultCode = args[0][0];
                            string tagAsString = Encoding.UTF8.GetString(args[1]);
                            bool isTagSpecific = Enum.TryParse(tagAsString, out MessageTag tagEnumType);
                            string scopedMessage = Encoding.UTF8.GetString(args[2]);
                            string scopedMessageContextPath = Encoding.UTF8.GetString(args[3]);

                            if (isTagSpecific == false)
                            {
                                return AddMessageSub0(prevTrackerResultCode, initTrackerResultCode, tagAsString, scopedMessage, scopedMessageContextPath, out resultArgs, out errorDescription);

                            }
                            else
                            {
                                return AddMessageSub1(prevTrackerResultCode, initTrackerResultCode, tagEnumType, scopedMessage, scopedMessageContextPath, out resultArgs, out errorDescription);
                            }

                        }
                    default:
                        {
                            errorDescription = string.Format("SubMethodID {0} not implemented at the server", subId);
                            resultArgs = null;
                            return TransactionErrorCode.MethodNotImplemeneted;
                        }
                }
            }
            catch (Exception e)
            {
                errorDescription = "Server side exception on executing AddMessage: " + e.ToString();
                resultArgs = null;
                return TransactionErrorCode.InternalCodeError;
            }
        }


        /// <summary>
        /// string specific AddMessage
        /// </summary>
        /// <param name="prevTrackerResultCode"> TrackerResult code</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="tag">Argument #1 the specific tag as string</param>
        /// <param name="message">>Argument #1 the specific tag message</param>
        /// <param name="messageContextPath">The URI context of this specific message</param>
        /// <returns></returns>
        private TransactionErrorCode AddMessageSub0(byte prevTrackerResultCode, byte initTrackerResultCode, string tag, string message, string messageContextPath, out List<byte[]> resultArgs, out string errorDescription)
        {
            resultArgs = null;
            errorDescription = null;
            // Locate the current message context according to messageContextPath and add the table into this context
            if (messageContextPath != string.Empty)
            {
                IList<TrackerContext> addMessageTo = null;
                currentSection.GetContextSlice(0, currentSection.ContextSize, out addMessageTo);
                foreach (var context in addMessageTo)
                {
                    if (context.ContextUri == messageContextPath)
                    {
                        TrackerContext writtenContext = null;
                        currentSection.CreateContext(context.ContextType, context.ContextUri, context.TrackerContextResult, 0, out writtenContext);
                        if (writtenContext != null)
                        {
                            writtenContext.Add(tag, message, (ContextResult)initTrackerResultCode, TransactionId);
                        }

                        currentSection.CreateContext(currentContext.ContextType, currentContext.ContextUri, currentContext.TrackerContextResult, 0, out writtenContext);
                        break;
                    }
                }
            }
            else // no messageContextPath simply add the messageas is as rgument
            {
                if (currentContext != null)
                {
                    currentContext.Add(tag, message, (ContextResult)initTrackerResultCode, TransactionId);
                }
            }
            return TransactionErrorCode.NoError;
        }
        /// <summary>
        /// MessageTag specific AddMessage
        /// </summary>
        /// <param name="prevTrackerResultCode"> TrackerResult code</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="tag">Argument #1 the tag</param>
        /// <param name="message">Argument #2 the message</param>
        /// <param name="messageContextPath">Context URI of the message</param>
        /// <returns></returns>
        private TransactionErrorCode AddMessageSub1(byte prevTrackerResultCode, byte initTrackerResultCode, MessageTag tag, string message, string messageContextPath, out List<byte[]> resultArgs, out string errorDescription)
        {
            resultArgs = null;
            errorDescription = null;
            if (messageContextPath != string.Empty)
            {
                // Locate the current message context according to messageContextPath and add the table into this context
                IList<TrackerContext> addMessageTo = null;
                currentSection.GetContextSlice(0, currentSection.ContextSize, out addMessageTo);
                foreach (var context in addMessageTo)
                {
                    if (context.ContextUri == messageContextPath)
                    {
                        TrackerContext writtenContext = null;
                        currentSection.CreateContext(context.ContextType, context.ContextUri, context.TrackerContextResult, 0, out writtenContext);
                        if (writtenContext != null)
                        {
                            writtenContext.Add(tag, message, (ContextResult)initTrackerResultCode, TransactionId);
                        }

                        currentSection.CreateContext(currentContext.ContextType, currentContext.ContextUri, currentContext.TrackerContextResult, 0, out writtenContext);
                        break;
                    }
                }
            }
            else // no messageContextPath simply add the messageas is as rgument
            {
                if (currentContext != null)
                {
                    currentContext.Add(tag, message, (ContextResult)initTrackerResultCode, TransactionId);
                }
            }
            return TransactionErrorCode.NoError;
        }
        /// <summary>
        /// Global Dispatcher of Framework_AddDependency methos (global Tag tag ands)
        /// </summary>
        /// <param name="subId">Index of the method to be called</param>
        /// <param name="args">A list of input arguments for the specified method - depends on the method</param>
        /// <param name="resultArgs">A list of output parameters of the specified method</param>
        /// <param name="errorDescription">Error description to be returned by the server if execution failed</param>
        /// <returns></returns>
        private TransactionErrorCode Framework_AddDependency(int subId, List<byte[]> args, out List<byte[]> resultArgs, out string errorDescription)
        {
            //Initializeer variables
            resultArgs = null;
            errorDescription = null;
            try
            {
                if (currentContext == null && currentSection != null)
                {
                    TrackerContext writtenContext = null;
                    currentSection.CreateContext(ContextType.Undefined, "DummyContextForMergeSections", ContextResult.Undefined, 0, out writtenContext);
                    currentContext = writtenContext;

                }
                switch (subId)
                {
                    case 0:
                        // On sub zero only common parameters are available
                        {
                            //check output parameters norms retruned (none)
                            if (args == null)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with no arguments!", subId);
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            if (args.Count < 2)
                            {
                                errorDescription = $"SubMethodID {subId} was invoked with {args.Count} arguments, but it requires 2!";
                                resultArgs = null;
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            byte prevTrackerResultCode = 0;
                            byte initTrackerResultCode = (byte)ContextResult.Ok;
                            string dependencyExpression = Encoding.UTF8.GetString(args[0]);
                            string [] uris = new string[args.Count - 1]; 
                            for (int i = 1; i < args.Count; i++)
                            {
                                string uri = Encoding.UTF8.GetString(args[i]);
                                if (uri.Length > 0)
                                    uris[i - 1] = uri; 
                                else
                                    uris[i - 1] =  string.Empty;
                            }

                            return Framework_AddDependencySub0(prevTrackerResultCode, initTrackerResultCode, dependencyExpression, uris, out resultArgs, out errorDescription);

                        }
                    default:
                        {
                            errorDescription = string.Format("SubMethodID {0} not implemented at the server", subId);
                            resultArgs = null;
                            return TransactionErrorCode.MethodNotImplemeneted;
                        }
                }
            }
            catch (Exception e)
            {
                errorDescription = "Server side exception on executing Framework_AddDependency: " + e.ToString();
                resultArgs = null;
                return TransactionErrorCode.InternalCodeError;
            }
        }

        /// <param name="prevTrackerResultCode"> TrackerResult code</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="dependencyExpression">The expression defininf this dependency</param>
        /// <param name="uris">List of blocking signals</param>
        /// <param name="resultArgs">A list of output parameters of the specified method</param>
        /// <param name="errorDescription">Error description to be returned by the server if execution failed</param>
        /// <returns></returns>
        private TransactionErrorCode Framework_AddDependencySub0(byte prevTrackerResultCode, byte initTrackerResultCode, string dependencyExpression, string [] uris, out List<byte[]> resultArgs, out string errorDescription)
        {
            //Initializeer variables
            resultArgs = null;
            errorDescription = null;

            IList<TrackerContext> addDependencyTo = null;
            currentSection.GetContextSlice(0, currentSection.ContextSize, out addDependencyTo);

            if (currentContext !=null)
            {
                foreach (var uri in uris)
                {
                    if (uri == string.Empty)
                    {
                        string[] uriArray = { uri };
                        currentContext.Add(dependencyExpression, (ContextResult)initTrackerResultCode, TransactionId, uriArray);
                    }
                    foreach (var context in addDependencyTo)
                    {
                        if (context.ContextUri == uri)
                        {
                            string[] uriArray = { uri };
                            currentContext.Add(dependencyExpression, (ContextResult)initTrackerResultCode, TransactionId, uriArray);
                        }
                    }
                }
            }
            
            return TransactionErrorCode.NoError;
        }

        ///Handle server side methods for Framework_SetContext
        /// <summary>
        /// Global Dispatcher of Set_FrameContext methos (global Tag tag ands)
        /// </summary>
        /// <param name="subId">Index of the method to be called</param>
        /// <param name="args">A list of input arguments for the specified method - depends on the method</param>
        /// <param name="resultArgs">A list of output parameters of the specified method</param>
        /// <param name="errorDescription">Error description to be returned by the server if execution failed</param>
        /// <returns></returns>
        private TransactionErrorCode Framework_SetContext(int  subId, List<byte[]> args, out List<byte[]> resultArgs, out string errorDescription)
        {
            //Initializeer variables
            resultArgs = null;
            errorDescription = null;
            try
            {

                switch (subId)
                {
                    case 0:
                        // On sub zero only the common parameters are available
                        {

                            //check output parameters norms retruned (none)
                            if (args == null)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with no arguments!", subId);
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            if (args.Count != 4)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with {1} arguments, but it requires 3!", subId, args.Count);
                                resultArgs = null;
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }

                            byte prevTrackerResultCode = args[0][0];
                            byte initTrackerResultCode = args[1][0];
                            string contextAsamPath = Encoding.UTF8.GetString(args[2]);
                            ContextType contextType = (ContextType)(BitConverter.ToUInt16(args[3], 0));

                            return Framework_SetContextSub0(prevTrackerResultCode, initTrackerResultCode, contextAsamPath, contextType, out resultArgs, out errorDescription);

                        }
                    default:
                        {
                            errorDescription = string.Format("SubMethodID {0} not implemented at the server", subId);
                            resultArgs = null;
                            return TransactionErrorCode.MethodNotImplemeneted;
                        }
                }

            }
            catch (Exception e)
            {
                errorDescription = "Server side exception on executing Set_FrameContext: " + e.ToString();
                resultArgs = null;
                return TransactionErrorCode.InternalCodeError;
            }
        }

        /// <summary>
        /// Server side method executed by network invocation
        /// </summary>
        /// <param name="prevTrackerResultCode"> TrackerResult code</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="contextAsamPath">Path of the context to be created</param>
        /// <param name="contextType">Type of the context to be created</param>
        /// <param name="resultArgs">Output arguments list</param>
        /// <param name="errorDescription">Server error description in case of of error</param>
        /// <returns></returns>
        private TransactionErrorCode Framework_SetContextSub0(byte prevTrackerResultCode, byte initTrackerResultCode, string contextAsamPath, ContextType contextType, out List<byte[]> resultArgs, out string errorDescription)
        {
            resultArgs = null;
            errorDescription = null;
            if (this.writer.Sections.Count > 0)
            {
                // Start a new context, the parent context is one before the last one
                var previousSection = this.writer.Sections[this.writer.Sections.Count - 1];
                TrackerContext writtenContext = null;
                currentSection.CreateContext(contextType, contextAsamPath, (ContextResult)initTrackerResultCode, previousSection.ContextSize+1, out writtenContext);
                currentContext = writtenContext;
            }
            return TransactionErrorCode.NoError;
        }
        /// <summary>
        /// Global Dispatcher of DumpChannelValues methos (global Tag tag ands)
        /// </summary>
        /// <param name="subId">Index of the method to be called</param>
        /// <param name="args">A list of input arguments for the specified method - depends on the method</param>
        /// <param name="resultArgs">A list of output parameters of the specified method</param>
        /// <param name="errorDescription">Error description to be returned by the server</param>
        /// <returns></returns>
        private TransactionErrorCode DumpChannelValues(int  subId, List<byte[]> args, out List<byte[]> resultArgs, out string errorDescription)
        {
            //Initializeer variables
            resultArgs = null;
            errorDescription = null;
            try
            {
                if (currentContext == null && currentSection != null)
                {
                    TrackerContext writtenContext = null;
                    currentSection.CreateContext(ContextType.Undefined, "DummyContextForMergeSections", ContextResult.Undefined, 0, out writtenContext);
                    currentContext = writtenContext;

                }
                switch (subId)
                {
                    case 0:
                        // On sub zero only the common parameters are available
                        {
                            //check output parameters norms retruned (none)
                            if (args == null)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with no arguments!", subId);
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            if (args.Count < 8)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with {1} arguments, but it requires 3!", subId, args.Count);
                                resultArgs = null;
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }

                            byte initTrackerResultCode = args[0][0];
                            int faultyIndex = BitConverter.ToInt32(args[1], 0);
                            int numOfNeighbors = BitConverter.ToInt32(args[2], 0);
                            string message = Encoding.UTF8.GetString(args[3]);
                            string channelName = Encoding.UTF8.GetString(args[4]);
                            string unit = Encoding.UTF8.GetString(args[5]);
                            string dataType = Encoding.UTF8.GetString(args[6]);
                            string description = Encoding.UTF8.GetString(args[7]);
                           
                            Enum.TryParse(dataType, out DataType sampleType);
                           
                            //Reconstrcut the vector and insert it into a new channel here
                          
                            VectorBase argumentVector = ConvertListByteToVector(8, dataType, args);
                            //Make sure that if DataType is ""
                            if (string.IsNullOrEmpty(dataType))
                            {
                                sampleType = DataType.Null;
                            }

                            Channel channelClone = new Channel("Unit");
                            channelClone.Name = channelName;
                            channelClone.Unit = unit;
                            channelClone.DataType = sampleType;
                            channelClone.Description = description;
                            channelClone.Vector = argumentVector;

                            return DumpChannelValuesSub0(channelClone, faultyIndex, numOfNeighbors, message, initTrackerResultCode, out resultArgs, out errorDescription);

                        }
                    case 1:
                        // On sub one the common parameters are available
                        {
                            //check output parameters norms retruned (none)
                            if (args == null)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with no arguments!", subId);
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }
                            if (args.Count < 8)
                            {
                                errorDescription = string.Format("SubMethodID {0} was invoked with {1} arguments, but it requires 3!", subId, args.Count);
                                resultArgs = null;
                                return TransactionErrorCode.NumOfArgsNotValid;
                            }

                            byte initTrackerResultCode = args[0][0];
                            int start = BitConverter.ToInt32(args[1], 0);
                            int lenght = BitConverter.ToInt32(args[2], 0);
                            string message = Encoding.UTF8.GetString(args[3]);
                            string channelName = Encoding.UTF8.GetString(args[4]);
                            string unit = Encoding.UTF8.GetString(args[5]);
                            string dataType = Encoding.UTF8.GetString(args[6]);
                            string description = Encoding.UTF8.GetString(args[7]);

                            Enum.TryParse(dataType, out DataType sampleType);

                            //Reconstrcut the vector and insert it into a new channel here

                            VectorBase argumentVector = ConvertListByteToVector(8, dataType, args);
                            //Make sure that if DataType is ""
                            if (string.IsNullOrEmpty(dataType))
                            {
                                sampleType = DataType.Null;
                            }

                            Channel channelClone = new Channel("Unit");
                            channelClone.Name = channelName;
                            channelClone.Unit = unit;
                            channelClone.DataType = sampleType;
                            channelClone.Description = description;
                            channelClone.Vector = argumentVector;

                            return DumpChannelValuesSub1(channelClone, start, lenght, message, initTrackerResultCode, out resultArgs, out errorDescription);


                        }
                    default:
                        {
                            errorDescription = string.Format("SubMethodID {0} not implemented at the server", subId);
                            resultArgs = null;
                            return TransactionErrorCode.MethodNotImplemeneted;
                        }
                }
            }
            catch (Exception e)
            {
                errorDescription = "Server side exception on executing DumpChannelValues: " + e.ToString();
                resultArgs = null;
                return TransactionErrorCode.InternalCodeError;
            }
            
        }


        /// <summary>
        /// Server side method executed by network invocation
        /// </summary>
        /// <param name="channel">The channel object and its vector</param>
        ///<param name="faultyIndex"> faulty index on the vector </param>
        ///<param name="numOfNeighbors">neighbors limit - on the vector </param>
        ///<param name="message">Message corrosponduing with index</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="resultArgs">Output arguments list</param>
        /// <param name="errorDescription">Server error description in case of of error</param>
        /// <returns></returns>
        private TransactionErrorCode DumpChannelValuesSub0(Channel channel, int faultyIndex, int numOfNeighbors, string message, byte initTrackerResultCode, out List<byte[]> resultArgs, out string errorDescription)
        {
            resultArgs = null;
            errorDescription = null;
            if (currentContext != null)
            {
                currentContext.AddError(channel, faultyIndex, numOfNeighbors, message, (ContextResult)initTrackerResultCode, TransactionId);
            }
            return TransactionErrorCode.NoError;
        }

        /// <summary>
        /// Server side method executed by network invocation
        /// </summary>
        /// <param name="channel">The channel object and its vector</param>
        ///<param name="start"> faulty index on the vector </param>
        ///<param name="lenght">number if items - on the vector </param>
        ///<param name="message">Message for this Channel element</param>
        /// <param name="initTrackerResultCode"> TrackerResult code</param>
        /// <param name="resultArgs">Output arguments list</param>
        /// <param name="errorDescription">Server error description in case of of error</param>
        /// <returns></returns>
        private TransactionErrorCode DumpChannelValuesSub1(Channel channel, int start, int lenght, string message, byte initTrackerResultCode, out List<byte[]> resultArgs, out string errorDescription)
        {
            resultArgs = null;
            errorDescription = null;
            if (currentContext !=null)
            {
                currentContext.Add(channel, start, lenght, message, (ContextResult)initTrackerResultCode, TransactionId);
            }

            return TransactionErrorCode.NoError;
        }


        /// <summary>
        /// Get the vector from thre given args list according to the given dataType
        /// </summary>
        /// <param name="start">Index of the argument holding the vector values</param>
        /// <param name="dataType">The data describing the vector including SampleType and length</param>
        /// <param name="args">The input list arguemntsx</param>
        /// <returns>The reconstructed vector, or null</returns>
        VectorBase ConvertListByteToVector(int start, string dataType, List<byte[]> args)
        {
            VectorBase argumentVector = null;
            if (string.IsNullOrEmpty(dataType))
            {
                return argumentVector;
            }
            //Parse the vector 
            DataType sampleType = DataType.Null;
            Enum.TryParse(dataType, out sampleType);
            try
            {
                byte[] valuesAsByteArray = args[start];
                if (valuesAsByteArray == null || valuesAsByteArray.Length == 0)
                {
                    return argumentVector;
                }
                using (MemoryStream memStream = new MemoryStream(valuesAsByteArray))
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    binFormatter.Binder = new VectorTypeBinder();
                    System.Array arg = ((System.Array)binFormatter.Deserialize(memStream));
                    if (arg != null)
                    {
                        argumentVector = Channel.CreateVector(arg);
                    }
                }
                return argumentVector;
            }
            catch
            {

            }
            return argumentVector;
        }

        /// <summary>
        /// Restricts deserialized vector data to arrays of simple framework value types
        /// </summary>
        private sealed class VectorTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (assemblyName == null || !assemblyName.StartsWith("mscorlib", StringComparison.Ordinal))
                {
                    throw new SerializationException("Type not allowed in a channel vector: " + typeName);
                }
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type elementType = type;
                while (elementType != null && elementType.IsArray)
                {
                    elementType = elementType.GetElementType();
                }
                if (elementType != null)
                {
                    elementType = Nullable.GetUnderlyingType(elementType) ?? elementType;
                }
                if (elementType == null || !(elementType.IsPrimitive || elementType == typeof(string) || elementType == typeof(decimal)
                    || elementType == typeof(DateTime) || elementType == typeof(TimeSpan)))
                {
                    throw new SerializationException("Type not allowed in a channel vector: " + typeName);
                }
                return type;
            }
        }
    }
}
