/*
 * Serves a fixed in-memory table of unit conversions for tests. It answers three kinds of query:
 * the conversion directive for a unit pair, whether given units are known, and unit lists grouped
 * by dimension. Every query reads the same unitConvertion dictionary, whose keys carry source,
 * target and dimension; a unit counts as known when it is some key's source, and a start unit may
 * also match a target. ContainsUnits and GetInitialUnitList first scan InitializationLog and
 * return the collected error text if it holds Error or FatalError entries. Results come back
 * through out parameters, while the returned string is a message that is empty on success.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Logging = BRARANIX.LabCalc.Environment.Logging;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest
{
	public class UnitProvider : IUnitProvider
	{
		/// <summary>
		/// Equality compares source and target ignoring case and ignores UnitType, so a key built
		/// with any type can match a table entry.
		/// </summary>
		public struct ConversionUnit : IEquatable<ConversionUnit>
		{
			/// <summary>
			/// Impliment conversion unit ex: source unit m
			/// </summary>
			public string SourceUnit { get; private set; }
			/// <summary>
			/// Impliment conversion unit ex: target unit ft
			/// </summary>
			public string TargetUnit { get; private set; }
			/// <summary>
			/// Dimention of conversion unit ex: Legth
			/// </summary>
			public string UnitType { get; private set; }

			public ConversionUnit(string from, string to, string type)
			{
				SourceUnit = from;
				TargetUnit = to;
				UnitType = type;
			}
			public bool Equals(ConversionUnit other)
			{
				return (SourceUnit.Equals(other.SourceUnit, StringComparison.OrdinalIgnoreCase) 
					&& TargetUnit.Equals(other.TargetUnit, StringComparison.OrdinalIgnoreCase));
			}
			public override bool Equals(object obj)
			{
				return obj is ConversionUnit && Equals((ConversionUnit)obj);
			}
			public override int GetHashCode()
			{
				// The hash uses only source and target, like Equals, and a key with a null unit
				// hashes to 0.
				return ((SourceUnit != null) && (TargetUnit != null)) ? (SourceUnit.GetHashCode() ^ TargetUnit.GetHashCode()) : 0;
			}
		}

		/// <summary>
		/// Each pair is listed in both directions; C to K adds 273.15 as the first argument and K to
		/// C adds -273.15.
		/// </summary>
		Dictionary<ConversionUnit, UnitConversionDirective> unitConvertion = new Dictionary<ConversionUnit, UnitConversionDirective>
		{
			{ new ConversionUnit("kg","g","Mass"), new UnitConversionDirective(0, 1000, "kg","g")},
			{ new ConversionUnit("g","kg","Mass"), new UnitConversionDirective(0, 0.001, "g","kg")},
			{ new ConversionUnit("km","m","Distance"), new UnitConversionDirective(0, 1000, "km","m")},
			{ new ConversionUnit("m","km","Distance"), new UnitConversionDirective(0, 0.001, "m", "km")},
			{ new ConversionUnit("C","K","Temperature"), new UnitConversionDirective(273.15, 1, "C", "K")},
			{ new ConversionUnit("K","C","Temperature"), new UnitConversionDirective(-273.15, 1, "K", "C")},
		};

		public UnitProvider(string udb)
		{
		}

		/// <summary>
		/// Get message.
		/// </summary>
		/// <returns>Message or empty string</returns>
		public string GetDirective(string sourceUnit, string targetUnit, out UnitConversionDirective unitPairDirective)
		{
			// FirstOrDefault on a struct yields a default key whose UnitType is null, so an
			// unknown unit gives a null type; here the names are compared case-sensitively.
			string sourceUnitType = unitConvertion.Keys.Where((u) => u.SourceUnit == sourceUnit).FirstOrDefault().UnitType;
			string targetUnitType = unitConvertion.Keys.Where((u) => u.TargetUnit == targetUnit).FirstOrDefault().UnitType;
			// Example: kg to m gives Mass against Distance, so the two-argument directive is
			// returned.
			if (sourceUnitType != targetUnitType)
			{
				unitPairDirective = new UnitConversionDirective(sourceUnit, targetUnit);
				return string.Empty;
			}
			// Both types are equal at this point, so type is the shared dimension, or null when
			// neither unit is known.
			string type = sourceUnitType ?? targetUnitType;

			ConversionUnit dim = new ConversionUnit(sourceUnit, targetUnit, type);
			unitPairDirective = null;
			// Example: C to K finds the Temperature entry; g to g has matching types but no entry,
			// so the two-argument directive is built.
			if (!unitConvertion.TryGetValue(dim, out unitPairDirective))
			{
				unitPairDirective = new UnitConversionDirective(sourceUnit, targetUnit);
			}
			// The message is empty on every path.
			return string.Empty;
		}

		/// <summary>
		/// If string[] of units contains units from collection units of database return empty string.
		/// if starUnit is not null it will performe comparison with units of the same dimension.
		/// </summary>
		/// <param name="startUnit">First element of unit set</param>
		/// <param name="units">Array of units to conversion</param>
		/// <param name="failedIndices">index positions that are not found in unit database</param>
		/// <returns>Information message</returns>
		public string ContainsUnits(string startUnit, string[] units, out int[] failedIndices)
		{
			failedIndices = new int[] { };
			IEnumerable<ConversionUnit> units_;

			// Any Error or FatalError entry makes the call return those messages, one per line,
			// and leaves failedIndices empty.
			if (InitializationLog.Where((m) => m.Item1 == Logging.LogMessageType.Error || m.Item1 == Logging.LogMessageType.FatalError).Count() > 0)
			{
				StringBuilder bldr = new StringBuilder($"Unit provider \"{"Test"}\" was not initialized. Following errors has been occurred:" + System.Environment.NewLine);
				foreach (var item in InitializationLog)
				{
					if (item.Item1 == Logging.LogMessageType.Error || item.Item1 == Logging.LogMessageType.FatalError)
					{
						bldr.Append(item.Item2 + System.Environment.NewLine);
					}
				}
				return bldr.ToString();
			}
			if (units == null)
			{
				return string.Format(Strings.ArgumentNotDefined_, $"\"string[] {nameof(units)}\"");
			}

			// Example: a start unit of KM matches the source km in Distance, so only km and m are
			// accepted; a start unit matching no key returns a not-found message.
			if (!string.IsNullOrEmpty(startUnit))
			{
				string filter = unitConvertion.Keys.Where((a) => a.SourceUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault().UnitType;
				// The target side is tried only when no key's source matches, again ignoring case.
				filter = filter ?? unitConvertion.Keys.Where((a) => a.TargetUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault().UnitType;

				if (filter != null)
					units_ = unitConvertion.Keys.Where((a) => a.UnitType.Equals(filter, StringComparison.OrdinalIgnoreCase));
				else
					return string.Format(Strings.UnitNotFoundInDatabase1, startUnit, string.Empty);
			}
			else
			{
				units_ = unitConvertion.Keys;
			}
			if (units_ != null)
			{
				List<int> indices_ = new List<int>();
				for (int i = 0; i < units.Length; i++)
				{
					// Blank entries are skipped and never counted as failed; a unit is found only
					// as a key's source within the filtered set.
					if (!string.IsNullOrWhiteSpace(units[i]) && units_.Where((a) => a.SourceUnit.Equals(units[i], StringComparison.OrdinalIgnoreCase)).FirstOrDefault().SourceUnit == null)
					{
						indices_.Add(i);
					}
				}
				failedIndices = indices_.ToArray();
				// The long message is built only when every entry failed. Example: for units
				// {"kg","lb"}, failedIndices is {1} and the message is empty.
				if (indices_.Count == units.Length)
				{
					StringBuilder bldr = new StringBuilder(string.Format(Strings.UnitDBNotContain, string.Empty, UDB));
					foreach (var u in units)
					{
						// Each unit is shown with its bytes in hex under Encoding.Default; for
						// example, kg becomes 6B-67.
						bldr.Append($"'{u}' (Hex: {ToHex(u)})  ");
					}
					bldr.Append(Strings.Units);

					if (!string.IsNullOrEmpty(startUnit))
						bldr.Append(string.Format(Strings.InPhysicalDimentionOf0, startUnit));

					bldr.Append('.');
					return bldr.ToString();
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Return a list of units for UI purposes
		/// </summary>
		public string GetInitialUnitList(string startUnit, out Tuple<string, string[]>[] groupedUnits)
		{
			groupedUnits = new Tuple<string, string[]>[] { };
			if (InitializationLog.Where((m) => m.Item1 == Logging.LogMessageType.Error || m.Item1 == Logging.LogMessageType.FatalError).Count() > 0)
			{
				StringBuilder bldr = new StringBuilder($"Unit provider \"{"Test"}\" was not initialized. Following errors has been occurred:" + System.Environment.NewLine);
				foreach (var item in InitializationLog)
				{
					if (item.Item1 == Logging.LogMessageType.Error || item.Item1 == Logging.LogMessageType.FatalError)
					{
						bldr.Append(item.Item2 + System.Environment.NewLine);
					}
				}
				return bldr.ToString();
			}

			List<Tuple<string, string[]>> result = new List<Tuple<string, string[]>>();


			if (!string.IsNullOrEmpty(startUnit))
			{
				// find the start of conversion
				var unitKey = unitConvertion.Keys.Where((a) => a.SourceUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
				// The null SourceUnit of a default key marks "not found", which triggers the
				// target-side fallback.
				unitKey = unitKey.SourceUnit == null ? unitConvertion.Keys.Where((a) => a.TargetUnit.Equals(startUnit, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() : unitKey;

				if (unitKey.SourceUnit != null)
				{
					var resultUnitTypeUnits = unitConvertion.Keys.Where((a) => a.UnitType.Equals(unitKey.UnitType, StringComparison.OrdinalIgnoreCase));
					// The group lists the sources of that dimension's keys, which covers both
					// units because each pair appears in both directions; for example, G gives
					// Mass with kg and g.
					result.Add(new Tuple<string, string[]>(unitKey.UnitType, resultUnitTypeUnits.Select((u) => u.SourceUnit).ToArray()));
					groupedUnits = result.ToArray();
					return string.Empty;
				}
				return string.Format(Strings.UnitNotFoundInDatabase1, startUnit, string.Empty);
			}
			// Without a start unit, one group is built per distinct UnitType in enumeration order,
			// for example Mass {kg, g}, Distance {km, m} and Temperature {C, K}.
			foreach (var group in unitConvertion.Keys.Select((u) => u.UnitType).Distinct())
			{
				string[] items = unitConvertion.Keys.Where((u) => u.UnitType == group).Select((u) => u.SourceUnit).ToArray();
				result.Add(new Tuple<string, string[]>(group, items));
			}
			groupedUnits = result.ToArray();
			return string.Empty;
		}

		public IEnumerable<Tuple<Logging.LogMessageType, string>> InitializationLog
		{
			get
			{
				// A new list is built on each read, holding one Info entry.
				return new List<Tuple<Logging.LogMessageType, String>>
			{
				new Tuple<Logging.LogMessageType, string>(Logging.LogMessageType.Info, Strings.UnitProviderTest_Info)
			};
			}
		}

		/// <summary>
		/// This is always empty and fills the database-name slot of the not-found message in
		/// ContainsUnits.
		/// </summary>
		public string UDB => "";

		private string ToHex(string unit)
		{
			// A null or empty unit gives an empty hex string.
			if (string.IsNullOrEmpty(unit))
			{
				return string.Empty;
			}
			return BitConverter.ToString(Encoding.Default.GetBytes(unit));
		}
	}
}
