using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Zenlelio.WELVIREL.PiWeb.Common.Collections;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.DortaRa.Statistics.ControlChart;
using Zenlelio.DortaRa.Statistics.ControlChart.Configuration;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration
{
	/// <summary>
	/// Represents a set of control chart intervals.
	/// </summary>
	public class ControlChartIntervalSet : IEnumerable<KeyValuePair<ControlChartInterval, Tolerance>>
	{
		/// <summary>
		/// The keys use ControlChartInterval equality (key, chart type and yield), so several
		/// Custom intervals with equal yields collapse into one entry.
		/// </summary>
		private readonly Dictionary<ControlChartInterval, Tolerance> _ControlChartIntervals =
			new Dictionary<ControlChartInterval, Tolerance>();

		/// <summary>
		/// Creates a new instance of <see cref="ControlChartIntervalSet"/> containing <see cref="ControlChartInterval"/>
		/// instances which are created from the given <see cref="Zenlelio.DortaRa.Statistics.ControlChart.Configuration.CoverageInterval"/>s.
		/// </summary>
		/// <param name="type">The type of control chart.</param>
		/// <param name="coverageIntervals">The coverage intervals which are converted into a control chart interval set.</param>
		/// <param name="toleranceLimitsConfiguration">The tolerance limits configuration configured.</param>
		public ControlChartIntervalSet(ControlChartType type,
		                                IEnumerable<Zenlelio.DortaRa.Statistics.ControlChart.Configuration.CoverageInterval> coverageIntervals,
		                                ToleranceLimitsConfiguration toleranceLimitsConfiguration)
		{
			var limitsConfiguration = toleranceLimitsConfiguration ?? ToleranceLimitsConfiguration.Default;
			// This configuration type supplies no interval bounds, so every entry starts with an
			// unbounded tolerance.
			InitializeSet(type, coverageIntervals.Select(x => new Tuple<String, double, Tolerance>(x.Identifier, x.Yield.Value, Tolerance.Unbounded)),
			              limitsConfiguration);
		}
		
		/// <summary>
		/// Creates a new instance of <see cref="ControlChartIntervalSet"/> containing <see cref="ControlChartInterval"/>
		/// instances which are created from the given <see cref="Zenlelio.DortaRa.Statistics.ControlChart.CoverageInterval"/>s.
		/// </summary>
		/// <param name="type">The type of control chart.</param>
		/// <param name="coverageIntervals">The coverage intervals which are converted into a control chart interval set.</param>
		/// <param name="toleranceLimitsConfiguration">The tolerance limits configuration configured.</param>
		public ControlChartIntervalSet(ControlChartType type,
		                                IEnumerable<Zenlelio.DortaRa.Statistics.ControlChart.CoverageInterval> coverageIntervals,
		                                ToleranceLimitsConfiguration toleranceLimitsConfiguration)
		{
			var limitsConfiguration = toleranceLimitsConfiguration ?? ToleranceLimitsConfiguration.Default;
			// Here the tolerance comes from the left and right ends of each coverage interval.
			InitializeSet(type, coverageIntervals.Select(x => new Tuple<String, double, Tolerance>(x.Identifier, x.Yield.Value, new Tolerance(x.Interval.Left, x.Interval.Right))),
			              limitsConfiguration);
		}

		/// <summary>
		/// Gets the configured <see cref="ControlChartInterval"/>s.
		/// </summary>
		public IEnumerable<ControlChartInterval> IntervalConfigurations => _ControlChartIntervals.Keys;

		private void InitializeSet(ControlChartType type, IEnumerable<Tuple<String, double, Tolerance>> coverageIntervals, ToleranceLimitsConfiguration toleranceLimitsConfiguration)
		{
			// Entries are processed in input order, so when two inputs have equal keys the later
			// tolerance replaces the earlier one, and the earlier key instance with its CustomName
			// stays.
			coverageIntervals.ForEach(x =>
				                          {
					                          var limit = ControlChartIntervalHelper.GetControlChartInterval(x.Item1, x.Item2, type, toleranceLimitsConfiguration);
					                          AddOrUpdateEntry(limit, x.Item3);
				                          });
		}

		private void AddOrUpdateEntry(ControlChartInterval key, Tolerance value)
		{
			if (_ControlChartIntervals.ContainsKey(key))
			{
				// The indexer assignment replaces the value and keeps the existing key object, so
				// the first CustomName survives.
				_ControlChartIntervals[key] = value;
			}
			else
			{
				_ControlChartIntervals.Add(key, value);
			}
		}

		/// <summary>
		/// Gets the control chart interval by the <see cref="WellKnownToleranceLimits" /> key.
		/// </summary>
		/// <param name="key">The <see cref="WellKnownToleranceLimits" /> key.</param>
		/// <returns>A <see cref="ControlChartInterval" /> or <c>null</c>.</returns>
		public ControlChartInterval GetControlChartInterval(WellKnownToleranceLimits key)
		{
			var limit = ControlChartIntervalHelper.MapControlChartInterval(key);
			return limit != null ? GetControlChartInterval(limit.Value) : null;
		}

		/// <summary>
		/// Gets the control chart interval by the <see cref="WellKnownControlChartInterval"/>.
		/// </summary>
		/// <param name="key">The <see cref="WellKnownControlChartInterval" /> key.</param>
		/// <returns>A <see cref="ControlChartInterval" /> or <c>null</c>.</returns>
		public ControlChartInterval GetControlChartInterval(WellKnownControlChartInterval key)
		{
			// This matches only on the well-known key and ignores yield and chart type, so when
			// several entries share a key an arbitrary one is returned.
			return _ControlChartIntervals.Keys.FirstOrDefault(x => x.WellKnownLimitKey == key);
		}

		/// <summary>
		/// Gets the control chart interval by the identifier.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <returns>A <see cref="ControlChartInterval" /> or <c>null</c>.</returns>
		public ControlChartInterval GetControlChartInterval(String identifier)
		{
			// All Custom entries share the same DefaultName and enum name, so the identifier
			// "Custom" matches whichever Custom entry is enumerated first.
			return _ControlChartIntervals.Keys.FirstOrDefault(x => ControlChartIntervalHelper.MatchLimit(identifier, x));
		}

		/// <summary>
		/// Gets the values stored in the intervals which match the <paramref name="key" />.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>A <see cref="Tolerance" />.</returns>
		public Tolerance GetInterval(WellKnownToleranceLimits key)
		{
			var controlChartInterval = GetControlChartInterval(key);
			return GetInterval(controlChartInterval);
		}
		
		/// <summary>
		/// Gets the values stored in the intervals which match the <paramref name="key" />.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>A <see cref="Tolerance" />.</returns>
		public Tolerance GetInterval(WellKnownControlChartInterval key)
		{
			var controlChartInterval = GetControlChartInterval(key);
			return GetInterval(controlChartInterval);
		}

		/// <summary>
		/// Gets the values stored in the intervals which match the <paramref name="identifier" />.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <returns>A <see cref="Tolerance" />.</returns>
		public Tolerance GetInterval(String identifier)
		{
			var controlChartInterval = GetControlChartInterval(identifier);
			return GetInterval(controlChartInterval);
		}

		private Tolerance GetInterval(ControlChartInterval key)
		{
			// A missing or unknown interval returns a default Tolerance rather than null, so
			// callers cannot tell an absent entry from a stored default.
			return key == null || !_ControlChartIntervals.TryGetValue(key, out var value) ? new Tolerance() : value;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="T:System.Collections.Generic.IEnumerable`1" /> collection of <see cref="ControlChartInterval" />.
		/// </summary>
		/// <returns>
		/// An enumerator that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<KeyValuePair<ControlChartInterval, Tolerance>> GetEnumerator()
		{
			return _ControlChartIntervals.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
