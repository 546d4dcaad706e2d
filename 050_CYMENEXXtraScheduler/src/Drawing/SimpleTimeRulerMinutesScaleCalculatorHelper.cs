/*
 * Builds the layout items of a time ruler on a minutes scale: its width, its cells, its separator
 * lines and its captions. The width comes from measuring a few sample times in the hour-cell
 * appearances and adding the painter's hour-cell padding. Every Create method follows the same
 * pattern: it sets up a calculator with the ruler, the Painter and the actual times, runs
 * CalculateItems over the row bounds, and collects the calculator's Result. The ruler's
 * ShowMinutes setting decides which minute separator calculator and which minute caption
 * calculator are used.
 */
using System;

using System.Collections.Generic;

using System.Drawing;


using CYMENEX.Skins;

using CYMENEX.Utils;

using CYMENEX.Utils.Drawing;

using CYMENEX.XtraScheduler.Diagnostics;

using CYMENEX.XtraScheduler.Internal;

using CYMENEX.XtraScheduler.Native;



namespace CYMENEX.XtraScheduler.Drawing {
	#region SimpleTimeRulerMinutesScaleCalculatorHelper

	class SimpleTimeRulerMinutesScaleCalculatorHelper : TimeRulerCalculatorHelperBase {

		public SimpleTimeRulerMinutesScaleCalculatorHelper(GraphicsCache cache, TimeRulerPainter painter) : base(cache, painter) { }



		#region Layout

		protected internal override void PrepareLayout(TimeRulerViewInfo ruler) { }

		#endregion

		#region TimeRulerWidth

		protected internal override int CalculateTimeRulerWidthCore(TimeRuler ruler, TimeRulerViewInfo viewInfo) {
			TimeFormatInfo formatInfo = viewInfo.FormatInfo;
			AppearanceObject hourCellAppearance = viewInfo.HourCellAppearance;
			AppearanceObject currentHourCellAppearance = viewInfo.CurrentHourCellAppearance;

			// The same midnight sample is measured in both the normal and the current-hour
			// appearance, and the wider of the two is used for the other samples. For example, if
			// the widths are 36 and 40, the current-hour appearance is chosen and maxWidth becomes
			// 40.
			int maxWidth = CalcMaxDateStringWidth(hourCellAppearance, new DateTime(1, 1, 1, 0, 0, 0), formatInfo);
			int maxWidthForCurrent = CalcMaxDateStringWidth(currentHourCellAppearance, new DateTime(1, 1, 1, 0, 0, 0), formatInfo);
			AppearanceObject appearance = maxWidthForCurrent > maxWidth ? currentHourCellAppearance : hourCellAppearance;
			maxWidth = Math.Max(maxWidth, maxWidthForCurrent);

			// Noon and the :59 samples cover both halves of the day and a two-digit minute value,
			// so the widest caption the format can produce is measured.
			maxWidth = Math.Max(maxWidth, CalcMaxDateStringWidth(appearance, new DateTime(1, 1, 1, 12, 0, 0), formatInfo));
			maxWidth = Math.Max(maxWidth, CalcMaxDateStringWidth(appearance, new DateTime(1, 1, 1, 0, 59, 0), formatInfo));
			maxWidth = Math.Max(maxWidth, CalcMaxDateStringWidth(appearance, new DateTime(1, 1, 1, 12, 59, 0), formatInfo));

			// When the painter has no hour-cell padding, nothing is added to the measured text
			// width.
			return maxWidth + (Painter.HourCellPadding?.Width ?? 0);
		}

		#endregion

		#region PatternLines

		#region Cells

		protected internal override ViewInfoItemCollection CreateCells(TimeRulerViewInfo ruler, DateTime[] actualTimes, Rectangle[] rowsBounds) {
			TimeRulerCellsCalculator itemsCalculator = new TimeRulerCellsCalculator(ruler, Painter, actualTimes);
			itemsCalculator.CalculateItems(rowsBounds);
			return itemsCalculator.Result;
		}
		#endregion

		#region TimeSeparatorLines

