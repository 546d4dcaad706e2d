/*
 * Provides the base for view layout calculators. It holds a graphics cache, a view info and a
 * painter, and the constructor requires all three to be non-null. Derived classes implement
 * CalcLayout and may override the empty CreateCellContextViewInfo and CalculatePreliminaryLayout
 * hooks. Right-to-left state and coordinate conversion are read from the painter on each access.
 */
#region Using Directives


using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using System.Drawing;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerViewLayoutCalculatorBase (abstract class)

	public abstract class SchedulerViewLayoutCalculatorBase {
		readonly GraphicsCache cache;
		readonly SchedulerViewInfoBase viewInfo;
		readonly ViewPainterBase painter;
		public abstract void CalcLayout(Rectangle bounds);
		
		protected bool IsRightToLeft { get { return painter.IsRightToLeft; } }
		protected SchedulerCoordConverter CoordConverter { get { return painter.CoordConverter; } }

		protected SchedulerViewLayoutCalculatorBase(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter) {
			if (viewInfo == null)
				Exceptions.ThrowArgumentException("viewInfo", viewInfo);
			if (cache == null)
				Exceptions.ThrowArgumentException("cache", cache);
			if (painter == null)
				Exceptions.ThrowArgumentException("painter", painter);
			this.cache = cache;
			this.painter = painter;
			this.viewInfo = viewInfo;
		}
		protected internal SchedulerViewInfoBase ViewInfo { get { return viewInfo; } }
		protected internal SchedulerViewBase View { get { return ViewInfo.View; } }
		protected internal GraphicsCache Cache { get { return cache; } }
		protected internal ViewPainterBase Painter { get { return painter; } }
		protected internal virtual void CreateCellContextViewInfo() {
		}
		/// <summary>
		/// When visible resource categories exist, the visible index is used as is. Otherwise it is
		/// offset by the view's first visible resource. Example: with the first visible resource at
		/// 3, visible index 2 gives 5.
		/// </summary>
		protected internal virtual int CalculateResourceColorIndex(int visibleIndex) {
			if ((ViewInfo.VisibleResourceCategories != null) && (ViewInfo.VisibleResourceCategories.Count > 0))
				return visibleIndex;
			return View.ActualFirstVisibleResourceIndex + visibleIndex;
		}
		protected internal virtual void CalculatePreliminaryLayout() { 
		}
	}

	#endregion

}
