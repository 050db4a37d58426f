/*
 * Converts objects to and from XML text with XmlSerializer, and converts loosely typed values to
 * the DataType enum. These are independent static calls with no shared state. Deserialization
 * failures are swallowed and produce the same result as blank input.
 */
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Static utilities for the Cache classes
    /// </summary>
    public static class CacheHelper
    {


        #region Publics

        /// <summary>
        /// Serialize the Document into XML string as 'root' element
        /// </summary>
        /// <param name="serializeObject"></param>
        /// <returns></returns>
        public static string SerializeToXml(object serializeObject)
        {
            if (serializeObject == null)
            {
                // A null object yields an empty element named root. Otherwise, the root element
                // name comes from the serialized type.
                return "<root />";
            }

            StringBuilder sb = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            settings.NewLineOnAttributes = false;
            settings.Encoding = Encoding.UTF8;
            
            XmlWriter writer = XmlWriter.Create(sb, settings);

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", ""); // Gets rid of xmlns:xsi and xmlns:xsd

            XmlSerializer xmlSerializer = new XmlSerializer(serializeObject.GetType());

            xmlSerializer.Serialize(writer, serializeObject, namespaces);
            // Flush pushes buffered output into sb before it is read; the writer is not disposed
            // here.
            writer.Flush();

            return sb.ToString();
        }

        /// <summary>
        /// Deserialize XML to the Document instance.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T DeserializeFromXml<T>(string xml)
        {
            if (!string.IsNullOrWhiteSpace(xml))
            {
                try
                {
                    using (StringReader textReader = new StringReader(xml))
                    {
                        using (XmlTextReader reader = new XmlTextReader(textReader))
                        {
                            // DTDs are rejected and no resolver is set, so the document cannot
                            // bring in external entities or files.
                            reader.DtdProcessing = DtdProcessing.Prohibit;
                            reader.XmlResolver = null;
                            XmlSerializer serializer = new XmlSerializer(typeof(T));
                            return (T)serializer.Deserialize(reader);
                        }
                    }
                }
                catch
                {
                }
            }

            // This is reached for blank input or any deserialization failure. Convert.ChangeType
            // with null returns null for reference types but throws InvalidCastException for value
            // types.
            return (T)Convert.ChangeType(null, typeof(T));
        }

        /// <summary>
        /// Convert incoming object to DataType safe out error when casting fails
        /// </summary>
        public static DataType ObjectToDataType(this object value, out string error)
        {
            error = string.Empty;

            if (value==null)
            {
                error = $"Conversion error: Incorrect empty value for the DataType.";
                return DataType.String;
            }

            // Only a boxed int or text that parses as an int is accepted, so "2" becomes 2, and
            // the number must be a defined member. Every failure returns DataType.String and fills
            // error, so callers must check error rather than the result.
            int intValue;

            if (value is int)
            {
                intValue = (int)value;
            }
            else
            {
                var tmptext = value.ToString();
                if (!int.TryParse(tmptext, out intValue))
                {
                    error = $"Cannot convert '{tmptext}' to DataType.";
                    return DataType.String;
                }
            }

            if (Enum.IsDefined(typeof(DataType), intValue))
            {
                return (DataType)intValue;
            }

            error = $"Cannot convert '{intValue}' to DataType.";
            return DataType.String;
        }

        #endregion //Publics
    }
}
