/*
 * Sets each cell layer's actual height from its content height, clamped against a target height:
 * disallowing shrink keeps it at or above the target, and disallowing grow keeps it at or below.
 */
using CYMENEX.XtraScheduler.Drawing;
using System;
namespace CYMENEX.XtraScheduler.Native {
	#region CellLayersHeightCalculator
	public abstract class CellLayersHeightCalculator {
		public abstract void CalculateLayersHeight(CellsLayerInfos layers, bool canShrink, bool canGrow, int totalHeight);
	}
	#endregion
	#region TileCellLayersHeightCalculator
	public class TileCellLayersHeightCalculator : CellLayersHeightCalculator {
		public override void CalculateLayersHeight(CellsLayerInfos containers, bool canShrink, bool canGrow, int height) {
			for(int i = 0; i < containers.Count; i++) {
				CellsLayerInfoBase container = containers[i];
				container.ActualHeight = CalculateCore(container.ContentHeight, canShrink, canGrow, height);
			}
		}
		/// <summary>
		/// Example: content 30, target 50 gives 50 when canShrink is false, 30 when only canGrow is
		/// false, and 50 when both are false.
		/// </summary>
		protected internal virtual int CalculateCore(int totalContaintHeight, bool canShrink, bool canGrow, int height) {
			int actualHeight = totalContaintHeight;
			if (!canShrink)
				actualHeight = Math.Max(actualHeight, height);
			if (!canGrow)
				actualHeight = Math.Min(actualHeight, height);
			return actualHeight;
		}
	}
	#endregion
}
