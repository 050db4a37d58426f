/*
 * Reads the properties of a parsed XML tag into a list of EquationPropertyValue entries, with one
 * reader each for channel tags, condition tags and the properties every tag shares. Each candidate
 * property is added only when MatchKind finds its registered PropertyKind wholly inside the
 * requested mask, so one filter drives all three readers. Values come mostly from the tag's
 * attribute indexer, which yields an empty string for a missing attribute. The storage file name
 * is the Connection of an IEquationAccessor when the instance implements one, and is empty
 * otherwise.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
    public class StorageBase
    {
        public StorageBase()
        {

        }

        /// <summary>
        /// Returns true when every bit of the property's registered kind is also set in the
        /// normalized mask. For example, a kind of A|B passes a mask of A|B|C but not a mask of A
        /// alone, and a kind with no bits passes any mask. A property name missing from
        /// PropertyKindAttributes throws a LabCalcException instead of returning false.
        /// </summary>
        protected static bool MatchKind(PropertyKind mask, string propertyName)
        {
            PropertyKind m = TestDataHelper.NormalizeMask(mask);
            if (!Constants.EL.PropertyKindAttributes.ContainsKey(propertyName))
            {
                throw new LabCalcException(
                    string.Format(Strings.PropertyKindNotDefinedForPropertyName_,
                        nameof(PropertyKind),
                        propertyName),
                    ConsoleExitCode.ExceptionCalculationSetSourceCanNotUnserializeToPropertyValue);
            }

            PropertyKind v = Constants.EL.PropertyKindAttributes[propertyName];
            return ((v & m) == v);
        }

        /// <summary>
        /// Retun error
        /// </summary>
        /// <param name="parent">Channel tag to read the properties from.</param>
        /// <param name="propertyKindsToFilter">Kinds of properties to read.</param>
        /// <param name="items">List the properties are added to.</param>
        /// <returns>Text of error, or an empty string.</returns>
        internal string GetChannelProperties(XmlTag parent,  PropertyKind propertyKindsToFilter, ref List<EquationPropertyValue> items)
        {
            // Tags other than channels add nothing and report no error.
            if (parent.Uri.ELType != EquationEntity.Channel)
            {
                return string.Empty;
            }
            string uriEntity = parent.Uri.CurrentUri;
            // Used only in error texts; it is empty when this instance does not implement
            // IEquationAccessor.
            string fileName = (this as IEquationAccessor)?.Connection??"";

            //properties

            if (MatchKind(propertyKindsToFilter, "Unit"))
            {
                items.Add(new EquationPropertyValue("Unit", false, DataType.String,
                    parent["unit"]));
            }

            string dataTypeString;
            DataType dataType;
            if (MatchKind(propertyKindsToFilter, "DataType"))
            {
                dataTypeString = parent["dtype"];
                if (string.IsNullOrWhiteSpace(dataTypeString))
                {
                    dataTypeString = string.Empty;
                }
                // A missing or blank dtype becomes an empty string, which Enum.TryParse rejects,
                // so a channel without dtype yields an error text. Entries already added, such as
                // Unit, stay in the list, and the later properties are not read.
                if (!Enum.TryParse(dataTypeString, out dataType))
                {
                    return string.Format(Strings.CalcSetDefXml0Uri1Attr2HasInvalidValue3,
                        fileName, uriEntity, "dtype", dataTypeString);
                }

                items.Add(new EquationPropertyValue("DataType", false, DataType.Int32, (int)dataType));
            }

            Tuple<int, int>[] selOut = default;
            if (MatchKind(propertyKindsToFilter, "Tags"))
            {
                // Hash tags are parsed from the description only once and cached on the tag, so
                // later calls reuse the stored array. The selection ranges returned by the parser
                // are not used here.
                if (parent.HashTagsReadFromDecription == null)
                {
                    HashtagParser.Parse(parent.Decription, out parent.HashTagsReadFromDecription, out selOut);
                }

                items.Add(new EquationPropertyValue("Tags", true, DataType.String, parent.HashTagsReadFromDecription));
            }

            if (MatchKind(propertyKindsToFilter, "Permute"))
            {
                PatternPermutationType type = PatternPermutationType.None;
                string strType = parent["patmeth"];
                // A missing "patmeth" means None. A value of the form "Permute.X" is reduced
                // to "X" before parsing, and any other dotted form is parsed whole.
                if (!string.IsNullOrWhiteSpace(strType))
                {
                    string strTypeCut = strType;
                    if (strType.Contains("."))
                    {
                        string[] parts = strType.Split(new char[] { '.' });
                        if (parts.Length == 2 && parts[0].Equals("Permute"))
                        {
                            strTypeCut = parts[1];
                        }
                    }

                    // A value that fails to parse returns an error text carrying the original,
                    // uncut attribute value, and neither the Permute entry nor the ReadOnly entry
                    // is added.
                    if (!Enum.TryParse(strTypeCut, out type))
                    {
                        return string.Format(Strings.CalcSetDefXml0Uri1Attr2HasInvalidValue3,
                            fileName, uriEntity, "Permute", strType);
                    }
                }

                // The enum is stored as its Int32 value; a missing patmeth gives the value of
                // PatternPermutationType.None.
                items.Add(new EquationPropertyValue("Permute", false, DataType.Int32, (int)type));
            }

            if (MatchKind(propertyKindsToFilter, "ReadOnly"))
            {
                items.Add(new EquationPropertyValue("ReadOnly", false, DataType.String,
                    parent["readonly"]));
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds the Description, Name and Uri entries that every tag kind shares, filtered by the
        /// same mask; it never reports an error.
        /// </summary>
        internal void GetGenericProperties(XmlTag parent, PropertyKind propertyKindsToFilter, ref List<EquationPropertyValue> items)
        {
            if (MatchKind(propertyKindsToFilter, "Description"))
            {
                items.Add(new EquationPropertyValue("Description", false, DataType.String, parent.Decription));
            }

            if (MatchKind(propertyKindsToFilter, "Name"))
            {
                // A storage tag reports its file name rather than its own name, e.g. a Connection
                // of data/set.xml gives set; with no connection the name is empty.
                if (parent.Uri.ELType == EquationEntity.Storage)
                {
                    string fileName = (this as IEquationAccessor)?.Connection??"";
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                    }
                    items.Add(new EquationPropertyValue("Name", false, DataType.String, fileName));
                }
                else
                {
                    items.Add(new EquationPropertyValue("Name", false, DataType.String, parent.Name));
                }
            }

            if (MatchKind(propertyKindsToFilter, "Uri"))
            {
                // The entry holds the UriELHandler object itself, not a string.
                items.Add(new EquationPropertyValue("Uri", false, DataType.String, parent.Uri));
            }
        }

        internal void GetConditionProperties(XmlTag parent, PropertyKind propertyKindsToFilter, ref List<EquationPropertyValue> items)
        {
            // Only condition tags contribute; for any other tag the list is left unchanged.
            if (parent.Uri.ELType != EquationEntity.Condition)
            {
                return;
            }
            if (MatchKind(propertyKindsToFilter, "Expression"))
            {
                items.Add(new EquationPropertyValue("Expression", false, DataType.String,
                    parent["Exp"]));
            }
            if (MatchKind(propertyKindsToFilter, "Link"))
            {
                items.Add(new EquationPropertyValue("Link", false, DataType.String,
                    parent["link"]));
            }
            if (MatchKind(propertyKindsToFilter, "Condition"))
            {
                // The condition body may span several lines in the XML, so it is flattened to one
                // line before being exposed.
                string txt = AsSingleLine(parent.Value);
                items.Add(new EquationPropertyValue("Condition", false, DataType.String, txt));
            }
            if (MatchKind(propertyKindsToFilter, "ReadOnly"))
            {
                items.Add(new EquationPropertyValue("ReadOnly", false, DataType.String,
                    parent["readonly"]));
            }
        }

        /// <summary>
        /// Splits on CR and LF, drops the empty pieces, joins the rest with single spaces and trims
        /// the ends. For example, "a\r\n  b\n" gives "a   b", since spaces inside a line are kept.
        /// Null or whitespace-only input returns an empty string.
        /// </summary>
        public static string AsSingleLine(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return string.Empty;
            }
            string[] Src = source.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string txt = string.Join(" ", Src);
            return txt.Trim();
        }
    }
}
