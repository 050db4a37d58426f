#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Net.Sockets;

#endregion

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the response indication message to the client. It contains all the requested arguments of the reply
  /// of the method invocation that was requested from the server by the client.
  /// 
  /// The arguments list may contain up to 255 items, if none are set, an empty list is generated. A negative response
  /// carries an error description instead of arguments.
  /// </summary>
  public class MethodInvocationResponseMessage : MessageClassBase
  {
    #region Variables
    /// <summary>
    /// This error code, enumerated by TransactionErrorCode is set for indication of the transport level condition.
    /// </summary>
    private TransactionErrorCode errorCodeValue;

    /// <summary>
    /// This information about the event is used during indication of a negative response condition. If no error detail
    /// is available, the variable may be empty (NULL).
    /// </summary>
    private string errorDescriptionValue;

    /// <summary>
    /// This is the list of arguments provided when invoking methods
    /// </summary>
    private List<byte[]> argumentsValue;
    #endregion



    /// <summary>
    /// This is the constructor of the class for a message to parse from a single message complete and byte array format.
    /// </summary>
    /// <param name="messageContent">This is the one complete TCP message as received from the TCP layer</param>
    /// <exception cref="ArgumentNullException">
    /// This exception is thrown if the given message is null.
    /// </exception>
    /// <exception cref="MessageParserException">
    /// This exception is thrown if the message content is garbled.
    /// </exception>
    public MethodInvocationResponseMessage(byte[] messageContent) : this()
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      // 8 covers preamble, type, 16-bit error code and one more byte: the argument count on
      // success, or the start of the description.
      if (messageContent.Length < 8)
      {
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content must be at least 8 Bytes!");
      }

      if (messageContent[4] != (byte)MessageType)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserCalledWithWrongMessage,
          string.Format("The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}"
          , messageContent[4], (byte)MessageType));
      }

      int messageContentIndex = 5;
      // Get the error code from the stream
      UInt16 errorCodeUint16 = BitConverter.ToUInt16(messageContent, messageContentIndex);
      messageContentIndex += 2;
      // Unknown codes become Undefined rather than failing, so the message still reads as
      // negative.
      if (!Enum.IsDefined(typeof(TransactionErrorCode), errorCodeUint16))
      {
        // Unknown/undefined error, convert it to Undefined
        this.errorCodeValue = TransactionErrorCode.Undefined;
      }
      else
      {
        this.errorCodeValue = (TransactionErrorCode)errorCodeUint16;
      }

      // Get the number of arguments
      byte numberOfArguments;
      int parsedLength;
      byte[] argumentValue;

      // Zero is NoError; only a positive reply carries arguments.
      if (errorCodeValue == 0)
      {
        // Get the argument number from the stream, see if the length makes sense
        numberOfArguments = messageContent[messageContentIndex];
        messageContentIndex++;

        // Check that remaining length is high enough
        if (messageContent.Length < 8 + numberOfArguments * 4)
        {
          throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, string.Format("The message content for a positive response must be at least {0} Bytes!", 8 + numberOfArguments * 4));
        }

        // Get the arguments. 4 byte for the length already checked
        argumentsValue = new List<byte[]>();
        for (int i = 0; i < numberOfArguments; i++)
        {
          // Try to get the method argument from the message
          parsedLength = Utilities.Converters.MessageObjectToByteArray(messageContent, messageContentIndex, out argumentValue);
          messageContentIndex += parsedLength;

          // A failed argument parse is reported as invalid parameters, not as a decoding error.
          if (parsedLength == 0 || argumentValue == null)
          {
            throw new MessageParserException(TransactionErrorCode.RemoteControlParametersInvalid,
              string.Format("Failed to parse the method response argument {0}/{1}!", i + 1, numberOfArguments));
          }

          // Add to the list of method call arguments
          argumentsValue.Add(argumentValue);
        }

        errorDescriptionValue = string.Empty;
      }
      else
      {
        // Do nothing if remaining content isn't sufficient
        if (messageContent.Length < 11)
        {
          throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content for a negative response must be at least 11 Bytes!");
        }

        parsedLength = 0;
        // Decode the ErrorDescription
        parsedLength = Utilities.Converters.MessageStringToString(
            messageContent, messageContentIndex, out errorDescriptionValue);
        messageContentIndex += parsedLength;
        if (parsedLength <= 0)
        {
          throw new MessageParserException(TransactionErrorCode.MessageParserHandshakeStringDecoding, "Failed to decode the ErrorDescription!");
        }

        if (String.IsNullOrEmpty(errorDescriptionValue))
        {
          errorDescriptionValue = string.Empty;
        }

        // Mark the arguments array as undefined.
        this.argumentsValue = null;
      }
    }

    /// <summary>
    /// This constructor prepares a positive response message instance.
    /// </summary>
    /// <param name="arguments">
    /// This is the list of arguments that should be attached to the message. The list may be null which is automatically
    /// resolved into an empty list of arguments.
    /// </param>
    public MethodInvocationResponseMessage(List<byte[]> arguments) : this()
    {
      // Default error code is no error for positive response
      errorCodeValue = TransactionErrorCode.NoError;
      // Default to no definition of an error description string
      errorDescriptionValue = string.Empty;

      if (arguments == null)
      {
        argumentsValue = new List<byte[]>();
      }
      else
      {
        // The caller's list is kept by reference, so later changes to it show up in the serialized
        // message.
        argumentsValue = arguments;
      }
    }

    /// <summary>
    /// This constructor prepares a negative response message instance.
    /// </summary>
    /// <param name="error">
    /// This is the error code of the negative response.
    /// </param>
    /// <param name="errorDescription">
    /// This error description holds further information of the reason/cause for the error indication.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// This exception is thrown if the error is NoError.
    /// </exception>
    public MethodInvocationResponseMessage(TransactionErrorCode error, string errorDescription) : this()
    {
      // Set before the error check; if the constructor throws, this instance is never returned
      // anyway.
      this.argumentsValue = null;

      if (error == 0)
      {
        throw new ArgumentOutOfRangeException(nameof(error), "The negative response constructor can't be used for a positive response! The error must not be NoError!");
      }

      this.errorCodeValue = error;

      if (String.IsNullOrEmpty(errorDescription))
      {
        this.errorDescriptionValue = string.Empty;
      }
      else
      {
        this.errorDescriptionValue = errorDescription;
      }

    }


    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private MethodInvocationResponseMessage()
    {
      this.errorCodeValue = TransactionErrorCode.NoError;
      this.errorDescriptionValue = string.Empty;
      this.argumentsValue = null;
    }
    #endregion



    #region Properties
    /// <summary>
    /// This flag indicates if this response is a positive response to the method invocation.
    /// </summary>
    public bool IsPositiveResponse
    {
      get
      {
        return ErrorCode == TransactionErrorCode.NoError;
      }
    }

    /// <summary>
    /// This property returns the error code
    /// </summary>
    public TransactionErrorCode ErrorCode
    {
      get
      {
        return this.errorCodeValue;
      }
    }

    /// <summary>
    /// This property provides access to the error description string of the received event.
    /// </summary>
    public string ErrorDescription
    {
      get
      {
        // A positive reply always reports an empty description, whatever is stored.
        if (this.errorCodeValue == 0)
        {
          // Return an empty string in error free case
          return string.Empty;
        }

        // Check the stored value
        if (String.IsNullOrEmpty(errorDescriptionValue))
        {
          return string.Empty;
        }
        else
        {
          return errorDescriptionValue;
        }
      }
    }

    /// <summary>
    /// This property returns the list of binary slim formatted arguments for (remote control method) invocation.
    /// </summary>
    public List<byte[]> Arguments
    {
      get
      {
        // Created on first read, so Arguments never returns null, even for a negative reply.
        if (argumentsValue == null)
        {
          argumentsValue = new List<byte[]>();
        }
        return argumentsValue;
      }
    }
    #endregion

    #region IMessage implementation
    /// <summary>
    /// This property returns the message type. It serves as an indication of the type (and thereby the content) of the
    /// message.
    /// </summary>
    public override MessageType MessageType
    {
      get
      {
        // The response shares MethodInvocation with the request, so which parser applies must come
        // from the direction of the connection, not from the type byte.
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.MethodInvocation;
      }
    }

    /// <summary>
    /// Call this method to convert the message instance into a message byte array to send over TCP.
    /// </summary>
    /// <returns>The message converted into a byte array to send over the TCP connection. 
    /// Returns (null) in error case.</returns>
    public override byte[] ToTcpMessage()
    {
      byte[] messageByteArray;

      try
      {
        // The field itself is filled in, so serializing changes the instance.
        if (argumentsValue == null)
        {
          argumentsValue = new List<byte[]>();
        }

        // We can only transmit 255 arguments due to the Byte sized number of arguments
        if (argumentsValue.Count > 255)
        {
          return null;
        }

        int messageByteArrayIndex;
        if (IsPositiveResponse)
        {
          // Same sizing rule as the request: 4 bytes of prefix per argument plus its data.
          int combinedArgumentSize = 0;
          foreach (byte[] arg in argumentsValue)
          {
            combinedArgumentSize += 4 + arg.Length;
          }

          // 7 + 1 for positive response is "argcnt"
          messageByteArray = new byte[8 + combinedArgumentSize];
          // Start to write the arguments array at byte index 7 + 1 for a positive response
          messageByteArrayIndex = 7;

          // One Byte which is the argument count
          messageByteArray[messageByteArrayIndex] = (Byte)(argumentsValue.Count);
          messageByteArrayIndex++;

          foreach (byte[] arg in argumentsValue)
          {
            // The first 4 bytes of an argument of slim are the length of the whole argument Byte array as 32 bit unsigned number slim
            Array.Copy(BitConverter.GetBytes((UInt32)arg.Length), 0, messageByteArray, messageByteArrayIndex, 4);
            messageByteArrayIndex += 4;

            // Add the byte[] call argument to the byte[] list to transmit
            Array.Copy(arg, 0, messageByteArray, messageByteArrayIndex, arg.Length);
            messageByteArrayIndex += arg.Length;
          }
        }
        else
        {
          // Get the encoded error description string
          byte[] errorDescriptionStringBytes = Utilities.Converters.StringToMessageString(errorDescriptionValue);
          if (errorDescriptionStringBytes == null)
          {
            return null;
          }

          // 7 Byte header plus the error description for a negative response
          messageByteArray = new byte[7 + errorDescriptionStringBytes.Length];
          messageByteArrayIndex = 7;

          // Append the error description to the 7 Byte header/preamble
          Array.Copy(errorDescriptionStringBytes, 0, messageByteArray, messageByteArrayIndex, errorDescriptionStringBytes.Length);
          messageByteArrayIndex += errorDescriptionStringBytes.Length;
        }

        // The index must end exactly at the array length; otherwise null is returned.
        if (messageByteArrayIndex != messageByteArray.Length)
        {
          return null;
        }

        // Type and error code are written after the payload into bytes 4 to 6, which both branches
        // leave free.
        messageByteArray[4] = (byte)(this.MessageType);

        // Add the error code
        Array.Copy(BitConverter.GetBytes((UInt16)errorCodeValue), 0, messageByteArray, 5, 2);

        // Create length preamble
        if (!Utilities.Converters.WriteLengthPreamble(messageByteArray))
        {
          return null;
        }

        return messageByteArray;
      }
      catch (Exception)
      {
        return null;
      }
    }
    #endregion
  }
}
