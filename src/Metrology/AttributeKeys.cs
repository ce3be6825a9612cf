namespace Zenlelio.WELVIREL.PiWeb.Metrology.Attributes
{
	/// <summary>
	/// The keys of the characteristic attributes, numbered as the AQDEF K-fields.
	/// </summary>
	public static class AttributeKeys
	{
		/// <summary>The nominal value.</summary>
		public const ushort NominalValue = 2101;

		/// <summary>The number of decimals.</summary>
		public const ushort Decimals = 2022;

		/// <summary>The distribution type.</summary>
		public const ushort DistributionType = 2011;

		/// <summary>The lower tolerance limit.</summary>
		public const ushort LowerTolerance = 2110;

		/// <summary>The upper tolerance limit.</summary>
		public const ushort UpperTolerance = 2111;

		/// <summary>The type of the lower boundary.</summary>
		public const ushort LowerBoundaryType = 2120;

		/// <summary>The type of the upper boundary.</summary>
		public const ushort UpperBoundaryType = 2121;
	}
}
