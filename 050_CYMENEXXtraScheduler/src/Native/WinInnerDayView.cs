/*
 * Adds per-pixel resource scrolling to the inner day view. When the owning DayView reports
 * per-pixel scroll, a resource scroll manager from ResourceScrollManagerFactory is created on
 * first need and kept in step with the first visible resource index. Its visible resource count,
 * capped by the filtered category or resource count, replaces the base resources-per-page value.
 * The IWinInnerSchedulerView members expose the same state and refresh method to outside callers.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Collections;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using System;
using System.Drawing.Design;
using System.Linq;
namespace CYMENEX.XtraScheduler.Native {
	public class WinInnerDayView : InnerDayView, IWinInnerSchedulerView {
		public WinInnerDayView(IInnerSchedulerViewOwner owner, IDayViewProperties properties)
			: base(owner, properties) {
		}
		DayView DayView => (DayView)Owner;
		int LastVisibleResourceIndex {
			get;
			set;
		}
		IResourceScrollManager ResourcePerPixelScrollManager {
			get;
			set;
		}
		protected override bool IsSupportResourcePerPixelScrolling => DayView.IsPerPixelScroll();
		protected internal override void SetFirstVisibleResourceIndexCore(int value) {
			base.SetFirstVisibleResourceIndexCore(value);
			// This is null-conditional, so index changes made before a manager exists, or with
			// per-pixel scroll off, only update the base view.
			ResourcePerPixelScrollManager?.SetFirstVisibleResourceIndex(value);
		}
		internal override int ActualResourcesPerPage {
			get {
				if (!this.DayView.IsPerPixelScroll())
					return base.ActualResourcesPerPage;
				if (ResourcePerPixelScrollManager == null) {
					UpdateResourcePerPixelScrollManager();
				}
				// Falls back to the filtered resource count when Owner is null. For example, a
				// manager showing 4 resources with 3 filtered gives 3.
				int oldResourcesPerPage = Owner?.FilteredCategoryCount ?? FilteredResources.Count;
				return Math.Min(ResourcePerPixelScrollManager.VisibleResourceCount, oldResourcesPerPage);
			}
		}
		int IWinInnerSchedulerView.LastVisibleResourceIndex { get => LastVisibleResourceIndex; set => LastVisibleResourceIndex = value; }
		IResourceScrollManager IWinInnerSchedulerView.ResourcePerPixelScrollManager { get => ResourcePerPixelScrollManager; set => ResourcePerPixelScrollManager = value; }

		void IWinInnerSchedulerView.UpdateResourcePerPixelScrollManager() => UpdateResourcePerPixelScrollManager();
		internal override void UpdateResourceScrollManagerVisibleIndexes() {
			if (ResourcePerPixelScrollManager == null) {
				UpdateResourcePerPixelScrollManager();
			}
			// Passes SetFirstVisibleResourceIndexCore as the callback, so any index the manager
			// sets also goes through the base view.
			ResourcePerPixelScrollManager?.UpdateVisibleResourceIndices(SetFirstVisibleResourceIndexCore);
		}
		private void UpdateResourcePerPixelScrollManager() {
			// Turning per-pixel scroll off discards the manager, so later null checks skip it.
			if (!this.DayView.IsPerPixelScroll()) {
				ResourcePerPixelScrollManager = null;
				return;
			}
			ResourcePerPixelScrollManager = ResourceScrollManagerFactory.Create(this.DayView);
		}
	}
}
