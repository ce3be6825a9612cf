using System;
using Common;
using Zenlelio.WELVIREL.PiWeb.Metrology.Attributes;

namespace Zenlelio.WELVIREL.PiWeb.Metrology.Limits
{
	/// <summary>
	/// Reads the limits of a characteristic from its attributes.
	/// </summary>
	public class LimitProvider
	{
		/// <summary>
		/// The boundary type attribute value of a natural boundary.
		/// </summary>
		private const int NaturalBoundary = 1;

		private readonly IAttributeValueProvider _AttributeValueProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="LimitProvider"/> class.
		/// </summary>
		/// <param name="attributeValueProvider">A <see cref="IAttributeValueProvider"/>.</param>
		public LimitProvider(IAttributeValueProvider attributeValueProvider)
		{
			_AttributeValueProvider = attributeValueProvider;
		}

		/// <summary>
		/// Gets the tolerance of the lower and upper tolerance attributes.
		/// </summary>
		public Tolerance GetTolerance()
		{
			return new Tolerance(_AttributeValueProvider.GetDoubleAttributeValue(AttributeKeys.LowerTolerance),
				_AttributeValueProvider.GetDoubleAttributeValue(AttributeKeys.UpperTolerance));
		}

		/// <summary>
		/// Determines whether the lower boundary is natural.
		/// </summary>
		public Boolean IsLowerBoundaryNatural()
		{
			return _AttributeValueProvider.GetIntAttributeValue(AttributeKeys.LowerBoundaryType) == NaturalBoundary;
		}

		/// <summary>
		/// Determines whether the upper boundary is natural.
		/// </summary>
		public Boolean IsUpperBoundaryNatural()
		{
			return _AttributeValueProvider.GetIntAttributeValue(AttributeKeys.UpperBoundaryType) == NaturalBoundary;
		}
	}
}
