/*
 * Lays out and hit-tests a calendar header: a month caption between two navigation buttons on the
 * left, and a year caption between two more on the right. Measuring comes first: CalcBestSizeCore
 * stores the caption and button sizes, and CalcViewInfo then places everything inside
 * ContentBounds, shrinking the captions when the header is narrower than its best size. The four
 * buttons are created on first read and hooked to the control handler's click methods, and Clear
 * unhooks them again. CalcHitInfo and the two caption appearance properties use the pressed and
 * hover state held by the owning view info.
 */
using System;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using System.Drawing;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Controls {
    public class CalendarHeaderViewInfo : CalendarHeaderViewInfoBase {
        /// <summary>
        /// Backing fields for the button properties below; each stays null until its property is
        /// first read.
        /// </summary>
        CalendarNavigationButtonViewInfo monthDecreaseButton, monthIncreaseButton, yearDecreaseButton, yearIncreaseButton;
        /// <summary>
        /// All four per-button flags start true; subclasses clear single flags in their
        /// constructors to leave a button out of hit testing, skinning and best-size measuring.
        /// </summary>
        public CalendarHeaderViewInfo(CalendarViewInfoBase viewInfo) : base(viewInfo) {
            this.ShowMonthIncreaseButton = true;
            this.ShowMonthDecreaseButton = true;
            this.ShowYearIncreaseButton = true;
            this.ShowYearDecreaseButton = true;
        }
        public string MonthCaption { get; private set; }
        public string YearCaption { get; private set; }
        public Size MonthTextSize { get; protected set; }
        public Size YearTextSize{get; private set;}
        public Rectangle MonthCaptionBounds { get; protected set; }
        public Rectangle YearCaptionBounds { get; private set; }
        public Rectangle MonthCaptionContentBounds { get; private set; }
        public Rectangle YearCaptionContentBounds { get; private set; }
        /// <summary>
        /// Pressed state takes precedence over hover, so a caption that is both pressed and hovered
        /// gets the pressed appearance; otherwise the normal header appearance is returned.
        /// </summary>
        public AppearanceObject MonthCaptionAppearance {
            get {
                if(this.ViewInfo.PressedInfo.HitTest == CalendarHitInfoType.EditMonth)
                    return this.ViewInfo.PaintStyle.PressedHeaderAppearance;
                if(this.ViewInfo.HoverInfo.HitTest == CalendarHitInfoType.EditMonth)
                    return ViewInfo.PaintStyle.HighlightHeaderAppearance;
                return ViewInfo.PaintStyle.HeaderAppearance;
            }
        }
        /// <summary>
        /// Same precedence as MonthCaptionAppearance, keyed on EditYear instead of EditMonth.
        /// </summary>
        public AppearanceObject YearCaptionAppearance {
            get {
                if(this.ViewInfo.PressedInfo.HitTest == CalendarHitInfoType.EditYear)
                    return this.ViewInfo.PaintStyle.PressedHeaderAppearance;
                if(this.ViewInfo.HoverInfo.HitTest == CalendarHitInfoType.EditYear)
                    return ViewInfo.PaintStyle.HighlightHeaderAppearance;
                return ViewInfo.PaintStyle.HeaderAppearance;
            }
        }
        /// <summary>
        /// Returns true only when the hit object is one of the four navigation buttons, after
        /// passing that button and its hit type to CheckButtonState; captions and any other object
        /// give false.
        /// </summary>
        protected internal override bool UpdateVisualInfo(CalendarHitInfo info) {
            if(info.HitObject == this.MonthDecreaseButton) {
                CheckButtonState(CalendarHitInfoType.DecMonth, this.MonthDecreaseButton);
            }
            else if(info.HitObject == this.MonthIncreaseButton) {
                CheckButtonState(CalendarHitInfoType.IncMonth, this.MonthIncreaseButton);
            }
            else if(info.HitObject == this.YearDecreaseButton) {
                CheckButtonState(CalendarHitInfoType.DecYear, this.YearDecreaseButton);
            }
            else if(info.HitObject == this.YearIncreaseButton) {
                CheckButtonState(CalendarHitInfoType.IncYear, this.YearIncreaseButton);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// The cast here and in Handler is unchecked, so the header must belong to a
        /// CalendarControl whose Handler is a CalendarControlHandler; otherwise an
        /// InvalidCastException is thrown.
        /// </summary>
        protected CalendarControl DateEditCalendar {
            get { return (CalendarControl)this.Calendar; }
        }
        protected CalendarControlHandler Handler {
            get { return (CalendarControlHandler)this.DateEditCalendar.Handler; }
        }
        /// <summary>
        /// Removes the same handler methods that the button getters added, so a cleared header
        /// stops forwarding button clicks to the control.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            this.MonthDecreaseButton.Click -= new EventHandler(this.Handler.OnMonthDecreaseButtonClick);
            this.MonthIncreaseButton.Click -= new EventHandler(this.Handler.OnMonthIncreaseButtonClick);
            this.YearDecreaseButton.Click -= new EventHandler(this.Handler.OnYearDecreaseButtonClick);
            this.YearIncreaseButton.Click -= new EventHandler(this.Handler.OnYearIncreaseButtonClick);
        }
        /// <summary>
        /// Created on first read through ViewInfo.CreateNavigationButton, and its Click is hooked
        /// exactly once, because later reads find the field already set. The other three button
        /// properties follow the same pattern: both decrease buttons use Left and both increase
        /// buttons use Right.
        /// </summary>
        public CalendarNavigationButtonViewInfo MonthDecreaseButton {
            get {
                if(this.monthDecreaseButton == null) {
                    this.monthDecreaseButton = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Left);
                    this.MonthDecreaseButton.Click += new EventHandler(this.Handler.OnMonthDecreaseButtonClick);
                }
                return this.monthDecreaseButton;
            }
        }
        public CalendarNavigationButtonViewInfo MonthIncreaseButton {
            get {
                if(this.monthIncreaseButton == null) {
                    this.monthIncreaseButton = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Right);
                    this.MonthIncreaseButton.Click += new EventHandler(this.Handler.OnMonthIncreaseButtonClick);
                }
                return this.monthIncreaseButton;
            }
        }
        public CalendarNavigationButtonViewInfo YearDecreaseButton {
            get {
                if(this.yearDecreaseButton == null) {
                    this.yearDecreaseButton = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Left);
                    this.YearDecreaseButton.Click += new EventHandler(this.Handler.OnYearDecreaseButtonClick);
                }
                return this.yearDecreaseButton;
            }
        }
        public CalendarNavigationButtonViewInfo YearIncreaseButton {
            get {
                if(this.yearIncreaseButton == null) {
                    this.yearIncreaseButton = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Right);
                    this.YearIncreaseButton.Click += new EventHandler(this.Handler.OnYearIncreaseButtonClick);
                }
                return this.yearIncreaseButton;
            }
        }
        /// <summary>
        /// These per-button switches are separate from ShowMonthNavigationButtons and
        /// ShowYearNavigationButtons. A button is hit-tested only when its group switch and its own
        /// switch are both true.
        /// </summary>
        protected internal virtual bool ShowMonthIncreaseButton { get; set; }
        protected internal virtual bool ShowMonthDecreaseButton { get; set; }
        protected internal virtual bool ShowYearIncreaseButton { get; set; }
        protected internal virtual bool ShowYearDecreaseButton { get; set; }
        /// <summary>
        /// A ReadOnly header reports nothing and does not even set Header. Buttons are tested
        /// before captions, so a point inside both a button and a caption resolves to the button.
        /// ContainsSet gets each area's bounds together with the hit type to record, and the first
        /// match sets HitObject and stops. A month-caption hit sets HitObject to the header itself,
        /// while a year-caption hit sets no HitObject.
        /// </summary>
        public override void CalcHitInfo(CalendarHitInfo hitInfo) {
            if(ReadOnly) return;
            hitInfo.Header = this;
            if(ShowMonthNavigationButtons && ShowMonthDecreaseButton && hitInfo.ContainsSet(MonthDecreaseButton.Bounds, CalendarHitInfoType.DecMonth)) {
                hitInfo.HitObject = MonthDecreaseButton;
                return;
            }
            if(ShowMonthNavigationButtons && ShowMonthIncreaseButton && hitInfo.ContainsSet(MonthIncreaseButton.Bounds, CalendarHitInfoType.IncMonth)) {
                hitInfo.HitObject = MonthIncreaseButton;
                return;
            }
            if(ShowYearNavigationButtons && ShowYearDecreaseButton && hitInfo.ContainsSet(YearDecreaseButton.Bounds, CalendarHitInfoType.DecYear)) {
                hitInfo.HitObject = YearDecreaseButton;
                return;
            }
            if(ShowYearNavigationButtons && ShowYearIncreaseButton && hitInfo.ContainsSet(YearIncreaseButton.Bounds, CalendarHitInfoType.IncYear)) {
                hitInfo.HitObject = YearIncreaseButton;
                return;
            }
            if(hitInfo.ContainsSet(MonthCaptionBounds, CalendarHitInfoType.EditMonth)) {
                hitInfo.HitObject = this;
                return;
            }
            hitInfo.ContainsSet(YearCaptionBounds, CalendarHitInfoType.EditYear);
        }
        /// <summary>
        /// The year caption is refreshed only when ShowYearCaption is true. When it is false,
        /// YearCaption keeps its previous value, which is null if it was never set.
        /// </summary>
        public override void UpdateContent() {
            MonthCaption = GetMonthCaption();
            if(ShowYearCaption)
                YearCaption = GetYearCaption();
        }
        public virtual bool ShowYearCaption { get { return true; } }
        protected virtual DateTime DateTime { get { return ViewInfo.DateTime; } }
        /// <summary>
        /// Hook for subclasses that show a month other than the view's date; here it returns that
        /// same date.
        /// </summary>
        protected virtual DateTime GetSelectedMonthDateTime() {
            return DateTime;
        }
        /// <summary>
        /// Formats the year with "yyyy" and the calendar's DateFormat, reading DateTime directly
        /// rather than GetSelectedMonthDateTime.
        /// </summary>
        protected virtual string GetYearCaption() {
            return DateTime.ToString("yyyy", ViewInfo.Calendar.DateFormat);
        }
        /// <summary>
        /// Formats the full month name ("MMMM") with the calendar's DateFormat, then passes it
        /// through GetTextCase with the CaseMonthNames setting.
        /// </summary>
        protected virtual string GetMonthCaption() {
            DateTime dateTime = GetSelectedMonthDateTime();
            return ViewInfo.GetTextCase(dateTime.ToString("MMMM", ViewInfo.Calendar.DateFormat), Calendar.CaseMonthNames);
        }
        /// <summary>
        /// Any value other than DefaultBoolean.False, Default included, shows the month buttons;
        /// the year property below uses the same rule.
        /// </summary>
        protected internal override bool ShowMonthNavigationButtons {
            get { return Calendar.ShowMonthNavigationButtons != DefaultBoolean.False; }
        }
        protected internal override bool ShowYearNavigationButtons {
            get { return Calendar.ShowYearNavigationButtons != DefaultBoolean.False; }
        }
        protected internal override CalendarNavigationButtonViewInfo GetMonthDecreaseButton() {
            return MonthDecreaseButton;
        }
        protected internal override CalendarNavigationButtonViewInfo GetMonthIncreaseButton() {
            return MonthIncreaseButton;
        }
        protected internal override CalendarNavigationButtonViewInfo GetYearDecreaseButton() {
            return YearDecreaseButton;
        }
        protected internal override CalendarNavigationButtonViewInfo GetYearIncreaseButton() {
            return YearIncreaseButton;
        }
        /// <summary>
        /// Override point for the month text size; the base takes the shared measurement from
        /// ViewInfo.
        /// </summary>
        protected virtual Size CalcMonthTextSize() {
            return ViewInfo.MonthTextSize;
        }
        /// <summary>
        /// Keeps each caption's and button's previous Location and replaces only its Size, because
        /// CalcViewInfo assigns positions later. UpdateSkinInfo runs before the buttons'
        /// CalcBestSize calls, so each button is measured with the skin element already set for the
        /// current style. The content size uses MonthIncreaseButton's size for all four buttons and
        /// is then grown to the outer size by CalcSizeFromContentSize.
        /// </summary>
        protected override Size CalcBestSizeCore() {
            MonthTextSize = CalcMonthTextSize();
            this.YearTextSize = ViewInfo.YearTextSize;
            MonthCaptionBounds = new Rectangle(MonthCaptionBounds.Location, CalcCaptionSize(MonthTextSize));
            YearCaptionBounds = new Rectangle(YearCaptionBounds.Location, CalcCaptionSize(YearTextSize));
            UpdateSkinInfo();
            MonthIncreaseButton.Bounds = new Rectangle(MonthIncreaseButton.Bounds.Location, ViewInfo.NavigationButtonSize);
            MonthDecreaseButton.Bounds = new Rectangle(MonthDecreaseButton.Bounds.Location, ViewInfo.NavigationButtonSize);
            YearIncreaseButton.Bounds = new Rectangle(YearIncreaseButton.Bounds.Location, ViewInfo.NavigationButtonSize);
            YearDecreaseButton.Bounds = new Rectangle(YearDecreaseButton.Bounds.Location, ViewInfo.NavigationButtonSize);
            if(ShowMonthIncreaseButton) MonthIncreaseButton.CalcBestSize();
            if(ShowMonthDecreaseButton) MonthDecreaseButton.CalcBestSize();
            if(ShowYearIncreaseButton) YearIncreaseButton.CalcBestSize();
            if(ShowYearDecreaseButton) YearDecreaseButton.CalcBestSize();
            Size contentSize = CalcContentBestSize(MonthCaptionBounds.Size, YearCaptionBounds.Size, MonthIncreaseButton.Bounds.Size);
            Size size = CalcSizeFromContentSize(contentSize);
            return size;
        }
        /// <summary>
        /// The increase arrow reuses the navigation-button skin element, flipped with
        /// RotateNoneFlipY.
        /// </summary>
        protected virtual void InitializeMonthIncreaseSkinElement() {
            this.MonthIncreaseButton.SkinElement = EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarNavigationButton];
            this.MonthIncreaseButton.SkinElementRotateFlip = System.Drawing.RotateFlipType.RotateNoneFlipY;
        }
        protected virtual void InitializeMonthDecreaseSkinElement() {
            this.MonthDecreaseButton.SkinElement = EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarNavigationButton];
        }
        /// <summary>
        /// Under a skin style, each shown button gets the calendar navigation-button element, and
        /// the increase buttons are flipped. Under any other style, the shown buttons' elements are
        /// set to null. A button whose Show flag is false keeps whatever element it already had.
        /// </summary>
        protected virtual void UpdateSkinInfo() {
            if(ViewInfo.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) {
                if(ShowMonthIncreaseButton) {
                    InitializeMonthIncreaseSkinElement();
                }
                if(ShowMonthDecreaseButton) {
                    InitializeMonthDecreaseSkinElement();
                }
                if(ShowYearIncreaseButton) {
                    YearIncreaseButton.SkinElement = EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarNavigationButton];
                    YearIncreaseButton.SkinElementRotateFlip = System.Drawing.RotateFlipType.RotateNoneFlipY;
                }
                if(ShowYearDecreaseButton) {
                    YearDecreaseButton.SkinElement = EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarNavigationButton];
                }
            }
            else {
                if(ShowMonthIncreaseButton) {
                    MonthIncreaseButton.SkinElement = null;
                }
                if(ShowMonthDecreaseButton) {
                    MonthDecreaseButton.SkinElement = null;
                }
                if(ShowYearDecreaseButton) {
                    YearDecreaseButton.SkinElement = null;
                }
                if(ShowYearIncreaseButton) {
                    YearIncreaseButton.SkinElement = null;
                }
            }
        }
        /// <summary>
        /// base.CalcViewInfo runs first, and the steps after it read Bounds and ContentBounds.
        /// UpdateItemsSize must shrink the captions before positions are computed, because the
        /// month increase button and the year buttons are placed from caption widths. The year
        /// buttons and year caption are positioned only when shown; otherwise their bounds keep
        /// earlier values.
        /// </summary>
        public override void CalcViewInfo(Rectangle bounds) {
            base.CalcViewInfo(bounds);
            UpdateItemsSize();
            MonthDecreaseButton.CalcViewInfo(CalcMonthDecreaseButtonBounds());
            MonthIncreaseButton.CalcViewInfo(CalcMonthIncreaseButtonBounds());
            MonthCaptionBounds = CalcMonthCaptionBounds();
            MonthCaptionContentBounds = CalcMonthCaptionContentBounds(MonthCaptionBounds);
            if(ShowYearNavigationButtons) {
                YearDecreaseButton.CalcViewInfo(CalcYearDecreaseButtonBounds());
                YearIncreaseButton.CalcViewInfo(CalcYearIncreaseButtonBounds());
            }
            if(ShowYearCaption) {
                YearCaptionBounds = CalcYearCaptionBounds();
                YearCaptionContentBounds = CalcYearCaptionContentBounds(YearCaptionBounds);
            }
        }
        /// <summary>
        /// Insets the caption by CaptionPadding. For example, bounds (10, 5, 60, 20) with Left 3,
        /// Top 2, Width 6 and Height 4 become (13, 7, 54, 16). Rectangle is a struct, so the
        /// caller's value is left unchanged.
        /// </summary>
        protected virtual Rectangle CalcYearCaptionContentBounds(Rectangle bounds) {
            SkinPaddingEdges ce = CaptionPadding;
            bounds.X += ce.Left; bounds.Y += ce.Top;
            bounds.Width -= ce.Width;
            bounds.Height -= ce.Height;
            return bounds;
        }
        /// <summary>
        /// Same padding inset as the year version, applied to the month caption.
        /// </summary>
        protected virtual Rectangle CalcMonthCaptionContentBounds(Rectangle bounds) {
            SkinPaddingEdges ce = CaptionPadding;
            bounds.X += ce.Left; bounds.Y += ce.Top;
            bounds.Width -= ce.Width;
            bounds.Height -= ce.Height;
            return bounds;
        }
        /// <summary>
        /// Acts only when the header is not wider than its best size. The overflow is four button
        /// widths, four gaps, ButtonIndent and both captions, minus ContentBounds.Width, and it is
        /// split between the two captions. With buttons 16, gap 0, ButtonIndent 10, month 60, year
        /// 40 and content 150: 64 + 10 + 100 - 150 = 24, so each caption loses 12. Integer halving
        /// drops one pixel when the overflow is odd. The shrunk rectangles sit at (0, 0) until
        /// CalcViewInfo positions them.
        /// </summary>
        protected virtual void UpdateItemsSize() {
            if(Bounds.Width > Size.Width) return;
            int extra = YearIncreaseButton.Bounds.Width * 4 + RealButtonToCaptionIndent * 4 + ButtonIndent + MonthCaptionBounds.Width + YearCaptionBounds.Width - ContentBounds.Width;
            if(extra <= 0) return;
            MonthCaptionBounds = new Rectangle(0, 0, MonthCaptionBounds.Width - extra / 2, MonthCaptionBounds.Height);
            if(ShowYearCaption)
                YearCaptionBounds = new Rectangle(0, 0, YearCaptionBounds.Width - extra / 2, YearCaptionBounds.Height);
        }
        /// <summary>
        /// The year group is right-aligned. The caption sits one button width and one gap left of
        /// ContentBounds.Right, centred vertically: with Right 300, button 16, gap 0 and caption
        /// 40, X = 244.
        /// </summary>
        protected virtual Rectangle CalcYearCaptionBounds() {
            return new Rectangle(ContentBounds.Right - YearIncreaseButton.Bounds.Width - RealButtonToCaptionIndent - YearCaptionBounds.Width,
                ContentBounds.Y + (ContentBounds.Height - YearCaptionBounds.Height) / 2,
                YearCaptionBounds.Width,
                YearCaptionBounds.Height);
        }
        protected virtual Rectangle CalcYearIncreaseButtonBounds() {
            return new Rectangle(ContentBounds.Right - YearIncreaseButton.Bounds.Width,
                ContentBounds.Y + (ContentBounds.Height - YearIncreaseButton.Bounds.Height) / 2,
                YearIncreaseButton.Bounds.Width,
                YearIncreaseButton.Bounds.Height);
        }
        /// <summary>
        /// The decrease button sits left of the year caption: Right minus two button widths, two
        /// gaps and the caption width. With Right 300, buttons 16, gap 0 and caption 40, X = 228.
        /// </summary>
        protected virtual Rectangle CalcYearDecreaseButtonBounds() {
            return new Rectangle(ContentBounds.Right - YearDecreaseButton.Bounds.Width - RealButtonToCaptionIndent * 2 - YearCaptionBounds.Width - YearDecreaseButton.Bounds.Width,
                ContentBounds.Y + (ContentBounds.Height - YearDecreaseButton.Bounds.Height) / 2,
                YearDecreaseButton.Bounds.Width,
                YearDecreaseButton.Bounds.Height);
        }
        /// <summary>
        /// When the header is narrower than its best size, the remaining content width is spread
        /// over the four button-to-caption gaps, clamped at 0. For example, content 190, buttons
        /// 16, captions 60 and 40, and ButtonIndent 10 give (190 - 64 - 100 - 10) / 4 = 4.
        /// Otherwise the fixed ButtonToCaptionIndent is used.
        /// </summary>
        protected virtual int RealButtonToCaptionIndent {
            get {
                if(Bounds.Width < Size.Width)
                    return Math.Max(0, (ContentBounds.Width - MonthDecreaseButton.Bounds.Width * 4 - MonthCaptionBounds.Width - YearCaptionBounds.Width - ButtonIndent) / 4);
                return ButtonToCaptionIndent;
            }
        }
        /// <summary>
        /// The month group is left-aligned: the caption follows the decrease button and one gap,
        /// centred vertically.
        /// </summary>
        protected virtual Rectangle CalcMonthCaptionBounds() {
            return new Rectangle(ContentBounds.X + MonthDecreaseButton.Bounds.Width + RealButtonToCaptionIndent,
                ContentBounds.Y + (ContentBounds.Height - MonthCaptionBounds.Height) / 2,
                MonthCaptionBounds.Width,
                MonthCaptionBounds.Height);
        }
        /// <summary>
        /// Placed after the caption at X + button + two gaps + caption width, using the decrease
        /// button's width for the offset. With X 0, button 16, gap 4 and caption 60, X = 84.
        /// </summary>
        protected virtual Rectangle CalcMonthIncreaseButtonBounds() {
            return new Rectangle(ContentBounds.X + MonthDecreaseButton.Bounds.Width + RealButtonToCaptionIndent * 2 + MonthCaptionBounds.Width,
                ContentBounds.Y + (ContentBounds.Height - MonthIncreaseButton.Bounds.Height) / 2,
                MonthIncreaseButton.Bounds.Width,
                MonthIncreaseButton.Bounds.Height);
        }
        protected virtual Rectangle CalcMonthDecreaseButtonBounds() {
            return new Rectangle(ContentBounds.X,
                ContentBounds.Y + (ContentBounds.Height - MonthDecreaseButton.Bounds.Height) / 2,
                MonthDecreaseButton.Bounds.Width,
                MonthDecreaseButton.Bounds.Height);
        }
        protected virtual int ButtonToCaptionIndent { get { return 0; } }
        protected virtual int CaptionIndent {
            get { return ViewInfo.ScaleInteger(10); }
        }
        /// <summary>
        /// Each group counts as its caption plus two buttons plus two gaps, with CaptionIndent
        /// between the groups; height is the tallest of the captions and buttons. For month 60,
        /// year 40, buttons 16, gap 0 and CaptionIndent 10: 92 + 72 + 10 = 174.
        /// </summary>
        protected virtual Size CalcContentBestSize(Size monthCaptionSize, Size yearCaptionSize, Size buttonSize) {
            Size res = Size.Empty;
            res.Width = monthCaptionSize.Width + buttonSize.Width * 2 + ButtonToCaptionIndent * 2;
            res.Width += yearCaptionSize.Width + buttonSize.Width * 2 + ButtonToCaptionIndent * 2;
            res.Width += CaptionIndent;
            res.Height = Math.Max(monthCaptionSize.Height, Math.Max(yearCaptionSize.Height, buttonSize.Height));
            return res;
        }
        protected virtual Size CalcNavigationButtonSize(CalendarNavigationButtonViewInfo button) {
            return button.CalcBestSize();
        }
    }
}
