/*
 * Wraps a grid hit-test result as a selectable interval that always reports a resource header hit.
 * Its tooltip text comes from the row's header when the row is a scheduler group row.
 */
using System;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	public class GridSelectableIntervalViewInfo : SelectableIntervalViewInfo {
		public GridSelectableIntervalViewInfo(GridHitInfo hitInfo) {
			Guard.ArgumentNotNull(hitInfo, "hitTest");
			GridHitInfo = hitInfo;
			ToolTipText = CalculateToolTipText(GridHitInfo.RowInfo);
		}
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.ResourceHeader; } }
		public GridHitInfo GridHitInfo { get; private set; }
		/// <summary>
		/// Returns an empty string for rows that are not group rows and for group rows that have no
		/// header.
		/// </summary>
		string CalculateToolTipText(GridRowInfo rowInfo) {
			SchedulerGridGroupRowInfo groupRowInfo = rowInfo as SchedulerGridGroupRowInfo;
			if (groupRowInfo == null || groupRowInfo.Header == null)
				return String.Empty;
			return groupRowInfo.Header.ToolTipText;
		}
	}
}
