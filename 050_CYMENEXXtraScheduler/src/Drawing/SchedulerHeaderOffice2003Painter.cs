/*
 * Paints the Office 2003 header style, in which only the scroll separator is drawn. It lays the
 * caption background over the full separator area, then a one-pixel line in a lightened Office2003
 * border color followed by a one-pixel white line, matching HeaderSeparatorWidth of 2. All four
 * border overrides are empty, so this painter draws no border lines around headers.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

using CYMENEX.XtraLayout.Painting;
using CYMENEX.Utils;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerHeaderOffice2003Painter
	public class SchedulerHeaderOffice2003Painter : SchedulerHeaderPainter {
		public SchedulerHeaderOffice2003Painter(bool isRightToLeft) : base(isRightToLeft) { }
		public override int HeaderSeparatorWidth { get { return 2; } }
		protected override void DrawSeparator(GraphicsCache cache, SchedulerHeader header) {
			header.Appearance.HeaderCaption.FillRectangle(cache, header.ScrollFullSeparatorBounds);
			Brush brush1 = cache.GetSolidBrush(Color.White);
			Brush brush2 = cache.GetSolidBrush(ControlPaint.Light(Office2003Colors.Default[Office2003Color.Border]));
			Rectangle bounds = header.ScrollSeparatorBounds;
			bounds.Width = 1;
			// The lightened border color goes in the first column and white in the next, so the
			// darker line comes first.
			cache.FillRectangle(brush2, bounds);
			bounds.X++;
			cache.FillRectangle(brush1, bounds);
		}
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { }
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { }
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { }
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) { }
	}
	#endregion
}
