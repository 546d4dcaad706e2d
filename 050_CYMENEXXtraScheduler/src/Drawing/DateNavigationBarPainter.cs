/*
 * Paints the thin bottom border of the date navigation bar from the geometry held in a
 * DateNavigationBarViewInfo. Draw first lays a back-colour line under the content area, unless the
 * info says the line belongs on the time ruler. It then draws separator-coloured segments over
 * that for each rectangle the info computed. All segments share one y, so only their Left and
 * Right matter, and the colours come from overridable system-colour getters.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigationBarPainter : ViewPainterBase {
		public DateNavigationBarPainter(bool enableGroupSupport)
			: base(false) {
			this.EnableGroupSupport = enableGroupSupport;
		}
		public Color BackColor { get { return GetBackColor(); } }
		public Color ForeColor { get { return GetForeColor(); } }
		public Color SeparatorLineColor { get { return GetSeparatorLineColor(); } }
		public virtual int StatusLineWidth { get { return 1; } }
		public virtual int VerticalOffset { get { return 0; } }
		public virtual bool ShowBottomLineOnTimeRuler { get { return !EnableGroupSupport; } }
		public virtual bool ShowBottomLine { get { return !EnableGroupSupport; } }
		protected bool EnableGroupSupport { get; }
		/// <summary>
		/// Nothing is drawn when group support is on, since ShowBottomLine is then false. The line
		/// sits height - 1 below ContentBounds.Bottom: with a scaled height of 1 it runs on Bottom
		/// itself, and with 2 it runs on Bottom + 1.
		/// </summary>
		public virtual void Draw(GraphicsCache cache, DateNavigationBarViewInfo viewInfo) {
			if (!ShowBottomLine || !viewInfo.Visible)
				return;
			System.Collections.Generic.List<Rectangle> bottomLineBounds = viewInfo.BottomLineBounds;
			int height = ScaleDPI.ScaleVertical(DateNavigationBarViewInfo.BottomLineHeight);
			int y = viewInfo.ContentBounds.Bottom + (height - 1);
			if (!viewInfo.ShowLineOnTimeRuler) {
				Rectangle contentBounds = viewInfo.ContentBounds;
				Pen caller = cache.GetPen(BackColor, height);
				cache.DrawLine(caller, new Point(contentBounds.Left - VerticalOffset, y), new Point(contentBounds.Right + VerticalOffset, y));
			}
			Pen separatorPen = cache.GetPen(SeparatorLineColor, height);
			foreach (Rectangle item in bottomLineBounds) {
				cache.DrawLine(separatorPen, new Point(item.Left - VerticalOffset, y), new Point(item.Right - 1 + VerticalOffset, y));
			}
		}
		protected virtual Color GetBackColor() {
			return SystemColors.Control;
		}
		protected virtual Color GetForeColor() {
			return SystemColors.ControlText;
		}
		protected virtual Color GetSeparatorLineColor() {
			return SystemColors.ControlDark;
		}
	}
}
