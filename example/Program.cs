/*
 * Walks through the control chart interval API in six printed sections: naming and storage keys of
 * one interval, its JSON round trip, resolving intervals and tolerance limits from identifiers and
 * keys, lookups in a set built from computed coverage intervals, and building a statistics
 * characteristic. AttributeValues feeds fixed attribute values and a one-entry catalog to the
 * characteristic builder; every other input is a literal in Main. The only shared state is the
 * interval of section 1, whose custom name and auto limit are what section 2 serializes.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json;
using Zenlelio.WELVIREL.PiWeb.Metrology.Attributes;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.DortaRa.Statistics.ControlChart;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration.Example
{
	/// <summary>
	/// The attribute values of one characteristic, with one catalog whose entry the distribution type attribute selects.
	/// </summary>
	internal sealed class AttributeValues : IAttributeValueProvider
	{
		/// <summary>
		/// Every attribute is stored as a double, integer ones included, and GetIntAttributeValue
		/// truncates on the way out. With lower boundary type 1 and no upper boundary type,
		/// LimitProvider would report only the lower boundary as natural, since a missing value
		/// never equals 1. The decimals value 20 lies above the 0..15 that
		/// DecimalPrecisionValidator keeps.
		/// </summary>
		private readonly Dictionary<ushort, double> _Values = new Dictionary<ushort, double>
		{
			[AttributeKeys.NominalValue] = 12.5, [AttributeKeys.LowerTolerance] = 12.4, [AttributeKeys.UpperTolerance] = 12.6,
			[AttributeKeys.LowerBoundaryType] = 1, [AttributeKeys.Decimals] = 20, [AttributeKeys.DistributionType] = 7,
			[8500] = 5, [8501] = 1
		};

		/// <summary>
		/// Maps a distribution type attribute value to the columns of its catalog entry; only entry
		/// 7, the value stored above, exists.
		/// </summary>
		private readonly Dictionary<int, Dictionary<ushort, int>> _DistributionTypeCatalog = new Dictionary<int, Dictionary<ushort, int>>
		{
			[7] = new Dictionary<ushort, int> { [4403] = 2 }
		};

		/// <summary>
		/// The cast truncates toward zero, so the nominal value 12.5 would come back as 12.
		/// </summary>
		public int? GetIntAttributeValue(ushort key) => _Values.TryGetValue(key, out var value) ? (int)value : null;

		/// <summary>
		/// Answers only for the distribution type key: it reads that attribute (7), finds catalog
		/// entry 7 and returns its column 4403, which is 2; any other key, entry or column gives
		/// null.
		/// </summary>
		public int? GetIntAttributeValue(ushort key, ushort catalogColumnKey) =>
			key == AttributeKeys.DistributionType && GetIntAttributeValue(key) is int entry &&
			_DistributionTypeCatalog.TryGetValue(entry, out var columns) && columns.TryGetValue(catalogColumnKey, out var value) ? value : null;

		public double? GetDoubleAttributeValue(ushort key) => _Values.TryGetValue(key, out var value) ? value : null;
	}

	internal static class Program
	{
		/// <summary>
		/// A missing limit prints as a dash, so the unbounded tolerance shows as [-; -].
		/// </summary>
		private static String Format(Tolerance tolerance) => $"[{tolerance.Lower?.ToString() ?? "-"}; {tolerance.Upper?.ToString() ?? "-"}]";

		private static void Main()
		{
			Console.WriteLine("1. Name and storage keys");
			// The tests expect this key and chart type to store at upper key 9013 and lower key
			// 9012, with the display text Standard 95 % as name until a custom name is set.
			var interval = new ControlChartInterval(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Characteristic, 0.95);
			Console.WriteLine($"   {interval.Name}: upper {interval.UpperLimitKey}, lower {interval.LowerLimitKey}");
			interval.CustomName = "Wide";
			interval.AutoLimit = true;
			Console.WriteLine($"   with a custom name: {interval.Name}");

			Console.WriteLine("2. JSON");
			// Serializes the interval as changed above; the tests expect the read-back copy to
			// equal it and to keep key, custom name, upper key and auto limit.
			var json = JsonConvert.SerializeObject(interval);
			var read = JsonConvert.DeserializeObject<ControlChartInterval>(json);
			Console.WriteLine($"   {json}");
			Console.WriteLine($"   read back: {read.Name} ({read.WellKnownLimitKey}), auto limit {read.AutoLimit}, equal {read.Equals(interval)}");

			Console.WriteLine("3. Resolve");
			foreach (var identifier in new[] { "Nominal +/- 50 % tolerance", "Customer limits" })
			{
				// Each identifier resolves with yield 0.5 on a Mean chart and no catalog; the
				// tests expect an identifier matching no standard limit to become a Custom
				// interval, whose missing upper key prints as none.
				var resolved = ControlChartIntervalHelper.GetControlChartInterval(identifier, 0.5, ControlChartType.Mean, null);
				Console.WriteLine($"   {identifier} -> {resolved.WellKnownLimitKey} named {resolved.Name}, upper {resolved.UpperLimitKey?.ToString() ?? "none"}");
			}
			// The tests expect the standard keys to survive this round trip; .Value throws
			// InvalidOperationException if the mapping gives null.
			var intervalKey = ControlChartIntervalHelper.MapControlChartInterval(WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent);
			Console.WriteLine($"   {WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent} -> {intervalKey} -> {ControlChartIntervalHelper.MapToleranceLimit(intervalKey.Value)}");

			Console.WriteLine("4. Tolerance limits of the default catalog");
			// Without a catalog the lookup uses the default one, as the tests expect; if nothing
			// matched, .Name would throw a NullReferenceException.
			Console.WriteLine($"   NominalPlus95ToleranceMinus95Percent: {ControlChartIntervalHelper.GetToleranceLimit("NominalPlus95ToleranceMinus95Percent", null).Name}");
			Console.WriteLine($"   Standard50Prozent: {ControlChartIntervalHelper.GetToleranceLimit(WellKnownControlChartInterval.Standard50Prozent, null).Name}");

			Console.WriteLine("5. Interval set from computed coverage intervals");
			// Built without a catalog; the tests expect each computed interval's ends to become
			// the tolerance of its entry, and two intervals for the same limit whose yields differ
			// only by rounding noise to merge into one entry holding the later tolerance.
			var set = new ControlChartIntervalSet(ControlChartType.Characteristic, new[]
			{
				new CoverageInterval("Nominal +/- 50 % tolerance", 0.5, new Interval(12.46, 12.54)),
				new CoverageInterval("NominalPlus95ToleranceMinus95Percent", 0.95, new Interval(12.41, 12.59)),
				new CoverageInterval("Customer limits", 0.99, new Interval(12.38, 12.62))
			}, null);
			foreach (var entry in set)
				Console.WriteLine($"   {entry.Key.Name} ({entry.Key.Yield}): {Format(entry.Value)}");
			// The tests expect the tolerance limit key and its interval key Standard50Prozent to
			// reach the same entry; a key with no entry gives the unbounded tolerance, printed [-;
			// -].
			Console.WriteLine($"   by tolerance limit key: {Format(set.GetInterval(WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent))}");
			Console.WriteLine($"   by interval key: {Format(set.GetInterval(WellKnownControlChartInterval.Standard95Prozent))}");
			Console.WriteLine($"   by identifier: {Format(set.GetInterval("Customer limits"))}");

			Console.WriteLine("6. Statistics characteristic");
			// ToleranceLimitsConfiguration.Default builds a fresh catalog on each call, and its
			// usage mode is Database because the property is never set and Database is the first
			// member.
			var characteristic = new StatisticsCharacteristicBuilder("Diameter", new AttributeValues(), ToleranceLimitsConfiguration.Default).ToStatisticsCharacteristic();
			var tolerances = characteristic.Tolerances;
			// The converters map null or a key their enum does not define to its default member,
			// for example 7 to DistributionType.Undefined.
			Console.WriteLine($"   {characteristic.Name}: {characteristic.DistributionType}, {characteristic.MeasuredQuantityType}, sample {characteristic.PdaSampleSize} {characteristic.PdaSampleType}, {characteristic.DistributionAnalysisMode}, decimals {characteristic.Decimals}");
			Console.WriteLine($"   nominal {tolerances.NominalValue}, tolerance {Format(tolerances.Tolerance)}, natural {tolerances.IsLowerBoundaryNatural}/{tolerances.IsUpperBoundaryNatural}, {tolerances.UsageMode}");
		}
	}
}
