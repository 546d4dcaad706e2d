/*
 * Handles array formulas and charts during range copy and cut. The cut processor for array
 * formulas defers to the copy behaviour when the worksheets differ, and otherwise moves the
 * formula to the target. The chart processor copies each source chart once per target range at
 * that range's offset and registers the copy as a drawing object. It then optionally rewrites the
 * copy's references through a processor supplied by an overridable factory. The cut data processor
 * rewrites only the chart references lying wholly inside the source range. It clones each one,
 * shifts it to the target worksheet, and assigns it back through a setter callback.
 */
using System;
using CYMENEX.Office.Core;
using CYMENEX.Data.Native;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Model.CopyOperation;
using CYMENEX.SyvoRia.Model.Layout;
using CYMENEX.Office.Utils;
#region Arrayformula
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ArrayFormulaProcessorForRangeCutOperation : ArrayFormulaProcessorForRangeCopyOperation {
		public ArrayFormulaProcessorForRangeCutOperation(ITargetRangeCalculatorOwner rangeCopyOperation, IRangeCopyArrayFormulaPart rangeCopy)
			: base(rangeCopyOperation, rangeCopy) {
		}
		/// <summary>
		/// On one worksheet, a cut onto itself changes nothing. For the WithOffset_Case2OrEquals
		/// overlap, the source formula is removed before the target formula is created.
		/// </summary>
		public override void Execute(RangeCopyInfo rangeInfo, ArrayFormula sourceArrayFormula) {
			if (!Owner.IsEqualWorksheets) {
				base.Execute(rangeInfo, sourceArrayFormula);
				return;
			}
			if (rangeInfo.SourceAndTargetEquals)
				return;
			if (rangeInfo.IntersectionType == SourceRangeIntersectsTargetRangeType.WithOffset_Case2OrEquals)
				RangeCopy.RemoveSourceArrayFormulaCut(sourceArrayFormula.Range);
			// The formula is created once over the whole target big range, not once per entry in
			// TargetRanges.
			CellRange targetRange = rangeInfo.TargetBigRange;
			RangeCopy.CreateTargetArrayFormula(sourceArrayFormula, targetRange);
		}
	}
}
#endregion
#region Chart
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	using System.Linq;
	public class ChartProcessorForRangeCopyOperation : RangeCopyProcessorBase {
		#region Properties
		public IRangeCopyChartPart RangeCopy { get; }
		#endregion
		#region Constructors
		public ChartProcessorForRangeCopyOperation(IRangeCopyProcessorOwner owner, IRangeCopyChartPart rangeCopy)
			: base(owner) {
			this.RangeCopy = rangeCopy;
		}
		#endregion
		#region Methods
		public virtual void Execute(RangeCopyInfo rangeInfo, IChartBase sourceChart) {
			// Each target range gets its own chart copy, placed by that range's offset from the
			// source.
			foreach (CellRange targetRange in rangeInfo.TargetRanges) {
				CellPositionOffset offset = Owner.GetTargetRangeOffset(targetRange);
				// The last argument is true when the target workbook differs from the source.
				IChartBase targetChart = RangeCopy.Copy(sourceChart, offset, !Owner.IsEqualWorkbook);
				Owner.RegisterDrawingObject(targetRange, targetChart);
				// The base factory returns null, so references are rewritten only when a subclass
				// supplies a processor.
				CreateDataReferenceProcessor(rangeInfo, offset)?.Execute(targetChart);
			}
		}
		protected virtual IChartDataReferenceProcessor CreateDataReferenceProcessor(RangeCopyInfo rangeInfo, CellPositionOffset offset) {
			return null;
		}
		#endregion
	}
	/// <summary>
	/// Redirects a cut chart's references from the source range to the target. References that lie
	/// partly or wholly outside the source range are left as they are.
	/// </summary>
	public class ChartDataProcessorForRangeCutOperation : IChartDataReferenceProcessor {
		readonly RangeCopyInfo rangeInfo;
		readonly CellPositionOffset offset;
		public ChartDataProcessorForRangeCutOperation(RangeCopyInfo rangeInfo, CellPositionOffset offset) {
			this.rangeInfo = rangeInfo;
			this.offset = offset;
		}
		public void Execute(IChartBase chart) {
			// IsRegularChart picks the overload. Each overload handles only its own chart type's
			// reference layout.
			if (chart.IsRegularChart)
				ExecuteCore(chart as Chart);
			else
				ExecuteCore(chart as ChartEx);
		}
		void ExecuteCore(Chart chart) {
			// EndUpdate sits in finally, so the update bracket closes even if a reference rewrite
			// throws.
			chart.BeginUpdate();
			try {
				ProcessChartTextRef(chart.Title.Text as ChartTextRef, x => chart.Title.Text = x);
				foreach (AxisBase axis in chart.PrimaryAxes)
					ProcessChartTextRef(axis.Title.Text as ChartTextRef, x => axis.Title.Text = x);
				foreach (AxisBase axis in chart.SecondaryAxes)
					ProcessChartTextRef(axis.Title.Text as ChartTextRef, x => axis.Title.Text = x);
				// Series are gathered from every view. Each series's text, arguments and values
				// are checked, plus bubble sizes and data-label ranges where the series type has
				// them.
				foreach (var series in chart.Views.SelectMany(x => x.Series)) {
					ProcessChartTextRef(series.Text as ChartTextRef, x => series.Text = x);
					ProcessChartDataReference(series.Arguments as ChartDataReference, x => series.Arguments = x);
					ProcessChartDataReference(series.Values as ChartDataReference, x => series.Values = x);
					if (series is BubbleSeries bubbleSeries)
						ProcessChartDataReference(bubbleSeries.BubbleSize as ChartDataReference, x => bubbleSeries.BubbleSize = x);
					if (series is SeriesWithDataLabelsAndPoints seriesWithDataLabelsAndPoints)
						ProcessChartDataReference(seriesWithDataLabelsAndPoints.DataLabelsRange as ChartDataReference, x => seriesWithDataLabelsAndPoints.DataLabelsRange = x);
					// The as-cast yields null for series without data labels, and
					// ProcessDataLabels ignores null.
					ProcessDataLabels(series as SeriesWithDataLabelsAndPoints);
				}
			}
			finally {
				chart.EndUpdate();
			}
		}
		void ExecuteCore(ChartEx chart) {
			chart.BeginUpdate();
			try {
				foreach (var series in chart.Series) {
					ProcessChartTextRef(series.Text as ChartTextRef, x => series.Text = x);
					// Only series linked to data by id are processed. If no data entry has a
					// matching Id, FirstOrDefault gives null and the series is skipped.
					if (series.HasDataId) {
						ChartDataEx dataInfo = chart.Data.FirstOrDefault(x => x.Id == series.DataId);
						dataInfo?.Dimensions.ForEach(x => {
							// Each dimension has both its data reference and its name reference
							// rewritten.
							ProcessChartExDataReference(x.DataReference, y => x.DataReference = y);
							ProcessChartExDataReference(x.NameReference, y => x.NameReference = y);
						});
					}
				}
			}
			finally {
				chart.EndUpdate();
			}
		}
		/// <summary>
		/// Nothing happens unless the text's cached value is a cell range that GetShiftedRange
		/// accepts. The reference is cloned and the clone is assigned through the callback, so the
		/// original object is not altered.
		/// </summary>
		void ProcessChartTextRef(ChartTextRef textRef, Action<IChartText> action) {
			if (textRef != null && textRef.CachedValue.IsCellRange) {
				CellRangeBase shiftedRange = GetShiftedRange(textRef.CachedValue.CellRangeValue);
				if (shiftedRange != null) {
					textRef = (ChartTextRef)textRef.CloneTo(textRef.Parent);
					textRef.FormulaData.SetRange(shiftedRange);
					action((IChartText)textRef);
				}
			}
		}
		void ProcessChartDataReference(ChartDataReference dataRef, Action<ChartDataReference> action) {
			if (dataRef != null && dataRef.IsCellRange) {
				CellRangeBase shiftedRange = GetShiftedRange(dataRef.FormulaData.CachedValue.CellRangeValue);
				if (shiftedRange != null) {
					// The reference is cloned into the reference's own DocumentModel before its
					// range is replaced.
					dataRef = (ChartDataReference)dataRef.CloneTo(dataRef.DocumentModel);
					dataRef.SetRange(shiftedRange);
					action(dataRef);
				}
			}
		}
		void ProcessChartExDataReference(ChartExDataReference dataRef, Action<ChartExDataReference> action) {
			if (dataRef != null && dataRef.FormulaData.CachedValue.IsCellRange) {
				CellRangeBase shiftedRange = GetShiftedRange(dataRef.FormulaData.CachedValue.CellRangeValue);
				if (shiftedRange != null) {
					dataRef = ChartExDataReference.MakeClone(dataRef, dataRef.DocumentModel);
					dataRef.FormulaData.SetRange(shiftedRange);
					action(dataRef);
				}
			}
		}
		void ProcessDataLabels(SeriesWithDataLabelsAndPoints series) {
			if (series?.DataLabels != null) {
				foreach (DataLabel dataLabel in series.DataLabels.Labels)
					ProcessChartTextRef(dataLabel.Text as ChartTextRef, x => dataLabel.Text = x);
			}
		}
		/// <summary>
		/// Only ranges fully contained in the source are shifted. For example, with source A1:B5, a
		/// reference to A2:A5 moves by the offset onto the target big range's worksheet, while
		/// A1:A10 returns null and stays unchanged.
		/// </summary>
		CellRangeBase GetShiftedRange(CellRangeBase cellRange) {
			return rangeInfo.SourceRange.ContainsRange(cellRange)
				? cellRange.GetShiftedAny(offset, rangeInfo.TargetBigRange.Worksheet)
				: null;
		}
	}
}
#endregion
