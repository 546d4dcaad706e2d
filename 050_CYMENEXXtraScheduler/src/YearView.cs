/*
 * Configures the scheduler's year view as a specialization of the month view. Its own settings
 * (month count, weekend highlighting and out-of-scope days) live on the InnerYearView made by
 * CreateInnerView and are reached through casts, with fixed fallbacks when no inner view exists.
 * Month-view settings that do not apply are hidden and ignore writes, and the scrolling hooks
 * return zero or false. The factory overrides supply the year-specific appearance, painter, view
 * info, layout context, templates and accessibility objects. GetActiveInterval narrows the visible
 * intervals to whole months when out-of-scope days are not shown.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Accessibility;
using CYMENEX.Accessibility;
using System.Linq;
namespace CYMENEX.XtraScheduler {
    public class YearView : MonthView {
        public YearView(SchedulerControl control) : base(control) {
        }
        [DescriptionAttribute(""), Category(SRCategoryNames.Appearance), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Objects, true, true, true)]
        public YearViewHtmlTemplates HtmlTemplates { get { return (YearViewHtmlTemplates)HtmlTemplatesBase; } }
        [
        Category(SRCategoryNames.Appearance),
        Description("Gets the appearance settings specific to the Year View."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public new YearViewAppearance Appearance { get { return (YearViewAppearance)base.Appearance; } }
        [
        Description("Gets or sets the number of months that are displayed in the Year View."),
        DefaultValue(12),
        XtraSerializableProperty()
        ]
        public int MonthCount {
            // With no inner view the getter reports 0 and the setter drops the value, so a count
            // assigned before the inner view exists is not kept.
            get {
                if (InnerView != null)
                    return ((InnerYearView)InnerView).MonthCount;
                else return 0; 
            }
            set 
            {
                if (InnerView != null) 
                    ((InnerYearView)InnerView).MonthCount = value;
            }
        }
        [
        Category(SRCategoryNames.Appearance),
        Description("Contains options that specify how appointments are displayed in the Year View."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Objects, true, true, true)
        ]
        public new YearViewAppointmentDisplayOptionsEx AppointmentDisplayOptions { get { return (YearViewAppointmentDisplayOptionsEx)GetAppointmentDisplayOptionsBase(); } }
        [
        Description(""),
        DefaultValue(DefaultBoolean.Default),
        XtraSerializableProperty()
        ]
        public DefaultBoolean HighlightWeekends {
            get
            {
                // Without an inner view this reports True, not the declared default of Default,
                // and the setter discards the value.
                if (InnerView != null)
                    return ((InnerYearView)InnerView).HighlightWeekends;
                else return DefaultBoolean.True; 
            }
            set 
            {
                if (InnerView != null) 
                    ((InnerYearView)InnerView).HighlightWeekends = value;
            }
        }
        [
        Description("Gets or sets whether to display days outside the current range (for example, days from the previous month)."),
        DefaultValue(DefaultBoolean.Default),
        XtraSerializableProperty()
        ]
        public DefaultBoolean ShowOutOfScopeDays {
            get
            {
                // The fallback is True, which GetActiveInterval treats as showing the whole
                // visible span.
                if (InnerView != null)
                    return ((InnerYearView)InnerView).ShowOutOfScopeDays;
                else return DefaultBoolean.True; 
            }
            set 
            {
                if (InnerView != null) 
                    ((InnerYearView)InnerView).ShowOutOfScopeDays = value;
            }
        }
        #region NotSupportedProperties hide
        /// <summary>
        /// Each override in this region keeps the month-view getter but discards every write. The
        /// attributes hide the property from the grid, the editor and serialization.
        /// </summary>
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override int WeekCount {
            get { return base.WeekCount; }
            set { }
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool CompressWeekend {
            get { return base.CompressWeekend; }
            set { }
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool ShowWeekend
        {
            get { return base.ShowWeekend;}
            set {}
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override SchedulerViewStatusDisplayType StatusDisplayType {
            get { return base.StatusDisplayType; }
            set { }
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool UseOptimizedScrolling {
            get { return base.UseOptimizedScrolling; }
            set { }
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override int GroupSeparatorWidth {
            get { return base.GroupSeparatorWidth; }
            set { }
        }
        [DXBrowsable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override bool DateTimeScrollbarVisible {
            get { return base.DateTimeScrollbarVisible; }
            set { }
        }
        #endregion
        /// <summary>
        /// Type and MenuItemId are the identifiers the control uses to recognise this view and its
        /// menu command.
        /// </summary>
        public override SchedulerViewType Type { get { return SchedulerViewType.Year; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override SchedulerMenuItemId MenuItemId { get { return SchedulerMenuItemId.ShowYearView; } } 
        #region IsSupportInplaceEditor
        /// <summary>
        /// The year view never offers an in-place appointment editor.
        /// </summary>
        internal override bool IsSupportInplaceEditor { get { return false; } }
        #endregion
        protected internal override bool CanUseResourceColorForHighlightTodayDate { get { return false; } }
        /// <summary>
        /// Only an explicit True keeps the full visible span. Default or False trims the span to
        /// whole months. This method indexes the first and last interval, so it expects at least
        /// one. For example, if the first interval runs from late December to early February, its
        /// middle lies in January, so the range starts at the beginning of January. If the last
        /// interval's middle lies in December, the range ends one day after GetEndOfMonth for
        /// December.
        /// </summary>
        internal override TimeInterval GetActiveInterval() {
            TimeIntervalCollection intervals = GetVisibleIntervals();
            if (ShowOutOfScopeDays == DefaultBoolean.True)
                return intervals.Interval;
            DateTime firstInterval = DateTimeHelper.CalcMiddleOfInterval(intervals[0]);
            DateTime lastInterval = DateTimeHelper.CalcMiddleOfInterval(intervals[intervals.Count - 1]);
            return new TimeInterval(DateTimeHelper.GetBeginOfMonth(firstInterval), DateTimeHelper.GetEndOfMonth(lastInterval).AddDays(1));
        }
        #region CreateAppointmentDisplayOptions
        protected internal override AppointmentDisplayOptions CreateAppointmentDisplayOptionsCore() {
            return new YearViewAppointmentDisplayOptionsEx();
        }
        #endregion
        /// <summary>
        /// Scroll bar orientation is never changed, and the scroll value is pinned at 0 by the two
        /// methods that follow.
        /// </summary>
        protected internal override bool ChangeDateTimeScrollBarOrientationIfNeeded(DateTimeScrollBar scrollBar) {
            return false;
        }
        protected internal override bool ChangeResourceScrollBarOrientationIfNeeded(ResourceNavigator navigator) {
            return false;
        }
        protected internal override double ConstrainScrollValue(double value) {
            return 0;
        }
        protected internal override double GetScrollValue() {
            return 0;
        }
        #region CreateAppearance
        protected internal override BaseViewAppearance CreateAppearance() {
            return new YearViewAppearance();
        }
        protected internal override BaseViewAppearance CreateFrozenAppearance() {
            return new YearViewFrozenAppearance();
        }
        #endregion
        #region CreateDatetimeScrollController
        protected internal override ViewDateTimeScrollController CreateDateTimeScrollController() {
            return new YearViewDateTimeScrollController(this);
        }
        #endregion
        #region CreateFactoryHelper
        protected internal override ViewFactoryHelper CreateFactoryHelper() {
            return new YearViewFactoryHelper();
        }
        #endregion
        #region CreateInnerView
        protected internal override InnerSchedulerViewBase CreateInnerView() {
            // Each call builds a fresh YearViewProperties. The forwarding properties above read
            // and write this inner view.
            return new InnerYearView(this, new YearViewProperties());
        }
        #endregion
        #region CreatePainter
        /// <summary>
        /// A null paint style is passed to Exceptions.ThrowArgumentException before any painter is
        /// requested. The painter chosen follows the control's right-to-left setting.
        /// </summary>
        protected internal override ViewPainter CreatePainter(SchedulerPaintStyle paintStyle) {
            if (paintStyle == null) {
                Exceptions.ThrowArgumentException("paintStyle", paintStyle);
            }
            return paintStyle.CreateYearViewPainter(Control.IsRightToLeft);
        }
        #endregion
        #region CreateViewInfo
        protected internal override SchedulerViewInfoBase CreateViewInfoCore() {
            return new YearViewInfo(this);
        }
        /// <summary>
        /// The cast assumes the view info came from CreateViewInfoCore. Only the first day of the
        /// week is copied from the control.
        /// </summary>
        protected internal override void InitializeViewInfo(SchedulerViewInfoBase viewInfo) {
            YearViewInfo info = (YearViewInfo)viewInfo;
            info.FirstDayOfWeek = Control.FirstDayOfWeek;
        }
        #endregion
        /// <summary>
        /// OfType skips containers that are not month containers. Each month container is marked
        /// uncalculated and rebound to the current ViewInfo, so its layout is recomputed against
        /// the current state rather than reused.
        /// </summary>
        protected internal override void RecalcCalculatedContainers() {
            foreach (YearHorizontalMonthViewInfo monthContainer in ViewInfo.PreliminaryLayoutResult.CellContainers.OfType<YearHorizontalMonthViewInfo>()) {
                monthContainer.IsCalculated = false;
                monthContainer.SetViewInfo(ViewInfo);
            }
        }
        #region AppointmentLayoutCalculator
        protected override LayoutContextBase CreateLayoutContext() {
            return new YearViewLayoutContext(this);
        }
        #endregion
        #region CreateHtmlTemplates
        protected override ViewBaseHtmlTemplates CreateHtmlTemplates() {
            return new YearViewHtmlTemplates();
        }
        #endregion
        #region Accessibility
        protected internal override BaseViewAccessible CreateAccessibleInstance() {
            return new YearViewAccessible(this);
        }
        /// <summary>
        /// The base result wins when it is not null. Otherwise the search looks under the control's
        /// accessible tree for the year view, and then for a day object whose state includes
        /// Focused. A missing DXAccessible, or no match at either step, yields null.
        /// </summary>
        protected internal override BaseAccessible GetAccessibleForNotifySelection() {
            BaseAccessible result = base.GetAccessibleForNotifySelection();
            if (result == null) {
                result = Control.DXAccessible?.FindAccessible((BaseAccessible a) => a is YearViewAccessible)?
                    .FindAccessible((BaseAccessible a) => a is YearViewDayAccessible && (a.State & System.Windows.Forms.AccessibleStates.Focused) != 0);
            }
            return result;
        }
        #endregion
    }
}
