using System;
using System.Linq;
using Common;
using Newtonsoft.Json;
using Zenlelio.WELVIREL.PiWeb.Common.Localization;
using Zenlelio.WELVIREL.PiWeb.Common.Util;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.DortaRa.Statistics.ControlChart;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration
{
	/// <summary>
	/// Represents a control chart interval.
	/// </summary>
	public sealed class ControlChartInterval : IEquatable<ControlChartInterval>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlChartInterval"/> class.
		/// </summary>
		/// <param name="wellKnownLimitKey">The key.</param>
		/// <param name="chartType">The chart type <see cref="ControlChartType"/>.</param>
		/// <param name="yield">The yield [0.0 .. 1.0].</param>
		public ControlChartInterval(WellKnownControlChartInterval wellKnownLimitKey, ControlChartType chartType, double yield)
		{
			// Only the key, chart type and yield define equality, and only the key and chart type
			// the hash; CustomName and AutoLimit can change after construction without moving the
			// instance in a dictionary.
			WellKnownLimitKey = wellKnownLimitKey;
			ChartType = chartType;
			Yield = yield;
		}

		/// <summary>
		/// Gets the key of the well known tolerance limits catalog.
		/// </summary>
		[JsonProperty]
		public WellKnownControlChartInterval WellKnownLimitKey { get; }

		/// <summary>
		/// Gets the chart type of the control chart interval.
		/// </summary>
		[JsonProperty]
		public ControlChartType ChartType { get; }

		/// <summary>
		/// Gets the yield.
		/// </summary>
		[JsonProperty]
		public double Yield { get; }
		
		/// <summary>
		/// Gets the default name of the control chart interval.
		/// </summary>
		[JsonIgnore]
		public string DefaultName => new LocalizableEnumConverter(typeof(WellKnownControlChartInterval)).ConvertToString(WellKnownLimitKey);

		/// <summary>
		/// Gets the name of the control chart interval.
		/// </summary>
		[JsonIgnore]
		public string Name => !String.IsNullOrEmpty(CustomName) ? CustomName : DefaultName;

		/// <summary>
		/// Gets or sets the custom name of the control chart interval.
		/// </summary>
		[JsonProperty]
		public string CustomName { get; set; }

		/// <summary>
		/// The key of the characteristic where the upper limits of the control chart interval is stored.
		/// </summary>
		[JsonIgnore]
		public ushort? UpperLimitKey
		{
			get
			{
				// Only the two standard intervals have a storage key; Custom and any other value
				// yield null, so callers must handle a missing key.
				switch (WellKnownLimitKey)
				{
					case WellKnownControlChartInterval.Standard50Prozent:
						// Characteristic charts use the 90xx keys and every other chart type uses
						// the 91xx keys; for example, the 50 percent upper limit is 9015 or 9115.
						return (ushort?)((ChartType == ControlChartType.Characteristic) ? 9015U : 9115U);
					case WellKnownControlChartInterval.Standard95Prozent:
						return (ushort?)((ChartType == ControlChartType.Characteristic) ? 9013U : 9113U);
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// The key of the characteristic where the lower limits of the control chart interval is stored.
		/// </summary>
		[JsonIgnore]
		public ushort? LowerLimitKey
		{
			get
			{
				// These keys pair with the upper keys in the getter above, each lower key sitting
				// one below its upper key; for example, 9015 goes with 9014 and 9113 goes with
				// 9112.
				switch (WellKnownLimitKey)
				{
					case WellKnownControlChartInterval.Standard50Prozent:
						return (ushort?)((ChartType == ControlChartType.Characteristic) ? 9014U : 9114U);
					case WellKnownControlChartInterval.Standard95Prozent:
						return (ushort?)((ChartType == ControlChartType.Characteristic) ? 9012U : 9112U);
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the intervals should get calculated automatically.
		/// </summary>
		/// <value><c>true</c> if [auto limit]; otherwise, <c>false</c>.</value>
		[JsonProperty]
		public bool AutoLimit { get; set; }

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// The yield stays out of the hash because Equals compares it within 1e-12.
			return WellKnownLimitKey.GetHashCode() ^ ChartType.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override Boolean Equals(Object obj)
		{
			return Equals(obj as ControlChartInterval);
		}

		/// <summary>
		/// Determines whether the specified <see cref="ControlChartInterval"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="ControlChartInterval"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="ControlChartInterval"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public Boolean Equals(ControlChartInterval other)
		{
			// The yield is compared within a tolerance of 1e-12 rather than exactly, so rounding
			// noise from configuration values does not split one interval into two entries.
			return other != null && other.WellKnownLimitKey == WellKnownLimitKey && other.ChartType == ChartType &&
				   other.Yield.IsEqualTo(Yield, 1e-12);
		}
	}

	/// <summary>
	/// Provides methods to work with control chart intervals.
	/// </summary>
	public static class ControlChartIntervalHelper
	{
		private static Boolean MatchLimit(String identifier, ToleranceLimits limit)
		{
			// An identifier matches through the display name, the default name or the enum member
			// name, checked in that order. The comparison is ordinal and case-sensitive, and a
			// null Name throws.
			return limit.Name.Equals(identifier) || limit.DefaultName.Equals(identifier) ||
				   limit.WellKnownLimitKey.ToString().Equals(identifier);
		}

		/// <summary>
		/// Determines whether the given identifer matches the <paramref name="limit" />.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="limit">The control chart interval.</param>
		/// <returns>
		///   <c>true</c> if the identifier matches the control chart interval; otherwise, <c>false</c>.
		/// </returns>
		public static Boolean MatchLimit(String identifier, ControlChartInterval limit)
		{
			return limit.Name.Equals(identifier) || limit.DefaultName.Equals(identifier) ||
				   limit.WellKnownLimitKey.ToString().Equals(identifier);
		}

		/// <summary>
		/// Gets the tolerance limit for the identifier or <c>null</c>.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="configuration">The configuration.</param>
		public static ToleranceLimits GetToleranceLimit(String identifier,
														ToleranceLimitsConfiguration configuration)
		{
			// A null configuration falls back to the default catalog, so a lookup never needs a
			// configuration from the caller.
			var limitsConfiguration = configuration ?? ToleranceLimitsConfiguration.Default;
			// The first match in catalog order wins, so two limits that share a name resolve to
			// whichever one comes earlier.
			return limitsConfiguration.Limits.FirstOrDefault(x => MatchLimit(identifier, x));
		}

		/// <summary>
		/// Gets the tolerance limit that matches the control chart interval or <c>null</c>.
		/// </summary>
		/// <param name="controlChartInterval">The control chart interval.</param>
		/// <param name="configuration">The configuration.</param>
		public static ToleranceLimits GetToleranceLimit(WellKnownControlChartInterval controlChartInterval,
														ToleranceLimitsConfiguration configuration)
		{
			var limitsConfiguration = configuration ?? ToleranceLimitsConfiguration.Default;
			var toleranceLimit = MapToleranceLimit(controlChartInterval);
			// Only the standard intervals map to a catalog entry; for Custom this returns null
			// without touching the indexer.
			return toleranceLimit != null ? limitsConfiguration[toleranceLimit.Value] : null;
		}

		/// <summary>
		/// Gets the control chart interval for the <paramref name="coverageInterval" />.
		/// </summary>
		/// <param name="coverageInterval">The configured coverage interval.</param>
		/// <param name="chartType">Type of the chart.</param>
		/// <param name="configuration">The configuration.</param>
		public static ControlChartInterval GetControlChartInterval(CoverageInterval coverageInterval,
																	ControlChartType chartType,
																	ToleranceLimitsConfiguration configuration)
		{
			// Yield.Value throws when the coverage interval has no yield.
			return GetControlChartInterval(coverageInterval.Identifier, coverageInterval.Yield.Value, chartType, configuration);
		}

		/// <summary>
		/// Gets the control chart interval for the <paramref name="coverageInterval" />.
		/// </summary>
		/// <param name="coverageInterval">The configured coverage interval.</param>
		/// <param name="chartType">Type of the chart.</param>
		/// <param name="configuration">The configuration.</param>
		public static ControlChartInterval GetControlChartInterval(Zenlelio.DortaRa.Statistics.ControlChart.Configuration.CoverageInterval coverageInterval,
																   ControlChartType chartType,
																   ToleranceLimitsConfiguration configuration)
		{
			return GetControlChartInterval(coverageInterval.Identifier, coverageInterval.Yield.Value, chartType, configuration);
		}

		/// <summary>
		/// Gets the control chart interval for the <paramref name="identifier" />.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="yield">The configured confidence interval.</param>
		/// <param name="chartType">Type of the chart.</param>
		/// <param name="configuration">The configuration.</param>
		public static ControlChartInterval GetControlChartInterval(String identifier, double yield,
																	ControlChartType chartType,
																	ToleranceLimitsConfiguration configuration)
		{
			var controlChartInterval = MapControlChartInterval(identifier, configuration);
			
			// An identifier that does not resolve to a standard interval becomes a Custom
			// interval. The identifier is kept as its name, so name-based lookups still find it.
			return controlChartInterval != null
				   ? new ControlChartInterval(controlChartInterval.Value, chartType, yield)
				   : new ControlChartInterval(WellKnownControlChartInterval.Custom, chartType, yield) { CustomName = identifier };
		}

		/// <summary>
		/// Gets the control chart interval for the <paramref name="limits" /> or <c>null</c>.
		/// </summary>
		/// <param name="limits">The limits.</param>
		/// <param name="yield">The yield.</param>
		/// <param name="chartType">Type of the chart.</param>
		public static ControlChartInterval GetControlChartInterval(ToleranceLimits limits, double yield,
																	ControlChartType chartType)
		{
			return GetControlChartInterval(limits.WellKnownLimitKey, yield, chartType);
		}

		/// <summary>
		/// Gets the control chart interval for the <paramref name="key" /> or <c>null</c>.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="yield">The yield.</param>
		/// <param name="chartType">Type of the chart.</param>
		public static ControlChartInterval GetControlChartInterval(WellKnownToleranceLimits key, double yield,
																	ControlChartType chartType)
		{
			var controlChartInterval = MapControlChartInterval(key);
			// Unlike the identifier overload, this returns null instead of a Custom interval when
			// the key has no standard counterpart.
			return controlChartInterval != null ? new ControlChartInterval(controlChartInterval.Value, chartType, yield) : null;
		}

		/// <summary>
		/// Maps <see cref="WellKnownToleranceLimits"/> to the related <see cref="WellKnownControlChartInterval" />.
		/// </summary>
		/// <param name="key">The <see cref="WellKnownToleranceLimits"/> key.</param>
		public static WellKnownControlChartInterval? MapControlChartInterval(WellKnownToleranceLimits key)
		{
			// This is the inverse of MapToleranceLimit. The two switches must list the same pairs
			// so that a round trip returns the starting key.
			switch (key)
			{
				case WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent:
					return WellKnownControlChartInterval.Standard50Prozent;
				case WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent:
					return WellKnownControlChartInterval.Standard95Prozent;
				default:
					return null;
			}
		}

		/// <summary>
		/// Maps <see cref="WellKnownToleranceLimits"/> to the related <see cref="WellKnownControlChartInterval" />.
		/// </summary>
		/// <param name="identifier">The tolerance limit key or name.</param>
		/// <param name="configuration">The configuration.</param>
		public static WellKnownControlChartInterval? MapControlChartInterval(String identifier,
																				ToleranceLimitsConfiguration configuration)
		{
			// An identifier that is in the catalog but not one of the two standard limits still
			// maps to null here.
			var limit = GetToleranceLimit(identifier, configuration);
			return limit != null ? MapControlChartInterval(limit.WellKnownLimitKey) : null;
		}

		/// <summary>
		/// Maps the <see cref="WellKnownControlChartInterval" /> to a <see cref="WellKnownToleranceLimits"/>.
		/// </summary>
		/// <param name="key">The <see cref="WellKnownControlChartInterval"/> key.</param>
		public static WellKnownToleranceLimits? MapToleranceLimit(WellKnownControlChartInterval key)
		{
			switch (key)
			{
				case WellKnownControlChartInterval.Standard50Prozent:
					return WellKnownToleranceLimits.NominalPlus50ToleranceMinus50Percent;
				case WellKnownControlChartInterval.Standard95Prozent:
					return WellKnownToleranceLimits.NominalPlus95ToleranceMinus95Percent;
				default:
					return null;
			}
		}
	}
}
