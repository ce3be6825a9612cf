using System.ComponentModel;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration
{
	/// <summary>
	/// The well known control chart intervals.
	/// </summary>
	public enum WellKnownControlChartInterval
	{
		/// <summary>
		/// The standard interval covering 50 percent.
		/// </summary>
		[Description("Standard 50 %")]
		Standard50Prozent,

		/// <summary>
		/// The standard interval covering 95 percent.
		/// </summary>
		[Description("Standard 95 %")]
		Standard95Prozent,

		/// <summary>
		/// A custom interval.
		/// </summary>
		[Description("Custom")]
		Custom
	}
}
