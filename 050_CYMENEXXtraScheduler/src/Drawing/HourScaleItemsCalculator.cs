/*
 * Builds the hour-scale parts of a time ruler: caption items and separator line items for rows
 * whose time starts an hour. The caption calculator takes its appearances from the ruler's hour
 * cell settings and places each caption inside its row, insetting it by CellPadding when that is
 * set. After placing a caption it decides whether later formatting includes the time designator.
 * The separator calculator only picks rows and the hour line appearance and leaves building the
 * lines to its base class.
 */
using System;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.Skins;

namespace CYMENEX.XtraScheduler.Drawing {
	#region HourScaleTimeCaptionItemsCalculator
	public class HourScaleTimeCaptionItemsCalculator : TimeRulerTimeCaptionItemsBaseCalculator {
		/// <summary>
		/// Read through UseTimeDesignator; it starts true and is rewritten at the end of every
		/// CreateItem call, so its value reflects the last row created.
		/// </summary>
		bool useTimeDesignator = true;
		public HourScaleTimeCaptionItemsCalculator(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes)
			: base(ruler, painter, actualTimes) {
			// The ruler setting is copied once here, so later changes to the ruler do not reach an
			// existing calculator.
			AlwaysShowTimeDesignator = ruler.Ruler.AlwaysShowTimeDesignator;
		}
		protected internal override bool UseTimeDesignator { get { return useTimeDesignator; } }
		protected internal override AppearanceObject Appearance { get { return Ruler.HourCellAppearance; } }
		protected internal override AppearanceObject CurrentTimeAppearance { get { return Ruler.CurrentHourCellAppearance; } }
		protected internal bool AlwaysShowTimeDesignator { get; set; }
		internal SkinPaddingEdges CellPadding { get; set; }
		protected internal override string ChooseFormat(DateTime time) {
			return ScaleFormatHelper.ChooseHourFormat(time, UseTimeDesignator, FormatInfo);
		}
		protected internal override bool ShouldCreateItem(int rowIndex) {
			return DateTimeHelper.IsBeginOfHour(ActualTimes[rowIndex]);
		}
		protected override AppearanceObject CreateItemAppearance() {
			AppearanceObject appearance = base.CreateItemAppearance();
			appearance.TextOptions.VAlignment = VertAlignment.Top;
			return appearance;
		}
		protected internal override ViewInfoItem CreateItem(Rectangle rowBounds, int rowIndex) {
			var captionItem = CreateTimeCaptionItem(ActualTimes[rowIndex]);
			int x = Bounds.X;
			int y = rowBounds.Y;
			int width = Bounds.Width;
			int height = rowBounds.Height;
			// With no padding the caption only moves up one pixel. With padding it is inset: for
			// example, X 10, width 50 with Left 2 and Width 4 becomes X 12, width 46, and Y and
			// height change the same way through Top and Height.
			if (CellPadding == null)
				y--;
			else {
				x += CellPadding.Left;
				width -= CellPadding.Width;
				y += CellPadding.Top;
				height -= CellPadding.Height;
			}
			captionItem.Bounds = new Rectangle(x, y, width, height);
			// Assigned only after the caption is built above. The designator is on when
			// AlwaysShowTimeDesignator is set or this row is second from last, for example
			// rowIndex 8 when RowsCount is 10.
			useTimeDesignator = AlwaysShowTimeDesignator || (rowIndex + 2 == RowsCount);
			return captionItem;
		}
		protected internal override ViewInfoTextItem CreateTimeCaptionItem(DateTime actualDate) {
			// The cast requires the base to return a TimeRulerTickmarkTextItem. The item gets both
			// the current-hour and the normal appearance so it can be drawn either way.
			TimeRulerTickmarkTextItem captionItem = (TimeRulerTickmarkTextItem)base.CreateTimeCaptionItem(actualDate);
			captionItem.CurrentHourCellAppearance = CurrentHourCellAppearance;
			captionItem.NormalAppearance = ItemAppearance;
			return captionItem;
		}
	}
	#endregion
	#region HourScaleTimeSeparatorLineItemsCalculator
	public class HourScaleTimeSeparatorLineItemsCalculator : TimeRulerSeparatorLineItemsBaseCalculator {
		public HourScaleTimeSeparatorLineItemsCalculator(TimeRulerViewInfo ruler, TimeRulerPainter painter, DateTime[] actualTimes, Rectangle bounds)
			: base(ruler, painter, actualTimes, bounds) {
		}
		protected internal override AppearanceObject Appearance { get { return Ruler.HourLineAppearance; } }
		protected internal override bool ShouldCreateItem(int rowIndex) {
			return DateTimeHelper.IsBeginOfHour(ActualTimes[rowIndex]);
		}
	}
	#endregion
}
