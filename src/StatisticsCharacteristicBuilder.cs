/*
 * Builds a StatisticsCharacteristic and its tolerances from values read through an
 * IAttributeValueProvider, taking only the tolerance usage mode from a
 * ToleranceLimitsConfiguration. The constructor rejects missing inputs, so later calls read the
 * provider and configuration without further checks. ToStatisticsCharacteristic first builds the
 * tolerances, then reads the distribution, quantity, sample and analysis settings. Most of these
 * settings go through GetKey, which prefers a catalog-column lookup and falls back to the plain
 * attribute value.
 */
using System;
using Common;
using Zenlelio.WELVIREL.PiWeb.Metrology.Attributes;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.WELVIREL.PiWeb.Metrology.Limits;
using Zenlelio.WELVIREL.PiWeb.Metrology.Precision;
using Zenlelio.DortaRa.Statistics;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration
{
	/// <summary>
	/// Builder for creating statistics characteristics and tolerances from an <see cref="IAttributeValueProvider"/>.
	/// </summary>
	public class StatisticsCharacteristicBuilder
	{
		private readonly String _Name;
		private readonly IAttributeValueProvider _AttributeValueProvider;
		private readonly ToleranceLimitsConfiguration _LimitsConfiguration;

		/// <summary>
		/// Initializes a new instance of the <see cref="StatisticsCharacteristicBuilder"/> class.
		/// </summary>
		/// <param name="name">The name of the characteristic.</param>
		/// <param name="attributeValueProvider">A <see cref="IAttributeValueProvider"/>.</param>
		/// <param name="limitsConfiguration">The tolerance limits configuration.</param>
		/// <exception cref="System.ArgumentNullException">
		/// name
		/// or
		/// attributeValueProvider
		/// or
		/// limitsConfiguration
		/// </exception>
		public StatisticsCharacteristicBuilder(String name, IAttributeValueProvider attributeValueProvider, ToleranceLimitsConfiguration limitsConfiguration)
		{
			// An empty name is rejected as well, with ArgumentNullException rather than
			// ArgumentException.
			if (String.IsNullOrEmpty(name))
				throw new ArgumentNullException(nameof(name));

			_Name = name;

			_AttributeValueProvider = attributeValueProvider ?? throw new ArgumentNullException(nameof(attributeValueProvider));
			_LimitsConfiguration = limitsConfiguration ?? throw new ArgumentNullException(nameof(limitsConfiguration));
		}

		
		/// <summary>
		/// Creates the statistics characteristic.
		/// </summary>
		public StatisticsCharacteristic ToStatisticsCharacteristic()
		{
			var tolerances = ToStatisticsCharacteristicTolerances();

			// The decimals attribute is passed through DecimalPrecisionValidator.ValidatePrecision
			// before it reaches the characteristic.
			return new StatisticsCharacteristic(_Name, tolerances, GetDistributionType(), GetMeasuredQuantityType(), GetPdaSampleSize(), GetPdaSampleType(), GetDistributionAnalysisMode(),
				DecimalPrecisionValidator.ValidatePrecision(_AttributeValueProvider.GetIntAttributeValue(AttributeKeys.Decimals)));
		}

		/// <summary>
		/// Creates statistics characteristic tolerances.
		/// </summary>
		public StatisticsCharacteristicTolerances ToStatisticsCharacteristicTolerances()
		{
			var limits = new LimitProvider(_AttributeValueProvider);

			// Any tolerance usage mode other than ModelBased maps to Database.
			return new StatisticsCharacteristicTolerances(
				_AttributeValueProvider.GetDoubleAttributeValue(AttributeKeys.NominalValue),
				limits.GetTolerance(),
				limits.IsLowerBoundaryNatural(),
				limits.IsUpperBoundaryNatural(),
				_LimitsConfiguration.ToleranceUsageMode == ToleranceUsageMode.ModelBased
					? StatisticsToleranceUsageMode.ModelBased
					: StatisticsToleranceUsageMode.Database
			);
		}

		private DistributionType GetDistributionType()
		{
			return DistributionTypeConverter.FromKey(GetKey(AttributeKeys.DistributionType, 4403));
		}

		private MeasuredQuantityType GetMeasuredQuantityType()
		{
			return MeasuredQuantityTypeConverter.FromKey(GetKey(13266, 13267));
		}

		/// <summary>
		/// The sample size has no catalog column key, so it is read directly and may be null.
		/// </summary>
		private int? GetPdaSampleSize()
		{
			return _AttributeValueProvider.GetIntAttributeValue(8500);
		}

		private PdaSampleType GetPdaSampleType()
		{
			return PdaSampleTypeConverter.FromKey(GetKey(8501, 13271));
		}

		private DistributionAnalysisMode GetDistributionAnalysisMode()
		{
			return DistributionAnalysisModeConverter.FromKey(GetKey(13282, 13281));
		}

		/// <summary>
		/// The catalog-column lookup is used whenever it yields a value, and the attribute's own
		/// integer is read only when that lookup returns null. If both are null, null goes to the
		/// converter. For example, if the lookup of 8501 with column 13271 gives null but attribute
		/// 8501 holds 2, the converter gets 2.
		/// </summary>
		private int? GetKey(ushort attributeKey, ushort catalogColumnKey)
		{
			return _AttributeValueProvider.GetIntAttributeValue(attributeKey, catalogColumnKey) ??
				_AttributeValueProvider.GetIntAttributeValue(attributeKey);
		}
	}
}