		protected internal override ViewInfoItemCollection CreateTimeSeparatorLines(TimeRulerViewInfo ruler, DateTime[] actualTimes, Rectangle[] rowsBounds) {
			Rectangle bounds = ruler.ClientBounds;
			int offset = Painter.HourSeparatorLineOffset;
			SchedulerCoordConverter converter = Painter.CoordConverter;

			// The hour line is inset by the separator offset on both sides and is one DPI-scaled
			// pixel tall. Its Y of 0 is relative, and the converter then places it within the
			// client bounds.
			Rectangle hourLineBounds = new Rectangle(bounds.X + offset, 0, bounds.Width - 2 * offset, Painter.ScaleDPI.ScaleVertical(1));
			hourLineBounds = converter.Transform(bounds, hourLineBounds);
			// The minute line bounds are built with Rectangle.FromLTRB from the left inset to the
			// right edge minus the offset, using the same one-pixel scaled height.
			Rectangle minuteLineBounds = CalculateMinuteLineBounds(bounds, offset);
			minuteLineBounds = converter.Transform(bounds, minuteLineBounds);

			ViewInfoItemCollection result = new ViewInfoItemCollection();
			MinutesScaleHourTimeSeparatorLineItemsCalculator hourItemCalculator = new MinutesScaleHourTimeSeparatorLineItemsCalculator(ruler, Painter, actualTimes, hourLineBounds);
			hourItemCalculator.CalculateItems(rowsBounds);
			result.AddRange(hourItemCalculator.Result);

			// With ShowMinutes, a separator is drawn for the minute rows; otherwise the half-hour
			// calculator is used. The cast gives both branches of the conditional the same base
			// calculator type.
			var minuteItemsCalculator = ruler.Ruler.ShowMinutes ?
				  new MinutesScaleMinutesTimeSeparatorLineItemsCalculator(ruler, Painter, actualTimes, minuteLineBounds) :
				  (MinutesScaleMinutesTimeSeparatorLineItemsCalculator)new MinutesScaleHalfHourTimeSeparatorLineItemsCalculator(ruler, Painter, actualTimes, minuteLineBounds);
			minuteItemsCalculator.CalculateItems(rowsBounds);
			result.AddRange(minuteItemsCalculator.Result);

			return result;
		}
		#endregion

		#region TimeCaptions

		/// <summary>
		/// The format depends only on the designator flag and formatInfo; the time itself is not
		/// used to choose it.
		/// </summary>
		protected internal override string ChooseFormat(DateTime time, bool useTimeDesignator, TimeFormatInfo formatInfo) {
			return ScaleFormatHelper.ChooseHourFormat(useTimeDesignator, formatInfo);
		}

		protected internal override ViewInfoItemCollection CreateTimeCaptions(TimeRulerViewInfo ruler,
			DateTime[] actualTimes, Rectangle[] rowsBounds,
			SkinPaddingEdges hourCellPadding, SkinPaddingEdges minuteCellPadding) {

			// Hour captions are added before minute captions, so they come first in the returned
			// collection.
			ViewInfoItemCollection result = new ViewInfoItemCollection();
			result.AddRange(CreateHourCaptions(ruler, actualTimes, rowsBounds, hourCellPadding));
			result.AddRange(CreateMinutesCaptions(ruler, actualTimes, rowsBounds, minuteCellPadding));
			return result;
		}
		#endregion

		#region private methods
		Rectangle CalculateMinuteLineBounds(Rectangle clientBounds, int offset) {
			return Rectangle.FromLTRB(
						 clientBounds.X + Painter.HourSeparatorLineOffset,
						 0,
						 clientBounds.Right - offset,
						 Painter.ScaleDPI.ScaleVertical(1));
		}

		ViewInfoItemCollection CreateHourCaptions(TimeRulerViewInfo ruler, DateTime[] actualTimes, 
			Rectangle[] rowsBounds, SkinPaddingEdges padding){
			// AlwaysShowTimeDesignator is set to true, so hour captions on this scale are asked to
			// include the time designator.
			HourScaleTimeCaptionItemsCalculator itemsCalculator = 
				new HourScaleTimeCaptionItemsCalculator(ruler, Painter, actualTimes){
				AlwaysShowTimeDesignator = true,
				CellPadding = padding
			};
			itemsCalculator.CalculateItems(rowsBounds);
			return itemsCalculator.Result;
		}
		ViewInfoItemCollection CreateMinutesCaptions(TimeRulerViewInfo ruler, DateTime[] actualTimes, 
			Rectangle[] rowsBounds, SkinPaddingEdges padding) {
			MinutesScaleMinuteCaptionItemsCalculator itemsCalculator =
				CreateMinuteCaptionItemsCalculator(ruler, actualTimes);
			// Both settings are assigned before CalculateItems runs, so the items are computed
			// with them in place.
			itemsCalculator.IgnoreFirstMinuteItem = true;
			itemsCalculator.CellPadding = padding;
			itemsCalculator.CalculateItems(rowsBounds);
			return itemsCalculator.Result;
		}
		MinutesScaleMinuteCaptionItemsCalculator CreateMinuteCaptionItemsCalculator(TimeRulerViewInfo ruler, 
			DateTime[] actualTimes) {
			// With ShowMinutes, the all-minutes caption calculator is used; otherwise the plain
			// minute caption calculator is used.
			return  ruler.Ruler.ShowMinutes?
				new MinutesScaleAllMinutesCaptionItemsCalculator(ruler, Painter, actualTimes):
				new MinutesScaleMinuteCaptionItemsCalculator(ruler, Painter, actualTimes);
		}
		#endregion
		#endregion
	}
	#endregion
}
