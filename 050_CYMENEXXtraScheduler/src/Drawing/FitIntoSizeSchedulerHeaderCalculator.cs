/*
 * Shrinks a header's content until its unclipped text fits the preliminary content width, then
 * writes the final text size and header size into the shared preliminary result. Each pass trims
 * every padding by one pixel down to a DPI-scaled floor. It lowers the caption font size delta
 * only when no padding could shrink, then measures again. The padding and font changes are written
 * straight into the preliminary result and the header's caption appearance, so they stay in place
 * after the call. Only the preliminary pass is supported.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing.Helpers;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraScheduler.Drawing {
	internal class FitIntoSizeSchedulerHeaderCalculator : SchedulerHeaderContentLayoutCalculator {
		public FitIntoSizeSchedulerHeaderCalculator(SchedulerHeader header, SchedulerHeaderPreliminaryLayoutResult preliminaryResult)
			: base(header, preliminaryResult) {
		}
		public override void CalcPreliminaryLayout(GraphicsCache cache) {
			int minimumContentWidth = CalculatePreliminaryContentWidth(PreliminaryResult);
			// An unbounded size measures the text as if nothing clipped it.
			Size textSize = CalculateUnclippedOutputTextSize(cache, new Size(int.MaxValue, int.MaxValue));
			if (textSize.Width != 0 && textSize.Width != 0) {
				if (textSize.Width > minimumContentWidth) {
					ScaleHelper scaleDPI = PreliminaryResult.Painter.ScaleDPI;
					// For example, with left and right paddings of 6 and a floor of 4, two passes
					// reduce them to 4. Later passes shrink the font, and the loop stops once the
					// delta reaches -50.
					while (textSize.Width > minimumContentWidth) {
						AppearanceObject captionAppearance = Header.CaptionAppearance;
						if (captionAppearance.FontSizeDelta <= -50)
							break;
						bool contentPaddingChanged = false;
						if (PreliminaryResult.ContentLeftPadding > scaleDPI.ScaleHorizontal(4)) {
							PreliminaryResult.ContentLeftPadding -= 1;
							contentPaddingChanged = true;
						}
						if (PreliminaryResult.ContentRightPadding > scaleDPI.ScaleHorizontal(4)) {
							PreliminaryResult.ContentRightPadding -= 1;
							contentPaddingChanged = true;
						}
						if (PreliminaryResult.ContentTopPadding > scaleDPI.ScaleHorizontal(1)) {
							PreliminaryResult.ContentTopPadding -= 1;
							contentPaddingChanged = true;
						}
						if (PreliminaryResult.ContentBottomPadding > scaleDPI.ScaleHorizontal(1)) {
							PreliminaryResult.ContentBottomPadding -= 1;
							contentPaddingChanged = true;
						}
						if (!contentPaddingChanged)
							captionAppearance.FontSizeDelta--;
						// Both the width and the text are measured again, because either the
						// padding or the font just changed.
						minimumContentWidth = CalculatePreliminaryContentWidth(PreliminaryResult);
						textSize = CalculateUnclippedOutputTextSize(cache, new Size(int.MaxValue, int.MaxValue));
						if (captionAppearance.FontSizeDelta < -100)
							break;
					}
				}
			}
			int headerHeight = CalculateHeaderHeight(textSize.Height, PreliminaryResult.Painter, PreliminaryResult);
			int textWidth = minimumContentWidth;
			// With auto-sizing, for example, bounds of 80, a minimum of 70 and a header width of
			// 95 give a text width of 95 and a header width of 95.
			if (Header.AutoSizeWidth) {
				int headerWidth = CalculateHeaderWidth(textSize.Width, PreliminaryResult.Painter, PreliminaryResult);
				textWidth = Math.Max(minimumContentWidth, headerWidth);
			}
			PreliminaryResult.TextSize = new Size(textWidth, textSize.Height);
			int width = ((GraphicsInfoArgs)Header).Bounds.Width;
			if (Header.AutoSizeWidth) {
				width = Math.Max(((GraphicsInfoArgs)Header).Bounds.Width, textWidth);
			}
			PreliminaryResult.Size = new Size(width, headerHeight);
		}
		public override void CalcLayout(GraphicsCache cache) {
			// Full layout is not handled here; it calls the internal-exception helper instead of
			// computing anything.
			Exceptions.ThrowInternalException();
		}
	}
}
