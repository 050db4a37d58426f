#region Related Namespaces

using System;
using System.Collections.Generic;
using BRARANIX.LabCalc.TestData.Cache;

#endregion // Related Namespaces

namespace BRARANIX.LabCalc.TestData
{
    /// <summary>
    /// The structure that stores all known test data constants
    /// </summary>
    public class TestDataConstants
    {
        /// <summary>
        /// The XML token (a part of path) if the XML element denotes the vector of the multidimensional array
        /// </summary>
        public const string VectorRow = "row";

        /// <summary>
        /// The XML token (a part of path) if the XML element denotes the size of the vector
        /// </summary>
        public const string VectorLength = "length";

        /// <summary>
        /// DAT file extension
        /// </summary>
        public const string DatFileExtension = ".dat";

        /// <summary>
        /// MAP file extension
        /// </summary>
        public const string MapFileExtension = ".map";

        /// <summary>
        /// The property attributes dictionary for given names of properties
        /// </summary>
        public static readonly IDictionary<string, PropertyKind> PropertyKindAttributes = new Dictionary<string, PropertyKind>
        {
            {PropertyName.Name, PropertyKind.Updatable | PropertyKind.Scalar},
            {PropertyName.Description, PropertyKind.Updatable | PropertyKind.Scalar},
            {PropertyName.Uri, PropertyKind.ReadOnly | PropertyKind.Scalar},
            {PropertyName.Unit, PropertyKind.Updatable | PropertyKind.Scalar},
            {PropertyName.DataType, PropertyKind.Updatable | PropertyKind.Scalar},
            {PropertyName.Vector, PropertyKind.Updatable | PropertyKind.Arrayed},
            {PropertyName.Size, PropertyKind.ReadOnly | PropertyKind.Scalar}
        };

        /// <summary>
        /// The list of supported properties of any channel
        /// </summary>
        public static readonly string[] ChannelProperties = { // имена считанных свойств
            PropertyName.Name,
            PropertyName.Description,
            PropertyName.Uri,
            PropertyName.Unit,
            PropertyName.DataType,
            PropertyName.Vector,
            PropertyName.Size
        };

        /// <summary>
        /// The list of supported properties of any test section
        /// </summary>
        public static readonly string[] SectionProperties = { // имена свойств, считанных атрибутов
            PropertyName.Name,
            PropertyName.Description,
            PropertyName.Uri
        };

        /// <summary>
        /// The list of supported properties of any test mission
        /// </summary>
        public static readonly string[] TestProperties = {
            PropertyName.Name,
            PropertyName.Description,
            PropertyName.Uri
        };

        /// <summary>
        /// The collection of supported properties for the entities
        /// </summary>
        public static readonly IDictionary<string, IList<string>> PropertyEntities = new Dictionary<string, IList<string>>
        {
            {Entity.Any.ToString(), TestProperties},
            {Entity.Test.ToString(), TestProperties},
            {Entity.Section.ToString(), SectionProperties},
            {Entity.Channel.ToString(), ChannelProperties}
        };

        /// <summary>
        /// The class that holds all supported supported in LabCalc property names
        /// </summary>
        public class PropertyName
        {
            /// <summary>
            /// The property name of the name of channel, section or test mission
            /// </summary>
            public const string Name = "Name";

            /// <summary>
            /// The property name of the data type of the channel
            /// </summary>
            public const string DataType = "DataType";

            /// <summary>
            /// The property name of the vector of the captured data
            /// </summary>
            public const string Vector = "Vector";

            /// <summary>
            /// The property name of the description of the channel, section or test mission
            /// </summary>
            public const string Description = "Description";

            /// <summary>
            /// The property name of the size of the vector
            /// </summary>
            public const string Size = "Size"; //длина вектора канала

            /// <summary>
            /// The property name of the Measurement Unit of the channel
            /// </summary>
            public const string Unit = "Unit";

            /// <summary>
            /// The property name of the URI of the channel, section or test mission
            /// </summary>
            public const string Uri = "Uri"; 
        }
    }
}
