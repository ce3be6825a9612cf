using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Zenlelio.WELVIREL.PiWeb.Common.Localization
{
	/// <summary>
	/// Converts enum members to their display texts.
	/// </summary>
	public class LocalizableEnumConverter : EnumConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizableEnumConverter"/> class.
		/// </summary>
		/// <param name="type">The enum type.</param>
		public LocalizableEnumConverter(Type type) : base(type)
		{
		}

		/// <summary>
		/// Converts the enum member to its <see cref="DescriptionAttribute"/> text, else to its name.
		/// </summary>
		public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
		{
			var field = destinationType == typeof(String) && value != null ? EnumType.GetField(value.ToString()) : null;
			var description = field?.GetCustomAttribute<DescriptionAttribute>();
			return description != null ? description.Description : base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
