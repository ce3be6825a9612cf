// Stand-in for the outside statistics library: a small working replacement of Zenlelio.DortaRa.Statistics.ControlChart.
using System;

namespace Zenlelio.DortaRa.Statistics.ControlChart
{
	/// <summary>
	/// The types of control chart.
	/// </summary>
	public enum ControlChartType
	{
		/// <summary>A chart of the characteristic's single values.</summary>
		Characteristic,
		/// <summary>A chart of the subgroup means.</summary>
		Mean,
		/// <summary>A chart of the subgroup standard deviations.</summary>
		StandardDeviation,
		/// <summary>A chart of the subgroup ranges.</summary>
		Range
	}

	/// <summary>
	/// A closed interval of real numbers.
	/// </summary>
	public sealed class Interval
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Interval"/> class.
		/// </summary>
		/// <param name="left">The left end.</param>
		/// <param name="right">The right end.</param>
		public Interval(double left, double right)
		{
			Left = left;
			Right = right;
		}

		/// <summary>
		/// Gets the left end.
		/// </summary>
		public double Left { get; }

		/// <summary>
		/// Gets the right end.
		/// </summary>
		public double Right { get; }
	}

	/// <summary>
	/// A coverage interval computed for a control chart.
	/// </summary>
	public sealed class CoverageInterval
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CoverageInterval"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="yield">The yield [0.0 .. 1.0].</param>
		/// <param name="interval">The computed interval.</param>
		public CoverageInterval(String identifier, double? yield, Interval interval)
		{
			Identifier = identifier;
			Yield = yield;
			Interval = interval;
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public String Identifier { get; }

		/// <summary>
		/// Gets the yield.
		/// </summary>
		public double? Yield { get; }

		/// <summary>
		/// Gets the computed interval.
		/// </summary>
		public Interval Interval { get; }
	}
}

namespace Zenlelio.DortaRa.Statistics.ControlChart.Configuration
{
	/// <summary>
	/// A coverage interval as a control chart is configured with it.
	/// </summary>
	public sealed class CoverageInterval
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CoverageInterval"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="yield">The yield [0.0 .. 1.0].</param>
		public CoverageInterval(String identifier, double? yield)
		{
			Identifier = identifier;
			Yield = yield;
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public String Identifier { get; }

		/// <summary>
		/// Gets the yield.
		/// </summary>
		public double? Yield { get; }
	}
}
