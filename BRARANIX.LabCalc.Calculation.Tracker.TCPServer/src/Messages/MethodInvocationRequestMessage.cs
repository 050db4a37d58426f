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
  /// This class is the representation of a method invocation request. It is used to invoke a remote control method
  /// with the given method ID, sub ID and arguments.
  /// </summary>
  public class MethodInvocationRequestMessage : MessageClassBase
  {
    #region Variables
    /// <summary>
    /// The 64-bit transaction ID is used to identify the response to this request with one on the client side.
    /// </summary>
    private Int64 transactionIdValue;

    /// <summary>
    /// This is the enumerated number of the method to use, that either identifies a custom defined method of the
    /// remote control protocol, or one of the enumerated defaults numbers that are defined.
    /// </summary>
    private MethodIndex methodIdValue;

    /// <summary>
    /// This is the sub-ID to the enum defines the zero indexed catalog member of the selected method.
    /// </summary>
    private UInt16 methodSubIdValue;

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
    public MethodInvocationRequestMessage(byte[] messageContent) : this()
    {
      if (messageContent == null)
      {
        throw new ArgumentNullException(nameof(messageContent));
      }

      // 18 is the fixed header: 4 preamble + 1 type + 8 transaction ID + 2 method ID + 2 sub ID +
      // 1 argument count.
      if (messageContent.Length < 18)
      {
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, "The message content must be at least 18 Bytes!");
      }

      if (messageContent[4] != (byte)MessageType)
      {
        throw new MessageParserException(TransactionErrorCode.MessageParserCalledWithWrongMessage,
          string.Format(
              "The message type of 0x{0:X} doesn't fit this parser expectation of type: 0x{1:X}"
              , messageContent[4], (byte)MessageType));
      }

      // Fields follow the type byte in order: transaction ID (bytes 5 to 12), method ID (13 to
      // 14), sub ID (15 to 16), argument count (17).
      int messageContentIndex = 5;

      // Initialize the transaction ID value
      transactionIdValue = BitConverter.ToInt64(messageContent, messageContentIndex);
      messageContentIndex += 8;

      // Get the enumerated number
      UInt16 methodNumber = BitConverter.ToUInt16(messageContent, messageContentIndex);
      messageContentIndex += 2;

      // Check if the request number is defined
      if (!Enum.IsDefined(typeof(MethodIndex), methodNumber))
      {
        // Undefined method, react with not implemented error
        throw new MessageParserException(TransactionErrorCode.RemoteControlNotImplemented, "The MethodID isn't defined at the server!");
      }

      // Read the method id as enum
      methodIdValue = (MethodIndex)methodNumber;

      // Undefined means, that there a message was mis-aligned
      if (methodIdValue == MethodIndex.Undefined)
      {
        // Undefined is a member of the enum and so passes the IsDefined check; it is rejected
        // separately here.
        throw new MessageParserException(TransactionErrorCode.RemoteControlNotImplemented, "The MethodID must not be Undefined!");
      }

      // Get the sub id in the remaining 2 bytes of the parameter
      methodSubIdValue = BitConverter.ToUInt16(messageContent, messageContentIndex);
      messageContentIndex += 2;

      // Check the number of method arguments
      byte numberOfArgs = messageContent[messageContentIndex];
      messageContentIndex++;

      // Do not proceed if the message doesn't even fit the required Byte stream for the indicated arguments
      if (messageContent.Length < 18 + numberOfArgs * 4)
      {
        // numberOfArgs is a byte, so the needed size is at most 18 + 255 * 4 = 1038 and can't
        // overflow.
        throw new MessageParserException(TransactionErrorCode.MessageContentTooShort, String.Format("The message content must be at least {0} Bytes!", 18 + numberOfArgs * 4));
      }

      // Initialize the new potential list of arguments (passed with binary slim API)
      this.argumentsValue = new List<byte[]>();

      // Read out each and every argument
      {
        int parsedByteLength;

        for (int i = 0; i < numberOfArgs; i++)
        {
          // Holding byte array variable for new argument element
          byte[] currentArgument;

          // Try to get the method argument from the message
          parsedByteLength =
              Utilities.Converters.MessageObjectToByteArray(messageContent, messageContentIndex, out currentArgument);

          // Increment the index for the next evaluation
          messageContentIndex += parsedByteLength;

          // A length of zero or a null output marks a failed parse; the index has already moved,
          // but the throw follows before it is used.
          if (parsedByteLength == 0 || currentArgument == null)
          {
            throw new MessageParserException(TransactionErrorCode.RemoteControlParametersInvalid, string.Format("Failed to parse the method argument {0}/{1}!", i + 1, numberOfArgs));
          }

          // Add the read byte element to the list of arguments
          argumentsValue.Add(currentArgument);
        }
      }
    }

    /// <summary>
    /// This constructor prepares a new message instance for the given method ID and sub ID.
    /// </summary>
    /// <param name="transactionId">
    /// The transaction ID is used to identify this invocation request with the invocation reply.
    /// </param>
    /// <param name="methodId">
    /// This is the method ID holding the enumerated identified the desired method to invoke from the controlled 
    /// device.
    /// </param>
    /// <param name="methodSubId">
    /// This is the method Sub ID holding the request of a particular item in the list of the members that are
    /// defined for the method invoked.
    /// </param>
    /// <param name="arguments">
    /// This is the list of arguments that is used for invoking the method. They are encoded in binary slim format.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// This exception is thrown if the enumerated method ID is Undefined.
    /// </exception>
    public MethodInvocationRequestMessage(Int64 transactionId, MethodIndex methodId, UInt16 methodSubId, List<byte[]> arguments) : this()
    {
      transactionIdValue = transactionId;

      if (methodId == MethodIndex.Undefined)
      {
        throw new ArgumentOutOfRangeException(nameof(methodId), "The enumerated method ID must not be Undefined!");
      }
      methodIdValue = methodId;

      methodSubIdValue = methodSubId;

      // A null list becomes an empty one; a list passed in is stored by reference, not copied.
      if (arguments == null)
      {
        argumentsValue = new List<byte[]>();
      }
      else
      {
        argumentsValue = arguments;
      }
    }
    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private MethodInvocationRequestMessage()
    {
      // Int64.MinValue acts as a placeholder; both public constructors overwrite it.
      transactionIdValue = Int64.MinValue;
      methodIdValue = MethodIndex.Undefined;
      methodSubIdValue = 0;

      argumentsValue = null;
    }
    #endregion
    #region Properties

    /// <summary>
    /// This property provides access to the transaction ID of this message.
    /// </summary>
    public Int64 TransactionId
    {
      get
      {
        return transactionIdValue;
      }
    }

    /// <summary>
    /// This property provides access to the enumerated method ID that is used by the remote control method
    /// invocation.
    /// </summary>
    public MethodIndex MethodId
    {
      get
      {
        return methodIdValue;
      }
    }

    /// <summary>
    /// This property provides read only access to the enumerated method SubID number that is used by the
    /// remote control method invocation.
    /// </summary>
    public UInt16 MethodSubId
    {
      get
      {
        return methodSubIdValue;
      }
    }

    /// <summary>
    /// This property returns the list of binary slim formatted arguments for (remote control method) invocation.
    /// </summary>
    public List<byte[]> Arguments
    {
      get
      {
        // Created on first read, so callers never get null, even after the private constructor.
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
      try
      {
        int combinedArgumentSize;
        byte[] argumentsByteArray;

        // Handle empty argument lists
        if (argumentsValue == null)
        {
          argumentsValue = new List<byte[]>();
        }

        // We can only transmit 255 arguments due to the Byte sized number of arguments
        if (argumentsValue.Count > 255)
        {
          return null;
        }

        // Claim sufficient space to hold all arguments to transmit
        {
          combinedArgumentSize = 0;
          foreach (byte[] arg in argumentsValue)
          {
            // Each argument takes 4 prefix bytes plus its data, e.g. arguments of 3 and 5 bytes
            // sum to 16.
            combinedArgumentSize += (4 + arg.Length);
          }
        }

        // The message content is fix 18 Bytes plus the size of the arguments
        argumentsByteArray = new byte[18 + combinedArgumentSize];
        // Start to write the message type at byte index 4
        int argumentsByteArrayIndex = 4;

        argumentsByteArray[argumentsByteArrayIndex] = (byte)(this.MessageType);
        argumentsByteArrayIndex++;

        // Add the transaction ID value
        Array.Copy(BitConverter.GetBytes(transactionIdValue), 0, argumentsByteArray, argumentsByteArrayIndex, 8);
        argumentsByteArrayIndex += 8;

        // Add the enumerated method number
        Array.Copy(BitConverter.GetBytes((UInt16)methodIdValue), 0, argumentsByteArray, argumentsByteArrayIndex, 2);
        argumentsByteArrayIndex += 2;

        // Add the method sub id
        Array.Copy(BitConverter.GetBytes(methodSubIdValue), 0, argumentsByteArray, argumentsByteArrayIndex, 2);
        argumentsByteArrayIndex += 2;

        // Add the number of arguments
        argumentsByteArray[argumentsByteArrayIndex] = (byte)(argumentsValue.Count);
        argumentsByteArrayIndex++;

        foreach (byte[] arg in argumentsValue)
        {
          // The first 4 bytes of an argument of slim are the length of the whole argument Byte array as 32 bit unsigned number slim
          Array.Copy(BitConverter.GetBytes((UInt32)arg.Length), 0, argumentsByteArray, argumentsByteArrayIndex, 4);
          argumentsByteArrayIndex += 4;

          // Add the byte[] call argument to the byte[] list to transmit
          Array.Copy(arg, 0, argumentsByteArray, argumentsByteArrayIndex, arg.Length);
          argumentsByteArrayIndex += arg.Length;
        }

        // Create length preamble
        if (!Utilities.Converters.WriteLengthPreamble(argumentsByteArray))
        {
          return null;
        }

        return argumentsByteArray;
      }
      catch (Exception)
      {
        return null;
      }
    }
    #endregion
  }
}
