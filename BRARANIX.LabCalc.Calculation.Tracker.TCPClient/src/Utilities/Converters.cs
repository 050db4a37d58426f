using System;

namespace BRARANIX.LabCalc.Calculation.Tracker.TCPClient.Utilities
{
    /// <summary>
    /// This class contains converter routines required to create
    /// and decode messages to and from the BRARANIX CaFe server specified protocol.
    /// </summary>
    public static class Converters
    {
        #region Private members

        /// <summary>
        /// Set to UTF-8 on first use by either string method and never to anything else, so
        /// encoding and decoding always agree.
        /// </summary>
        private static System.Text.Encoding stringEncoderValue;

        #endregion

        #region Public methods

        /// <summary>
        /// Converts the specified string into a byte array which conforms to
        /// the braranix CaFe server parameter encoding rules.
        /// </summary>
        /// <param name="value">The string to encode into a CaFe message string.</param>
        /// <returns>byte array containing the string. Null in case of an error</returns>
        public static byte[] StringToMessageString(string value)
        {
            try
            {
                byte[] messageStr = null;
                // Null and empty both encode as a 4-byte zero prefix. MessageStringToString
                // decodes that as an empty string, not null.
                if (string.IsNullOrEmpty(value))
                {
                    messageStr = new byte[4];
                }
                else
                {
                    if (stringEncoderValue == null)
                        stringEncoderValue = System.Text.Encoding.UTF8;

                    // Sized by GetByteCount, not value.Length, because a UTF-8 character can take
                    // several bytes. For example, "ä" encodes to 2 bytes, giving a 6-byte result.
                    messageStr = new byte[4 + stringEncoderValue.GetByteCount(value)];
                    stringEncoderValue.GetBytes(value, 0, value.Length, messageStr, 4);
                    // The prefix counts only the encoded text, not its own 4 bytes, and is written
                    // in host byte order.
                    byte[] strLen = BitConverter.GetBytes((UInt32)(messageStr.Length - 4));
                    Array.Copy(strLen, 0, messageStr, 0, strLen.Length);
                }
                return messageStr;
            }
            catch (Exception)
            {
                return null;
            }// If there is an exception indicate an error!
        }

        /// <summary>
        /// Converts a message string embedded in a CafeServer message into a .NET string at a
        /// specific index of the given message byte array.
        /// </summary>
        /// <param name="message">Origin message containing the string value.</param>
        /// <param name="startIndex">The start index where to start reading from the message.</param>
        /// <param name="str">The resulting string.</param>
        /// <returns>
        /// Length of the Server Message String in bytes on success; otherwise 0.
        /// </returns>
        public static int MessageStringToString(byte[] message, int startIndex, out string str)
        {
            try
            {
                if (message == null || message.Length - startIndex < 4)
                {
                    str = null;
                    return 0;
                }
                UInt32 strLen = BitConverter.ToUInt32(message, startIndex);
                // The widening to ulong keeps the comparison unsigned, so a huge prefix cannot
                // wrap. With 10 bytes from startIndex, at most 6 data bytes are accepted.
                if (strLen > (ulong)(message.Length - startIndex - 4))
                {
                    str = null;
                    return 0;
                }
                if (strLen == 0)
                {
                    str = string.Empty;
                }
                else
                {
                    if (stringEncoderValue == null)
                        stringEncoderValue = System.Text.Encoding.UTF8;

                    str = stringEncoderValue.GetString(message, startIndex + 4, (int)strLen);
                }
                // Callers advance their offset by this value. An empty string returns 4, which
                // keeps it distinct from the failure value 0.
                return (int)strLen + 4;
            }
            catch (Exception)
            {
                str = null;
                return 0;
            }
        }


        /// <summary>
        /// Converts the specified byte array into a byte array which conforms to
        /// the server parameter encoding rules.
        /// </summary>
        /// <param name="value">The byte array to encode into a server message object.</param>
        /// <returns>byte array containing the string. Null in case of an error</returns>
        public static byte[] ByteArrayToMessageObject(byte[] value)
        {
            try
            {
                byte[] messageStr = null;
                // Null and empty both encode as a zero-length object, which
                // MessageObjectToByteArray decodes as an empty array, not null.
                if (value == null || value.Length < 1)
                {
                    messageStr = new byte[4];
                }
                else
                {
                    messageStr = new byte[4 + value.Length];
                    byte[] strLen = BitConverter.GetBytes((UInt32)value.Length);
                    Array.Copy(strLen, 0, messageStr, 0, strLen.Length);
                    Array.Copy(value, 0, messageStr, 4, value.Length);
                }
                return messageStr;
            }
            catch (Exception)
            {
                return null;
            }// If there is an exception indicate an error!
        }

        /// <summary>
        /// Converts a message object embedded in server message into a byte array at startIndex
        /// of the given message byte array.
        /// </summary>
        /// <param name="message">Origin message containing the object value.</param>
        /// <param name="startIndex">The start index where to start reading from the message.</param>
        /// <param name="byteArr">The resulting byte arrau.</param>
        /// <returns>Length of the Server Message Object in bytes on success; otherwise 0.</returns>
        public static int MessageObjectToByteArray(byte[] message, int startIndex, out byte[] byteArr)
        {
            try
            {
                if (message == null || message.Length - startIndex < 4)
                {
                    byteArr = null;
                    return 0;
                }
                UInt32 arrLen = BitConverter.ToUInt32(message, startIndex);
                // Same unsigned bounds check as in MessageStringToString: the declared length must
                // fit in the bytes after the prefix.
                if (arrLen > (ulong)(message.Length - startIndex - 4))
                {
                    byteArr = null;
                    return 0;
                }
                if (arrLen == 0)
                {
                    byteArr = new byte[0];  // Return empty array
                }
                else
                {
                    byteArr = new byte[arrLen];  //Exctract the object
                    Array.Copy(message, (startIndex + 4), byteArr, 0, byteArr.Length);
                }
                // Includes the 4 prefix bytes, so an empty object returns 4 and only a failure
                // returns 0.
                return byteArr.Length + 4;
            }
            catch (Exception)
            {
                byteArr = null;
                return 0;
            }
        }

        /// <summary>
        /// Writes the length preamble to a CafeProtocl message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static bool WriteLengthPreamble(byte[] message)
        {
            try
            {
                // A message needs at least the 4 preamble bytes and the type byte.
                if (message == null || message.Length < 5)
                {
                    return false;
                }
                // The preamble is the total length minus 5 (the preamble and the type byte),
                // copied to bytes 0-3 in host byte order. A 13-byte keep-alive gets 8.
                Array.Copy(BitConverter.GetBytes((uint)(message.Length - 5)), message, 4);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
