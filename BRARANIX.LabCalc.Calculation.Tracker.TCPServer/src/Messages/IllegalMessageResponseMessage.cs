#region Using directives
using System;
using System.Text;

using System.Net.Sockets;

#endregion
namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages
{
  /// <summary>
  /// This class is the response to an illegal request of the client. It enables the client to identify the issue
  /// existing in connection to one message it handed down with the socket.
  /// 
  /// In such case it is processed as a negative response without further notice.
  /// </summary>
  public class IllegalMessageResponseMessage : MessageClassBase
  {
    #region Variables
    /// <summary>
    /// This variable holds the illegal message type, that triggered this response
    /// </summary>
    private byte illegalMessageTypeValue;

    #endregion

    /// <summary>
    /// Constructor of the class IllegalMessageResponseMessage
    /// </summary>
    /// <param name="illegalMessageType">The illegal message type of the message that was responded to</param>
    public IllegalMessageResponseMessage(byte illegalMessageType) : this()
    {
      // Any byte is accepted, including values that are not MessageType members, since the point
      // is to echo back what was illegal.
      this.illegalMessageTypeValue = illegalMessageType;
    }

    #region Private constructor
    /// <summary>
    /// This is the private default constructor.
    /// </summary>
    private IllegalMessageResponseMessage()
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// This property returns the illegal message type, that was responded for
    /// </summary>
    public byte IllegalMessageType
    {
      get
      {
        return illegalMessageTypeValue;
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
        // Undefined is the type to indicate this kind of message is not legit and not supported by the server
        return BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Messages.MessageType.Undefined;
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
        byte[] returnValue;

        // Fixed 7 bytes: 4 preamble, 1 type, 2 data.
        returnValue = new byte[7];

        // Byte 4 holds the offending type, not this class's MessageType; the Undefined type
        // reported by the MessageType property is never written.
        returnValue[4] = this.illegalMessageTypeValue;

        // Add the static data value
        Array.Copy(BitConverter.GetBytes((UInt16)(7)), 0, returnValue, 5, 2);

        // As elsewhere, the preamble goes in last, and any failure gives null.
        if (!Utilities.Converters.WriteLengthPreamble(returnValue))
        {
          return null;
        }

        return returnValue;
      }
      catch (Exception)
      {
        return null;
      }
    }
    #endregion
  }
}
