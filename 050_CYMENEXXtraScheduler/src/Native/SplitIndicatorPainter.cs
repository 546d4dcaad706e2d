/*
 * Paints the scheduler's split indicator and its markers by filling rectangles that callers have
 * already laid out, using five solid brushes that each instance creates in its constructor and
 * releases in Dispose. A single cut cursor, loaded from an embedded resource of the
 * SchedulerControl assembly, is shared by all instances through a static property. Callers pass a
 * layout info object and a GraphicsCache to either draw method; neither method computes geometry.
 */
using CYMENEX.Drawing;
using CYMENEX.Portable.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Native {
	public class SplitIndicatorPainter : IDisposable {
		/// <summary>
		/// Set once by the static constructor, which runs before any instance or static member is
		/// first used.
		/// </summary>
		static Cursor cutCursor;
		Brush outerSplitIndicatorRectangleBrush;
		Brush innerSplitIndicatorRectangleBrush;
		Brush outerSplitIndicatorMarkerRectangleBrush;
		Brush innerSplitIndicatorMarkerRectangleBrush;
		Brush shadowBrush;
		static SplitIndicatorPainter() {
			cutCursor = ResourceImageHelper.CreateCursorFromResources("CYMENEX.XtraScheduler.Images.cut_cursor.cur", typeof(SchedulerControl).Assembly);
		}
		public static Cursor CutCursor { get { return cutCursor; } }
		public SplitIndicatorPainter() {
			outerSplitIndicatorRectangleBrush = new SolidBrush(Color.FromArgb(98, 98, 98));
			innerSplitIndicatorRectangleBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
			outerSplitIndicatorMarkerRectangleBrush = new SolidBrush(Color.FromArgb(185, 0, 0));
			innerSplitIndicatorMarkerRectangleBrush = new SolidBrush(Color.FromArgb(255, 179, 179));
			// Alpha 35 of 255 gives roughly 14% black, so the shadow darkens whatever lies beneath
			// it.
			shadowBrush = new SolidBrush(Color.FromArgb(35, 0, 0, 0));
		}
		public Brush OuterSplitIndicatorRectangleBrush { get { return outerSplitIndicatorRectangleBrush; } }
		public Brush InnerSplitIndicatorRectangleBrush { get { return innerSplitIndicatorRectangleBrush; } }
		public Brush OuterSplitIndicatorMarkerRectangleBrush { get { return outerSplitIndicatorMarkerRectangleBrush; } }
		public Brush InnerSplitIndicatorMarkerRectangleBrush { get { return innerSplitIndicatorMarkerRectangleBrush; } }
		public Brush ShadowBrush { get { return shadowBrush; } }
		#region IDisposable implementation
		/// <summary>
		/// Brushes are released only on the disposing path; nulling each field makes a second call
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				if (outerSplitIndicatorRectangleBrush != null) {
					outerSplitIndicatorRectangleBrush.Dispose();
					outerSplitIndicatorRectangleBrush = null;
				}
				if (innerSplitIndicatorRectangleBrush != null) {
					innerSplitIndicatorRectangleBrush.Dispose();
					innerSplitIndicatorRectangleBrush = null;
				}
				if (outerSplitIndicatorMarkerRectangleBrush != null) {
					outerSplitIndicatorMarkerRectangleBrush.Dispose();
					outerSplitIndicatorMarkerRectangleBrush = null;
				}
				if (innerSplitIndicatorMarkerRectangleBrush != null) {
					innerSplitIndicatorMarkerRectangleBrush.Dispose();
					innerSplitIndicatorMarkerRectangleBrush = null;
				}
				if (shadowBrush != null) {
					shadowBrush.Dispose();
					shadowBrush = null;
				}
			}
		}
		public void Dispose() {
			Dispose(true);
		}
		#endregion
		/// <summary>
		/// A null info means there is nothing to draw. The fills run shadow, outer, inner, so later
		/// rectangles paint over earlier ones wherever they overlap.
		/// </summary>
		internal void DrawSplitIndicator(SplitIndicatorInfo splitIndicatorInfo, GraphicsCache cache) {
			if (splitIndicatorInfo == null) {
				return;
			}
			cache.FillRectangle(ShadowBrush, splitIndicatorInfo.ShadowRectangle);
			cache.FillRectangle(OuterSplitIndicatorRectangleBrush, splitIndicatorInfo.OuterRectangle);
			cache.FillRectangle(InnerSplitIndicatorRectangleBrush, splitIndicatorInfo.InnerRectangle);
		}
		/// <summary>
		/// Markers use the red and pink brushes and get no shadow. An empty marker list draws
		/// nothing.
		/// </summary>
		internal void DrawSplitIndicatorMarkers(SplitIndicatorMarkersInfo splitIndicatorMarkerInfo, GraphicsCache cache) {
			if (splitIndicatorMarkerInfo == null) {
				return;
			}
			List<SplitIndicatorInfo> splitIndicatorMarkers = splitIndicatorMarkerInfo.SplitIndicatorMarkers;
			int markerCount = splitIndicatorMarkers.Count;
			for (int i = 0; i < markerCount; i++) {
				SplitIndicatorInfo splitMarkerInfo = splitIndicatorMarkers[i];
				cache.FillRectangle(OuterSplitIndicatorMarkerRectangleBrush, splitMarkerInfo.OuterRectangle);
				cache.FillRectangle(InnerSplitIndicatorMarkerRectangleBrush, splitMarkerInfo.InnerRectangle);
			}
		}
	}
}
