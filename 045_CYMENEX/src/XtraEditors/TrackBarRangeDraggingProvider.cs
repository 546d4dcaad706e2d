/*
 * Turns a horizontal drag on a range track bar into a shifted range of the same width.
 * StartDragging saves the press point and current range, CalculateDraggingRange measures each
 * later point against those saved values, and StopDragging clears the flag.
 */
namespace CYMENEX.XtraEditors {
	using System;
	using System.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Repository;
	public class TrackBarRangeDraggingProvider {
		private RangeTrackBarControl owner;
		private Point startPoint;
		private int startValueMin;
		private int startValueMax;
		private bool isInDragging;
		public TrackBarRangeDraggingProvider(RangeTrackBarControl owner) {
			this.owner = owner;
			startPoint = Point.Empty;
			startValueMax = startValueMin = 0;
			isInDragging = false;
		}
		private TrackBarViewInfo ViewInfo { get { return owner.ViewInfo; } }
		private RepositoryItemRangeTrackBar RepositoryItem { get { return owner.Properties; } }
		public bool IsInDragging { get { return isInDragging; } }
		public void StartDragging(Point point) {
			isInDragging = true;
			startPoint = point;
			startValueMin = owner.Value.Minimum;
			startValueMax = owner.Value.Maximum;
		}
		public void StopDragging() {
			isInDragging = false;
		}
		public TrackBarRange CalculateDraggingRange(Point p) {
			int startPosition = ViewInfo.ControlToClient(startPoint).X;
			int endPosition = ViewInfo.ControlToClient(p).X;
			int delta = ViewInfo.IsRightToLeft ? startPosition - endPosition : endPosition - startPosition;
			// Converts the pixel distance to value units, truncated by integer division. With
			// Minimum 0, Maximum 100, a 300-pixel points area and a 30-pixel drag, rangeDelta is
			// 10.
			int rangeDelta = (RepositoryItem.Maximum - RepositoryItem.Minimum) * delta / ViewInfo.PointsRect.Width;
			int maxValue;
			int minValue;
			// The leading edge is clamped to its bound and the other edge follows, which keeps the
			// span. For example, a range of 80–95 shifted by 10 gives 85–100.
			if (rangeDelta > 0) {
				maxValue = Math.Min(RepositoryItem.Maximum, startValueMax + rangeDelta);
				minValue = maxValue - (startValueMax - startValueMin);
			} else {
				minValue = Math.Max(RepositoryItem.Minimum, startValueMin + rangeDelta);
				maxValue = minValue + (startValueMax - startValueMin);
			}
			return new TrackBarRange(minValue, maxValue);
		}
	}
}
