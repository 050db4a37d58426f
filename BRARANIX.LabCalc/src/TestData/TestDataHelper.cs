#region Related Namespaces

using System;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;
using LC = BRARANIX.LabCalc.Environment.Utilities.ConsoleExitCode;
using STR = BRARANIX.LabCalc.Environment.Localizaton.Strings;

#endregion // Related Namespaces

namespace BRARANIX.LabCalc.TestData
{
    /// <summary>
    /// The collection of extensions methods for easier manipulations with elements of various entities
    /// </summary>
    public static class TestDataHelper
    {
        /// <summary>
        /// Determines whether this PropertyKind bit mask contains kind of a given property.
        /// </summary>
        /// <param name="mask">The bit mask of PropertyKind that needs to be verified</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        ///   <c>true</c> if property name kind is part of the given mask; otherwise, <c>false</c>.
        /// </returns>
        public static bool MatchKind(this PropertyKind mask, string propertyName)
        {
            // An empty mask becomes All and an empty axis opens both of its flags, so a caller can
            // filter on one axis (say Updatable) and leave the other unconstrained.
            PropertyKind maskOfTheProperty = NormalizeMask(mask);
            // Any name missing from PropertyKindAttributes is an error here, whereas
            // CanBeUpdatable returns false for the same input.
            if (!TestDataConstants.PropertyKindAttributes.ContainsKey(propertyName))
            {
                string message = string.Format(STR.PropertyKindNotDefinedForPropertyName_, typeof(PropertyKind).Name, propertyName);
                throw new LabCalcException(message, LC.UnknownException);
            }

            PropertyKind propertyMask = TestDataConstants.PropertyKindAttributes[propertyName];
            // Every flag of the property must appear in the normalized mask; for example, Vector
            // (Updatable | Arrayed) fails against a Scalar-only request.
            return (propertyMask & maskOfTheProperty) == propertyMask;
        }

        /// <summary>
        /// Fills each empty axis of the mask with both of its flags; for example, Updatable alone
        /// becomes Updatable | Arrayed | Scalar, while ReadOnly | Scalar stays as it is.
        /// </summary>
        public static PropertyKind NormalizeMask(this PropertyKind mask)
        {
            // None is read as "no filter" and yields All, so MatchKind accepts every known
            // property.
            if (mask == PropertyKind.None)
            {
                // mask is actually none initialized - set all flags 
                return PropertyKind.All;
            }

            PropertyKind kindNormalized = mask;
            PropertyKind propertyRW = PropertyKind.ReadOnly | PropertyKind.Updatable;
            PropertyKind propertySA = PropertyKind.Arrayed | PropertyKind.Scalar;
            // The flag is true when neither ReadOnly nor Updatable is set, meaning this axis
            // places no restriction.
            bool isRWRequested = (mask & propertyRW) == PropertyKind.None;
            bool isSARequested = (mask & propertySA) == PropertyKind.None;
            if (isRWRequested)
            {
                kindNormalized |= propertyRW;
            }

            if (isSARequested)
            {
                kindNormalized |= propertySA;
            }

            return kindNormalized;
        }

        /// <summary>
        /// Determines whether a given name can be treated as updatable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if the property name is updatable; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanBeUpdatable(this string name)
        {
            // Unknown names return false rather than throwing, so callers can probe any string.
            if(!TestDataConstants.PropertyKindAttributes.TryGetValue(name, out var kind))
            {
                return false; 
            }

            return (kind & PropertyKind.Updatable) == PropertyKind.Updatable;
        }
    }
}
