/*
 * Lays out and computes the clock-and-time-editor area beside a calendar. It also supplies a
 * calendar view info with its own header, footer, cell padding, paint style and a cross-fade
 * switch animation. VistaCalendarRightAreaViewInfo first sizes itself in CalcBestSizeCore, storing
 * the clock size and the time editor size. CalcViewInfo then reuses those sizes to place the
 * clock, compute the hand endpoints from the selected date, and position and configure the
 * TimeEdit child control. UpdateClock recomputes only the hands.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Controls {
    public class VistaCalendarRightAreaViewInfo : CalendarAreaViewInfoBase {
        public VistaCalendarRightAreaViewInfo(CalendarViewInfoBase viewInfo) : base(viewInfo) {
            // The arrays are allocated up front so the hand properties are not null before the
            // first layout pass.
            SecArrow = new PointF[2];
            MinArrow = new PointF[2];
            HourArrow = new PointF[2];
        }
        /// <summary>
        /// The hands show the handler's selected date, not the current system time.
        /// </summary>
        public DateTime DateTime { get { return Calendar.Handler.SelectedDate; } }
        protected bool IsRightToLeft { get { return WindowsFormsSettings.GetIsRightToLeft(Calendar); } }
        public virtual Rectangle ClockTextBounds { get; private set; }
        public virtual PointF ClockOrigin { get; private set; }
        public virtual PointF[] SecArrow { get; private set; }
        public virtual PointF[] MinArrow { get; private set; }
        public virtual PointF[] HourArrow { get; private set; }
        public virtual Rectangle DateContentRect { get; private set; }
        public virtual Rectangle ClockBounds { get; private set; }
        protected internal virtual CYMENEX.Skins.SkinElementInfo GetClockFaceInfo() {
            return new CYMENEX.Skins.SkinElementInfo(CYMENEX.Skins.EditorsSkins.GetSkin(Calendar.LookAndFeel.ActiveLookAndFeel)[CYMENEX.Skins.EditorsSkins.SkinDateEditClockFace], ClockBounds);
        }
        protected internal virtual CYMENEX.Skins.SkinElementInfo GetClockGlassInfo() {
            return new CYMENEX.Skins.SkinElementInfo(CYMENEX.Skins.EditorsSkins.GetSkin(Calendar.LookAndFeel.ActiveLookAndFeel)[CYMENEX.Skins.EditorsSkins.SkinDateEditClockGlass], ClockBounds);
        }
        /// <summary>
        /// With angle a measured clockwise from 12 o'clock, normal is (sin a, cos a). Y is
        /// subtracted because screen Y grows downward. The start point is pushed offset units
        /// behind the origin, which gives the hand a tail. Example: a = 0 runs from (Ox, Oy+offset)
        /// straight up to (Ox, Oy+offset-length).
        /// </summary>
        protected virtual PointF[] CalcArrow(float angle, float length, float offset) {
            SizeF normal = new SizeF((float)Math.Cos(Math.PI / 2 - angle), (float)Math.Sin(Math.PI / 2 - angle));
            PointF[] points = new PointF[2];
            points[0].X = ClockOrigin.X - offset * normal.Width;
            points[0].Y = ClockOrigin.Y + offset * normal.Height;
            points[1].X = points[0].X + length * normal.Width;
            points[1].Y = points[0].Y - length * normal.Height;
            return points;
        }
        /// <summary>
        /// Maps 60 units to a full turn, so 15 seconds or minutes gives pi/2, pointing at 3
        /// o'clock.
        /// </summary>
        protected virtual float CalcAngle(float val) {
            return val * 2.0f * (float)Math.PI / 60.0f;
        }
        /// <summary>
        /// Maps 12 units to a full turn, so hour 3 gives pi/2.
        /// </summary>
        protected virtual float CalcHourAngle(float val) {
            return val * 2.0f * (float)Math.PI / 12.0f;
        }
        /// <summary>
        /// Spreads the 6 degrees of one minute over 60 seconds, so 30 seconds advances the minute
        /// hand by 3 degrees and it moves smoothly.
        /// </summary>
        protected virtual float CalcAngleOffset(float val) {
            return val * 6.0f * (float)Math.PI / 180.0f / 60.0f;
        }
        /// <summary>
        /// Spreads the 30 degrees of one hour over 60 minutes, so at 30 minutes the hour hand is 15
        /// degrees past the hour mark.
        /// </summary>
        protected virtual float CalcHourAngleOffset(float val) {
            return val * 30.0f * (float)Math.PI / 180.0f / 60.0f;
        }
        /// <summary>
        /// Skinned clocks scale the hand to the face radius, so a 100-pixel-wide face gives 40.
        /// Other styles use a fixed length multiplied by the skin DPI factor. The minute and hour
        /// hands below follow the same rule with shorter fractions.
        /// </summary>
        protected virtual float SecArrowLength {
            get {
                if(ViewInfo.LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return (((float)ClockBounds.Width) / 2.0f) * 0.8f;
                else
                    return 55.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor;
            }
        }
        protected virtual float MinArrowLength {
            get {
                if(ViewInfo.LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return (((float)ClockBounds.Width) / 2.0f) * 0.7f;
                else
                    return 48.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor;
            }
        }
        protected virtual float HourArrowLength {
            get {
                if(ViewInfo.LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                    return (((float)ClockBounds.Width) / 2.0f) * 0.55f;
                else
                    return 35.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor;
            }
        }
        protected virtual PointF[] CalcSecArrow(DateTime dt) {
            float angle = CalcAngle(dt.Second);
            // The second hand gets a longer tail (8) than the minute and hour hands (2).
            return CalcArrow(angle, SecArrowLength, 8.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor);
        }
        protected virtual PointF[] CalcMinArrow(DateTime dt) {
            float angle = CalcAngle(dt.Minute);
            angle += CalcAngleOffset(dt.Second);
            return CalcArrow(angle, MinArrowLength, 2.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor);
        }
        protected virtual PointF[] CalcHourArrow(DateTime dt) {
            // Folds 24-hour time onto the dial; 15:30 gives hour 3, so the angle is pi/2 plus
            // pi/12.
            int hour = dt.Hour % 12;
            float althour = CalcHourAngle(hour);
            althour += CalcHourAngleOffset(dt.Minute);
            return CalcArrow(althour, HourArrowLength, 2.0f * CYMENEX.Skins.CommonSkins.GetSkin(ViewInfo.LookAndFeel).DpiScaleFactor);
        }
        protected internal virtual void CalcClockPoints() {
            // Integer division means an odd-sized clock has its origin rounded toward the
            // top-left.
            ClockOrigin = new PointF(ClockBounds.X + ClockBounds.Width / 2, ClockBounds.Y + ClockBounds.Height / 2);
            SecArrow = CalcSecArrow(DateTime);
            MinArrow = CalcMinArrow(DateTime);
            HourArrow = CalcHourArrow(DateTime);
        }
        protected virtual int GetClockWidth() {
            var e = GetClockFaceInfo();
            // Returns 0 when the active skin has no clock face image.
            if(e.Element == null || e.Element.Image == null)
                return 0;
            return e.Element.Image.Image.Width;
        }
        /// <summary>
        /// Keeps the current ClockBounds size and only recomputes its location, horizontally
        /// centered in ContentBounds. The size must already have been set by CalcBestSizeCore.
        /// </summary>
        protected virtual Rectangle CalcClockBounds() {
            int y;
            if(Calendar is CYMENEX.XtraEditors.Popup.PopupCalendarControl || ViewInfo == null || ViewInfo.ActualRowCount == 0) {
                y = ContentBounds.Y;
                // When CalendarDateEditing is set, the clock is centered vertically in the content
                // instead of sitting at its top.
                if(Calendar.CalendarDateEditing)
                    y += (ContentBounds.Height - ClockBounds.Height) / 2;
            }
            else {
                // Places the clock above the time editor with Clock2TimeIndent between them. This
                // relies on TimeEditSize from CalcBestSizeCore.
                y = CalcTimeEditTop() - Clock2TimeIndent - ClockBounds.Height;
            }
            return new Rectangle(ContentBounds.X + (ContentBounds.Width - ClockBounds.Width) / 2, y,
                ClockBounds.Width, ClockBounds.Height);
        }
        public override void UpdateContent() { }
        public virtual bool ShowTime { get { return Calendar.CalendarTimeEditing == DefaultBoolean.True; } }
        protected virtual int Clock2TimeIndent { get { return ViewInfo.ScaleInteger(8); } }
        public Size TimeEditSize { get; protected set; }
        /// <summary>
        /// Besides returning the size, this stores the clock size and TimeEditSize that the later
        /// layout reuses. Example: clock 120x120, editor 100x20, indent 8 gives 120x148.
        /// </summary>
        protected override Size CalcBestSizeCore() {
            if(!ShowTime)
                return Size.Empty;
            ClockBounds = new Rectangle(ClockBounds.Location, CalcClockSize());
            TimeEditSize = CalcTimeSize();
            return new Size(Math.Max(ClockBounds.Width, TimeEditSize.Width), ClockBounds.Height + TimeEditSize.Height + Clock2TimeIndent);
        }
        protected CalendarControl DateEditCalendar { get { return (CalendarControl)Calendar; } }
        protected virtual Size CalcTimeSize() {
            var res = new Size(ViewInfo.ScaleInteger(100), DateEditCalendar.TimeEdit.CalcBestSize().Height);
            // Any value above -1, including 0, overrides the scaled default width of 100.
            if(DateEditCalendar.TimeEditWidth > -1)
                res.Width = DateEditCalendar.TimeEditWidth;
            return res;
        }
        public bool ShowClock {
            get {
                return Calendar.CalendarTimeEditing == DefaultBoolean.True;
            }
        }
        protected virtual Size CalcClockSize() {
            if(!ShowClock)
                return Size.Empty;
            var info = GetClockFaceInfo();
            if(info.Element == null || info.Element.Image == null)
                return Size.Empty;
            // The face image size is read while the object returned by Create is in scope, with
            // the horizontal DPI factor passed in, or null when ScaleDPI is null.
            using(var element = CYMENEX.Skins.SafeForcedSkinElementDpiChange.Create(info.Element, Calendar.ScaleDPI?.ScaleFactorHorz, false)) {
                return info.Element.Image.Image.Size;
            }
        }
        /// <summary>
        /// Order matters: the clock origin and hand lengths depend on ClockBounds, and the editor
        /// top depends on ClockBounds in some cases.
        /// </summary>
        public override void CalcViewInfo(Rectangle bounds) {
            base.CalcViewInfo(bounds);
            if(!ShowClock)
                return;
            ClockBounds = CalcClockBounds();
            CalcClockPoints();
            UpdateTimeEditProperties();
        }
        protected virtual void UpdateTimeEditProperties() {
            if(!ShowTime)
                return;
            // The flag is held while the child control is added and resized, and the finally block
            // clears it even if that throws.
            ViewInfo.LockCalcBestSize = true;
            try {
                // Checking Contains keeps the editor from being added twice on repeated layout
                // passes.
                if(!DateEditCalendar.Controls.Contains(DateEditCalendar.TimeEdit))
                    DateEditCalendar.Controls.Add(DateEditCalendar.TimeEdit);
                DateEditCalendar.TimeEdit.Bounds = CalcTimeEditBounds();
                DateEditCalendar.TimeEdit.ReadOnly = Calendar.ReadOnly;
            }
            finally {
                ViewInfo.LockCalcBestSize = false;
            }
        }
        protected virtual Rectangle CalcTimeEditBounds() {
            return new Rectangle(ContentBounds.X + (ContentBounds.Width - TimeEditSize.Width) / 2, CalcTimeEditTop(),
                TimeEditSize.Width, TimeEditSize.Height);
        }
        /// <summary>
        /// In a popup with one row, the editor is centered in the footer; in other popups it sits
        /// below the clock.
        /// </summary>
        protected int CalcTimeEditTop() {
            if(Calendar is CYMENEX.XtraEditors.Popup.PopupCalendarControl) {
                if(ViewInfo.ActualRowCount == 1)
                    return ViewInfo.Footer.ContentBounds.Y + (ViewInfo.Footer.ContentBounds.Height - TimeEditSize.Height) / 2;
                else
                    return ClockBounds.Bottom + Clock2TimeIndent;
            }
            if(ViewInfo.ActualRowCount > 1) {
                // Centers the whole clock, indent and editor block in CalendarsContentBounds and
                // returns the editor top. Example: height 200, clock 120, indent 8, editor 20
                // gives Y+154, so the block spans Y+26 to Y+174.
                return ViewInfo.CalendarsContentBounds.Y + (ViewInfo.CalendarsContentBounds.Height + CalcClockSize().Height - TimeEditSize.Height + Clock2TimeIndent) / 2;
            }
            else if(ViewInfo.ActualRowCount == 1) {
                // The editor is bottom-aligned first. If the clock above it would rise past the
                // top of ContentRect, the block is centered in ContentRect instead.
                int y = ViewInfo.CalendarsContentBounds.Bottom - TimeEditSize.Height;
                int height = CalcClockSize().Height;
                if(y - Clock2TimeIndent - height < ViewInfo.ContentRect.Y) {
                    int delta = (ViewInfo.ContentRect.Height - height - Clock2TimeIndent - TimeEditSize.Height) / 2;
                    return ViewInfo.ContentRect.Bottom - delta - TimeEditSize.Height;
                }
                else
                    return y;
            }
            else return ClockBounds.Bottom + Clock2TimeIndent;
        }
        /// <summary>
        /// Recomputes only the hand endpoints and leaves bounds and the time editor untouched.
        /// </summary>
        protected internal virtual void UpdateClock() {
            CalcClockPoints();
        }
    }
    public class VistaCalendarViewInfo : CalendarViewInfo {
        public VistaCalendarViewInfo(CalendarControlBase owner) : base(owner) { }
        protected override CalendarHeaderViewInfoBase CreateHeaderInfo() {
            return new VistaCalendarHeaderViewInfo(this);
        }
        protected override CalendarFooterViewInfoBase CreateFooterInfo() {
            return new VistaCalendarFooterViewInfo(this);
        }
        /// <summary>
        /// Padding values 7, 2, 7, 2, each scaled for the current DPI.
        /// </summary>
        protected internal override CYMENEX.Skins.SkinPaddingEdges GetCellPaddingCore() {
            return new CYMENEX.Skins.SkinPaddingEdges(ScaleInteger(7), ScaleInteger(2), ScaleInteger(7), ScaleInteger(2));
        }
        protected override CalendarPaintStyle CreatePaintStyle() {
            // The skin paint style is used only when the active look-and-feel style is Skin.
            if(LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin) {
                return new VistaCalendarPaintStyleSkin(this);
            }
            return new VistaCalendarPaintStyle(this);
        }
        public VistaCalendarHeaderViewInfo Header { get { return (VistaCalendarHeaderViewInfo)base.Header; } }
        protected override void UpdateContentAnimationParams() {
            // Animations other than SwitchInOut use the base behaviour, with the next state
            // copying the current opacity.
            if(SwitchType != SwitchStateType.SwitchInOut) {
                base.UpdateContentAnimationParams();
                NextOpacity = Opacity;
                return;
            }
            // The first half of the progress fades the current state out and the second half fades
            // the next one in. At 0.25, Opacity is 0.5 and NextOpacity is 0; at 0.75, Opacity is 0
            // and NextOpacity is 0.5. The bounds are interpolated by the same factors.
            float currentOpacity = Math.Min(1f, AnimatedContentProgress / 0.5f);
            float nextOpacity = Math.Max(0f, (AnimatedContentProgress - 0.5f) / 0.5f);
            Opacity = 1f - currentOpacity;
            NextOpacity = nextOpacity;
            CurrStateBounds = GetCurrentRectangle(BeginStateBounds, EndStateBounds, currentOpacity);
            NextStateCurrBounds = GetCurrentRectangle(NextStateBeginBounds, NextStateEndBounds, nextOpacity);
            // The header runs its own animation update after the body values are set.
            if(Header != null) {
                Header.UpdateContentAnimationParams();
            }
        }
    }
    /// <summary>
    /// The setters are internal, so handlers can read the cell and context item but cannot replace
    /// them.
    /// </summary>
    public class CalendarContextButtonCustomizeEventArgs : EventArgs {
        public CalendarCellStyle Cell { get; internal set; }
        public ContextItem Item { get; internal set; }
    }
}
