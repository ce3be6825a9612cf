using System;
using Zenlelio.WELVIREL.PiWeb.Common.Localization;

namespace Zenlelio.WELVIREL.PiWeb.Metrology.Configuration
{
	/// <summary>
	/// Represents an entry of the tolerance limits catalog.
	/// </summary>
	public class ToleranceLimits
	{
		private String _Name;

		/// <summary>
		/// Initializes a new instance of the <see cref="ToleranceLimits"/> class.
		/// </summary>
		/// <param name="wellKnownLimitKey">The key.</param>
		public ToleranceLimits(WellKnownToleranceLimits wellKnownLimitKey)
		{
			WellKnownLimitKey = wellKnownLimitKey;
		}

		/// <summary>
		/// Gets the key of the well known tolerance limits catalog.
		/// </summary>
		public WellKnownToleranceLimits WellKnownLimitKey { get; }

		/// <summary>
		/// Gets the default name of the tolerance limit.
		/// </summary>
		public String DefaultName => new LocalizableEnumConverter(typeof(WellKnownToleranceLimits)).ConvertToString(WellKnownLimitKey);

		/// <summary>
		/// Gets or sets the name of the tolerance limit; without a custom name it is the <see cref="DefaultName"/>.
		/// </summary>
		public String Name
		{
			get => !String.IsNullOrEmpty(_Name) ? _Name : DefaultName;
			set => _Name = value;
		}
	}
}
