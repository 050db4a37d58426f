/*
 * Holds one mapping entry that pairs a LabCalc channel name and unit with a DAT name and unit,
 * plus pattern fields that start empty.
 */
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.ITest.DatFileSupport.Mapping
{
    public class MapItem : IEquatable<MapItem>, IComparable<MapItem>
    {
        public string LabCalcName;
        public string LabCalcPatternName;
        public string LabCalcUnit;
        public string LabCalcPatternUnit;
        public string DatName;
        public string DatUnit;
        public KeyValuePair<string, string>[] PatternArguments;

        /// <summary>
        /// Shared sentinel with all four values empty, returned when a lookup finds nothing.
        /// </summary>
        public static MapItem NullItem = new MapItem("", "", "", "");

        public MapItem(string labCalcNameValue, string labCalcUnitValue, string datNameValue, string datUnitValue)
        {
            LabCalcName = labCalcNameValue;
            LabCalcUnit = labCalcUnitValue;
            DatName = datNameValue;
            DatUnit = datUnitValue;

            LabCalcPatternName = string.Empty;
            LabCalcPatternUnit = string.Empty;
            PatternArguments = new KeyValuePair<string, string>[0];
        }

        /// <summary>
        /// Compares only the four name and unit fields and ignores the pattern fields and
        /// arguments.
        /// </summary>
        public bool Equals(MapItem item)
        {
            return DatName == item.DatName && LabCalcName == item.LabCalcName && DatUnit == item.DatUnit && LabCalcUnit == item.LabCalcUnit;
        }

        /// <summary>
        /// Orders items by LabCalc name alone, using culture-sensitive string comparison.
        /// </summary>
        public int CompareTo(MapItem item)
        {
            return string.Compare(LabCalcName, item.LabCalcName);
        }
    }
}
