namespace BRARANIX.LabCalc.Calculation.Tracker.TCPServer.Utilities
{
    using System;
    using System.Text;

    /// <summary>
    /// Defines static utility methods for conversion of data between CLR and Server Message object values.
    /// Note that types are named in all capitals to follow the Solution Server message document, where the data types are defined.
    /// Also note that the use of .NET Framework data type <see cref="BitConverter"/> on x86 processors will result in Little-Endian encoding order of multi-byte data types, as required in "Solution Server" message format. 
    /// On other processors the BitConverter might produce Big-Endian encoding, for which a data conversion (swap bytes) might be needed.
    /// </summary>
    public static class Converters
    {

        /// <summary>
        /// Set lazily to UTF-8 on first use; no lock is needed because each writer stores the same
        /// encoding.
        /// </summary>
        private static Encoding stringEncoderValue;
        
        /// <summary>
        /// Converts <see cref="System.String"/> value into a message object.
        /// <seealso cref="Converters.MessageStringToString(byte[],int,out string)"/> for a reverse conversion (from a message to a string object).
        /// </summary>
        /// <param name="value">
        /// The textual value.
        /// </param>
        /// <returns>
        /// The message object value on success, otherwise <c>null</c>.
        /// </returns>
        public static byte[] StringToMessageString(string value)
        {
            try
            {
                const int PreambleLength = 4;

                byte[] frame;
                // A null or empty string is encoded as a zero length prefix with no payload, so
                // decoding gives string.Empty, not null.
                if (string.IsNullOrEmpty(value))
                {
                    frame = new byte[PreambleLength];
                }
                else
                {
                    if (stringEncoderValue == null)
                    {
                        stringEncoderValue = Encoding.UTF8;
                    }

                    // Sized from the UTF-8 byte count, not the character count. "é" is 1 char but
                    // 2 bytes, so the frame is 6 bytes.
                    frame = new byte[PreambleLength + stringEncoderValue.GetByteCount(value)];

                    // Convert the string to a byte array and append to the frame
                    stringEncoderValue.GetBytes(value, 0, value.Length, frame, PreambleLength);

                    // Add 4 byte Length prefix to the message part
                    byte[] msgLength_data = BitConverter.GetBytes((UInt32)(frame.Length - PreambleLength));
                    Array.Copy(msgLength_data, 0, frame, 0, msgLength_data.Length);
                }

                return frame;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts message string object into System.String value.
        /// <seealso cref="Converters.StringToMessageString(string)"/> for a reverse conversion (from a string object to a message).
        /// </summary>
        /// <param name="message">
        /// The message to be converted.
        /// </param>
        /// <param name="startIndex">
        /// The byte offset at which to begin the search.
        /// </param>
        /// <param name="str">
        /// The decoded string object.
        /// </param>
        /// <returns>
        /// The count of bytes that constructed the String object of the message.
        /// <c>0</c> on failure and <paramref name="str"/> is set to <c>null</c>.
        /// </returns>
        public static int MessageStringToString(byte[] message, int startIndex, out string str)
        {
            try
            {
                // A negative startIndex passes this check and makes BitConverter throw; the catch
                // then returns 0.
                if ((null == message) || ((message.Length - startIndex) < 4))
                {
                    str = null;
                    return 0;
                }

                UInt32 messageStringLength = BitConverter.ToUInt32(message, startIndex);

                // The prefix is compared against the bytes after it, so a length past the buffer
                // end returns 0 instead of a partial read.
                if (messageStringLength > (message.Length - startIndex - 4))
                {
                    str = null;
                    return 0;
                }

                // Returns 4, not 0, because 0 signals failure to callers; an empty string still
                // uses its 4 prefix bytes.
                if (0 == messageStringLength)
                {
                    str = string.Empty;
                    return 4;
                }

                if (stringEncoderValue == null)
                {
                    stringEncoderValue = Encoding.UTF8;
                }

                str = stringEncoderValue.GetString(message, startIndex + 4, (int)messageStringLength);

                // The result is the total bytes used, prefix included, so callers add it to their
                // read index. "abc" returns 7.
                return (int)messageStringLength + 4;
            }
            catch (Exception)
            {
                str = null;
                return 0;
            }
        }

        /// <summary>
        /// Converts generic <paramref name="value"/> into a MESSAGE_OBJECT.
        /// MESSAGE_OBJECT - length indicated memory block.
        /// 4 Bytes of Length of the payload object.
        /// Length-Object.
        /// <seealso cref="Converters.MessageObjectToByteArray(byte[],int,out byte[])"/> for a reverse conversion (from a MESSAGE_OBJECT to a byte[]).
        /// </summary>
        /// <param name="value">
        /// The generic object to be converted.
        /// </param>
        /// <returns>
        /// The MESSAGE_OBJECT on success, otherwise <c>null</c>.
        /// </returns>
        public static byte[] ByteArrayToMessageObject(byte[] value)
        {
            try
            {
                const int PREAMBLE_LENGTH = 4;

                byte[] frame;
                // Null and empty input both give a 4-byte zero prefix, so decoding always returns
                // an empty array, not null.
                if (null == value || value.Length < 1)
                {
                    frame = new byte[PREAMBLE_LENGTH];
                }
                else
                {
                    frame = new byte[PREAMBLE_LENGTH + value.Length];
                    byte[] msgLength_data = BitConverter.GetBytes((UInt32)value.Length);
                    Array.Copy(msgLength_data, 0, frame, 0, msgLength_data.Length);
                    Array.Copy(value, 0, frame, PREAMBLE_LENGTH, value.Length);
                }

                return frame;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a message object into generic <paramref name="byteArr"/> value.
        /// MESSAGE_OBJECT - length indicated memory block.
        /// 4 Bytes Length of the payload object.
        /// Length-Object.
        /// <seealso cref="Converters.ByteArrayToMessageObject"/> for a reverse conversion (from byte[] to a MESSAGE_OBJECT).
        /// </summary>
        /// <param name="message">
        /// The message to be converted.
        /// </param>
        /// <param name="startIndex">
        /// The byte offset at which to begin the search.
        /// </param>
        /// <param name="byteArr">
        /// The decoded byte[] object.
        /// </param>
        /// <returns>
        /// The count of bytes that constructed the MESSAGE_OBJECT of the message.
        /// <c>0</c> on failure and <paramref name="byteArr"/> is set to <c>null</c>.
        /// </returns>
        public static int MessageObjectToByteArray(byte[] message, int startIndex, out byte[] byteArr)
        {
            try
            {
                if ((null == message) || ((message.Length - startIndex) < 4))
                {
                    byteArr = null;
                    return 0;
                }

                UInt32 messageLength = BitConverter.ToUInt32(message, startIndex);
                // A prefix larger than the remaining bytes returns 0 and leaves byteArr null.
                if (messageLength > (message.Length - startIndex - 4))
                {
                    byteArr = null;
                    return 0;
                }

                if (0 == messageLength)
                {
                    byteArr = new byte[0];
                    return 4;
                }

                byteArr = new byte[messageLength];
                Array.Copy(message, startIndex + 4, byteArr, 0, byteArr.Length);

                return byteArr.Length + 4;
            }
            catch (Exception)
            {
                byteArr = null;
                return 0;
            }
        }

        /// <summary>
        /// Writes the length-preamble to the Solution Server protocol message byte array.
        /// </summary>
        /// <param name="message">
        /// The solution server protocol message byte array.
        /// </param>
        /// <returns>
        /// <c>true</c>, if the length indicator was successfully composed, and <c>false</c> otherwise.
        /// </returns>
        public static bool WriteLengthPreamble(byte[] message)
        {
            try
            {
                // At least 5 bytes are needed for the 4-byte length plus the type byte.
                if (null == message || message.Length < 5)
                {
                    return false;
                }

                // The stored length excludes the prefix and the type byte. A 29-byte message gets
                // length 24.
                Array.Copy(BitConverter.GetBytes((UInt32)(message.Length - 5)), message, 4);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
