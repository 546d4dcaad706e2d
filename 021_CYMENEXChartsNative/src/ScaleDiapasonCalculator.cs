/*
 * Computes scale breaks for an axis. UpdateAutomaticScaleBreaks collects values from the points of
 * active series, transforms them to the axis's internal scale and sorts them. It then asks the
 * container's creator for diapasons and stores up to MaxCount of them, transformed back, in the
 * container. CalculateScaleDiapasons merges the user-defined breaks whose edges match the axis
 * scale type with the automatic ones. DefaultAutomaticScaleBreaksCalculator puts a break between
 * each pair of adjacent value clusters.
 */
using System.Collections.Generic;
using System;

namespace CYMENEX.Charts.Native {
	class ScaleDiapasonCalculator {
		static void Calculate(IAutoScaleBreaksContainer scaleBreaksContainer, IList<double> initialValues, Transformation transform) {
			IList<IScaleDiapason> diapasons = scaleBreaksContainer.ScaleDiapasons;
			// Clearing first makes each run replace the previous automatic breaks.
			diapasons.Clear();
			var values = new List<double>(initialValues.Count);
			foreach(double val in initialValues)
				values.Add(transform.TransformForward(val));
			// The creator receives values sorted ascending in transformed space.
			values.Sort();
			IAutoScaleBreaksCreator calculator = scaleBreaksContainer.Creator;
			int maxCount = scaleBreaksContainer.MaxCount;
			IEnumerable<IScaleDiapason> scaleDiapasons = calculator.Calculate(values, maxCount);
			foreach(IScaleDiapason item in scaleDiapasons) {
				// Caps the stored breaks at maxCount even if the creator returns more.
				if(diapasons.Count >= maxCount)
					return;
				// Edges come back in transformed space and are converted to axis values before the
				// platform break is created.
				double edge1 = transform.TransformBackward(item.Edge1);
				double edge2 = transform.TransformBackward(item.Edge2);
				diapasons.Add(calculator.CreatePlatformAutoScaleBreak(edge1, edge2));
			}
		}
		static IEnumerable<double> CalculateInitialValuesCore(IAutoScaleBreaksContainer scaleBreaksContainer, ISeries series, RefinedPoint point) {
			// Argument containers use the point's argument even for empty points. Value containers
			// skip empty points and series without a view.
			if(scaleBreaksContainer.IsArgumentContainer)
				return new double[] { point.Argument };
			ISeriesView seriesView = series.SeriesView;
			if(point.IsEmpty || seriesView == null)
				return EmptyArray<double>.Instance;
			IStackedView stacked = seriesView as IStackedView;
			// Stacked views contribute the stack's top value, and range views contribute both
			// ends.
			if(stacked != null)
				return new double[] { ((IStackedPoint)point).MaxValue };
			IRangeSeriesView range = seriesView as IRangeSeriesView;
			if(range != null) {
				IRangePoint rangePoint = point;
				return new double[] { rangePoint.Value1, rangePoint.Value2 };
			}
			return new double[] { point.GetValue(ValueLevelInternal.Value) };
		}
		internal static List<double> CalculateInitialValues(IAutoScaleBreaksContainer scaleBreaksContainer, IAxisData axis, IList<IRefinedSeries> refinedSeries) {
			var values = new List<double>();
			foreach(var series in refinedSeries) {
				if(series.IsActive) {
					foreach(var point in series.Points) {
						values.AddRange(CalculateInitialValuesCore(scaleBreaksContainer, series.Series, point));
					}
				}
			}
			// The origin, or the visual range minimum for date-time axes, is added to the values
			// passed on, so a gap between it and the data can become a break.
			if(axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime) {
				values.Add(axis.VisualRange.Min);
			} else
				values.Add(0);
			return values;
		}
		internal static bool IsCompatibleWithAxis(IAxisData axis, IAxisValueContainer container) {
			return axis.AxisScaleTypeMap.IsCompatible(container.AxisValue);
		}
		public static IList<IScaleDiapason> CalculateScaleDiapasons(IAxisData axis, IAutoScaleBreaksContainer autoScaleBreaksContainer) {
			var scaleDiapasons = new List<IScaleDiapason>();
			if(axis.ScaleBreaks != null) {
				foreach(var @break in axis.ScaleBreaks)
					if(IsCompatibleWithAxis(axis, @break.Edge1) && IsCompatibleWithAxis(axis, @break.Edge2))
						scaleDiapasons.Add((IScaleDiapason)@break);
			}
			if(autoScaleBreaksContainer != null) {
				foreach(var scaleBreak in autoScaleBreaksContainer.ScaleDiapasons)
					scaleDiapasons.Add(scaleBreak);
			}
			return scaleDiapasons;
		}
		public static void UpdateAutomaticScaleBreaks(IAutoScaleBreaksContainer scaleBreaksContainer, IAxisData axis, List<IRefinedSeries> refinedSeries) {
			IList<double> initialValues = CalculateInitialValues(scaleBreaksContainer, axis, refinedSeries);
			Calculate(scaleBreaksContainer, initialValues, axis.AxisScaleTypeMap.Transformation);
		}
	}
	public static class DefaultAutomaticScaleBreaksCalculator {
		public static IList<IScaleDiapason> Calculate(IAutoScaleBreaksCreator scaleBreaksCreator, List<double> axisValues, int maxScaleBreaksCount) {
			List<IScaleDiapason> diapasons = new List<IScaleDiapason>();
			// Requests maxScaleBreaksCount + 1 clusters, since k clusters yield k - 1 breaks.
			Clusters clusters = CreateClusters(axisValues, maxScaleBreaksCount + 1);
			if(clusters.Count > 1 && !Double.IsNaN(clusters.MaxSize) && !Double.IsNaN(clusters.MinDistance)) {
				// Example: MaxSize 40 and MinDistance 100 give delta 4. Each break then runs from
				// a cluster's last value + 4 to the next cluster's first value - 4.
				double delta = Math.Min(clusters.MaxSize, clusters.MinDistance) / 10;
				for(int i = 0; i < clusters.Count - 1; i++) {
					double firstVal = clusters[i].LastValue + delta;
					double lastVal = clusters[i + 1].FirstValue - delta;
					diapasons.Add(scaleBreaksCreator.CreatePlatformAutoScaleBreak(firstVal, lastVal));
				}
			}
			return diapasons;
		}
		/// <summary>
		/// Settable so the clustering can be replaced. The default passes 50 as the third Clusters
		/// argument.
		/// </summary>
		public static Func<List<double>, int, Clusters> CreateClusters { get; set; } = (axisValues, maxScaleBreaksCount) => new Clusters(axisValues, maxScaleBreaksCount, 50);
	}
}
