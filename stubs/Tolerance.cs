// Stand-in for the outside Common library: a small working replacement of Common.Tolerance.
namespace Common
{
	/// <summary>
	/// A tolerance of an optional lower and an optional upper limit; the default value is unbounded.
	/// </summary>
	public readonly struct Tolerance
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Tolerance"/> struct.
		/// </summary>
		/// <param name="lower">The lower limit or <c>null</c>.</param>
		/// <param name="upper">The upper limit or <c>null</c>.</param>
		public Tolerance(double? lower, double? upper)
		{
			Lower = lower;
			Upper = upper;
		}

		/// <summary>
		/// Gets a tolerance without limits.
		/// </summary>
		public static Tolerance Unbounded => default;

		/// <summary>
		/// Gets the lower limit or <c>null</c>.
		/// </summary>
		public double? Lower { get; }

		/// <summary>
		/// Gets the upper limit or <c>null</c>.
		/// </summary>
		public double? Upper { get; }
	}
}
