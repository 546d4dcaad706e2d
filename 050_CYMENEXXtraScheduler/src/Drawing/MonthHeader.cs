/*
 * A navigator month header whose month number is fixed at construction and whose hit test type is
 * always NavigatorMonth. It always uses the vertical header skin element. Its caption appearance
 * depends only on Alternate, not on selection. Custom drawing goes through the day-of-week header
 * event.
 */
using CYMENEX.Utils.Drawing;
using System.ComponentModel;

namespace CYMENEX.XtraScheduler.Drawing {
    public class MonthHeader : SchedulerNoWrappedHeader {
        public MonthHeader(BaseHeaderAppearance appearance, int month) : base(appearance) {
            Month = month;
        }
        [Description("")]
        public int Month { get; }
        public bool ForceAbbreviatedCaption { get; set; }
        [Description("")]
        public override SchedulerHitTest HitTestType {
            get {
                return SchedulerHitTest.NavigatorMonth;
            }
        }
        /// <summary>
        /// Abbreviated captions are always allowed here; ForceAbbreviatedCaption is a separate,
        /// settable flag.
        /// </summary>
        protected internal override bool AllowAbbreviatedCaption { get { return true; } }

        protected internal override string CalcActualSkinElementName(bool hideSelection) {
            return CYMENEX.Skins.SchedulerSkins.SkinHeaderVertical;
        }
        protected internal override CYMENEX.Utils.AppearanceObject CalcActualCaptionAppearance(bool hideSelection) {
            return Alternate ? Appearance.AlternateHeaderCaption : Appearance.HeaderCaption;
        }
        protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
            // The cache is set for handlers during the event and cleared in the finally block,
            // even if a handler throws.
            this.Cache = cache;
            try {
                SchedulerControl control = customDrawProvider as SchedulerControl;
                // If the provider is not a SchedulerControl, control is null, so the appointment
                // appearance, look-and-feel and HTML images are passed as null.
                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, control?.Appearance?.Appointment, control?.LookAndFeel, control?.HtmlImages);
                customDrawProvider.RaiseCustomDrawDayOfWeekHeader(e);
                return e.Handled;
            }
            finally {
                this.Cache = null;
            }
        }
        protected override SchedulerHeader CreateCloneInstance() {
            // ForceAbbreviatedCaption is copied by initializer because the constructor does not
            // take it.
            return new MonthHeader(Appearance, Month) { ForceAbbreviatedCaption = ForceAbbreviatedCaption };
        }

    }
}
