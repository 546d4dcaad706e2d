/*
 * Stores a target page index, a target area index on that page, and the height a column-balanced
 * page area should have, plus a list of drawing object boxes. PageAreaControllerState uses this
 * height in place of the computed one when both indices match.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class ColumnsBalanceInfo {
		readonly int targetPageIndex, targetPageAreaIndex;
		readonly List<DrawingObjectBox> floatingObjectCache = new List<DrawingObjectBox>();
		readonly int balancedPageAreaHeight;
		public ColumnsBalanceInfo(int targetPageIndex, int targetPageAreaIndex, int balancedPageAreaHeight) {
			this.targetPageIndex = targetPageIndex;
			this.targetPageAreaIndex = targetPageAreaIndex;
			this.balancedPageAreaHeight = balancedPageAreaHeight;
			}
		public int TargetPageIndex { get { return targetPageIndex; } }
		public int TargetPageAreaIndex { get { return targetPageAreaIndex; } }
		public int BalancedPageAreaHeight { get { return balancedPageAreaHeight; } }
		/// <summary>
		/// The list is created once and returned by reference, so callers fill it in place.
		/// </summary>
		public List<DrawingObjectBox> FloatingObjectCache { get { return floatingObjectCache; } }
		}
}
