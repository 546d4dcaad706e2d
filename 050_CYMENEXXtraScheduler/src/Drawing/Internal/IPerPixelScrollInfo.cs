/*
 * Declares two scrolling contracts. IResourceScrollManager tracks resource scrolling with a
 * fractional first visible index and a pixel offset, exposes scroll bar metrics, and brackets
 * drawing with BeginResourceScroll and EndResourceScroll. IPerPixelScrollInfo converts points to
 * and from scrolled coordinates.
 */
using System.Drawing;
using System;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal interface IResourceScrollManager {
		double FirstVisibleIndex { get; }
		void SetFirstVisibleResourceIndex(int firstVisibleResourceIndex);
		int VisibleResourceCount { get; }
		int LargeChange { get; }
		int SmallChange { get; }
		int Maximum { get; }
		int ResourceScrollOffset { get; set; }
		void Initialize();
		void UpdateState(int scrollOffset);
		void DoPixelFirstOperation(Action action);
		void UpdateVisibleResourceIndices(Action<int> setFirstVisibleResourceIndex);
		float CalcExactlyFirstVisibleIndex();
		int CalcExactlyMaxResourceScrollOffset();
		ScrollContainerModifier ApplyScrollModifier(GraphicsCache cache);
		void BeginResourceScroll(GraphicsCache cache);
		void EndResourceScroll();
		bool EnsureBoundsVisible(Rectangle bounds);
		void EnsureScrollBarValid(ScrollBarBase scrollBar);
	}
	/// <summary>
	/// Shares EnsureScrollBarValid with IResourceScrollManager under the same signature, so one
	/// class can implement both with a single method.
	/// </summary>
	internal interface IPerPixelScrollInfo {
		void EnsureScrollBarValid(ScrollBarBase scrollBar);
		Point PointToScrollPoint(Point point);
		Point PointFromScrollPoint(Point point);
		Point GetOffsetPoint();
	}
}
