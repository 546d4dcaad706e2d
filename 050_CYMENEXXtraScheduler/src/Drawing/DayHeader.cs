/*
 * Draws the header for a single day: it hit-tests as a day header, allows abbreviated captions and
 * lets a scheduler's custom-draw handler replace its painting. The graphics cache is attached only
 * while that event runs, and an empty caption becomes a single space before use.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CYMENEX.Data.DataFilter;
    using CYMENEX.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraGrid;
    using CYMENEX.XtraScheduler.Serializing;
    using global::System;
    using CYMENEX.XtraScheduler;

    public class DayHeader : SchedulerNoWrappedHeader {
        /// <summary>
        /// Backs the internal CaptionFormat property only, and starts as an empty string rather
        /// than null.
        /// </summary>
        private string captionFormat = String.Empty;

        public DayHeader(BaseHeaderAppearance appearance) : base(appearance) {
        }
        public DayHeader() : base() {
        }

        [Description("Gets a value identifying the type of the visual element located under the test point.")]
        public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.DayHeader; } }

        protected internal override bool AllowAbbreviatedCaption { get { return true; } }

        internal string CaptionFormat { 
            get { return this.captionFormat; }
            set { this.captionFormat = value; }
        }
        /// <summary>
        /// Appearance, look-and-feel and HTML images come from the provider only when it is a
        /// SchedulerControl, otherwise null. The day-header event is raised only when a provider
        /// exists, and Handled tells the caller whether to skip default drawing. The finally block
        /// clears Cache even if a handler throws.
        /// </summary>
        protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
            this.Cache = cache;
            try {
                SchedulerControl control = customDrawProvider as SchedulerControl;
                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, control?.Appearance?.HeaderCaption, control?.LookAndFeel, control?.HtmlImages);
                if (customDrawProvider != null)
                    customDrawProvider.RaiseCustomDrawDayHeader(e);
                return e.Handled;
            }
            finally {
                this.Cache = null;
            }
        }

        /// <summary>
        /// A header whose Caption is null or "" yields " ", so callers never receive an empty
        /// caption.
        /// </summary>
        protected internal override string GetActualCaption() {
            if (!string.IsNullOrEmpty(Caption))
                return Caption;
            return " ";
        }
        /// <summary>
        /// Clones are built with the parameterless constructor, so no appearance is passed in here.
        /// </summary>
        protected override SchedulerHeader CreateCloneInstance() {
            return new DayHeader();
        }
        protected internal override SchedulerHeaderSimpleContentLayoutCalculator CreateSimpleContentLayoutCalculator(SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
            return base.CreateSimpleContentLayoutCalculator(preliminaryResult);
        }
        /// <summary>
        /// Uses the header's whole Bounds as the area of the today-highlight top border, without
        /// consulting the painter.
        /// </summary>
        protected internal override Rectangle GetHighlightTodayTopBorderBounds(BorderObjectPainter painter) {
            return Bounds;
        }
    }
}
