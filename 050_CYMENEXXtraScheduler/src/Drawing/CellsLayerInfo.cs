/*
 * Keeps one layer per run of visually continuous cells, holding the appointment view infos for
 * that run's resource and interval. CellsLayerInfos then merges every layer's appointment view
 * infos into one list.
 */
using System.Collections.Generic;

using CYMENEX.Drawing;
using CYMENEX.Utils;

using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	#region CellLayerInfo
	public class CellsLayerInfo : CellsLayerInfoBase {
		VisuallyContinuousCellsInfo cells;
		public CellsLayerInfo(int minHeight, int bottomPadding, VisuallyContinuousCellsInfo cells)
			: base(minHeight, bottomPadding) {
			Guard.ArgumentNotNull(cells, "cells");
			this.cells = cells;
			// Binds the inherited appointment collection to the same resource and interval as the
			// cells, so the layer's appointments share the cells' scope.
			this.AppointmentViewInfos.SetResourceAndInterval(cells.Resource, cells.Interval);
		}
		public VisuallyContinuousCellsInfo CellsInfo { get { return cells; } }
		protected internal override SchedulerViewCellBase GetFirstCell() {
			// Returns null when no cells are visible, so callers of GetFirstCell must handle a
			// missing first cell.
			if (CellsInfo.VisibleCells.Count == 0) return null;
			return CellsInfo.VisibleCells[0];
		}
	}
    #endregion
    #region CellLayerInfos
    public class CellsLayerInfos : CYMENEX.Utils.DXCollection<CellsLayerInfoBase> {
		public AppointmentIntermediateViewInfoCollection GetAppointmentViewInfos() {
			AppointmentIntermediateViewInfoCollection res = new AppointmentIntermediateViewInfoCollection();
			// Appends each layer's items in collection order; an empty collection yields an empty
			// result.
			for (int i = 0, count = this.Count; i < count; i++) {
				res.AddRange(this[i].AppointmentViewInfos);
			}
			return res;
		}
	}
	#endregion
}
