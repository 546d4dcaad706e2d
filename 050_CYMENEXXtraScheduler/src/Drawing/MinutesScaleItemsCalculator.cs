/*
 * Calculators for the minute scale of a time ruler: a base that picks which rows get a minute
 * caption, a variant that captions every row, one for large hour captions and one for hour
 * separator lines. The base skips rows that start an hour when IgnoreFirstMinuteItem is set. It
 * always keeps a lone row, and keeps the top row when AlwaysShowTopRowTime is set. Otherwise it
 * captions a row only if its offset into the hour is less than the gap between the first two
 * entries of ActualTimes.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	#region MinutesScaleAllMinutesCaptionItemsCalculator
	public class MinutesScaleAllMinutesCaptionItemsCalculator : MinutesScaleMinuteCaptionItemsCalculator {
		public MinutesScaleAllMinutesCaptionItemsCalculator(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes)
			: base(ruler, painter, actualTimes) {
		}
		/// <summary>
		/// Accepts every row and rejects only rows that start an hour, and only when
		/// IgnoreFirstMinuteItem is set.
		/// </summary>
		protected internal override bool ShouldCreateItem(int rowIndex) {
			if (IgnoreFirstMinuteItem && DateTimeHelper.IsBeginOfHour(ActualTimes[rowIndex]))
				return false;
			return true;
		}
	}
	#endregion
	#region MinutesScaleHourCaptionItemsCalculator
	public class MinutesScaleHourCaptionItemsCalculator : MinutesScaleItemsCalculatorBase {
		Size largeHourSize;
		public MinutesScaleHourCaptionItemsCalculator(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes, Size largeHourSize)
			: base(ruler, painter, actualTimes) {
			this.largeHourSize = largeHourSize;
		}
		/// <summary>
		/// Hour captions never carry the designator, because ChooseFormat always returns the
		/// hour-only format.
		/// </summary>
		protected internal override bool UseTimeDesignator { get { return false; } }
		protected internal override AppearanceObject Appearance { get { return Ruler.LargeHourAppearance; } }
		protected internal override AppearanceObject CurrentTimeAppearance { get { return Ruler.LargeCurrentHourCellAppearance; } }
		protected internal Size LargeHourSize { get { return largeHourSize; } }
		protected internal override string ChooseFormat(DateTime actualDate) {
			return FormatInfo.HourOnlyFormat;
		}
		protected internal override ViewInfoItem CreateItem(Rectangle rowBounds, int rowIndex) {
			var captionItem = CreateTimeCaptionItem(ActualTimes[rowIndex]);
			// The caption takes the fixed largeHourSize instead of the row size. It is anchored at
			// the calculator's left edge one pixel above the row and then passed with Bounds
			// through CoordConverter.Transform.
			Rectangle localBounds = new Rectangle(Bounds.Left, rowBounds.Y - 1, largeHourSize.Width, largeHourSize.Height);
			captionItem.Bounds = CoordConverter.Transform(Bounds, localBounds);
			return captionItem;
		}
	}
	#endregion
	#region MinutesScaleHourTimeSeparatorLineItemsCalculator
	public class MinutesScaleHourTimeSeparatorLineItemsCalculator : TimeRulerSeparatorLineItemsBaseCalculator {
		public MinutesScaleHourTimeSeparatorLineItemsCalculator(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes, Rectangle bounds)
			: base(ruler, painter, actualTimes, bounds) {
		}
		protected internal override AppearanceObject Appearance { get { return Ruler.HourLineAppearance; } }
		protected internal override bool ShouldCreateItem(int rowIndex) {
			return DateTimeHelper.IsBeginOfHour(ActualTimes[rowIndex]);
		}
	}
	#endregion
	#region MinutesScaleItemsCalculatorBase
	public abstract class MinutesScaleItemsCalculatorBase : TimeRulerTimeCaptionItemsBaseCalculator {
		/// <summary>
		/// A bool copied from the ruler when the calculator is constructed.
		/// </summary>
		bool alwaysShowTopRowTime;
		protected MinutesScaleItemsCalculatorBase(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes)
			: base(ruler, painter, actualTimes) {
			alwaysShowTopRowTime = ruler.Ruler.AlwaysShowTopRowTime;
		}
		protected internal bool AlwaysShowTopRowTime { get { return alwaysShowTopRowTime; } }
		internal bool IgnoreFirstMinuteItem { get; set; }
		protected internal override bool ShouldCreateItem(int rowIndex) {
			DateTime time = ActualTimes[rowIndex];
			if (IgnoreFirstMinuteItem && DateTimeHelper.IsBeginOfHour(time))
				return false;
			// A single row has no interval to measure, so it is always captioned.
			if (ActualTimes.Length <= 1 || (AlwaysShowTopRowTime && rowIndex == 0))
				return true;
			// The interval is the gap between the first two rows. With rows 15 minutes apart,
			// 10:00 gives 0 - 15 < 0 and is kept, 10:07:30 gives 7.5 - 15 and is kept, and 10:15
			// gives exactly 0 and is skipped.
			double maxAceptableMinuteIntervalInMinutes = (ActualTimes[1] - ActualTimes[0]).TotalMinutes;
			if ((time.Minute + (double)time.Second / 60) - maxAceptableMinuteIntervalInMinutes < 0)
				return true;
			return false;
		}
	}
	#endregion
}
