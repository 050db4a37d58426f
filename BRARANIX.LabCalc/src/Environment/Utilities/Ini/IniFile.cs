namespace BRARANIX.LabCalc.Environment.Utilities.Ini
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Text;
   using System.Threading;

   /// <summary>
   /// A simple API for read, write and delete values in the ini file format (YAP (yet another parser) implementation).
   /// </summary>
   /// <version>2.000</version>>
   public class IniFile
   {
      #region constants

      /// <summary>
      /// Defines the max buffer size for the string buffer.
      /// </summary>
      public const int MaxBufferSize = 32767;

      /// <summary>
      /// Defines the required section name for the culture id promoted in ini files.
      /// </summary>
      private const string c_CultureInfoSectionName = "CultureInformation";

      /// <summary>
      /// Defines the required key name for the culture id promoted in ini files.
      /// </summary>
      private const string c_CultureInfoKeyName = "CultureID";

      #endregion constants

      #region resources

      /// <summary>
      /// A small static container for resource strings.
      /// </summary>
      private static class Res
      {
         /// <summary>
         /// Error message to use when reading from an ini file fails.
         /// </summary>
         public const string ErrorReadingFromIni = "Error reading ini key as {0}.";

         /// <summary>
         /// Error message to use when writing to an ini file fails.
         /// </summary>
         public const string ErrorWritingToIni = "Error while writing key as {0} to ini file.";

         /// <summary>
         /// Error message to use when saving culture information to an ini file fails.
         /// </summary>
         public const string ErrorSavingCulture = "Error saving culture info to ini file.";

         /// <summary>
         /// Error message to use when loading culture information from an ini file fails.
         /// </summary>
         public const string ErrorWhileLoadingCulture = "Error while loading culture info from file.";

         /// <summary>
         /// Error message to use when the conversion culture is missing from the IniFile API.
         /// </summary>
         public const string ConversionCultureNotInitialized = "The internal conversion culture isn't initialized yet.";

         /// <summary>
         /// Error message to use when the IniFile class initialization fails.
         /// </summary>
         public const string ErrorIniFileClassInitialization = "Error while initializing IniFile class.";
      }

      #endregion resources

      #region private/protected members

      /// <summary>
      /// A simple placeholder of the ini file cache.
      /// </summary>
      /// <remarks>
      /// If no file is set or file name changed or settings are changed, this member become deprecated.
      /// </remarks>
      private IniFileBuffer m_bufferedIniFile;
      /// <summary>
      /// For compatibility reasons only, internal buffer will be automatically sized.
      /// </summary>
      private int m_bufferSize = MaxBufferSize;
      /// <summary>
      /// Shared lock for preventing data race on sharing access to ini files.
      /// </summary>
      private object m_lock = new object();
      /// <summary>
      /// Reserved capacity for single key processing.
      /// </summary>
      private StringBuilder m_stringBuilder = new StringBuilder( MaxBufferSize);

      /// <summary>
      /// Holds the culture information for writing and reading typed ini entries.
      /// </summary>
      private CultureInfo m_culture = CultureInfo.InvariantCulture;

      #endregion private/protected members

      #region constructors

      /// <summary>
      /// Default constructor. Initializes the API with default settings.
      /// </summary>
      public IniFile()
      {
         // Any failure during setup is rethrown as a general initialisation error without the
         // inner exception.
         try
         {
            this.BufferSize = MaxBufferSize;
         }
         catch (Exception)
         {
            throw new Exception(Res.ErrorIniFileClassInitialization);
         }
      }

      /// <summary>
      /// Initializes the API with all options possible. The buffer length and the ini file isn't set.
      /// </summary>
      /// <param name="bufferSize">An optional buffer size</param>
      [Obsolete("The usage of BufferSize has become obsolete since V2.000. It will be ignored internally.")]
      public IniFile(short bufferSize)
      {
         try
         {
            this.BufferSize = bufferSize;
         }
         catch (Exception)
         {
            throw new Exception(Res.ErrorIniFileClassInitialization);
         }
      }

      /// <summary>
      /// Creates an instance using the ini file name and optional the buffer size and the default culture.
      /// </summary>
      /// <param name="iniFileName">An optional ini file name. If omitted, the default ini file name value will be used.</param>
      public IniFile(string iniFileName)
      {
         try
         {
            // An unusable file name does not throw here. The setter leaves no file loaded, so
            // later reads return defaults and writes return false.
            this.IniFileName = iniFileName;
            this.BufferSize = MaxBufferSize;
         }
         catch (Exception)
         {
            throw new Exception(Res.ErrorIniFileClassInitialization);
         }
      }

      /// <summary>
      /// Creates an instance using the ini file name and optional the buffer size and the default culture.
      /// </summary>
      /// <param name="iniFileName">An optional ini file name. If omitted, the default ini file name value will be used.</param>
      /// <param name="bufferSize">An optional buffer size</param>
      [Obsolete("The usage of BufferSize has become obsolete since V2.000. It will be ignored internally.")]
      public IniFile(string iniFileName, short bufferSize)
      {
         try
         {
            this.IniFileName = iniFileName;
            this.BufferSize = bufferSize;
         }
         catch (Exception)
         {
            throw new Exception(Res.ErrorIniFileClassInitialization);
         }
      }

      #endregion constructors

      #region properties

      /// <summary>
      /// Gets or sets the current used ini file.
      /// </summary>
      public string IniFileName
      {
         // This getter reads without the lock. It returns null when no file is loaded.
         get
         {
            if (this.m_bufferedIniFile != null)
            {
               return this.m_bufferedIniFile.IniFileName;
            }
            else
            {
               return null;
            }
         }
         set
         {
            // Any new name replaces the cached file. If the new buffer cannot be created, the
            // previous file is dropped and no file stays loaded.
            lock (this.m_lock)
            {
               try
               {
                  this.m_bufferedIniFile = new IniFileBuffer(value);
               }
               catch (Exception)
               {
                  this.m_bufferedIniFile = null;
               }
            }
         }
      }

      /// <summary>
      /// Gets or sets the buffer size.
      /// </summary>
      /// <remarks>
      /// For compatibility reasons only, buffer size will be ignored since API 2.000
      /// </remarks>
      [Obsolete("The usage of BufferSize has become obsolete since V2.000. It will be ignored internally but is still supported on the interface for compatibility reasons.")]
      public short BufferSize
      {
         get
         {
            // The stored size never exceeds short.MaxValue (32767), so this conversion cannot
            // overflow.
            return Convert.ToInt16(this.m_bufferSize);
         }
         set
         {
            lock (this.m_lock)
            {
               try
               {
                  // Zero and negative sizes are rejected. The failure is rethrown wrapped with the
                  // original as the inner exception.
                  if (value <= 0)
                  {
                     throw new ArgumentOutOfRangeException("Value out of bounds", "BufferSize");
                  }
                  this.m_bufferSize = value;
                  // The builder's capacity follows the requested size.
                  this.m_stringBuilder.Capacity = this.m_bufferSize;
               }
               catch (Exception ex)
               {
                  throw new Exception("Error while applying new buffer size", ex);
               }
            }
         }
      }

      /// <summary>
      /// Gets or sets the culture info being used for writing and reading typed ini entries.
      /// </summary>
      /// <remarks>
      /// The internal culture information is used as a fallback value when reading culture values from an ini file containing <c>CultureInformation::CultureID</c>.
      /// When using this property be careful :
      /// First, always make sure your code uses the same culture to read and write different ini values even if multiple cultures are required, so the parsing of the individual data types will work correctly.
      /// Secondly, always consider using settings resource files, see System.Resources.Resource and System.Reflection.Assembly.GetManifestResource for further informations about managing multi lingual and multi cultural application resources.
      /// You can always use the CultureInfo.InvariantCulture to store ini file contents independent from the settings culture in the running computer.
      /// </remarks>>
      public CultureInfo ConversionCulture
      {
         get
         {
            return this.m_culture;
         }
         set
         {
            lock (this.m_lock)
            {
               // A null culture is ignored, so the previous culture stays in effect.
               if (value != null)
               {
                  this.m_culture = value;
               }
            }
         }
      }

      #endregion properties

      #region helper functions and case based overloads

      #region bitmask handling from and to strings

      /// <summary>
      /// Writes the value as base-2 digits with no leading zeros, so 10 becomes "1010" and 0
      /// becomes "0".
      /// </summary>
      private string ToBitmaskString(UInt16 value)
      {
         try
         {
            string result = string.Empty;

            result = Convert.ToString(value, 2);

            return result;
         }
         catch (Exception)
         {
            return string.Empty;
         }
      }

      private string ToBitmaskString(UInt32 value)
      {
         try
         {
            string result = string.Empty;

            result = Convert.ToString(value, 2);

            return result;
         }
         catch (Exception)
         {
            return string.Empty;
         }
      }

      private string ToBitmaskString(UInt64 value)
      {
         try
         {
            string result = string.Empty;
            string resultHigh = string.Empty;

            var low = (UInt32)(value & 0xFFFFFFFF);
            var high = (UInt32)(value >> 32);

            result = ToBitmaskString(low);
            resultHigh = ToBitmaskString(high);

            if (high == 0)
            {
               return result;
            }
            else
            {
               return resultHigh + result.PadLeft(32, '0');
            }
         }
         catch (Exception)
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// Reads the digits from right to left, so the last character is bit 0. For example "101"
      /// gives 5. Any character other than '0' counts as a set bit, so "1x1" also gives 7. An empty
      /// string gives 0.
      /// </summary>
      private UInt16 UInt16FromBitmask(string binaryString, string errorReturnValue)
      {
         try
         {

            Int32 i = 0;
            UInt16 valueToReturn = 0;
            int bitPosition = 0;
            char[] charList = binaryString.ToCharArray();

            valueToReturn = 0;
            bitPosition = 0;

            for (i = charList.Length - 1; i >= 0; i--)
            {
               if (charList[i] != '0')
               {
                  // Convert.ToUInt16 throws an OverflowException once a set bit lies at position
                  // 16 or higher. The catch block then returns the parsed error value instead of a
                  // truncated mask.
                  valueToReturn = Convert.ToUInt16(valueToReturn | Convert.ToUInt16(1 << bitPosition));
               }

               bitPosition++;
            }
            return valueToReturn;
         }
         catch (Exception)
         {
            // The fallback text is parsed as a decimal number, not as a mask. If it cannot be
            // parsed either, UInt16.MaxValue is returned.
            try
            {
               return Convert.ToUInt16(errorReturnValue);
            }
            catch (Exception)
            {
               return UInt16.MaxValue;
            }
         }
      }

      /// <summary>
      /// This uses the same right-to-left bit order as the UInt16 variant. Because the shift is
      /// done on an unsigned value, a set bit at position 31 is read without overflow.
      /// </summary>
      private static UInt32 UInt32FromBitmask(ref string binaryString, ref string errorReturnValue)
      {
         try
         {
            Int32 i = 0;
            UInt32 valueToReturn = 0;
            int bitPosition = 0;
            char[] charList = binaryString.ToCharArray();

            valueToReturn = 0;
            bitPosition = 0;

            for (i = charList.Length - 1; i >= 0; i--)
            {
               if (charList[i] != '0')
               {
                  valueToReturn = Convert.ToUInt32(valueToReturn | Convert.ToUInt32(1u << bitPosition));
               }

               bitPosition++;
            }

            return valueToReturn;
         }
         catch (Exception)
         {
            // The fallback text is parsed as a decimal number. If that fails too, UInt32.MaxValue
            // is returned.
            try
            {
               return Convert.ToUInt32(errorReturnValue);
            }
            catch (Exception)
            {
               return UInt32.MaxValue;
            }
         }
      }

      /// <summary>
      /// Unlike the 16 and 32 bit variants, the fallback here is already a number, so this overload
      /// never parses text on failure.
      /// </summary>
      private static UInt64 UInt64FromBitmask(ref string binaryString, ref UInt64 errorReturnValue)
      {
         try
         {
            Int32 i = 0;
            UInt64 valueToReturn = 0;
            int bitPosition = 0;
            char[] charList = binaryString.ToCharArray();

            // Only the first 64 characters are kept. Counting from the right then starts at the
            // 64th character of the input, so longer strings drop their trailing digits.
            if (charList.Length > 64)
            {
               Array.Resize(ref charList, 64);
            }

            valueToReturn = 0;
            bitPosition = 0;

            for (i = charList.Length - 1; i >= 0; i--)
            {
               if (charList[i] != '0')
               {
                  // The shift is done on a 64 bit value, so all 64 positions can be set without
                  // overflow.
                  valueToReturn |= ((UInt64)Convert.ToUInt32(1)) << bitPosition;
               }

               bitPosition++;
            }

            return valueToReturn;
         }
         catch (Exception)
         {
            return errorReturnValue;
         }
      }

      /// <summary>
      /// The bits are read right to left into a signed value. A set bit at position 31 makes the
      /// result negative.
      /// </summary>
      private static Int32 Int32FromBitmask(ref string binaryString, ref string errorReturnValue)
      {
         try
         {
            Int32 i = 0;
            Int32 valueToReturn = 0;
            int bitPosition = 0;
            char[] charList = binaryString.ToCharArray();

            valueToReturn = 0;
            bitPosition = 0;

            for (i = charList.Length - 1; i >= 0; i--)
            {
               if (charList[i] != '0')
               {
                  valueToReturn = Convert.ToInt32(valueToReturn | Convert.ToInt32(1 << bitPosition));
               }

               bitPosition++;
            }

            return valueToReturn;
         }
         catch (Exception)
         {
            // The fallback text is parsed as a decimal number. If that fails too, Int32.MaxValue
            // is returned.
            try
            {
               return Convert.ToInt32(errorReturnValue);
            }
            catch (Exception)
            {
               return Int32.MaxValue;
            }
         }
      }

      #endregion bitmask handling from and to strings

      #region culture info handling

      /// <summary>
      /// Saves the internal used culture information to the current ini file being used.
      /// </summary>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool SaveCurrentCultureToFile()
      {
         try
         {
            // The culture is stored as its numeric LCID, so LoadInternalCultureInfoFromFile can
            // restore it with CultureInfo.GetCultureInfo.
            return this.WriteKey(IniFile.c_CultureInfoSectionName, IniFile.c_CultureInfoKeyName, this.m_culture.LCID);
         }
         catch (Exception)
         {
            throw new Exception(Res.ErrorSavingCulture);
         }
      }

      /// <summary>
      /// Loads the culture information and sets the internal culture information, if this information is available in the ini file.
      /// </summary>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      /// <remarks>
      /// The method sets the internal culture to CultureInfo.InvariantCulture if there are no culture informations already available in the ini file.
      /// For ini file CultureInfo compatibility it checks for the data in the ini file defined by the Section name <c>CultureInformation</c> and the Key name <c>CultureID</c>.
      /// </remarks>
      public bool LoadInternalCultureInfoFromFile()
      {
         // GetKey takes the same lock again inside this block. This works because Monitor locks
         // are reentrant for the owning thread, and holding the lock keeps the read and the
         // culture assignment atomic.
         lock (this.m_lock)
         {
            try
            {
               // A missing or empty key yields the invariant culture's LCID, so a file without
               // culture information switches the instance to the invariant culture.
               var rawCulture = this.GetKey(IniFile.c_CultureInfoSectionName, IniFile.c_CultureInfoKeyName, CultureInfo.InvariantCulture.LCID);
               // A negative LCID leaves the current culture unchanged and reports false.
               if (rawCulture < 0)
               {
                  // keep internal culture
                  return false;
               }
               else
               {
                  try
                  {
                     this.m_culture = CultureInfo.GetCultureInfo(rawCulture);
                     if (this.m_culture == null)
                     {
                        this.m_culture = CultureInfo.InvariantCulture;
                        return false;
                     }
                  }
                  catch (Exception)
                  {
                     this.m_culture = CultureInfo.InvariantCulture;
                     return false;
                  }
               }
               return true;
            }
            catch (Exception ex)
            {
               // Only failures outside the inner culture lookup reach this point. They are
               // wrapped, so the caller sees an exception rather than false.
               throw new Exception(Res.ErrorWhileLoadingCulture, ex);
            }
         }
      }

      #endregion culture info handling

      #region read key value methods

      /// <summary>
      /// Gets the key value string.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use the String.empty to apply that</param>
      /// <returns>The key's value as a string.</returns>
      public string GetKey(string section, string key, string errorReturnValue)
      {
         // Every public read, write and delete goes through one of these locked wrappers. The
         // typed overloads only convert text and delegate here.
         try
         {
            Monitor.Enter(this.m_lock);
            // With no usable file, for example when IniFileName failed to open, every read returns
            // the caller's default instead of throwing.
            if (this.m_bufferedIniFile == null)
            {
               return errorReturnValue;
            }

            string value = this.m_bufferedIniFile.GetKeyValue(section, key);
            // A key that is present but blank or whitespace-only is treated like a missing key and
            // yields the default.
            if (string.IsNullOrWhiteSpace(value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception)
         {
            return errorReturnValue;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }

      /// <summary>
      /// Gets the key value as boolean.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use the String.empty to apply that</param>
      /// <returns>The key's value as a boolean.</returns>
      public bool GetKey(string section, string key, bool errorReturnValue)
      {
         try
         {
            string defaultValue = null;

            // The default is mapped to the same "1"/"0" form that the bool WriteKey uses, so a
            // missing key returns exactly errorReturnValue.
            if (errorReturnValue)
            {
               defaultValue = "1";
            }
            else
            {
               defaultValue = "0";
            }

            var value = GetKey(section, key, defaultValue);
            // Only the exact text "1" reads as true. Values such as "true", "yes" or "2" all read
            // as false, not as the default.
            if (value == "1")
            {
               return true;
            }
            else
            {
               return false;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Boolean"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Int32.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Int32.MinValue to apply that</param>
      /// <returns>The key's value as Int32.</returns>
      public Int32 GetKey(string section, string key, Int32 errorReturnValue)
      {
         try
         {
            // The default is passed in as text, so a missing key round-trips through TryParse back
            // to errorReturnValue.
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            Int32 value = 0;
            if (!Int32.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Int32"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Int16.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Int16.MinValue to apply that.</param>
      /// <returns>The key's value as Int16.</returns>
      public Int16 GetKey(string section, string key, Int16 errorReturnValue)
      {
         try
         {
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            Int16 value = 0;
            if (!Int16.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Int16"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Uint16.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use UInt16.MinValue to apply that.</param>
      /// <returns>The key's value as Uint16.</returns>
      public UInt16 GetKey(string section, string key, UInt16 errorReturnValue)
      {
         try
         {
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            UInt16 value = 0;
            if (!UInt16.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "UInt16"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Byte.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Byte.MinValue to apply that.</param>
      /// <returns>The key's value as Byte.</returns>
      public byte GetKey(string section, string key, byte errorReturnValue)
      {
         try
         {
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            byte value = 0;
            if (!byte.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Byte"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Double.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Double.MinValue to apply that.</param>
      /// <returns>The key's value as Double.</returns>
      public Double GetKey(string section, string key, Double errorReturnValue)
      {
         try
         {
            // The default is formatted with the conversion culture so that the TryParse below,
            // which uses the same culture, reads it back unchanged.
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue, this.m_culture));
            Double value = 0;
            // AllowThousands accepts group separators. With the invariant culture "1,234.5" reads
            // as 1234.5. With a culture that uses ',' as its decimal separator, the same text
            // reads differently, which is why writer and reader must share one culture.
            if (!Double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, this.m_culture, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Double"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Single.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Single.MinValue to apply that.</param>
      /// <returns>The key's value as Single.</returns>
      public Single GetKey(string section, string key, Single errorReturnValue)
      {
         try
         {
            // The default is formatted with the conversion culture to match the parse below.
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue, this.m_culture));
            Single value = 0;
            if (!Single.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, this.m_culture, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Single"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as Int64.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use Int64.MinValue to apply that.</param>
      /// <returns>The key's value as Int64.</returns>
      public Int64 GetKey(string section, string key, Int64 errorReturnValue)
      {
         try
         {
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            Int64 value = 0;
            if (!Int64.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "Int64"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as UInt64.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use UInt64.MinValue to apply that.</param>
      /// <returns>The key's value as UInt64.</returns>
      public UInt64 GetKey(string section, string key, UInt64 errorReturnValue)
      {
         try
         {
            string str = this.GetKey(section, key, Convert.ToString(errorReturnValue));
            UInt64 value = 0;
            if (!UInt64.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            else
            {
               return value;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "UInt64"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as UInt16 from bitmask.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use String.Empty to apply that.</param>
      /// <returns>The key's value as UInt16.</returns>
      public UInt16 GetKeyUInt16FromBitmask(string section, string key, string errorReturnValue)
      {
         string value = null;
         // A missing key yields the fallback text itself, which the parser below then reads as a
         // mask, so a fallback of "11" gives 3.
         value = this.GetKey(section, key, Convert.ToString(errorReturnValue));
         return UInt16FromBitmask(value, errorReturnValue);
      }

      /// <summary>
      /// Gets the key value as UInt32 from bitmask.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use String.Empty to apply that.</param>
      /// <returns>The key's value as UInt32.</returns>
      public UInt32 GetKeyUInt32FromBitmask(string section, string key, string errorReturnValue)
      {
         string value = null;
         value = this.GetKey(section, key, Convert.ToString(errorReturnValue));
         return UInt32FromBitmask(ref value, ref errorReturnValue);
      }

      /// <summary>
      /// Gets the key value as Int32 from bitmask.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use String.Empty to apply that.</param>
      /// <returns>The key's value as Int32.</returns>
      public Int32 GetKeyInt32FromBitmask(string section, string key, string errorReturnValue)
      {
         string value = null;
         value = this.GetKey(section, key, Convert.ToString(errorReturnValue));
         return Int32FromBitmask(ref value, ref errorReturnValue);
      }

      /// <summary>
      /// Gets the key value as UInt64 from bitmask.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use String.Empty to apply that.</param>
      /// <returns>The key's value as UInt64.</returns>
      public UInt64 GetKeyUInt64FromBitmask(string section, string key, string errorReturnValue)
      {
         string value = null;
         value = this.GetKey(section, key, Convert.ToString(errorReturnValue));
         // The fallback text is first parsed as a mask. If that parse fails, UInt64.MaxValue
         // becomes the fallback for the stored value.
         ulong defaultValue = UInt64.MaxValue;
         var defaultValueResult = UInt64FromBitmask(ref errorReturnValue, ref defaultValue);
         return UInt64FromBitmask(ref value, ref defaultValueResult);
      }

      /// <summary>
      /// Gets the key value as DateTime.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use DateTime.MinValue to apply that.</param>
      /// <returns>The key's value as DateTime.</returns>
      public DateTime GetKey(string section, string key, DateTime errorReturnValue)
      {
         try
         {
            // The ConversionCulture setter ignores null, so m_culture keeps its last non-null
            // value through that property.
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            // short date parsing
            string str = this.GetKey(section, key, errorReturnValue.ToString(this.m_culture.DateTimeFormat.ShortDatePattern));
            DateTime value = DateTime.MinValue;

            // The patterns are tried from strictest to loosest: short date only, then short date
            // plus long time, then a lenient parse. With the invariant culture, "03/15/2020"
            // matches the first pattern and "03/15/2020 14:05:00" matches the second.
            if (!DateTime.TryParseExact(str, this.m_culture.DateTimeFormat.ShortDatePattern,
            null, DateTimeStyles.None, out value))
            {
               if (!DateTime.TryParseExact(str, this.m_culture.DateTimeFormat.ShortDatePattern +
               " " +
               this.m_culture.DateTimeFormat.LongTimePattern,
               null, DateTimeStyles.None, out value))
               {
                  if (!DateTime.TryParse(str, this.m_culture.DateTimeFormat,
                  DateTimeStyles.AllowWhiteSpaces, out value))
                  {
                     // Text that matches none of the three forms yields the caller's default
                     // rather than DateTime.MinValue.
                     value = errorReturnValue;
                  }
               }
            }
            return value;
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "DateTime"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as DateTime.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use DateTime.MinValue to apply that.</param>
      /// <param name="includeTime">Determines if time is included.</param>
      /// <returns>The key's value as DateTime.</returns>
      public DateTime GetKey(string section, string key, DateTime errorReturnValue, bool includeTime)
      {
         try
         {
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            // Without time, this delegates to the date-first overload so that both overloads share
            // one parsing order.
            if (!includeTime)
            {
               return this.GetKey(section, key, errorReturnValue);
            }

            // short date and long time parsing
            string str = this.GetKey(section, key, errorReturnValue.ToString(this.m_culture.DateTimeFormat.ShortDatePattern +
            " " + this.m_culture.DateTimeFormat.LongTimePattern));
            DateTime value;

            try
            {
               // This uses the reverse order of the date-only overload: date plus time is tried
               // first, then date only, then a lenient parse. A stored date-only value still reads
               // with a midnight time.
               if (!DateTime.TryParseExact(str, this.m_culture.DateTimeFormat.ShortDatePattern +
               " " + this.m_culture.DateTimeFormat.LongTimePattern,
               null, DateTimeStyles.None, out value))
               {
                  if (!DateTime.TryParseExact(str, this.m_culture.DateTimeFormat.ShortDatePattern,
                  null, DateTimeStyles.None, out value))
                  {
                     if (!DateTime.TryParse(str, this.m_culture.DateTimeFormat,
                     DateTimeStyles.AllowWhiteSpaces, out value))
                     {
                        value = errorReturnValue;
                     }
                  }
               }
               return value;
            }
            catch (Exception)
            {
               // A parsing exception here returns the default instead of being wrapped like the
               // outer failures.
               return errorReturnValue;
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "DateTime"), ex);
         }
      }

      /// <summary>
      /// Gets the key value as TimeSpan.
      /// </summary>
      /// <param name="section">The section.</param>
      /// <param name="key">The key.</param>
      /// <param name="errorReturnValue">A value to return when reading failed. For convenience use TimeSpan.MinValue to apply that.</param>
      /// <returns>The key's value as TimeSpan.</returns>
      public TimeSpan GetKey(string section, string key, TimeSpan errorReturnValue)
      {
         try
         {
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            // TimeSpan is written and read with its culture-independent default format, for
            // example "1.02:03:04" for one day, two hours, three minutes and four seconds. The
            // conversion culture is checked but not used.
            string str = this.GetKey(section, key, errorReturnValue.ToString());
            TimeSpan value;
            if (!TimeSpan.TryParse(str, out value))
            {
               return errorReturnValue;
            }
            return value;
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorReadingFromIni, "TimeSpan"), ex);
         }
      }

      #endregion read key value methods

      #region gets key names and section names and section values from ini file

      /// <summary>
      /// Gets all names of sections.
      /// </summary>
      /// <returns>An array of section names or null if it fails.</returns>
      public string[] GetSections()
      {
         try
         {
            // The whole listing is taken under the lock, so it cannot interleave with writes or
            // deletes from other threads.
            Monitor.Enter(this.m_lock);
            // With no loaded file, the listing methods return null rather than an empty array or
            // list, and callers must check for null.
            if (this.m_bufferedIniFile == null)
            {
               return null;
            }

            return this.m_bufferedIniFile.GetSections();
         }
         catch (Exception)
         {
            return null;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }

      /// <summary>
      /// Gets all key names of sections.
      /// </summary>
      /// <param name="section">The name of the requested section.</param>
      /// <returns>An array of key names or null if it fails.</returns>
      public string[] GetKeyNames(string section)
      {
         try
         {
            Monitor.Enter(this.m_lock);
            if (this.m_bufferedIniFile == null)
            {
               return null;
            }
            return this.m_bufferedIniFile.GetKeyNamesInSection(section);
         }
         catch (Exception)
         {
            return null;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }

      /// <summary>
      /// Gets all key values within the requested ini section.
      /// </summary>
      /// <param name="section">The name of the requested section.</param>
      /// <returns>An arraylist of all key value pairs.</returns>
      public List<KeyValuePair<string, string>> GetSectionKeyValuesAsList(string section)
      {
         try
         {
            Monitor.Enter(this.m_lock);
            if (this.m_bufferedIniFile == null)
            {
               return null;
            }

            return this.m_bufferedIniFile.GetSectionKeyValues(section);
         }
         catch (Exception)
         {
            return null;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }

      #endregion gets key names and section names and section values from ini file

      #region write methods
      /// <summary>
      /// Sets or overwrite the value of a single section key.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <param name="comment">An optional comment to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, string value, string comment = null)
      {
         try
         {
            Monitor.Enter(this.m_lock);
            if (this.m_bufferedIniFile == null)
            {
               return false;
            }

            // The comment argument is accepted but always passed on as null, so no comment text is
            // written.
            return this.m_bufferedIniFile.WriteKey(section, key, value, null);
         }
         catch (Exception)
         {
            return false;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as boolean datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, bool value)
      {
         try
         {
            // Booleans are stored as "1"/"0", the only form the bool GetKey recognises.
            return this.WriteKey(section, key, (value == true) ? "1" : "0", null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Boolean"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Int32 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, Int32 value)
      {
         try
         {
            // Numbers are written with the conversion culture. The integer reads use TryParse
            // without an explicit culture.
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Int32"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt32 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, UInt32 value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt32"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Int16 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, Int16 value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Int16"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt16 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, UInt16 value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt16"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Byte datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, byte value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Byte"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as SByte datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, sbyte value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "SByte"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Double datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, Double value)
      {
         try
         {
            // The default ToString format writes the shortest text that round-trips the value on
            // .NET Core 3.0 and later, but .NET Framework 4.7.2 may write fewer digits. The
            // decimal separator comes from the conversion culture, which the Double GetKey must
            // share.
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Double"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Single datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, Single value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Single"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as Int64 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, Int64 value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "Int64"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt64 datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, UInt64 value)
      {
         try
         {
            return this.WriteKey(section, key, value.ToString(this.m_culture), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt64"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as date time datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, DateTime value)
      {
         try
         {
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            // Only the short date pattern is written, so the time of day is dropped. A value
            // written this way reads back at midnight.
            return this.WriteKey(section, key, value.ToString(this.m_culture.DateTimeFormat.ShortDatePattern), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "DateTime"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as date time datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <param name="includeTime">Determines if time to include.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, DateTime value, bool includeTime)
      {
         try
         {
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            if (includeTime)
            {
               // The combined pattern matches the first attempt in the includeTime read overload,
               // so the value round-trips to the second with the same culture.
               return this.WriteKey(section, key, value.ToString(
                  this.m_culture.DateTimeFormat.ShortDatePattern + " " +
                  this.m_culture.DateTimeFormat.LongTimePattern), null);
            }
            else
            {
               return this.WriteKey(section, key, value.ToString(this.m_culture.DateTimeFormat.ShortDatePattern), null);
            }
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "DateTime"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as time span datatype.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKey(string section, string key, TimeSpan value)
      {
         try
         {
            if (this.m_culture == null)
            {
               throw new Exception(Res.ConversionCultureNotInitialized);
            }

            // This uses the culture-independent TimeSpan format expected by TimeSpan.TryParse in
            // the read overload.
            return this.WriteKey(section, key, value.ToString(), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "TimeSpan"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt16 datatype in a bitmask representation.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKeyAsBitMask(string section, string key, UInt16 value)
      {
         try
         {
            // The mask is stored as binary digits. GetKeyUInt16FromBitmask reads it back right to
            // left.
            return this.WriteKey(section, key, this.ToBitmaskString(value), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt16"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt32 datatype in a bitmask representation.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKeyAsBitMask(string section, string key, UInt32 value)
      {
         try
         {
            return this.WriteKey(section, key, this.ToBitmaskString(value), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt32"), ex);
         }
      }

      /// <summary>
      /// Sets or overwrite the value of a single section key as UInt64 datatype in a bitmask representation.
      /// </summary>
      /// <param name="section">The section whos key to write.</param>
      /// <param name="key">The key to write.</param>
      /// <param name="value">The values to write.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool WriteKeyAsBitMask(string section, string key, UInt64 value)
      {
         try
         {
            // The high and low 32 bit halves are converted separately, and only a non-zero high
            // half is prefixed.
            return this.WriteKey(section, key, this.ToBitmaskString(value), null);
         }
         catch (Exception ex)
         {
            throw new Exception(string.Format(Res.ErrorWritingToIni, "UInt64"), ex);
         }
      }
      #endregion write methods
      #region delete key or section

      /// <summary>
      /// Removes a whole section by name, including all its key-value-pairs.
      /// </summary>
      /// <param name="section">The section name to delete.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool DeleteSection(string section)
      {
         try
         {
            Monitor.Enter(this.m_lock);
            if (this.m_bufferedIniFile == null)
            {
               return false;
            }

            // Failures and a missing file both come back as false, never as an exception.
            return this.m_bufferedIniFile.DeleteSection(section);
         }
         catch (Exception)
         {
            return false;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }


      /// <summary>
      /// Removes a key by its section and key name pair and the key name itself.
      /// </summary>
      /// <param name="section">The section name containing the requested key.</param>
      /// <param name="key">The key name to remove.</param>
      /// <returns><c>True</c> if the operation succeeds, else <c>False</c>.</returns>
      public bool DeleteKey(string section, string key)
      {
         try
         {
            Monitor.Enter(this.m_lock);
            if (this.m_bufferedIniFile == null)
            {
               return false;
            }

            return this.m_bufferedIniFile.DeleteKey(section, key);
         }
         catch (Exception)
         {
            return false;
         }
         finally
         {
            Monitor.Exit(this.m_lock);
         }
      }
      #endregion delete key or section

      #endregion helper functions and case based overloads
   }
}
