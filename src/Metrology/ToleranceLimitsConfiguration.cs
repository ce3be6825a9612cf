using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenlelio.WELVIREL.PiWeb.Metrology.Configuration
{
	/// <summary>
	/// Represents the tolerance limits catalog.
	/// </summary>
	public class ToleranceLimitsConfiguration
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToleranceLimitsConfiguration"/> class.
		/// </summary>
		/// <param name="limits">The entries of the catalog.</param>
		public ToleranceLimitsConfiguration(IEnumerable<ToleranceLimits> limits)
		{
			Limits = limits.ToList();
		}

		/// <summary>
		/// Gets a new catalog with one entry for each well known tolerance limit.
		/// </summary>
		public static ToleranceLimitsConfiguration Default =>
			new ToleranceLimitsConfiguration(Enum.GetValues<WellKnownToleranceLimits>().Select(x => new ToleranceLimits(x)));

		/// <summary>
		/// Gets the entries of the catalog.
		/// </summary>
		public IReadOnlyList<ToleranceLimits> Limits { get; }

		/// <summary>
		/// Gets or sets the tolerance usage mode.
		/// </summary>
		public ToleranceUsageMode ToleranceUsageMode { get; set; }

		/// <summary>
		/// Gets the entry with the <paramref name="key"/> or <c>null</c>.
		/// </summary>
		/// <param name="key">The key.</param>
		public ToleranceLimits this[WellKnownToleranceLimits key] => Limits.FirstOrDefault(x => x.WellKnownLimitKey == key);
	}
}
