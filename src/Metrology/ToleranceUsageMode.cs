namespace Zenlelio.WELVIREL.PiWeb.Metrology.Configuration
{
	/// <summary>
	/// Where the tolerances of a characteristic come from.
	/// </summary>
	public enum ToleranceUsageMode
	{
		/// <summary>
		/// The tolerances stored in the database.
		/// </summary>
		Database,

		/// <summary>
		/// The tolerances of the model.
		/// </summary>
		ModelBased
	}
}
