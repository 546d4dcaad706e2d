/*
 * Draws scheduler header borders and the scroll separator as pairs of one-pixel lines, a dark one
 * and a light one, shaded from the header caption back color. The width overrides match what the
 * draw methods paint: two pixels for the top, left and right borders and for the separator, and
 * one pixel for the bottom. Each draw call builds fresh brushes through CreateBorderBrushes, which
 * expects the view info to be a SchedulerHeader.
 */
#region Using Directives

using System.Drawing;

using CYMENEX.XtraLayout.Painting;
using CYMENEX.Utils;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerHeaderFlatPainter
	public class SchedulerHeaderFlatPainter : SchedulerHeaderPainter {
		public SchedulerHeaderFlatPainter(bool isRightToLeft) : base(isRightToLeft) { }
		#region Properties
		public override int HeaderSeparatorWidth { get { return 2; } }
		#endregion
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 2;
		}
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) {
			return 2;
		}
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
			return 2;
		}
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		protected virtual BBrushes CreateBorderBrushes(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			// The cast throws InvalidCastException for any BorderObjectViewInfo that is not a
			// SchedulerHeader, so every border draw call carries that precondition.
			SchedulerHeader header = (SchedulerHeader)viewInfo;
			return new BBrushes(cache, header.Appearance.HeaderCaption.BackColor);
		}
		protected override void DrawSeparator(GraphicsCache cache, SchedulerHeader header) {
			// The full separator area is filled with the caption background first, so the two
			// lines drawn after it sit on that fill.
			header.Appearance.HeaderCaption.FillRectangle(cache, header.ScrollFullSeparatorBounds);
			BBrushes brushes = CreateBorderBrushes(cache, header);
			Rectangle bounds = header.ScrollSeparatorBounds;
			bounds.Width = 1;
			cache.FillRectangle(brushes.Dark, bounds);
			bounds.X++;
			cache.FillRectangle(brushes.LightLight, bounds);
		}
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetTopSideRect(viewInfo.TopBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			r.Y++;
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetBottomSideRect(viewInfo.BottomBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
		}
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetLeftSideRect(viewInfo.LeftBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			r.X++;
			// The light column is shortened by one pixel at each end, so it stops inside the top
			// and bottom of the border area.
			r.Inflate(0, -1);
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			// The right border starts from its leftmost column; for bounds X=100, Y=10, W=2, H=20
			// the light line goes at X=100, Y=11, H=18, then the dark line at X=101, Y=10, H=20.
			Rectangle r = RectUtils.GetLeftSideRect(viewInfo.RightBorderBounds, 1);
			r.Inflate(0, -1);
			cache.FillRectangle(brushes.LightLight, r);
			r.X++;
			r.Inflate(0, 1);
			cache.FillRectangle(brushes.Dark, r);
		}
	}
	#endregion
}
