/*
 * Draws the header for one day of the week, which is fixed at construction. It hit-tests as a
 * day-of-week header, allows abbreviated captions and never shows the today highlight. Custom
 * drawing goes to the provider's day-of-week event, with the graphics cache attached only while
 * that event runs.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.ComponentModel;
    using CYMENEX.Data.DataFilter;
    using CYMENEX.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraGrid;
    using CYMENEX.XtraScheduler.Services.Internal;

    using CYMENEX.XtraScheduler.Serializing;
    using global::System;
    using CYMENEX.XtraScheduler;

    public class DayOfWeekHeader : SchedulerNoWrappedHeader, IDayOfWeekHeaderCaptionServiceObject {
        /// <summary>
        /// Set once in the constructor, exposed read-only and copied into clones.
        /// </summary>
        System.DayOfWeek dayOfWeek;
        public DayOfWeekHeader(BaseHeaderAppearance appearance, System.DayOfWeek dayOfWeek) : base(appearance) {
            this.dayOfWeek = dayOfWeek;
        }

        [Description("Gets the day of the week, associated with the current DayOfWeekHeader")]
        public System.DayOfWeek DayOfWeek { get { return dayOfWeek; } }
        [Description("Gets a value identifying the type of the visual element located under the test point.")]
        public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.DayOfWeekHeader; } }
        protected internal override bool AllowAbbreviatedCaption { get { return true; } }

        /// <summary>
        /// The provider is called directly, so it must not be null here. Appearance arguments are
        /// null when the provider is not a SchedulerControl. Handled is returned so the caller can
        /// decide on default drawing, and Cache is cleared in finally even if a handler throws.
        /// </summary>
        protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
            this.Cache = cache;
            try {
                SchedulerControl control = customDrawProvider as SchedulerControl;

                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, control?.Appearance?.HeaderCaption, control?.LookAndFeel, control?.HtmlImages);

                customDrawProvider.RaiseCustomDrawDayOfWeekHeader(e);
                return e.Handled;
            }
            finally {
                this.Cache = null;
            }
        }

        protected override SchedulerHeader CreateCloneInstance() {
            return new DayOfWeekHeader(Appearance, DayOfWeek);
        }

        /// <summary>
        /// Returns false for any view, so a day-of-week header is never highlighted as today.
        /// </summary>
        protected override bool CalcCanHighlightToday(SchedulerViewBase view) {
            return false;
        }
    }
}
