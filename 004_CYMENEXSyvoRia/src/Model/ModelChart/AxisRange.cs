/*
 * Computes an axis minimum, maximum and major unit from a data range, honouring any fixed values
 * in the scaling. Unfixed bounds are padded by one hundredth of the span, kept from crossing zero,
 * and snapped outward to multiples of the major unit chosen by CalcMajorUnit.
 */
namespace CYMENEX.SyvoRia.Model.ModelChart {
	using System;
	using global::System.Diagnostics;

	using global::System.Collections.Generic;

	using sd = global::System.Drawing;

	using CYMENEX.SyvoRia.Commands;
	using CYMENEX.Office;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Model.ModelChart;
	using CYMENEX.Utils;

	
	public class AxisRange {
		private AxisRange() { }
		public double Min { get; private set; }
		public double Max { get; private set; }
		public double MajorUnit { get; private set; }

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026")]
		public static AxisRange Calculate(double dataMin, double dataMax, IAxisScaling scaling = null) {
			
			if (IsFixedMin(scaling))
				dataMin = scaling.Min;
			if (IsFixedMax(scaling))
				dataMax = scaling.Max;

			if (dataMax < dataMin)
				dataMax = dataMin;

			// A flat range is widened to include zero; an all-zero range becomes 0 to 1 in steps
			// of 0.1.
			if (dataMin == dataMax) {
				if (dataMin == 0)
					return new AxisRange { MajorUnit = 0.1, Min = 0, Max = 1 };
				if (dataMin < 0)
					dataMax = 0;
				else
					dataMin = 0;
			}

			double actualMin = dataMin;
			if (dataMin != 0) {
				actualMin -= (dataMax - dataMin) / 100;
				if (dataMin > 0)
					actualMin = Math.Max(0, actualMin);
			}

			double actualMax = dataMax;
			if (dataMax == 0) {
				if (dataMin == 0)
					actualMax = 1;
			}
			else {
				actualMax += (dataMax - dataMin) / 100;
				if (dataMax < 0)
					actualMax = Math.Min(0, actualMax);
			}

			double majorUnit = IsFixedMajorUnit(scaling) ? scaling.MajorUnit : CalcMajorUnit(actualMin, actualMax);

			var r = new AxisRange();
			r.MajorUnit = majorUnit;

			// Example with data 3..47 and no scaling: padding gives 2.56..47.44, the major unit is
			// 5, Min is 5×floor(0.512) = 0, and Max is 5×(floor(9.488)+1) = 50.
			if (IsFixedMin(scaling))
				r.Min = scaling.Min;
			else
				r.Min = majorUnit * Math.Floor(actualMin / majorUnit);


			// An unfixed max always gets one unit above its floor, so a padded max of exactly 50
			// with unit 5 yields 55.
			if (IsFixedMax(scaling))
				r.Max = scaling.Max;
			else if (actualMax == 0)
				r.Max = 0;
			else
				r.Max = majorUnit * (Math.Floor(actualMax / majorUnit) + 1);

			return r;
		}

		private static bool IsFixedMin(IAxisScaling scaling) {
			return scaling?.FixedMin ?? false;
		}

		private static bool IsFixedMax(IAxisScaling scaling) {
			return scaling?.FixedMax ?? false;
		}

		private static bool IsFixedMajorUnit(IAxisScaling scaling) {
			return scaling?.FixedMajorUnit ?? false;
		}

		/// <summary>
		/// Picks 0.2, 0.5 or 1 times the power of ten at or below the span, based on the span's
		/// leading digits. For example, span 44.88 has leading value 4.49, so the unit is 0.5×10 =
		/// 5.
		/// </summary>
		public static double CalcMajorUnit(double rangeMin, double rangeMax) {
			double l10 = Math.Log10(rangeMax - rangeMin);
			double decimal_part = Math.Pow(10, l10 - Math.Floor(l10));
			var coef = 2.0;
			if (decimal_part < 1.85)
				coef = 0.2;
			else if (decimal_part < 5.0)
				coef = 0.5;
			else if (decimal_part < 10.0)
				coef = 1.0;
			return coef * Math.Pow(10, Math.Floor(l10));
		}

		public static AxisRange GetParetoLineRange() {
			// Fixed range for a Pareto line: 0 to 1.01 in steps of 0.1.
			return new AxisRange { MajorUnit = 0.1, Min = 0, Max = 1.01 };
		}
	}
}
