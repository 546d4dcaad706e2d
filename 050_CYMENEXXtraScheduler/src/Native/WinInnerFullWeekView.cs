/*
 * Gives the inner full-week view per-pixel resource scrolling. While the owning FullWeekView
 * reports per-pixel scroll, a resource scroll manager is built by ResourceScrollManagerFactory
 * when first needed and is told each new first visible resource index. Resources per page then
 * come from the manager's visible count, capped by the filtered category or resource count; with
 * per-pixel scroll off, the base value is used. Explicit IWinInnerSchedulerView members expose the
 * manager, the last visible index and the refresh.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Collections;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using System;
using System.Drawing.Design;
using System.Linq;
namespace CYMENEX.XtraScheduler.Native {
	public class WinInnerFullWeekView : InnerFullWeekView, IWinInnerSchedulerView {
		public WinInnerFullWeekView(IInnerSchedulerViewOwner owner, IFullWeekViewProperties properties)
			: base(owner, properties) {
		}
		FullWeekView FullWeekView => (FullWeekView)Owner;
		internal int LastVisibleResourceIndex {
			get;
			set;
		}
		internal IResourceScrollManager ResourcePerPixelScrollManager {
			get;
			set;
		}
		protected override bool IsSupportResourcePerPixelScrolling => FullWeekView.IsPerPixelScroll();
		protected internal override void SetFirstVisibleResourceIndexCore(int value) {
			base.SetFirstVisibleResourceIndexCore(value);
			// This is skipped while no manager exists, so early index changes affect only the base
			// view.
			ResourcePerPixelScrollManager?.SetFirstVisibleResourceIndex(value);
		}
		internal override int ActualResourcesPerPage {
			get {
				if (!this.FullWeekView.IsPerPixelScroll())
					return base.ActualResourcesPerPage;
				if (ResourcePerPixelScrollManager == null) {
					UpdateResourcePerPixelScrollManager();
				}
				// Owner's filtered category count wins when Owner is set. For example, 6 visible
				// in the manager against 2 categories gives 2 per page.
				int oldResourcesPerPage = Owner?.FilteredCategoryCount ?? FilteredResources.Count;
				return Math.Min(ResourcePerPixelScrollManager.VisibleResourceCount, oldResourcesPerPage);
			}
		}
		int IWinInnerSchedulerView.LastVisibleResourceIndex { get => LastVisibleResourceIndex; set => LastVisibleResourceIndex = value; }
		IResourceScrollManager IWinInnerSchedulerView.ResourcePerPixelScrollManager { get => ResourcePerPixelScrollManager; set => ResourcePerPixelScrollManager = value; }

		void IWinInnerSchedulerView.UpdateResourcePerPixelScrollManager() => UpdateResourcePerPixelScrollManager();
		internal void UpdateResourcePerPixelScrollManager() {
			// The manager is rebuilt on every call while per-pixel scroll is on and is cleared
			// when it is off.
			if (!this.FullWeekView.IsPerPixelScroll()) {
				ResourcePerPixelScrollManager = null;
				return;
			}
			ResourcePerPixelScrollManager = ResourceScrollManagerFactory.Create(this.FullWeekView);
		}
		internal override void UpdateResourceScrollManagerVisibleIndexes() {
			if (ResourcePerPixelScrollManager == null) {
				UpdateResourcePerPixelScrollManager();
			}
			// The manager pushes its recomputed first index back through
			// SetFirstVisibleResourceIndexCore, which updates both the base view and the manager.
			ResourcePerPixelScrollManager?.UpdateVisibleResourceIndices(SetFirstVisibleResourceIndexCore);
		}
	}
}
