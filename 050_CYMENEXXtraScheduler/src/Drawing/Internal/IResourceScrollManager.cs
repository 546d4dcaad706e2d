/*
 * Chooses the per-pixel resource scroll manager for timeline and day views from each view's sizing
 * options. Each Create method reuses the manager held by the view's WinInnerView when the mode
 * allows it and that manager has the expected type. Otherwise it builds and initializes a new
 * manager, or returns null when the options call for none. ScrollContainerModifier applies a
 * scroll transform and viewport clip to a GraphicsCache for the length of a using block and
 * restores the previous transform when disposed.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	static class ResourceScrollManagerFactory {
		public static IResourceScrollManager Create(TimelineView view) {
            // The 'as' cast yields null when the current manager is missing or is not a
            // TimelineResourceScrollManager, which forces a new one to be created below.
            IResourceScrollManager manager = view.WinInnerView.ResourcePerPixelScrollManager as TimelineResourceScrollManager;
			SchedulerCellAutoHeightMode autoHeightMode = view.CellsAutoHeightOptions.AutoHeightMode;
            if (autoHeightMode == SchedulerCellAutoHeightMode.None) {
                if (manager == null) {
                    manager = new TimelineResourceScrollManager(view);
                    manager.Initialize();
                }
            }
            else if (autoHeightMode == SchedulerCellAutoHeightMode.Full) {
                // Full auto-height always gets a new, freshly initialized manager; any existing
                // one is never reused.
                manager = new TimelineResourceScrollManagerAutoHeight(view);
                manager.Initialize();
            }
            else {
                // Any other auto-height mode uses no per-pixel resource scrolling.
                manager = null;
            }
            return manager;
		}

		public static IResourceScrollManager Create(DayView view) {
			IResourceScrollManager manager = view.WinInnerView.ResourcePerPixelScrollManager as DayViewResourceScrollManager;
			// A fixed positive column width in Default mode selects the auto-width manager when
			// the control raises the custom column-width event, and the plain manager otherwise.
			// In both branches an existing manager is kept without checking which of the two kinds
			// it is.
			if (view.ColumnWidth > 0 && view.ColumnWidthMode == ColumnWidthMode.Default) {
                if (view.Control.ShouldRaiseCustomDayViewColumnWidth()) {
                    if (manager == null) {
                        manager = new DayViewResourceScrollManagerAutoWidth(view);
                        manager.Initialize();
                    }
                }
                else {
                    if (manager == null) {
                        manager = new DayViewResourceScrollManager(view);
                        manager.Initialize();
                    }
                }
            }
			else if (view.AppointmentDisplayOptions.AppointmentWidth > 0 && view.ColumnWidthMode == ColumnWidthMode.AppointmentAndTimeRulerWidth) {
                if (manager == null) {
                    manager = new DayViewResourceScrollManagerAutoWidth(view);
                    manager.Initialize();
                }
            }
			else {
				manager = null;
			}
			return manager;
		}
	}

	class ScrollContainerModifier : IDisposable {
		class EmptyDisposable : IDisposable {
			public void Dispose() { }
		}
		/// <summary>
		/// A disposable that does nothing, so callers can write one using block whether or not a
		/// scroll transform is needed.
		/// </summary>
		public static readonly IDisposable Empty = new EmptyDisposable();

		/// <summary>
		/// The clipper is created from the untransformed viewport bounds before the matrix changes.
		/// The old transform is saved so that Dispose can restore it. The maximum clip bounds are
		/// then shifted by the offsets cut to whole pixels, so an OffsetX of 12.7 moves them by 12.
		/// </summary>
		public ScrollContainerModifier(GraphicsCache cache, IDxMatrix scrollMatrix, Rectangle viewPortBounds) {
			Clipper = new IntersectClipper(cache, viewPortBounds);
			OldMatrix = cache.GetTransform();
			Cache = cache;
			cache.ResetMatrix();
			cache.SetTransform(scrollMatrix);
			IntersectClipper.OffsetMaximumBounds(cache, (int)scrollMatrix.OffsetX, (int)scrollMatrix.OffsetY);
		}

		GraphicsCache Cache { get; }
		IDxMatrix OldMatrix { get; }
		IntersectClipper Clipper { get; }

		#region IDisposable Members

		/// <summary>
		/// Restores the saved transform before disposing the clipper, undoing the constructor's
		/// changes in reverse order.
		/// </summary>
		public void Dispose() {
			Cache.SetTransform(OldMatrix);
			Clipper?.Dispose();
		}

		#endregion
	}
}
