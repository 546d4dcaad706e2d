/*
 * Adds per-pixel resource scrolling to the inner work-week view when the owning WorkWeekView
 * enables it, and otherwise falls back to the base behavior. A scroll manager is created lazily by
 * a factory. It supplies the visible resource count and reports first-index changes back through
 * SetFirstVisibleResourceIndexCore. Setting the first index directly is also pushed to the
 * manager, which keeps the two in step. The explicit interface members let outside code read or
 * replace the manager and the last visible index.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Skins;
using CYMENEX.Drawing;
using CYMENEX.Printing.Core;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using SkinElementColorer = CYMENEX.Skins.SkinElementColorer;
using SkinPaddingEdges = CYMENEX.Skins.SkinPaddingEdges;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Drawing.Internal;
namespace CYMENEX.XtraScheduler.Native {
	public class WinInnerWorkWeekView : InnerWorkWeekView, IWinInnerSchedulerView {
		#region Properties
		/// <summary>
		/// The cast throws if Owner is not a WorkWeekView.
		/// </summary>
		WorkWeekView WorkWeekView { get { return (WorkWeekView)Owner; } }
		protected override bool IsSupportResourcePerPixelScrolling {
			get { return WorkWeekView.IsPerPixelScroll(); }
		}
		#endregion
		public WinInnerWorkWeekView(IInnerSchedulerViewOwner owner, IWorkWeekViewProperties properties)
			: base(owner, properties) {
		}
		#region LastVisibleResourceIndex
		int LastVisibleResourceIndex { get; set; }
		#endregion
		#region ResourcePerPixelScrollManager
		IResourceScrollManager ResourcePerPixelScrollManager { get; set; }
		#endregion
		protected internal override void SetFirstVisibleResourceIndexCore(int value) {
			base.SetFirstVisibleResourceIndexCore(value);
			// The null-conditional call skips this when no manager exists yet or per-pixel
			// scrolling is off.
			ResourcePerPixelScrollManager?.SetFirstVisibleResourceIndex(value);
		}
		internal override int ActualResourcesPerPage {
			get {
				if (!WorkWeekView.IsPerPixelScroll())
					return base.ActualResourcesPerPage;
				if (ResourcePerPixelScrollManager == null)
					UpdateResourcePerPixelScrollManager();
				// The result is capped by the category count. For example, 5 visible resources
				// with 3 filtered categories gives 3. Without an owner, the filtered resource
				// count is used instead.
				int category = Owner?.FilteredCategoryCount ?? FilteredResources.Count;
				return Math.Min(ResourcePerPixelScrollManager.VisibleResourceCount, category);
			}
		}
		#region IWinInnerSchedulerView
		int IWinInnerSchedulerView.LastVisibleResourceIndex { get => LastVisibleResourceIndex; set => LastVisibleResourceIndex = value; }
		IResourceScrollManager IWinInnerSchedulerView.ResourcePerPixelScrollManager { get => ResourcePerPixelScrollManager; set => ResourcePerPixelScrollManager = value; }
		void IWinInnerSchedulerView.UpdateResourcePerPixelScrollManager() => UpdateResourcePerPixelScrollManager();
		#endregion
		internal override void UpdateResourceScrollManagerVisibleIndexes() {
			if (ResourcePerPixelScrollManager == null)
				UpdateResourcePerPixelScrollManager();
			// The callback sets the first visible index, and the override above passes that value
			// back to the manager.
			ResourcePerPixelScrollManager?.UpdateVisibleResourceIndices(x => SetFirstVisibleResourceIndexCore(x));
		}
		void UpdateResourcePerPixelScrollManager() {
			// Clearing the manager when per-pixel scrolling is off keeps an old one from being
			// used; otherwise each call replaces it with a fresh factory instance.
			if (!WorkWeekView.IsPerPixelScroll()) {
				ResourcePerPixelScrollManager = null;
				return;
			}
			this.ResourcePerPixelScrollManager = ResourceScrollManagerFactory.Create(WorkWeekView);
		}
	}
}
