/*
 * Checks how ControlChartIntervalSet turns coverage intervals into tolerance entries: computed
 * ends become tolerances, intervals that differ only by yield rounding noise merge, and lookups of
 * absent entries give null or the unbounded tolerance.
 */
using System.Linq;
using Common;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.DortaRa.Statistics.ControlChart;
using ConfiguredCoverageInterval = Zenlelio.DortaRa.Statistics.ControlChart.Configuration.CoverageInterval;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration.Tests
{
	public class ControlChartIntervalSetTests
	{
		[Fact]
		public void ComputedIntervalsGiveTheirEndsAsTolerance()
		{
			var set = new ControlChartIntervalSet(ControlChartType.Mean, new[]
			{
				new CoverageInterval("Nominal +/- 50 % tolerance", 0.5, new Interval(9.9, 10.1)),
				new CoverageInterval("Special", 0.99, new Interval(9.5, 10.5))
			}, ToleranceLimitsConfiguration.Default);

			Assert.Equal(2, set.Count());
			// Enumeration and IntervalConfigurations give the same intervals in the same order.
			Assert.Equal(set.Select(x => x.Key), set.IntervalConfigurations);
			Assert.Equal(new Tolerance(9.9, 10.1), set.GetInterval(WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent));
			Assert.Equal(new Tolerance(9.9, 10.1), set.GetInterval(WellKnownControlChartInterval.Standard50Prozent));
			Assert.Equal(new Tolerance(9.5, 10.5), set.GetInterval("Special"));
			Assert.Equal(0.99, set.GetControlChartInterval("Special").Yield);
			// On a Mean chart the 50 % interval stores at 9115, the key the interval tests also
			// expect for a Range chart.
			Assert.Equal((ushort)9115, set.GetControlChartInterval(WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent).UpperLimitKey);
		}

		[Fact]
		public void EqualIntervalsCollapseAndTheLaterToleranceWins()
		{
			// The enum member name and the display text name the same limit and the yields differ
			// by 1e-13, so both give one entry and the later tolerance (3, 4) replaces the
			// earlier.
			var set = new ControlChartIntervalSet(ControlChartType.Characteristic, new[]
			{
				new CoverageInterval("NominalPlus95ToleranceMinus95Percent", 0.95, new Interval(1, 2)),
				new CoverageInterval("Nominal +/- 95 % tolerance", 0.95 + 1e-13, new Interval(3, 4))
			}, null);

			Assert.Equal(new Tolerance(3, 4), Assert.Single(set).Value);
		}

		[Fact]
		public void AMissingEntryGivesNullOrADefaultTolerance()
		{
			// A configured coverage interval carries no computed ends, so its entry exists but
			// holds the unbounded tolerance.
			var set = new ControlChartIntervalSet(ControlChartType.Mean, new[] { new ConfiguredCoverageInterval("NominalPlus95ToleranceMinus95Percent", 0.95) }, null);

			Assert.Equal(Tolerance.Unbounded, set.GetInterval(WellKnownControlChartInterval.Standard95Prozent));
			Assert.Null(set.GetControlChartInterval(WellKnownToleranceLimits.UserDefined));
			Assert.Null(set.GetControlChartInterval(WellKnownControlChartInterval.Standard50Prozent));
			Assert.Null(set.GetControlChartInterval("Unknown"));
			// Tolerance.Unbounded is default, so GetInterval cannot tell an absent entry from one
			// without ends; only a null from GetControlChartInterval shows absence.
			Assert.Equal(default, set.GetInterval(WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent));
			Assert.Equal(default, set.GetInterval("Unknown"));
		}
	}
}
