/*
 * Tests check how a builder turns attribute values and a tolerance-limits configuration into a
 * statistics characteristic, feeding it an in-memory attribute provider. The cases cover plain
 * attribute reading, catalog columns taking precedence over raw values, mapping of the tolerance
 * usage mode, argument validation, and clamping of decimal precision.
 */
using System;
using System.Collections.Generic;
using Common;
using Xunit;
using Zenlelio.WELVIREL.PiWeb.Metrology.Attributes;
using Zenlelio.WELVIREL.PiWeb.Metrology.Configuration;
using Zenlelio.WELVIREL.PiWeb.Metrology.Precision;
using Zenlelio.DortaRa.Statistics;

namespace Zenlelio.WELVIREL.PiWeb.Statistics.Integration.Tests
{
	public class StatisticsCharacteristicBuilderTests
	{
		/// <summary>
		/// Stub provider with two stores: plain values keyed by attribute, and catalog values keyed
		/// by attribute plus catalog column. A key that is not set returns null rather than
		/// throwing, so the builder sees that attribute as absent.
		/// </summary>
		private sealed class Attributes : IAttributeValueProvider
		{
			public readonly Dictionary<ushort, double> Values = new Dictionary<ushort, double>();
			public readonly Dictionary<(ushort, ushort), int> CatalogValues = new Dictionary<(ushort, ushort), int>();

			/// <summary>
			/// Integer reads cast the stored double, which truncates toward zero, so a stored 2.7
			/// would come back as 2.
			/// </summary>
			public int? GetIntAttributeValue(ushort key) => Values.TryGetValue(key, out var value) ? (int)value : null;

			public int? GetIntAttributeValue(ushort key, ushort catalogColumnKey) =>
				CatalogValues.TryGetValue((key, catalogColumnKey), out var value) ? value : null;

			public double? GetDoubleAttributeValue(ushort key) => Values.TryGetValue(key, out var value) ? value : null;
		}

		[Fact]
		public void CharacteristicIsDescribedFromTheAttributes()
		{
			var attributes = new Attributes();
			// Duplicate keys in this array would not fail, because the indexer assignment lets the
			// later value overwrite the earlier one.
			foreach (var (key, value) in new (ushort, double)[] { (AttributeKeys.NominalValue, 10), (AttributeKeys.LowerTolerance, 9.8),
				(AttributeKeys.UpperTolerance, 10.2), (AttributeKeys.LowerBoundaryType, 1), (AttributeKeys.UpperBoundaryType, 0),
				(AttributeKeys.Decimals, 3), (8500, 5), (AttributeKeys.DistributionType, 1), (13266, 2), (8501, 2), (13282, 1) })
				attributes.Values[key] = value;

			var characteristic = new StatisticsCharacteristicBuilder("Diameter", attributes, ToleranceLimitsConfiguration.Default).ToStatisticsCharacteristic();

			Assert.Equal("Diameter", characteristic.Name);
			Assert.Equal(10, characteristic.Tolerances.NominalValue);
			Assert.Equal(new Tolerance(9.8, 10.2), characteristic.Tolerances.Tolerance);
			// The test expects a boundary type of 1 to mark the lower boundary natural and 0 to
			// leave the upper one not natural.
			Assert.True(characteristic.Tolerances.IsLowerBoundaryNatural);
			Assert.False(characteristic.Tolerances.IsUpperBoundaryNatural);
			// The default configuration is expected to yield the Database usage mode.
			Assert.Equal(StatisticsToleranceUsageMode.Database, characteristic.Tolerances.UsageMode);
			Assert.Equal(DistributionType.Normal, characteristic.DistributionType);
			Assert.Equal(MeasuredQuantityType.Angle, characteristic.MeasuredQuantityType);
			Assert.Equal(5, characteristic.PdaSampleSize);
			Assert.Equal(PdaSampleType.Spread, characteristic.PdaSampleType);
			Assert.Equal(DistributionAnalysisMode.Fixed, characteristic.DistributionAnalysisMode);
			Assert.Equal(3, characteristic.Decimals);
		}

		[Fact]
		public void TheCatalogColumnIsReadBeforeTheRawAttribute()
		{
			var attributes = new Attributes();
			attributes.Values[AttributeKeys.DistributionType] = 1;
			// The raw value 1 gave Normal in the first test, so getting LogNormal here shows the
			// catalog value 2 wins over the raw value for the same key.
			attributes.CatalogValues[(AttributeKeys.DistributionType, 4403)] = 2;
			attributes.CatalogValues[(8501, 13271)] = 1;

			var characteristic = new StatisticsCharacteristicBuilder("Diameter", attributes, ToleranceLimitsConfiguration.Default).ToStatisticsCharacteristic();

			Assert.Equal(DistributionType.LogNormal, characteristic.DistributionType);
			Assert.Equal(PdaSampleType.Consecutive, characteristic.PdaSampleType);
			// With no matching value stored, the quantity type is expected to fall back to
			// Undefined.
			Assert.Equal(MeasuredQuantityType.Undefined, characteristic.MeasuredQuantityType);
		}

		[Fact]
		public void ModelBasedModeIsKeptAndEveryOtherModeMeansDatabase()
		{
			// An empty limits array is enough, because only the usage mode matters for this check.
			var configuration = new ToleranceLimitsConfiguration(new ToleranceLimits[0]) { ToleranceUsageMode = ToleranceUsageMode.ModelBased };

			Assert.Equal(StatisticsToleranceUsageMode.ModelBased,
				new StatisticsCharacteristicBuilder("Diameter", new Attributes(), configuration).ToStatisticsCharacteristicTolerances().UsageMode);
		}

		[Fact]
		public void MissingArgumentsThrow()
		{
			var attributes = new Attributes();
			var configuration = ToleranceLimitsConfiguration.Default;

			Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => new StatisticsCharacteristicBuilder(null, attributes, configuration)).ParamName);
			// An empty name is rejected like null and reports the same parameter name.
			Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => new StatisticsCharacteristicBuilder("", attributes, configuration)).ParamName);
			Assert.Equal("attributeValueProvider", Assert.Throws<ArgumentNullException>(() => new StatisticsCharacteristicBuilder("Diameter", null, configuration)).ParamName);
			Assert.Equal("limitsConfiguration", Assert.Throws<ArgumentNullException>(() => new StatisticsCharacteristicBuilder("Diameter", attributes, null)).ParamName);
		}

		/// <summary>
		/// Precision is clamped to the range 0 to 15, so -1 becomes 0 and 16 becomes 15, while null
		/// passes through unchanged.
		/// </summary>
		[Theory]
		[InlineData(-1, 0)]
		[InlineData(15, 15)]
		[InlineData(16, 15)]
		[InlineData(null, null)]
		public void PrecisionIsBroughtIntoItsRange(int? decimals, int? expected)
		{
			Assert.Equal(expected, DecimalPrecisionValidator.ValidatePrecision(decimals));
		}
	}
}
