// Stand-in for the outside statistics library: a small working replacement of Zenlelio.DortaRa.Statistics.
using System;
using Common;

namespace Zenlelio.DortaRa.Statistics
{
	/// <summary>
	/// How the tolerances of a characteristic are used.
	/// </summary>
	public enum StatisticsToleranceUsageMode
	{
		/// <summary>The tolerances come from the model.</summary>
		ModelBased,
		/// <summary>The tolerances come from the database.</summary>
		Database
	}

	/// <summary>
	/// The distribution types; each value is its catalog key.
	/// </summary>
	public enum DistributionType
	{
		/// <summary>No distribution type is set.</summary>
		Undefined = 0,
		/// <summary>The normal distribution.</summary>
		Normal = 1,
		/// <summary>The log-normal distribution.</summary>
		LogNormal = 2
	}

	/// <summary>
	/// The measured quantity types; each value is its catalog key.
	/// </summary>
	public enum MeasuredQuantityType
	{
		/// <summary>No measured quantity type is set.</summary>
		Undefined = 0,
		/// <summary>A length.</summary>
		Length = 1,
		/// <summary>An angle.</summary>
		Angle = 2
	}

	/// <summary>
	/// The sample types of the process data acquisition; each value is its catalog key.
	/// </summary>
	public enum PdaSampleType
	{
		/// <summary>No sample type is set.</summary>
		Undefined = 0,
		/// <summary>Consecutive parts.</summary>
		Consecutive = 1,
		/// <summary>Parts spread over the period.</summary>
		Spread = 2
	}

	/// <summary>
	/// The modes of the distribution analysis; each value is its catalog key.
	/// </summary>
	public enum DistributionAnalysisMode
	{
		/// <summary>The distribution is found automatically.</summary>
		Automatic = 0,
		/// <summary>The configured distribution type is used.</summary>
		Fixed = 1
	}

	internal static class CatalogKey
	{
		internal static T ToEnum<T>(int? key) where T : struct, Enum
		{
			return key.HasValue && Enum.IsDefined(typeof(T), key.Value) ? (T)Enum.ToObject(typeof(T), key.Value) : default;
		}
	}

	/// <summary>
	/// Converts catalog keys to <see cref="DistributionType"/>.
	/// </summary>
	public static class DistributionTypeConverter
	{
		/// <summary>
		/// Gets the member with the <paramref name="key"/>, else <see cref="DistributionType.Undefined"/>.
		/// </summary>
		public static DistributionType FromKey(int? key) => CatalogKey.ToEnum<DistributionType>(key);
	}

	/// <summary>
	/// Converts catalog keys to <see cref="MeasuredQuantityType"/>.
	/// </summary>
	public static class MeasuredQuantityTypeConverter
	{
		/// <summary>
		/// Gets the member with the <paramref name="key"/>, else <see cref="MeasuredQuantityType.Undefined"/>.
		/// </summary>
		public static MeasuredQuantityType FromKey(int? key) => CatalogKey.ToEnum<MeasuredQuantityType>(key);
	}

	/// <summary>
	/// Converts catalog keys to <see cref="PdaSampleType"/>.
	/// </summary>
	public static class PdaSampleTypeConverter
	{
		/// <summary>
		/// Gets the member with the <paramref name="key"/>, else <see cref="PdaSampleType.Undefined"/>.
		/// </summary>
		public static PdaSampleType FromKey(int? key) => CatalogKey.ToEnum<PdaSampleType>(key);
	}

	/// <summary>
	/// Converts catalog keys to <see cref="DistributionAnalysisMode"/>.
	/// </summary>
	public static class DistributionAnalysisModeConverter
	{
		/// <summary>
		/// Gets the member with the <paramref name="key"/>, else <see cref="DistributionAnalysisMode.Automatic"/>.
		/// </summary>
		public static DistributionAnalysisMode FromKey(int? key) => CatalogKey.ToEnum<DistributionAnalysisMode>(key);
	}

	/// <summary>
	/// The tolerances of a characteristic as the statistics receive them.
	/// </summary>
	public sealed class StatisticsCharacteristicTolerances
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StatisticsCharacteristicTolerances"/> class.
		/// </summary>
		public StatisticsCharacteristicTolerances(double? nominalValue, Tolerance tolerance, Boolean isLowerBoundaryNatural,
			Boolean isUpperBoundaryNatural, StatisticsToleranceUsageMode usageMode)
		{
			NominalValue = nominalValue;
			Tolerance = tolerance;
			IsLowerBoundaryNatural = isLowerBoundaryNatural;
			IsUpperBoundaryNatural = isUpperBoundaryNatural;
			UsageMode = usageMode;
		}

		/// <summary>Gets the nominal value.</summary>
		public double? NominalValue { get; }

		/// <summary>Gets the tolerance.</summary>
		public Tolerance Tolerance { get; }

		/// <summary>Gets a value indicating whether the lower boundary is natural.</summary>
		public Boolean IsLowerBoundaryNatural { get; }

		/// <summary>Gets a value indicating whether the upper boundary is natural.</summary>
		public Boolean IsUpperBoundaryNatural { get; }

		/// <summary>Gets the tolerance usage mode.</summary>
		public StatisticsToleranceUsageMode UsageMode { get; }
	}

	/// <summary>
	/// A characteristic as the statistics receive it.
	/// </summary>
	public sealed class StatisticsCharacteristic
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StatisticsCharacteristic"/> class.
		/// </summary>
		public StatisticsCharacteristic(String name, StatisticsCharacteristicTolerances tolerances, DistributionType distributionType,
			MeasuredQuantityType measuredQuantityType, int? pdaSampleSize, PdaSampleType pdaSampleType,
			DistributionAnalysisMode distributionAnalysisMode, int? decimals)
		{
			Name = name;
			Tolerances = tolerances;
			DistributionType = distributionType;
			MeasuredQuantityType = measuredQuantityType;
			PdaSampleSize = pdaSampleSize;
			PdaSampleType = pdaSampleType;
			DistributionAnalysisMode = distributionAnalysisMode;
			Decimals = decimals;
		}

		/// <summary>Gets the name.</summary>
		public String Name { get; }

		/// <summary>Gets the tolerances.</summary>
		public StatisticsCharacteristicTolerances Tolerances { get; }

		/// <summary>Gets the distribution type.</summary>
		public DistributionType DistributionType { get; }

		/// <summary>Gets the measured quantity type.</summary>
		public MeasuredQuantityType MeasuredQuantityType { get; }

		/// <summary>Gets the sample size of the process data acquisition.</summary>
		public int? PdaSampleSize { get; }

		/// <summary>Gets the sample type of the process data acquisition.</summary>
		public PdaSampleType PdaSampleType { get; }

		/// <summary>Gets the mode of the distribution analysis.</summary>
		public DistributionAnalysisMode DistributionAnalysisMode { get; }

		/// <summary>Gets the number of decimals.</summary>
		public int? Decimals { get; }
	}
}
