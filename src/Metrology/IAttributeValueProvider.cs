namespace Zenlelio.WELVIREL.PiWeb.Metrology.Attributes
{
	/// <summary>
	/// Provides the attribute values of a characteristic.
	/// </summary>
	public interface IAttributeValueProvider
	{
		/// <summary>
		/// Gets the integer value of the attribute or <c>null</c>.
		/// </summary>
		/// <param name="key">The attribute key.</param>
		int? GetIntAttributeValue(ushort key);

		/// <summary>
		/// Gets the integer value in the <paramref name="catalogColumnKey"/> column of the catalog entry that the
		/// attribute selects or <c>null</c>.
		/// </summary>
		/// <param name="key">The attribute key.</param>
		/// <param name="catalogColumnKey">The key of the catalog column.</param>
		int? GetIntAttributeValue(ushort key, ushort catalogColumnKey);

		/// <summary>
		/// Gets the floating point value of the attribute or <c>null</c>.
		/// </summary>
		/// <param name="key">The attribute key.</param>
		double? GetDoubleAttributeValue(ushort key);
	}
}
