/*
 * Animates a vertical scroll inside ScrollBounds. Over the frames the old snapshot slides by up to
 * |ScrollDelta| pixels while a growing strip of the new snapshot enters from the edge it leaves.
 * The full old image can optionally be painted first as the background.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	public class VerticalScrollEffect : SchedulerAnimationEffect {
		Rectangle scrollBounds;
		int scrollDelta;
		bool paintBackground = true;
		public VerticalScrollEffect(SchedulerControl control, SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo)
			: base(control, prevAnimationInfo, currentAnimationInfo) {
		}
		/// <summary>
		/// When true, the whole previous snapshot is painted first, so areas outside ScrollBounds
		/// show the old image.
		/// </summary>
		public bool PaintBackground { get { return paintBackground; } set { paintBackground = value; } }
		public Rectangle ScrollBounds { get { return scrollBounds; } set { scrollBounds = value; } }
		public int ScrollDelta { get { return scrollDelta; } set { scrollDelta = value; } }
		bool RightToLeft {
			// A negative delta moves the old content up and brings the new content in at the
			// bottom.
			get { return scrollDelta < 0; }
		}
		public override void OnPaint(GraphicsCache cache, float t) {
			int delta = Math.Abs(ScrollDelta);
			float c = -delta;
			// This works out to delta·t·(2−t), an ease-out from 0 to delta. With delta 100 and t
			// 0.5, shift is 200·0.5 − 100·0.25 = 75.
			int shift = (int)Math.Round((delta - c) * t + c * t * t);
			if (PaintBackground)
				DrawImage(cache, PrevAnimationInfo.BitmapInfo);
			if (RightToLeft) {
				// The old region, minus its top shift rows, is drawn at the top, so it appears to
				// move up.
				Rectangle prevRect = scrollBounds;
				prevRect.Height = prevRect.Height - shift;
				prevRect.Y = prevRect.Y + shift;
				DrawImage(cache, PrevAnimationInfo.BitmapInfo, scrollBounds.Left, scrollBounds.Top, prevRect);
				// The new strip of height shift is taken from delta rows above the bottom and is
				// drawn flush with the bottom edge.
				Rectangle currRect = scrollBounds;
				currRect.Height = shift;
				currRect.Y = scrollBounds.Bottom - delta;
				DrawImage(cache, CurrentAnimationInfo.BitmapInfo, scrollBounds.Left, scrollBounds.Bottom - shift, currRect);
			}
			else {
				// The old region's top part, shortened by shift, is drawn shift rows lower, so it
				// appears to move down.
				Rectangle prevRect = scrollBounds;
				prevRect.Height = prevRect.Height - shift;
				DrawImage(cache, PrevAnimationInfo.BitmapInfo, scrollBounds.Left, scrollBounds.Top + shift, prevRect);
				// The new strip comes from rows Top+delta−shift onward and is drawn at the top,
				// growing downward as shift rises.
				Rectangle currRect = scrollBounds;
				currRect.Height = shift;
				currRect.Y = scrollBounds.Top + delta - shift;
				DrawImage(cache, CurrentAnimationInfo.BitmapInfo, scrollBounds.Left, scrollBounds.Top, currRect);
			}
		}
	}
}
