using System;

namespace Zenlelio.WELVIREL.PiWeb.Metrology.Precision
{
	/// <summary>
	/// Validates the number of decimals.
	/// </summary>
	public static class DecimalPrecisionValidator
	{
		/// <summary>
		/// Brings the <paramref name="decimals"/> into 0..15, the digits that <see cref="Math.Round(double, int)"/> accepts;
		/// a missing value stays missing.
		/// </summary>
		/// <param name="decimals">The number of decimals or <c>null</c>.</param>
		public static int? ValidatePrecision(int? decimals)
		{
			return decimals.HasValue ? Math.Clamp(decimals.Value, 0, 15) : null;
		}
	}
}
