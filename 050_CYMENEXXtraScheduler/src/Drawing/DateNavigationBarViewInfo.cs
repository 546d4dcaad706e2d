/*
 * Holds the captions, visibility flags and bounds of the scheduler's date navigation bar, and
 * works out where its bottom separator segments go. CalculateBottomLineBounds refills
 * BottomLineBounds, which DateNavigationBarPainter.Draw then strokes. It has to run after Bounds
 * and ShowLineOnTimeRuler are set, since both steer the result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigationBarViewInfo {
		public const int BottomLineHeight = 1;
		public DateNavigationBarViewInfo() {
			BottomLineBounds = new List<Rectangle>();
		}
		public CalendarButtonOptions CalendarButtonOptions { get; set; } = new CalendarButtonOptions();
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public string Caption { get; set; }
		public string BackButtonCaption { get; set; }
		public string ForwardButtonCaption { get; set; }
		public string TodayButtonCaption { get; set; }
		public Rectangle ContentBounds { get; set; }
		public bool Visible { get; internal set; }
		public bool ShowTodayButton { get; set; }
		public bool ShowNavigationButtons { get; set; }
		public bool ShowViewSelectorButton { get; set; }
		internal Rectangle Bounds { get; set; }
		internal List<Rectangle> BottomLineBounds { get; set; }
		internal bool ShowLineOnTimeRuler { get; set; }
		/// <summary>
		/// For a day view with cell containers and no time-ruler line, one zero-height segment
		/// spans from the first to the last container at the top of the container area, with the
		/// ends swapped under right-to-left so Left stays at the visual left. A visible date-time
		/// scroll bar adds the top strip of its bounds. Every other case gets one strip along the
		/// bottom of Bounds.
		/// </summary>
		internal void CalculateBottomLineBounds(SchedulerViewInfoBase viewInfo, Rectangle scrollBarBounds) {
			BottomLineBounds.Clear();
			DayViewInfo dayView = viewInfo as DayViewInfo;
			if (dayView != null && !ShowLineOnTimeRuler && dayView.CellContainers.Count > 0) {
				if (dayView.View.Control.RightToLeft == RightToLeft.Yes)
					BottomLineBounds.Add(Rectangle.FromLTRB(dayView.CellContainers[dayView.CellContainers.Count - 1].Bounds.Left, dayView.CellContainerBounds.Top, dayView.CellContainers[0].Bounds.Right, dayView.CellContainerBounds.Top));
				else
					BottomLineBounds.Add(Rectangle.FromLTRB(dayView.CellContainers[0].Bounds.Left, dayView.CellContainerBounds.Top, dayView.CellContainers[dayView.CellContainers.Count - 1].Bounds.Right, dayView.CellContainerBounds.Top));
				if (dayView.DateTimeScrollBarVisible)
					BottomLineBounds.Add(RectUtils.GetTopSideRect(scrollBarBounds, viewInfo.ScaleDPI.ScaleVertical(BottomLineHeight)));
			}
			else
				BottomLineBounds.Add(RectUtils.GetBottomSideRect(this.Bounds, viewInfo.ScaleDPI.ScaleVertical(BottomLineHeight)));
		}
	}
}
