using System;

namespace Zenlelio.WELVIREL.PiWeb.Common.Util
{
	/// <summary>
	/// Extension methods for <see cref="double"/>.
	/// </summary>
	public static class DoubleExtensions
	{
		/// <summary>
		/// Determines whether the two values differ by no more than the <paramref name="tolerance"/>.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="other">The value to compare with.</param>
		/// <param name="tolerance">The largest difference allowed.</param>
		public static Boolean IsEqualTo(this double value, double other, double tolerance)
		{
			return Math.Abs(value - other) <= tolerance;
		}
	}
}
