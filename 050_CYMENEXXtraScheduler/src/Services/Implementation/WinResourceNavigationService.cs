/*
 * Scrolls the active view so that a resource chosen by Id comes into view. It does nothing if the
 * Id is not among the filtered resources or the resource is already fully visible. The change is
 * made between BeginUpdate and EndUpdate on the owning control, and the finally block makes sure
 * EndUpdate runs even if applying the changes throws.
 */
using System.Linq;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Services.Implementation
{
    using CYMENEX.XtraScheduler.Drawing.Internal;

    internal class WinResourceNavigationService : ResourceNavigationService
    {
        public WinResourceNavigationService(InnerSchedulerControl control)
            : base(control)
        {
        }

        SchedulerControl Scheduler => (SchedulerControl)Control.Owner;

        public override void GoToResourceById(object resourceId)
        {
            var view = Control.ActiveView;
            var resource = view.FilteredResources.GetResourceById(resourceId);
            if (resource == ResourceBase.Empty)
            {
                return;
            }

            var scheduler = ((SchedulerViewBase)view.Owner);
            if (scheduler.ViewInfo.IsEntireResourceVisible(resource))
            {
                return;
            }

            Scheduler.BeginUpdate();
            try
            {
                var index = view.FilteredResources.IndexOf(resource);
                var scrollManager = GetScrollManager(scheduler);
                // The scroll manager and scrollbar are synced only when the view's first visible
                // index already equals the target.
                if (scrollManager != null && scheduler.FirstVisibleResourceIndex == index)
                {
                    scrollManager.SetFirstVisibleResourceIndex(index);
                    Scheduler.UpdateResourceScrollBarValue();
                }

                view.FirstVisibleResourceIndex = index;
                Scheduler.ApplyChanges(SchedulerControlChangeType.All);
            }
            finally
            {
                Scheduler.EndUpdate();
            }
        }

        IResourceScrollManager GetScrollManager(SchedulerViewBase scheduler)
        {
            // Null for any view other than a TimelineView, or when that view has no view info or
            // scroll manager.
            return (scheduler as TimelineView)?.ViewInfo?.ResourcePerPixelScrollManager;
        }
    }
}
