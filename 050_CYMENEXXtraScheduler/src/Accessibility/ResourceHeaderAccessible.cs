/*
 * Exposes one resource header of a scheduler view as an accessible column header. It stores the
 * category id, resource and interval given at construction and finds the matching header in the
 * current layout each time bounds, owner or name are needed. When the header has HTML content, a
 * single HTML accessible child is built once in the constructor and reported as the only child.
 * Captions drawn rotated give that child a coordinate mapping.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class ResourceHeaderAccessible : BaseSchedulerElementAccessible {
        /// <summary>
        /// Rotates a rectangle by a quarter turn and swaps width and height: (10, 20, 30, 5)
        /// becomes (20, -40, 5, 30).
        /// </summary>
        Rectangle CoordinateRotateFunction(Rectangle srcRect) {
            return new Rectangle(srcRect.Y, -srcRect.X - srcRect.Width, srcRect.Height, srcRect.Width);
        }
        public ResourceHeaderAccessible(SchedulerViewBase view, object resourceCategoryId, Resource resource, TimeInterval interval, bool rotateCaption, Utils.Html.DxHtmlRootElement htmlRootElement)
            : base(view) {
            this.resourceCategoryId = resourceCategoryId;
            this.resource = resource;
            this.interval = interval;
            this.rotateCaption = rotateCaption;
            if(htmlRootElement != null && htmlRootElement.Client != null) {
                if(this.rotateCaption)
                    htmlAccessible = Utils.Html.DxHtmlBaseAccessible.CreateDxHtmlAccessible(htmlRootElement.Client, CoordinateRotateFunction);
                else
                    htmlAccessible = Utils.Html.DxHtmlBaseAccessible.CreateDxHtmlAccessible(htmlRootElement.Client, (Func<Rectangle, Rectangle>)null);
            }
        }
        /// <summary>
        /// GetChildrenInfo and OnChildrenCountChanged both branch on htmlAccessible, so the
        /// reported count of one matches the single child that is added.
        /// </summary>
        protected override ChildrenInfo GetChildrenInfo() {
            if(htmlAccessible != null)
                return new ChildrenInfo() { ["HtmlAccessible"] = 1 };
            return base.GetChildrenInfo();
        }
        protected override void OnChildrenCountChanged() {
            if(htmlAccessible != null)
                AddChild(htmlAccessible);
            else
                base.OnChildrenCountChanged();
        }
        BaseAccessible htmlAccessible;
        bool rotateCaption;
        public object CategoryId { get { return resourceCategoryId; } }
        public Resource Resource { get { return resource; } }
        public TimeInterval Interval { get { return interval; } }
        SchedulerHeader GetHeader() {
            return View?.ViewInfo?.ResourceHeaders.Find(h => {
                // With a category id, the header is matched by category; otherwise it is matched
                // by the resource object itself. Under date grouping the interval must match too,
                // which tells apart headers of the same resource for different dates.
                if((CategoryId != null ? h.ResourceCategory?.Id == CategoryId : h.Resource == Resource)) {
                    if(Scheduler.GroupType != SchedulerGroupType.Date) 
                        return true;
                    return h.Interval.Equals(Interval);
                }
                return false;
            });
        }
        public override object GetOwner() {
            return GetHeader();
        }
        public override Rectangle ClientBounds => GetHeader()?.Bounds ?? Rectangle.Empty;
        protected override AccessibleRole GetRole() {
            return AccessibleRole.ColumnHeader;
        }
        protected override string GetName() {
            // With a category, the caption comes from the header in the layout; otherwise it comes
            // from the resource.
            string name = CategoryId != null ? GetHeader()?.Caption : Resource?.Caption;
            // Under date grouping the start date is appended: caption "Alpha" with a start of 5
            // March gives "Alpha March 05".
            if(name != null && Scheduler != null && Scheduler.GroupType == SchedulerGroupType.Date)
                name += " " + Interval.Start.ToString("MMMM dd");
            return name;
        }
        /// <summary>
        /// The guard makes a second call do nothing; the stored keys are cleared before the base
        /// cleanup.
        /// </summary>
        public override void Dispose() {
            if(IsDisposed)
                return;
            resourceCategoryId = null;
            resource = null;
            interval = null;
            base.Dispose();
        }
        object resourceCategoryId;
        Resource resource;
        TimeInterval interval;
    }
}
