/*
 * Checks ControlChartInterval naming, equality, storage keys and JSON round trip, and the
 * ControlChartIntervalHelper lookups that resolve intervals and tolerance limits from names,
 * display texts, enum member names, catalog entries and coverage intervals. Lookups take an
 * optional catalog: a given one is searched alone, while null falls back to the default catalog.
 */
using Newtonsoft.Json;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.DortaRa.Statistics.ControlChart;
using ConfiguredCoverageInterval = Zenlelio.DortaRa.Statistics.ControlChart.Configuration.CoverageInterval;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration.Tests
{
	public class ControlChartIntervalTests
	{
		[Fact]
		public void NameIsTheCustomNameElseTheDisplayTextAndEqualityAllowsRoundingNoise()
		{
			var interval = new ControlChartInterval(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Characteristic, 0.95);

			Assert.Equal("Standard 95 %", interval.Name);
			interval.CustomName = "Wide";
			Assert.Equal("Wide", interval.Name);
			// Equality allows a yield difference of 1e-13 as rounding noise but not a different
			// chart type.
			Assert.Equal(interval, new ControlChartInterval(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Characteristic, 0.95 + 1e-13));
			Assert.NotEqual(interval, new ControlChartInterval(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Mean, 0.95));
		}

		/// <summary>
		/// In these cases the Characteristic chart stores at 90xx keys and the Mean and Range
		/// charts at 91xx, each upper key is one above its lower key, and Custom has no storage
		/// keys.
		/// </summary>
		[Theory]
		[InlineData(WellKnownControlChartInterval.Standard50Prozent, ControlChartType.Characteristic, 9015, 9014)]
		[InlineData(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Characteristic, 9013, 9012)]
		[InlineData(WellKnownControlChartInterval.Standard50Prozent, ControlChartType.Range, 9115, 9114)]
		[InlineData(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Mean, 9113, 9112)]
		[InlineData(WellKnownControlChartInterval.Custom, ControlChartType.Characteristic, null, null)]
		public void StorageKeysDependOnKeyAndChartType(WellKnownControlChartInterval key, ControlChartType chartType, int? upper, int? lower)
		{
			var interval = new ControlChartInterval(key, chartType, 0.5);

			Assert.Equal(upper, (int?)interval.UpperLimitKey);
			Assert.Equal(lower, (int?)interval.LowerLimitKey);
		}

		[Theory]
		[InlineData(WellKnownControlChartInterval.Standard50Prozent)]
		[InlineData(WellKnownControlChartInterval.Standard95Prozent)]
		[InlineData(WellKnownControlChartInterval.Custom)]
		public void JsonRoundTripKeepsTheInterval(WellKnownControlChartInterval key)
		{
			// The Custom key is included, so the round trip must also hold for an interval without
			// storage keys.
			var interval = new ControlChartInterval(key, ControlChartType.StandardDeviation, 0.95) { CustomName = "Stored", AutoLimit = true };

			var read = JsonConvert.DeserializeObject<ControlChartInterval>(JsonConvert.SerializeObject(interval));

			Assert.Equal(interval, read);
			Assert.Equal(key, read.WellKnownLimitKey);
			Assert.Equal("Stored", read.Name);
			Assert.Equal(interval.UpperLimitKey, read.UpperLimitKey);
			Assert.True(read.AutoLimit);
		}

		[Fact]
		public void IntervalsResolveFromEveryKindOfConfiguration()
		{
			// Every resolution below must give an interval equal to this one, the 95 % interval on
			// a Mean chart.
			var expected = new ControlChartInterval(WellKnownControlChartInterval.Standard95Prozent, ControlChartType.Mean, 0.95);
			// The catalog renames its 95 % entry Wide, so the first lookup finds it by that name,
			// while the next two use the display text and the enum member name.
			var limit = new ToleranceLimits(WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent) { Name = "Wide" };
			var configuration = new ToleranceLimitsConfiguration(new[] { limit });

			Assert.Equal(expected, ControlChartIntervalHelper.GetControlChartInterval("Wide", 0.95, ControlChartType.Mean, configuration));
			Assert.Equal(expected, ControlChartIntervalHelper.GetControlChartInterval(new ConfiguredCoverageInterval("Nominal +/- 95 % tolerance", 0.95), ControlChartType.Mean, configuration));
			Assert.Equal(expected, ControlChartIntervalHelper.GetControlChartInterval(new CoverageInterval("NominalPlus95ToleranceMinus95Percent", 0.95, new Interval(1, 2)), ControlChartType.Mean, configuration));
			// A catalog entry passed directly needs no catalog.
			Assert.Equal(expected, ControlChartIntervalHelper.GetControlChartInterval(limit, 0.95, ControlChartType.Mean));
			// UserDefined has no standard interval, so it gives null rather than a Custom
			// interval.
			Assert.Null(ControlChartIntervalHelper.GetControlChartInterval(WellKnownToleranceLimits.UserDefined, 0.95, ControlChartType.Mean));
			// Mapping each standard interval to its tolerance limit and back returns the same key,
			// while Custom maps to no limit.
			foreach (var key in new[] { WellKnownControlChartInterval.Standard50Prozent, WellKnownControlChartInterval.Standard95Prozent })
				Assert.Equal(key, ControlChartIntervalHelper.MapControlChartInterval(ControlChartIntervalHelper.MapToleranceLimit(key).Value));
			Assert.Null(ControlChartIntervalHelper.MapToleranceLimit(WellKnownControlChartInterval.Custom));
			// With the custom name set, MatchLimit accepts the custom name, the display text and
			// the enum member name alike.
			expected.CustomName = "Wide";
			Assert.All(new[] { "Wide", "Standard 95 %", "Standard95Prozent" }, x => Assert.True(ControlChartIntervalHelper.MatchLimit(x, expected)));
		}

		[Fact]
		public void AnIdentifierWithoutStandardLimitBecomesACustomIntervalFoundByName()
		{
			// The catalog holds only a UserDefined entry, named Customer.
			var configuration = new ToleranceLimitsConfiguration(new[] { new ToleranceLimits(WellKnownToleranceLimits.UserDefined) { Name = "Customer" } });

			foreach (var identifier in new[] { "Customer", "Unknown" })
			{
				// A name found in the catalog but tied to UserDefined and a name found nowhere
				// both yield a Custom interval that MatchLimit still finds by the same identifier.
				var interval = ControlChartIntervalHelper.GetControlChartInterval(identifier, 0.9, ControlChartType.Characteristic, configuration);

				Assert.Equal(WellKnownControlChartInterval.Custom, interval.WellKnownLimitKey);
				Assert.True(ControlChartIntervalHelper.MatchLimit(identifier, interval));
			}
		}

		[Fact]
		public void ToleranceLimitComesFromTheGivenCatalogElseFromTheDefault()
		{
			var named = new ToleranceLimits(WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent) { Name = "Half" };
			var configuration = new ToleranceLimitsConfiguration(new[] { named });

			// A given catalog is searched by entry name and by the tolerance limit that the
			// interval key maps to.
			Assert.Same(named, ControlChartIntervalHelper.GetToleranceLimit("Half", configuration));
			Assert.Same(named, ControlChartIntervalHelper.GetToleranceLimit(WellKnownControlChartInterval.Standard50Prozent, configuration));
			// A given catalog that lacks the entry gives null; there is no fallback to the default
			// catalog.
			Assert.Null(ControlChartIntervalHelper.GetToleranceLimit(WellKnownControlChartInterval.Standard95Prozent, configuration));
			// Without a catalog the default one is used, where Half names nothing and Custom maps
			// to no limit, so both give null, while the display text and the 95 % key find the
			// default entry.
			Assert.Null(ControlChartIntervalHelper.GetToleranceLimit(WellKnownControlChartInterval.Custom, null));
			Assert.Null(ControlChartIntervalHelper.GetToleranceLimit("Half", null));
			Assert.Equal(WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent,
				ControlChartIntervalHelper.GetToleranceLimit("Nominal +/- 95 % tolerance", null).WellKnownLimitKey);
			Assert.Equal(WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent,
				ControlChartIntervalHelper.GetToleranceLimit(WellKnownControlChartInterval.Standard95Prozent, null).WellKnownLimitKey);
		}
	}
}
