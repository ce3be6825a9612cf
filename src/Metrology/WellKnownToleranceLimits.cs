using System.ComponentModel;

namespace Zenlelio.WELVIREL.PiWeb.Metrology.Configuration
{
	/// <summary>
	/// The keys of the tolerance limits catalog.
	/// </summary>
	public enum WellKnownToleranceLimits
	{
		/// <summary>
		/// Nominal value plus and minus 50 percent of the tolerance.
		/// </summary>
		[Description("Nominal +/- 50 % tolerance")]
		NominalPlus50ToleranceMinus50Percent,

		/// <summary>
		/// Nominal value plus and minus 95 percent of the tolerance.
		/// </summary>
		[Description("Nominal +/- 95 % tolerance")]
		NominalPlus95ToleranceMinus95Percent,

		/// <summary>
		/// A limit that the user defines.
		/// </summary>
		[Description("User defined")]
		UserDefined
	}
}
