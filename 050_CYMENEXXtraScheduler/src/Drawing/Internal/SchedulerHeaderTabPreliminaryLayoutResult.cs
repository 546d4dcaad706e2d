/*
 * Tab-header layout result that adds a measured buttons size and exposes the button painter from
 * the tab painter.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal class SchedulerHeaderTabPreliminaryLayoutResult : SchedulerHeaderPreliminaryLayoutResult {
		public Size ButtonsSize { get; set; }
		public ObjectPainter ButtonPainter { get { return ((ISchedulerHeaderTabPainter)(object)Painter).ButtonPainter; } }
	}
}
