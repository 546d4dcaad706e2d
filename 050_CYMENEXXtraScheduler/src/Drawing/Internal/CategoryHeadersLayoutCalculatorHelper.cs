/*
 * Fills in a resource header that stands for a whole resource category and caches a colour for
 * each resource in that category on the view.
 */
using System;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
    static class CategoryHeadersLayoutCalculatorHelper {
        /// <summary>
        /// When the category has no caption, the resource captions are joined with ", ", so "Room
        /// A" and "Room B" become "Room A, Room B". Aggregate throws InvalidOperationException if
        /// the category has no resources. The tooltip repeats the final caption, and the colour
        /// cache is filled as part of the same call.
        /// </summary>
        internal static void InitializeResourceHeaderWithCategory(SchedulerHeader header, ResourceCategory category, SchedulerViewBase view) {
            if (string.IsNullOrEmpty(category.Caption)) {
                header.Caption = category.Resources.Select(x => x.Caption).Aggregate((current, next) => current + ", " + next);
            } else {
                header.Caption = category.Caption;
            }
            header.ToolTipText = header.Caption;
            header.ResourceCategory = category;
            CacheCategoryColors(category, view);
        }


        internal static int GetResourceIndex(Resource resource, SchedulerViewBase view) {
            return view.FilteredResources.IndexOf(resource);
        }
        /// <summary>
        /// Looks up each resource's position in view.FilteredResources to get its colour schema,
        /// then caches that schema's Cell colour under the resource's Id.
        /// </summary>
        static void CacheCategoryColors(ResourceCategory category, SchedulerViewBase view) {
            foreach (Resource resource in category.Resources) {
                int resourceIndex = GetResourceIndex(resource, view);
                Color resourceColor = view.GetResourceColorSchema(resource, resourceIndex).Cell;
                view.CacheResourceColor(resource.Id, resourceColor);


            }
        }
    }
}
