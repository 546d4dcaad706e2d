/*
 * Lays out, hit-tests and captions a calendar header: a centered caption button, an optional today
 * button above it, and two pairs of arrows, the outer pair for years and the inner pair for
 * months. Each button is created on first access and wired to a click handler on the calendar's
 * VistaCalendarControlHandler. CalcBestSizeCore measures the buttons and adds their widths into a
 * preferred size. CalcViewInfo then places them in a fixed order, because caption bounds depend on
 * the today button and month arrow bounds depend on the caption and year arrows. CalcHitInfo maps
 * a point to one button, UpdateVisualInfo refreshes that button's state, and the caption opacity
 * follows the content animation.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Controls {
	public class VistaCalendarHeaderViewInfo : CalendarHeaderViewInfo {
		/// <summary>
		/// Each field is filled once by the property of the same name; in month view the pair
		/// ending in 2 steps by year and sits outside the month pair.
		/// </summary>
		CalendarNavigationButtonViewInfo backwardArrow, backwardArrow2;
		CalendarNavigationButtonViewInfo forwardArrow, forwardArrow2;
		CalendarNavigationButtonViewInfo todayButton;
		CalendarNavigationButtonViewInfo captionButton;
		public VistaCalendarHeaderViewInfo(CalendarViewInfoBase viewInfo)
			: base(viewInfo) {
			// All four direction flags start on; CheckArrowButtonsVisibility can later clear one
			// at a range limit, but only when AutoShowScrollButtons is set.
			ShowMonthIncreaseButton = ShowMonthDecreaseButton = true;
			ShowYearIncreaseButton = ShowYearDecreaseButton = true;
		}
		#region animation
		protected internal override void ResetAnimation() {
			base.ResetAnimation();
			// After a reset the caption is fully opaque again, undoing the fade that
			// OnStateChanged starts.
			CaptionButton.Opacity = 1.0f;
		}
		/// <summary>
		/// Checks the buttons in the same order as CalcHitInfo and passes the matching hit type to
		/// CheckButtonState; returns false when the hit object is none of this header's buttons.
		/// </summary>
		protected internal override bool UpdateVisualInfo(CalendarHitInfo info) {
			if(info.HitObject == TodayButton) {
				CheckButtonState(CalendarHitInfoType.CurrentDate, TodayButton);
				return true;
			}
			if(info.HitObject == CaptionButton) {
				CheckButtonState(CalendarHitInfoType.Caption, CaptionButton);
				return true;
			}
			if(info.HitObject == BackwardArrow) {
				CheckButtonState(CalendarHitInfoType.LeftArrow, BackwardArrow);
				return true;
			}
			if(info.HitObject == ForwardArrow) {
				CheckButtonState(CalendarHitInfoType.RightArrow, ForwardArrow);
				return true;
			}
			if(info.HitObject == BackwardArrow2) {
				CheckButtonState(CalendarHitInfoType.LeftArrow2, BackwardArrow2);
				return true;
			}
			if(info.HitObject == ForwardArrow2) {
				CheckButtonState(CalendarHitInfoType.RightArrow2, ForwardArrow2);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Empty override, so no base logic runs before a view switch; only OnStateChanged reacts.
		/// </summary>
		protected internal override void OnStateChanging(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
		}
		protected internal override void OnStateChanged(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
			base.OnStateChanged(prevView, currView);
			// When content can animate, the caption becomes invisible after a view switch, and
			// UpdateContentAnimationParams brings it back.
			if(ViewInfo.CanAnimateContent) CaptionButton.Opacity = 0;
		}
		protected internal override void UpdateContentAnimationParams() {
			// Opacity equals the animation progress, e.g. a progress of 0.5 draws the caption at
			// opacity 0.5.
			CaptionButton.Opacity = ViewInfo.AnimatedContentProgress;
		}
		#endregion
		/// <summary>
		/// The null check makes creation and the click subscription happen once; a later access
		/// returns the same button without subscribing again.
		/// </summary>
		public CalendarNavigationButtonViewInfo BackwardArrow {
			get {
				if(backwardArrow == null) {
					backwardArrow = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Left);
					backwardArrow.Click += new EventHandler(Handler.OnBackwardArrowClick);
				}
				return backwardArrow;
			}
		}
		/// <summary>
		/// Uses the same Left glyph as BackwardArrow; only its click handler and its outer position
		/// differ.
		/// </summary>
		public CalendarNavigationButtonViewInfo BackwardArrow2 {
			get {
				if(backwardArrow2 == null) {
					backwardArrow2 = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Left);
					backwardArrow2.Click += new EventHandler(Handler.OnBackwardArrow2Click);
				}
				return backwardArrow2;
			}
		}
		/// <summary>
		/// Requires the calendar's handler to be a VistaCalendarControlHandler; the cast throws
		/// otherwise, and every button getter uses it on first access.
		/// </summary>
		protected VistaCalendarControlHandler Handler {
			get { return (VistaCalendarControlHandler)DateEditCalendar.Handler; }
		}
		public CalendarNavigationButtonViewInfo ForwardArrow {
			get {
				if(forwardArrow == null) {
					forwardArrow = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Right);
					forwardArrow.Click += new EventHandler(Handler.OnForwardArrowClick);
				}
				return forwardArrow;
			}
		}
		public CalendarNavigationButtonViewInfo ForwardArrow2 {
			get {
				if(forwardArrow2 == null) {
					forwardArrow2 = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Right);
					forwardArrow2.Click += new EventHandler(Handler.OnForwardArrow2Click);
				}
				return forwardArrow2;
			}
		}
		public CalendarNavigationButtonViewInfo TodayButton {
			get {
				if(todayButton == null) {
					todayButton = CreateTodayButton();
					todayButton.Click += new EventHandler(Handler.OnTodayCaptionButtonClick);
				}
				return todayButton;
			}
		}
		/// <summary>
		/// Builds a text button whose caption is today's date from GetTodayCaption.
		/// </summary>
		protected virtual CalendarNavigationButtonViewInfo CreateTodayButton() {
			var res = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Text);
			res.Text = GetTodayCaption();
			return res;
		}
		public CalendarNavigationButtonViewInfo CaptionButton {
			get {
				if(captionButton == null) {
					captionButton = CreateCaptionButton();
					captionButton.Click += new EventHandler(Handler.OnCaptionButtonClick);
				}
				return captionButton;
			}
		}
		protected virtual CalendarNavigationButtonViewInfo CreateCaptionButton() {
			var res = ViewInfo.CreateNavigationButton(this, CalendarNavigationButtonPredefines.Text);
			res.Text = GetCurrentDateCaption();
			return res;
		}
		/// <summary>
		/// Scaled from 20 by ViewInfo.ScaleInteger; CalcContentSize adds it twice, once per side,
		/// when any arrows are shown.
		/// </summary>
		protected virtual int ArrowHorizontalIndent { get { return ViewInfo.ScaleInteger(20); } }
		public override void CalcHitInfo(CalendarHitInfo hitInfo) {
			// A read-only header reports no hit, not even the base one, so no header part can be
			// pressed.
			if(ReadOnly) return;
			base.CalcHitInfo(hitInfo);
			// The first match wins, in this order: today, caption, month arrows, year arrows.
			if(hitInfo.ContainsSet(TodayButton.Bounds, CalendarHitInfoType.CurrentDate)) {
				hitInfo.HitObject = TodayButton;
				return;
			}
			if(hitInfo.ContainsSet(CaptionButton.Bounds, CalendarHitInfoType.Caption)) {
				hitInfo.HitObject = CaptionButton;
				return;
			}
			// Month arrows count only when both the calendar-wide switch and the per-button flag,
			// which CheckArrowButtonsVisibility can clear, are on.
			if(ShowMonthNavigationButtons && ShowMonthDecreaseButton && hitInfo.ContainsSet(BackwardArrow.Bounds, CalendarHitInfoType.LeftArrow)) {
				hitInfo.HitObject = BackwardArrow;
				return;
			}
			if(ShowMonthNavigationButtons && ShowMonthIncreaseButton && hitInfo.ContainsSet(ForwardArrow.Bounds, CalendarHitInfoType.RightArrow)) {
				hitInfo.HitObject = ForwardArrow;
				return;
			}
			// Year arrows are tested only in month view; in the other views GetYearDecreaseButton
			// and GetYearIncreaseButton return the inner pair instead.
			if(ShowYearNavigationButtons && ShowYearDecreaseButton && Calendar.View == DateEditCalendarViewType.MonthInfo && hitInfo.ContainsSet(BackwardArrow2.Bounds, CalendarHitInfoType.LeftArrow2)) {
				hitInfo.HitObject = BackwardArrow2;
				return;
			}
			if(ShowYearNavigationButtons && ShowYearIncreaseButton && Calendar.View == DateEditCalendarViewType.MonthInfo && hitInfo.ContainsSet(ForwardArrow2.Bounds, CalendarHitInfoType.RightArrow2)) {
				hitInfo.HitObject = ForwardArrow2;
				return;
			}
		}
		public override void UpdateContent() {
			base.UpdateContent();
			// Rebuilds both captions from the current date and view, then reapplies the skin to
			// each text button.
			TodayButton.Text = GetTodayCaption();
			CaptionButton.Text = GetCurrentDateCaption();
			ViewInfo.UpdateSkinNavigationButton(TodayButton);
			ViewInfo.UpdateSkinNavigationButton(CaptionButton);
		}
		public CalendarControl Calendar { get { return (CalendarControl)ViewInfo.Calendar; } }
		protected virtual string GetTodayCaption() {
			try {
				// Formats today with the long date pattern and the calendar's DateFormat.
				return Calendar.GetTodayDate().ToString(Calendar.DateFormat.LongDatePattern, Calendar.DateFormat);
			}
			catch(Exception ex) {
				// Any formatting failure is rethrown as a plain Exception whose message is the
				// original exception's text followed by the pattern that was used.
				throw new Exception(ex + "  " + Calendar.DateFormat.LongDatePattern);
			}
		}
		/// <summary>
		/// Inclusive range check against the dates the format's calendar supports; the year-based
		/// captions use it before they format anything.
		/// </summary>
		protected bool IsLocalizedDateTimeValid(DateTime dt) {
			return dt >= Calendar.DateFormat.Calendar.MinSupportedDateTime && dt <= Calendar.DateFormat.Calendar.MaxSupportedDateTime;
		}
		protected virtual string GetCurrentDateCaption() {
			// A view date before the format calendar's minimum gives an empty caption.
			if(ViewInfo.DateTime < Calendar.DateFormat.Calendar.MinSupportedDateTime) return string.Empty;
			DateTime today, tomorrow;
			// With interval captions the range runs from the first shown calendar to the last,
			// clamped to MinValue and MaxValue; otherwise both ends are the single view date.
			if(UseDateIntervalCaption) {
				today = ViewInfo.Calendars[0].CurrentDate;
				if(today < Calendar.MinValue) today = Calendar.MinValue;
				tomorrow = ViewInfo.Calendars[ViewInfo.Calendars.Count - 1].CurrentDate;
				if(tomorrow > Calendar.MaxValue) tomorrow = Calendar.MaxValue;
			}
			else {
				today = ViewInfo.DateTime;
				tomorrow = ViewInfo.DateTime;
			}
			if(Calendar.View == DateEditCalendarViewType.MonthInfo) {
				string todayCaption = today.ToString(Calendar.DateFormat.YearMonthPattern, Calendar.DateFormat);
				// Equal ends give one month-year text; otherwise the result is both ends joined by
				// " - ", each formatted with YearMonthPattern.
				if(today == tomorrow)
					return todayCaption;
				string tomorrowCaption = tomorrow.ToString(Calendar.DateFormat.YearMonthPattern, Calendar.DateFormat);
				return string.Format("{0} - {1}", todayCaption, tomorrowCaption);
			}
			else if(Calendar.View == DateEditCalendarViewType.YearInfo || Calendar.View == DateEditCalendarViewType.QuarterInfo) {
				// Only the view date is checked here, not the clamped interval ends.
				if(!IsLocalizedDateTimeValid(ViewInfo.DateTime)) return string.Empty;
				return YearsToString(today, tomorrow);
			}
			else if(Calendar.View == DateEditCalendarViewType.YearsInfo) {
				// Decade view: the start rounds down to its decade and the end to the last year of
				// its decade, both clamped to the calendar limits and the start to at least 1;
				// e.g. years 1234 to 1234 give 1230 and 1239.
				int startYear = Math.Max(Calendar.MinValue.Year, Math.Max(1, today.Year / 10 * 10));
				int endYear = Math.Min(Calendar.MaxValue.Year, tomorrow.Year / 10 * 10 + 9);
				DateTime start = new DateTime(startYear, 1, 1);
				DateTime end = new DateTime(endYear, 1, 1);
				if(!IsLocalizedDateTimeValid(start) || !IsLocalizedDateTimeValid(end)) return string.Empty;
				return YearsToString(startYear, endYear);
			}
			else if(Calendar.View == DateEditCalendarViewType.YearsGroupInfo) {
				// Century view: rounds to whole centuries, clamps to the limits, then rounds to
				// decades so the end is a decade's last year; e.g. 1234 gives 1200 to 1299, and a
				// MaxValue year of 1250 gives an end of 1259.
				int startYear = (Math.Max(Calendar.MinValue.Year, Math.Max(1, today.Year / 100 * 100)) / 10) * 10;
				int endYear = (Math.Min(Calendar.MaxValue.Year, tomorrow.Year / 100 * 100 + 99) / 10) * 10 + 9;
				// Years 1 to 99 round to 0 above (Math.Max gives 1, then 1 / 10 * 10 is 0), and
				// DateTime has no year 0, so the start is raised back to 1.
				startYear = Math.Max(1, startYear);
				DateTime start = new DateTime(startYear, 1, 1);
				DateTime end = new DateTime(endYear, 1, 1);
				if(!IsLocalizedDateTimeValid(start) || !IsLocalizedDateTimeValid(end)) return string.Empty;
				return YearsToString(startYear, endYear);
			}
			return string.Empty;
		}
		protected override Size CalcBestSizeCore() {
			// Buttons are measured before CalcContentSize reads their bounds. The arrows keep
			// their location and only take a new size, measured after UpdateSkinInfo has set their
			// skin element.
			CalcTodayCaptionSize();
			CaptionButton.CalcBestSize();
			UpdateSkinInfo();
			BackwardArrow.Bounds = new Rectangle(BackwardArrow.Bounds.Location, CalcBackwardArrowSize());
			ForwardArrow.Bounds = new Rectangle(ForwardArrow.Bounds.Location, CalcForwardArrowSize());
			BackwardArrow2.Bounds = new Rectangle(BackwardArrow2.Bounds.Location, CalcBackwardArrow2Size());
			ForwardArrow2.Bounds = new Rectangle(ForwardArrow2.Bounds.Location, CalcForwardArrow2Size());
			return CalcContentSize(CaptionButton.Bounds.Size,
				TodayButton.Bounds.Size,
				BackwardArrow.Bounds.Size, ForwardArrow.Bounds.Size,
				BackwardArrow2.Bounds.Size, ForwardArrow2.Bounds.Size);
		}
		protected internal virtual bool ShowTodayButton { get { return Calendar.ShowTodayButton; } }
		/// <summary>
		/// A hidden today button gets empty bounds, so it adds no height to the layout and no point
		/// can fall on it.
		/// </summary>
		protected virtual void CalcTodayCaptionSize() {
			if(!ShowTodayButton) {
				TodayButton.Bounds = Rectangle.Empty;
				return;
			}
			TodayButton.CalcBestSize();
		}
		/// <summary>
		/// Width is the wider of caption and today button, plus the arrow widths and two indents;
		/// e.g. caption 120, today 100, four arrows 16 wide and indent 20 give 120 + 32 + 32 + 40 =
		/// 224. Height stacks caption, indent and today button when shown, then grows to the
		/// tallest forward arrow.
		/// </summary>
		protected virtual Size CalcContentSize(Size captionSize, Size todayCaptionSize, Size backArrowSize, Size forwardArrowSize, Size backArrow2Size, Size forwardArrow2Size) {
			Size size = Size.Empty;
			size.Width = Math.Max(captionSize.Width, todayCaptionSize.Width);
			size.Height = captionSize.Height;
			if(ShowTodayButton)
				size.Height += CaptionVerticalIndent + todayCaptionSize.Height;
			if(ShowMonthNavigationButtons) {
				size.Width += backArrowSize.Width + forwardArrowSize.Width;
				size.Height = Math.Max(size.Height, forwardArrowSize.Height);
			}
			if(ShowYearNavigationButtons) {
				size.Width += backArrow2Size.Width + forwardArrow2Size.Width;
				size.Height = Math.Max(size.Height, forwardArrow2Size.Height);
			}
			if(ShowYearNavigationButtons || ShowMonthNavigationButtons) size.Width += ArrowHorizontalIndent * 2;
			return size;
		}
		/// <summary>
		/// The today button is placed only when shown, so a hidden one keeps the empty bounds set
		/// during measuring. Year arrows are placed before month arrows, which are positioned
		/// against them, and the direction flags are refreshed last from the new dates.
		/// </summary>
		public override void CalcViewInfo(Rectangle bounds) {
			base.CalcViewInfo(bounds);
			if(ShowTodayButton)
				TodayButton.CalcViewInfo(CalcTodayCaptionBounds());
			CaptionButton.CalcViewInfo(CalcCaptionBounds());
			UpdateSkinInfo();
			BackwardArrow2.CalcViewInfo(CalcBackwardArrow2Bounds());
			ForwardArrow2.CalcViewInfo(CalcForwardArrow2Bounds());
			BackwardArrow.CalcViewInfo(CalcBackwardArrowBounds());
			ForwardArrow.CalcViewInfo(CalcForwardArrowBounds());
			CheckArrowButtonsVisibility();
		}
		protected virtual void CheckArrowButtonsVisibility() {
			// Leaves the flags unchanged unless automatic scroll buttons are on and at least one
			// calendar exists, which the index lookups below need.
			if(ViewInfo == null || !ViewInfo.AutoShowScrollButtons || ViewInfo.Calendars == null || ViewInfo.Calendars.Count == 0) return;
			ShowMonthDecreaseButton = ShouldShowMonthNavigationButton(true);
			ShowMonthIncreaseButton = ShouldShowMonthNavigationButton(false);
			ShowYearDecreaseButton = ShouldShowYearNavigationButton(true);
			ShowYearIncreaseButton = ShouldShowYearNavigationButton(false);
		}
		protected bool IsRightToLeft { get { return WindowsFormsSettings.GetIsRightToLeft(Calendar); } }
		/// <summary>
		/// The left-side button takes the increase check in right-to-left layout and the decrease
		/// check otherwise; the right-side button takes the opposite.
		/// </summary>
		private bool ShouldShowMonthNavigationButton(bool isLeftButton) {
			if(isLeftButton) {
				if(!IsRightToLeft)
					return ShouldShowMonthDecreaseButton();
				return ShouldShowMonthIncreaseButton();
			}
			if(!IsRightToLeft)
				return ShouldShowMonthIncreaseButton();
			return ShouldShowMonthDecreaseButton();
		}
		private bool ShouldShowYearNavigationButton(bool isLeftButton) {
			if(isLeftButton) {
				if(!IsRightToLeft)
					return ShouldShowYearDecreaseButton();
				return ShouldShowYearIncreaseButton();
			}
			if(!IsRightToLeft)
				return ShouldShowYearIncreaseButton();
			return ShouldShowYearDecreaseButton();
		}
		protected virtual bool ShouldShowYearIncreaseButton() {
			// Stays visible while the last shown calendar's year is below MaxValue's year.
			return ViewInfo.Calendars[ViewInfo.Calendars.Count - 1].CurrentDate.Year < Calendar.MaxValue.Year;
		}
		protected virtual bool ShouldShowYearDecreaseButton() {
			return ViewInfo.Calendars[0].CurrentDate.Year > Calendar.MinValue.Year;
		}
		protected virtual bool ShouldShowMonthIncreaseButton() {
			DateTime last = ViewInfo.Calendars[ViewInfo.Calendars.Count - 1].CurrentDate;
			// Compares the last second of the last shown month with MaxValue; e.g. a February in a
			// leap year ends on day 29 at 23:59:59, and the arrow hides once MaxValue is at or
			// before that moment.
			return new DateTime(last.Year, last.Month, DateTime.DaysInMonth(last.Year, last.Month), 23, 59, 59) < Calendar.MaxValue;
		}
		protected virtual bool ShouldShowMonthDecreaseButton() {
			DateTime first = ViewInfo.Calendars[0].CurrentDate;
			// Stays visible only while the first shown month starts strictly after MinValue, so a
			// MinValue at midnight on that month's first day hides it.
			return new DateTime(first.Year, first.Month, 1, 0, 0, 0) > Calendar.MinValue;
		}
		protected override void UpdateSkinInfo() {
			// All four arrows share one skin element; the forward ones draw it flipped
			// horizontally so they point the other way.
			BackwardArrow.SkinElement = EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarNavigationButton];
			ForwardArrow.SkinElement = EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarNavigationButton];
			ForwardArrow.SkinElementRotateFlip = System.Drawing.RotateFlipType.RotateNoneFlipX;
			BackwardArrow2.SkinElement = EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarNavigationButton];
			ForwardArrow2.SkinElement = EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarNavigationButton];
			ForwardArrow2.SkinElementRotateFlip = System.Drawing.RotateFlipType.RotateNoneFlipX;
		}
		protected virtual int CaptionVerticalIndent { get { return ViewInfo.ScaleInteger(2); } }
		protected virtual Rectangle CalcForwardArrow2Bounds() {
			if(!ShowYearNavigationButtons) return Rectangle.Empty;
			// Year arrows sit flush with the content edges and are centered vertically on the
			// caption; e.g. a caption at y 30 with height 20 and an arrow 16 high gives y 32.
			return new Rectangle(
				ContentBounds.Right - ForwardArrow2.Bounds.Width,
				CaptionButton.Bounds.Y + (CaptionButton.Bounds.Height - ForwardArrow2.Bounds.Height) / 2,
				ForwardArrow2.Bounds.Width,
				ForwardArrow2.Bounds.Height);
		}
		protected virtual Rectangle CalcBackwardArrow2Bounds() {
			if(!ShowYearNavigationButtons) return Rectangle.Empty;
			return new Rectangle(
				ContentBounds.X,
				CaptionButton.Bounds.Y + (CaptionButton.Bounds.Height - BackwardArrow2.Bounds.Height) / 2,
				BackwardArrow2.Bounds.Width,
				BackwardArrow2.Bounds.Height);
		}
		/// <summary>
		/// Year arrows need an explicit True, while month arrows show unless set to False, so
		/// Default gives month arrows only.
		/// </summary>
		protected internal override bool ShowYearNavigationButtons { get { return Calendar.ShowYearNavigationButtons == Utils.DefaultBoolean.True; } }
		protected internal override bool ShowMonthNavigationButtons { get { return Calendar.ShowMonthNavigationButtons != Utils.DefaultBoolean.False; } }
		/// <summary>
		/// In month view the inner pair steps months and the outer pair years; other views return
		/// no month button and give the inner pair as the year buttons.
		/// </summary>
		protected internal override CalendarNavigationButtonViewInfo GetMonthDecreaseButton() { return Calendar.View == DateEditCalendarViewType.MonthInfo ? BackwardArrow : null; }
		protected internal override CalendarNavigationButtonViewInfo GetMonthIncreaseButton() { return Calendar.View == DateEditCalendarViewType.MonthInfo ? ForwardArrow : null; }
		protected internal override CalendarNavigationButtonViewInfo GetYearDecreaseButton() { return Calendar.View == DateEditCalendarViewType.MonthInfo ? BackwardArrow2 : BackwardArrow; }
		protected internal override CalendarNavigationButtonViewInfo GetYearIncreaseButton() { return Calendar.View == DateEditCalendarViewType.MonthInfo ? ForwardArrow2 : ForwardArrow; }
		protected virtual Rectangle CalcForwardArrowBounds() {
			if(!ShowMonthNavigationButtons) return Rectangle.Empty;
			// Placed just left of the forward year arrow when year arrows show, otherwise against
			// the right content edge.
			return new Rectangle(
				ShowYearNavigationButtons ? ForwardArrow2.Bounds.X - ForwardArrow.Bounds.Width : ContentBounds.Right - ForwardArrow.Bounds.Width,
				CaptionButton.Bounds.Y + (CaptionButton.Bounds.Height - ForwardArrow.Bounds.Height) / 2,
				ForwardArrow.Bounds.Width,
				ForwardArrow.Bounds.Height);
		}
		protected virtual Rectangle CalcBackwardArrowBounds() {
			if(!ShowMonthNavigationButtons) return Rectangle.Empty;
			return new Rectangle(
				ShowYearNavigationButtons ? BackwardArrow2.Bounds.Right : ContentBounds.X,
				CaptionButton.Bounds.Y + (CaptionButton.Bounds.Height - BackwardArrow.Bounds.Height) / 2,
				BackwardArrow.Bounds.Width,
				BackwardArrow.Bounds.Height);
		}
		protected virtual Rectangle CalcCaptionBounds() {
			// The caption goes below the today button and indent when the today button shows. It
			// is centered horizontally, e.g. a content width of 200 and a caption width of 120 put
			// it 40 in from ContentBounds.X.
			int y = ShowTodayButton ? ContentBounds.Y + TodayButton.Bounds.Height + CaptionVerticalIndent : ContentBounds.Y;
			return new Rectangle(
				ContentBounds.X + (ContentBounds.Width - CaptionButton.Bounds.Width) / 2,
				y,
				CaptionButton.Bounds.Width,
				CaptionButton.Bounds.Height);
		}
		protected virtual Rectangle CalcTodayCaptionBounds() {
			if(!ShowTodayButton) return Rectangle.Empty;
			return new Rectangle(
				ContentBounds.X + (ContentBounds.Width - TodayButton.Bounds.Width) / 2,
				ContentBounds.Y,
				TodayButton.Bounds.Width,
				TodayButton.Bounds.Height);
		}
		protected virtual Size CalcForwardArrowSize() {
			return ForwardArrow.CalcBestSize();
		}
		protected virtual Size CalcBackwardArrowSize() {
			return BackwardArrow.CalcBestSize();
		}
		protected virtual Size CalcBackwardArrow2Size() {
			return BackwardArrow2.CalcBestSize();
		}
		protected virtual Size CalcForwardArrow2Size() {
			return ForwardArrow2.CalcBestSize();
		}
		protected virtual Size CalcCaptionTextSize() {
			// Measures the caption text with the header appearance and rounds the size up to whole
			// pixels.
			return ViewInfo.PaintStyle.HeaderAppearance.CalcTextSize(ViewInfo.GInfo.Cache, CaptionButton.Text, 0).ToSizeCeiling();
		}
		protected virtual Size CalcTodayCaptionTextSize() {
			return ViewInfo.PaintStyle.HeaderAppearance.CalcTextSize(ViewInfo.GInfo.Cache, TodayButton.Text, 0).ToSizeCeiling();
		}
	}
}
