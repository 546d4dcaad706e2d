/*
 * Paints week headers by wrapping another header painter. Alternate headers hand their background,
 * underline and caption appearance to the wrapped painter. Other headers use this painter's base
 * behaviour, with no underline and a background only when selected. All four borders are left
 * empty, so no header gets border lines.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.FormatStringConverter;

namespace CYMENEX.XtraScheduler.Drawing {
	#region HorizontalSingleWeekHeaderPainter
	public class HorizontalSingleWeekHeaderPainter : SchedulerHeaderPainter {
		internal SchedulerHeaderPainter WrappedPainter { get; private set; }
		public HorizontalSingleWeekHeaderPainter(bool isRightToLeft, SchedulerHeaderPainter wrappedPainter)
			: base(isRightToLeft) {
			WrappedPainter = wrappedPainter;
		}
		protected internal override bool DrawFullCellSelection { get { return WrappedPainter.DrawFullCellSelection; } }
		protected internal override void DrawBackground(GraphicsCache cache, SchedulerHeader header) {
			// Non-alternate headers get a background only when all three hold: the wrapped painter
			// does not draw full cell selection, the header is selected, and HideSelection is off.
			// Otherwise nothing is painted behind them.
			if (header.Alternate)
				WrappedPainter.DrawBackground(cache, header);
			else if (!DrawFullCellSelection)
				if (header.Selected && !HideSelection)
					base.DrawBackground(cache, header);
		}
		/// <summary>
		/// Only alternate headers get an underline, drawn by the wrapped painter.
		/// </summary>
		protected internal override void DrawUnderline(GraphicsCache cache, SchedulerHeader header) {
			if (header.Alternate)
				WrappedPainter.DrawUnderline(cache, header);
		}
		protected internal override AppearanceObject GetActualCaptionAppearance(SchedulerHeader header) {
			if (header.Alternate)
				return WrappedPainter.GetActualCaptionAppearance(header);
			return base.GetActualCaptionAppearance(header);
		}
		/// <summary>
		/// The four empty border overrides stop the base painter from drawing any border edge.
		/// </summary>
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
	}
	#endregion
}
