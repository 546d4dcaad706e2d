/*
 * Lays out and styles an appointment flyout: a subject band on top, then up to four caption/text
 * rows (start, end, location, reminder), each shown only when the owning control's matching flag
 * is set. CalcRects works out the content area and then the band, or hands band layout to the
 * control's band drawer when one is set. It then sizes every caption before placing the text rows
 * top to bottom, with each row method returning the top of the next. CalcBestHeight measures the
 * same parts without placing them, to report a height for a given width. UpdatePaintAppearance
 * rebuilds the caption and subject appearances from the control's appearances layered over bold
 * defaults.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Localization;

#endregion

namespace CYMENEX.XtraScheduler {
	public class AppointmentFlyoutControlViewInfo : BaseStyleControlViewInfo {
		Rectangle bandRect = Rectangle.Empty;
		/// <summary>
		/// Text rectangles of the rows. A hidden row's rectangles are set to Rectangle.Empty by its
		/// row method.
		/// </summary>
		Rectangle startDateTextRect = Rectangle.Empty;
		Rectangle endDateTextRect = Rectangle.Empty;
		Rectangle startTimeTextRect = Rectangle.Empty;
		Rectangle endTimeTextRect = Rectangle.Empty;
		Rectangle locationTextRect = Rectangle.Empty;
		Rectangle reminderTextRect = Rectangle.Empty;
		/// <summary>
		/// Top of the slot after the last visible row, stored at the end of CalcRects.
		/// </summary>
		int bottomRow = 0;
		/// <summary>
		/// Caption rectangles are sized first with Y left at 0. The row text methods later move
		/// them to their row's top.
		/// </summary>
		Rectangle startDateCaptionRect = Rectangle.Empty;
		Rectangle endDateCaptionRect = Rectangle.Empty;
		Rectangle locationCaptionRect = Rectangle.Empty;
		Rectangle reminderCaptionRect = Rectangle.Empty;
		/// <summary>
		/// Created in the constructor and refilled by UpdatePaintAppearance. The defaults below are
		/// built lazily and dropped before each refill.
		/// </summary>
		AppearanceObject captionPaintAppearance = null;
		AppearanceObject subjectPaintAppearance = null;
		AppearanceDefault defaultCaptionAppearance = null;
		AppearanceDefault defaultSubjectAppearance = null;
		public AppointmentFlyoutControlViewInfo(AppointmentFlyoutControl owner) : base(owner) {
			this.captionPaintAppearance = CreateCaptionPaintAppearance();
			this.subjectPaintAppearance = CreateSubjectPaintAppearance();
		}
		public virtual AppearanceObject CaptionPaintAppearance { get { return captionPaintAppearance; } set { SetCaptionPaintAppearance(value); } }
		/// <summary>
		/// Built on first read and cleared by ResetDefaultCaptionAppearance, so each update
		/// rebuilds it from the owner's current colors and font.
		/// </summary>
		public virtual AppearanceDefault DefaultCaptionAppearance { 
			get { 
				if (defaultCaptionAppearance == null)
					defaultCaptionAppearance = CreateDefaultCaptionAppearance();
				return defaultCaptionAppearance;
			} 
		}
		public virtual AppearanceObject SubjectPaintAppearance { get { return subjectPaintAppearance; } set { SetSubjectPaintAppearance(value); } }
		public virtual AppearanceDefault DefaultSubjectAppearance {
			get {
				if (defaultSubjectAppearance == null)
					defaultSubjectAppearance = CreateDefaultSubjectAppearance();
				return defaultSubjectAppearance;
			}
		}
		public Rectangle BandRect { get { return bandRect; } }
		public Rectangle SubjectRect { get; protected set; }
		public Rectangle StartDateCaptionRect { get { return startDateCaptionRect; } }
		public Rectangle EndDateCaptionRect { get { return endDateCaptionRect; } }
		public Rectangle LocationCaptionRect { get { return locationCaptionRect; } }
		public Rectangle ReminderCaptionRect { get { return reminderCaptionRect; } }
		public Rectangle StartDateTextRect { get { return startDateTextRect; } }
		public Rectangle EndDateTextRect { get { return endDateTextRect; } }
		public Rectangle StartTimeTextRect { get { return startTimeTextRect; } }
		public Rectangle EndTimeTextRect { get { return endTimeTextRect; } }
		public Rectangle LocationTextRect { get { return locationTextRect; } }
		public Rectangle ReminderTextRect { get { return reminderTextRect; } }
		/// <summary>
		/// When the control supplies a band drawer, band and subject layout go to it instead of
		/// CalcSimpleSubject.
		/// </summary>
		public bool ShouldDrawBandByBandDrawer { get { return Control.AppointmentBandDrawer != null; } }
		public bool ShouldDrawSubject { get { return ShouldDrawSubjectBand; } }
		public bool ShouldDrawSubjectBand { get { return Control.ShowSubjectBand; } }
		public bool ShouldDrawStatusBand { get { return Control.ShowStatusBand; } }
		public bool ShouldDrawStartDateRow { get { return Control.ShowStartDateField; } }
		public bool ShouldDrawEndDateRow { get { return Control.ShowEndDateField; } }
		public bool ShouldDrawLocationRow { get { return Control.ShowLocationField; } }
		public bool ShouldDrawReminderRow { get { return Control.ShowReminderField; } }
		public string StartDateCaption { get { return DefaultStartDateFieldCaption; } }
		public string StartDateText { get { return Control.StartDateText; } }
		public string StartTimeText { get { return Control.StartTimeText; } }
		public string EndDateCaption { get { return DefaultEndDateFieldCaption; } }
		public string EndDateText { get { return Control.EndDateText; } }
		public string EndTimeText { get { return Control.EndTimeText; } }
		public string LocationCaption { get { return DefaultLocationFieldCaption; } }
		public string LocationText { get { return Control.LocationText; } }
		public string ReminderCaption { get { return DefaultReminderFieldCaption; } }
		public string ReminderText { get { return Control.ReminderText; } }
		public override bool AllowHtmlString { get { return Control.AllowHtmlText; } }
		public AppointmentFlyoutControl Control { get { return OwnerControl as AppointmentFlyoutControl; } }
		/// <summary>
		/// Spacing used in layout: 12 between band and first row, 7 below a subject drawn without a
		/// band, 3 after ordinary rows and 15 after the end-date row.
		/// </summary>
		protected virtual int BandToTextFieldsVertIndent { get { return 12; } }
		protected virtual int TextToClientMinimalIndent { get { return 7; } }
		protected virtual int DefaultRowVertIndent { get { return 3; } }
		protected virtual int BigRowVertIndent { get { return 15; } }
		protected virtual Padding ContentPadding { get { return new Padding(11, 11, 11, 11); } }
		/// <summary>
		/// One line of subject text plus 10 above and below it. For example, a 15-high line gives a
		/// 35-high band.
		/// </summary>
		protected virtual int DefaultBandHeight { get { return SubjectPaintAppearance.CalcDefaultTextSize(GInfo.Cache).Height + 2 * SubjectVerticalPadding; } }
		protected virtual int SubjectVerticalPadding { get { return 10; } }
		protected virtual int SubjectHorizontalPadding { get { return 3; } }
		protected virtual string DefaultStartDateFieldCaption { get { return SchedulerLocalizer.GetString(SchedulerStringId.FlyoutCaption_StartFrom); } }
		protected virtual string DefaultEndDateFieldCaption { get { return SchedulerLocalizer.GetString(SchedulerStringId.FlyoutCaption_FinishAt); } }
		protected virtual string DefaultLocationFieldCaption { get { return SchedulerLocalizer.GetString(SchedulerStringId.FlyoutCaption_Location); } }
		protected virtual string DefaultReminderFieldCaption { get { return SchedulerLocalizer.GetString(SchedulerStringId.FlyoutCaption_RemindIn); } }
		/// <summary>
		/// 8 separates a caption from its text, and 10 separates a date text from its time text.
		/// </summary>
		protected virtual int DefaultCaptionToTextHorzIndent { get { return 8; } }
		protected virtual int DefaultTextToTextHorzIndent { get { return 10; } }
		public override void UpdatePaintAppearance() {
			base.UpdatePaintAppearance();
			// Main text wraps, which the location and reminder sizes rely on when they are
			// measured with a width limit.
			PaintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
			UpdateCaptionPaintAppearance();
			UpdateSubjectPaintAppearance();
		}
		/// <summary>
		/// Both CalcRects and CalcBestHeightCore pass these arguments to the drawer's
		/// CalculateViewInfo, so both see the same band, subject, appearance and flags.
		/// </summary>
		public AppointmentBandDrawArgs CreateBandDrawArgs() {
			return new AppointmentBandDrawArgs(BandRect, Control.Subject, SubjectPaintAppearance, RightToLeft, ShouldDrawSubject, ShouldDrawStatusBand) {
				AllowHtmlText = AllowHtmlString,
				SubjectAutoHeight = Control.SubjectAutoHeight
			};
		}
		public override void Dispose() {
			if (CaptionPaintAppearance != null) CaptionPaintAppearance.Dispose();
			captionPaintAppearance = null;
			base.Dispose();
		}
		/// <summary>
		/// Measures in a square client rect of the given width; only its width is used afterwards.
		/// If no Graphics is attached, a temporary one is added for the control's DPI and released
		/// in finally, even when measuring throws.
		/// </summary>
		internal int CalcBestHeight(int width) {
			bool needDisposeGraphics = false;
			if (GInfo.Graphics == null) {
				needDisposeGraphics = true;
				GInfo.AddGraphics(null, Control.ScaleDPI);
			}
			try {
				Rectangle rect = CalcClientRectCore(new Rectangle(0, 0, width, width));
				return CalcBestHeightCore(rect.Width);
			} finally {
				if (needDisposeGraphics) GInfo.ReleaseGraphics();
			}
		}
		protected virtual AppearanceObject CreateCaptionPaintAppearance() {
			return new AppearanceObject();
		}
		protected virtual AppearanceObject CreateSubjectPaintAppearance() {
			return new AppearanceObject();
		}
		protected virtual void SetCaptionPaintAppearance(AppearanceObject appearance) {
			this.captionPaintAppearance = appearance;
			// A newly assigned appearance takes the current direction, so a replaced object still
			// follows right-to-left layout.
			this.captionPaintAppearance.TextOptions.RightToLeft = RightToLeft;
		}
		protected virtual void UpdateCaptionPaintAppearance() {
			// Dropping the cached default first means the combine uses a default rebuilt from the
			// owner's current state. The control's Appearance is layered over it, and the
			// direction is set afterwards on the result.
			ResetDefaultCaptionAppearance();
			AppearanceHelper.Combine(CaptionPaintAppearance, new AppearanceObject[] { Control.Appearance }, DefaultCaptionAppearance);
			CaptionPaintAppearance.TextOptions.RightToLeft = RightToLeft;
		}
		protected virtual void ResetDefaultCaptionAppearance() {
			this.defaultCaptionAppearance = null;
		}
		protected virtual AppearanceDefault CreateDefaultCaptionAppearance() {
			return CreateBoldTextDefaultAppearance();
		}
		protected virtual void SetSubjectPaintAppearance(AppearanceObject appearance) {
			this.subjectPaintAppearance = appearance;
			this.subjectPaintAppearance.TextOptions.RightToLeft = RightToLeft;
		}
		protected virtual void UpdateSubjectPaintAppearance() {
			// Works like the caption update but uses SubjectAppearance. It also forces wrapping,
			// so long subjects break across lines within the band width.
			ResetDefaultSubjectAppearance();
			AppearanceHelper.Combine(SubjectPaintAppearance, new AppearanceObject[] { Control.SubjectAppearance }, DefaultSubjectAppearance);
			SubjectPaintAppearance.TextOptions.RightToLeft = RightToLeft;
			SubjectPaintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
		}
		protected virtual void ResetDefaultSubjectAppearance() {
			this.defaultSubjectAppearance = null;
		}
		protected virtual AppearanceDefault CreateDefaultSubjectAppearance() {
			return CreateBoldTextDefaultAppearance();
		}
		protected override AppearanceDefault CreateDefaultAppearance() {
			AppointmentFlyoutControl control = (AppointmentFlyoutControl)base.OwnerControl;
			return new AppearanceDefault(control.DefaultAppearance.ForeColor, control.DefaultAppearance.BackColor, GetDefaultFont());
		}
		/// <summary>
		/// Adds Bold to whatever style the default font already has, falling back to
		/// AppearanceObject.DefaultFont when no font is set. The font instance comes from the
		/// shared ResourceCache.
		/// </summary>
		protected AppearanceDefault CreateBoldTextDefaultAppearance() {
			AppearanceDefault result = CreateDefaultAppearance();
			Font font = result.Font ?? AppearanceObject.DefaultFont;
			result.Font = ResourceCache.DefaultCache.GetFont(font, font.Style | FontStyle.Bold);
			return result;
		}
		/// <summary>
		/// Order matters: content bounds first, then the band, then every caption.
		/// CalcLeftTextLocation aligns all texts past the widest caption of any row, so all
		/// captions must be sized before any text is placed.
		/// </summary>
		protected override void CalcRects() {
			base.CalcRects();
			// The padded result becomes the content rect, so every later ContentRect read in this
			// pass sees the area inside the padding.
			this.fContentRect = CalcContentBounds();
			this.bandRect = CalcBandRect();
			if (!ShouldDrawBandByBandDrawer) {
				// The subject is laid out inside the default band, then the band is rebuilt from
				// SubjectRect. The band's height and vertical position therefore follow the
				// subject.
				SubjectRect = CalcSimpleSubject(GInfo.Cache, bandRect);
				bandRect = SubjectRect.WithInflate(SubjectHorizontalPadding, 0);//update band width
			}
			else {
				// The drawer computes its own layout, and its Bounds become the band. With no
				// drawer the band is Empty.
				Control.AppointmentBandDrawer?.CalculateViewInfo(GInfo.Cache, CreateBandDrawArgs());
				bandRect = Control.AppointmentBandDrawer?.Bounds ?? Rectangle.Empty;
			}
			CalcStartDateRowCaption();
			CalcEndDateRowCaption();
			CalcLocationRowCaption();
			CalcReminderRowCaption();
			// Each row method places its row at the given top and returns the next top. Hidden
			// rows return the top unchanged.
			int nextRowTop = CalcRowTopLocation();
			nextRowTop = CalcStartDateRowText(nextRowTop);
			nextRowTop = CalcEndDateRowText(nextRowTop);
			nextRowTop = CalcLocationRowText(nextRowTop);
			nextRowTop = CalcReminderRowText(nextRowTop);
			this.bottomRow = nextRowTop;
			// Mirroring comes last and covers captions and texts only, against ContentRect.
			if (RightToLeft) ApplyRTL();
		}
		/// <summary>
		/// Example: for a band 300 wide and 35 high, the text is measured within 300 - 2*3 = 294
		/// and comes out 15 high. With SubjectAutoHeight off, the height is min(15, 35) = 15. When
		/// the band is shown, X moves in 3 and the width becomes 294. Y moves down (35 - 15) / 2 =
		/// 10 so the subject sits centred in the band.
		/// </summary>
		protected virtual Rectangle CalcSimpleSubject(GraphicsCache cache, Rectangle bandRect) {
			// A null or empty subject yields Rectangle.Empty without measuring anything.
			if (string.IsNullOrEmpty(Control.Subject)) return Rectangle.Empty;
			int textHeight;
			Padding emptyPadding = new Padding(0);
			int emptyWidth = emptyPadding.Size.Width;
			int emptyHeight = emptyPadding.Size.Height;
			if (Control.AllowHtmlText) {
				textHeight = StringPainter.Default.Calculate(cache, SubjectPaintAppearance, Control.Subject, bandRect.Width - emptyWidth - 2 * SubjectHorizontalPadding).Bounds.Height;
			}
			else {
				textHeight = SubjectPaintAppearance.CalcTextSize(cache, Control.Subject, bandRect.Width - emptyWidth - 2 * SubjectHorizontalPadding).ToSize().Height;
			}
			// Without auto height the subject is clipped to the band height. With it, the text's
			// full height is kept.
			int subjectHeight = Control.SubjectAutoHeight ? textHeight : Math.Min(textHeight, bandRect.Height - emptyHeight);
			Rectangle subjectRect = new Rectangle(bandRect.Location, new Size(bandRect.Width, subjectHeight));
			if (Control.ShowSubjectBand) {
				subjectRect.X += SubjectHorizontalPadding;
				subjectRect.Width -= 2 * SubjectHorizontalPadding;
			}
			// With auto height the band grows to the text when the text is taller, so centring
			// uses the larger of the two heights.
			int bandHeight = Control.SubjectAutoHeight ? CalculateBandAutoHeight(textHeight, bandRect.Height) : bandRect.Height;
			subjectRect.Y += (bandHeight - subjectHeight) / 2;
			return subjectRect;
		}
		/// <summary>
		/// Returns the larger of the two heights. For example, (50, 35) gives 50 and (15, 35) gives
		/// 35.
		/// </summary>
		protected int CalculateBandAutoHeight(int subjectTextHeight, int defaultHeight) {
			Padding emptyPadding = new Padding(0);
			if (defaultHeight < subjectTextHeight + emptyPadding.Top + emptyPadding.Bottom) return subjectTextHeight + emptyPadding.Top + emptyPadding.Bottom;
			return defaultHeight;
		}
		/// <summary>
		/// Sums heights the way CalcRects stacks rows, after refreshing appearances so measured
		/// fonts are current. Example with no drawer: 22 padding, plus max(35, 15 + 7) = 35 for the
		/// band, plus 15 + 3 for a shown start row and 15 + 15 for a shown end row, giving 105.
		/// </summary>
		protected virtual int CalcBestHeightCore(int width) {
			UpdatePaintAppearance();
			int height = ContentPadding.Vertical;
			if (!ShouldDrawBandByBandDrawer) {
				Rectangle rect = new Rectangle(Point.Empty, new Size(width - ContentPadding.Size.Width, DefaultBandHeight));
				height += Math.Max(DefaultBandHeight, CalcSimpleSubject(GInfo.Cache, rect).Height + TextToClientMinimalIndent);
			}
			else {
				Control.AppointmentBandDrawer?.CalculateViewInfo(GInfo.Cache, CreateBandDrawArgs());
				height += Control.AppointmentBandDrawer.Bounds.Height + BandToTextFieldsVertIndent;
			}
			// Date rows add their caption height, while location and reminder rows add their text
			// height measured with a width limit, so wrapped text adds lines.
			if (Control.ShowStartDateField) height += CalcStartDateCaptionSize().Height + DefaultRowVertIndent;
			if (Control.ShowEndDateField) height += CalcEndDateCaptionSize().Height + BigRowVertIndent;
			if (Control.ShowLocationField) height += CalcLocationTextSize().Height + DefaultRowVertIndent;
			if (Control.ShowReminderField) height += CalcReminderTextSize().Height + DefaultRowVertIndent;
			return height;
		}
		protected virtual int CalcRowTopLocation() {
			// Rows start 12 below the band, or 7 below the subject when no band is drawn.
			if (ShouldDrawSubjectBand) return BandRect.Bottom + BandToTextFieldsVertIndent;
			else return SubjectRect.Bottom + TextToClientMinimalIndent;
		}
		protected virtual void CalcStartDateRowCaption() {
			if (!Control.ShowStartDateField) {
				startDateCaptionRect = Rectangle.Empty;
				return;
			}
			startDateCaptionRect = CalcStartDateCaptionRect();
		}
		protected virtual int CalcStartDateRowText(int rowTop) {
			int nextRowTop = rowTop;
			if (!Control.ShowStartDateField) {
				this.startDateTextRect = this.startTimeTextRect = Rectangle.Empty;
				return nextRowTop;
			}
			// The caption keeps the size from CalcStartDateRowCaption and only gets its top here.
			// The date text must be computed before the time text, because
			// CalcTimeTextHorzPosition reads StartDateTextRect.Right.
			startDateCaptionRect.Y = rowTop;
			startDateTextRect = CalcStartDateTextRect(startDateCaptionRect);			
			startTimeTextRect = CalcStartTimeTextRect(startDateCaptionRect);			
			// The next row starts 3 below the date text rather than below the caption.
			nextRowTop = startDateTextRect.Bottom + DefaultRowVertIndent;
			return nextRowTop;
		}
		protected virtual void CalcEndDateRowCaption() {
			if (!Control.ShowEndDateField) {
				endDateCaptionRect = Rectangle.Empty;
				return;
			}
			endDateCaptionRect = CalcEndDateCaptionRect();
		}
		protected virtual int CalcEndDateRowText(int rowTop) {
			int nextRowTop = rowTop;
			if (!Control.ShowEndDateField) {
				endTimeTextRect = endDateTextRect = Rectangle.Empty;
				return nextRowTop;
			}
			endDateCaptionRect.Y = rowTop;
			endDateTextRect = CalcEndDateTextRect(endDateCaptionRect);
			endTimeTextRect = CalcEndTimeTextRect(endDateCaptionRect);
			// The end row is followed by the larger 15 gap, which separates the dates from
			// location and reminder.
			nextRowTop = EndDateTextRect.Bottom + BigRowVertIndent;
			return nextRowTop;
		}
		protected virtual void CalcLocationRowCaption() {
			if (!Control.ShowLocationField) {
				this.locationCaptionRect = this.locationTextRect = Rectangle.Empty;
				return;
			}
			this.locationCaptionRect = CalcLocationCaptionRect();
		}
		int CalcLocationRowText(int rowTop) {
			int nextRowTop = rowTop;
			if (!Control.ShowLocationField) {
				this.locationTextRect = Rectangle.Empty;
				return nextRowTop;
			}
			locationCaptionRect.Y = nextRowTop;
			locationTextRect = CalcLocationTextRect(locationCaptionRect);
			nextRowTop = LocationTextRect.Bottom + DefaultRowVertIndent;
			return nextRowTop;
		}
		protected virtual void CalcReminderRowCaption() {
			if (!Control.ShowReminderField) {
				reminderCaptionRect = Rectangle.Empty;
				return;
			}
			reminderCaptionRect = CalcReminderCaptionRect();
		}
		protected virtual int CalcReminderRowText(int rowTop) {
			int nextRowTop = rowTop;
			if (!Control.ShowReminderField) {
				this.reminderTextRect = Rectangle.Empty;
				return nextRowTop;
			}
			reminderCaptionRect.Y = nextRowTop;
			reminderTextRect = CalcReminderTextRect(reminderCaptionRect);
			nextRowTop = reminderTextRect.Bottom + DefaultRowVertIndent;
			return nextRowTop;
		}
		/// <summary>
		/// Shrinks by 11 on each side. For example, a 300×200 rect at 0,0 becomes 278×178 at 11,11.
		/// </summary>
		protected virtual Rectangle CalcContentBounds() {
			Rectangle result = ContentRect;
			result.X += ContentPadding.Left;
			result.Y += ContentPadding.Top;
			result.Width -= ContentPadding.Horizontal;
			result.Height -= ContentPadding.Vertical;
			return result;
		}
		/// <summary>
		/// Empty when the subject band is hidden. Otherwise it spans the full content width at
		/// DefaultBandHeight.
		/// </summary>
		protected virtual Rectangle CalcBandRect() {
			Rectangle result = Rectangle.Empty;
			if (ShouldDrawSubjectBand) {
				result = ContentRect;
				result.Height = DefaultBandHeight;
			}
			return result;
		}
		protected virtual Rectangle CalcStartDateCaptionRect() {
			return new Rectangle(ContentRect.X, 0, 0, 0) { Size = CalcStartDateCaptionSize() };
		}
		protected virtual Size CalcStartDateCaptionSize() {
			return CaptionPaintAppearance.CalcTextSize(GInfo.Cache, DefaultStartDateFieldCaption, 0).ToSize();
		}
		protected virtual Rectangle CalcEndDateCaptionRect() {
			return new Rectangle(ContentRect.X, 0, 0, 0) { Size = CalcEndDateCaptionSize() };
		}
		protected virtual Size CalcEndDateCaptionSize() {
			return CaptionPaintAppearance.CalcTextSize(GInfo.Cache, DefaultEndDateFieldCaption, 0).ToSize();
		}
		protected virtual Rectangle CalcLocationCaptionRect() {
			return new Rectangle(ContentRect.X, 0, 0, 0) { Size = CalcLocationCaptionSize() };
		}
		protected virtual Size CalcLocationCaptionSize() {
			return CaptionPaintAppearance.CalcTextSize(GInfo.Cache, DefaultLocationFieldCaption, 0).ToSize();
		}
		protected virtual Rectangle CalcReminderCaptionRect() {
			return new Rectangle(ContentRect.X, 0, 0, 0) { Size = CalcReminderCaptionSize() };
		}
		protected virtual Size CalcReminderCaptionSize() {
			return CaptionPaintAppearance.CalcTextSize(GInfo.Cache, DefaultReminderFieldCaption, 0).ToSize();
		}
		protected virtual Rectangle CalcStartDateTextRect(Rectangle captionBounds) {
			return new Rectangle(CalcLeftTextLocation(), captionBounds.Top, 0, 0) { Size = CalcStartDateTextSize() };
		}
		protected virtual Size CalcStartDateTextSize() {
			// When the field is shown but its text is empty, "sW" is measured instead, so the text
			// rect gets a one-line height rather than zero. The other text sizes do the same.
			string text = string.IsNullOrEmpty(StartDateText) && Control.ShowStartDateField ? "sW" : StartDateText;
			return PaintAppearance.CalcTextSize(GInfo.Cache, text, 0).ToSize();
		}
		/// <summary>
		/// Example: with X at 11, a start caption ending at 71 and an end caption 55 wide, the
		/// result is max(71, 66) + 8 = 79.
		/// </summary>
		protected int CalcDateTextHorzPosition() {
			return Math.Max(StartDateCaptionRect.Right, ContentRect.X + CalcEndDateCaptionSize().Width) + DefaultCaptionToTextHorzIndent;
		}
		protected virtual Rectangle CalcStartTimeTextRect(Rectangle captionBounds) {
			return new Rectangle(CalcTimeTextHorzPosition(), captionBounds.Top, 0, 0) { Size = CalcStartTimeTextSize() };
		}
		protected virtual Size CalcStartTimeTextSize() {
			string text = string.IsNullOrEmpty(StartTimeText) && Control.ShowStartDateField ? "sW" : StartTimeText;
			return PaintAppearance.CalcTextSize(GInfo.Cache, text, 0).ToSize();
		}
		protected virtual Rectangle CalcEndDateTextRect(Rectangle captionRect) {
			return new Rectangle(CalcLeftTextLocation(), captionRect.Top, 0, 0) { Size = CalcEndDateTextSize() };
		}
		protected virtual Size CalcEndDateTextSize() {
			string text = string.IsNullOrEmpty(EndDateText) && Control.ShowEndDateField ? "sW" : EndDateText;
			return PaintAppearance.CalcTextSize(GInfo.Cache, text, 0).ToSize();
		}
		protected virtual Rectangle CalcEndTimeTextRect(Rectangle captionRect) {
			return new Rectangle(CalcTimeTextHorzPosition(), captionRect.Top, 0, 0) { Size = CalcEndTimeTextSize() };
		}
		protected virtual Size CalcEndTimeTextSize() {
			string text = string.IsNullOrEmpty(EndTimeText) && Control.ShowEndDateField ? "sW" : EndTimeText;
			return PaintAppearance.CalcTextSize(GInfo.Cache, text, 0).ToSize();
		}
		protected int CalcTimeTextHorzPosition() {
			// Time texts start 10 past whichever ends further right: the start date text, or the
			// end caption plus gap plus end date text. This lines both times up in one column. For
			// example, 11 + 55 + 8 + 80 = 154 against a start date text ending at 150 gives 164.
			return Math.Max(StartDateTextRect.Right, ContentRect.X + CalcEndDateCaptionSize().Width + DefaultCaptionToTextHorzIndent + CalcEndDateTextSize().Width) + DefaultTextToTextHorzIndent;
		}
		protected virtual Rectangle CalcLocationTextRect(Rectangle captionRectangle) {
			return new Rectangle(CalcLeftTextLocation(), captionRectangle.Top, 0, 0) { Size = CalcLocationTextSize() };
		}
		protected virtual Size CalcLocationTextSize() {
			string text = string.IsNullOrEmpty(LocationText) && Control.ShowLocationField ? "sW" : LocationText;
			// The width limit is the band width less the caption width and gap, so long locations
			// wrap. HTML text is measured by StringPainter, plain text by the paint appearance.
			if (AllowHtmlString)
				return StringPainter.Default.Calculate(GInfo.Cache, PaintAppearance, text, BandRect.Width - LocationCaptionRect.Width - DefaultCaptionToTextHorzIndent).Bounds.Size;
			else
				return PaintAppearance.CalcTextSize(GInfo.Cache, text, BandRect.Width - LocationCaptionRect.Width - DefaultCaptionToTextHorzIndent).ToSize();
		}
		protected virtual Rectangle CalcReminderTextRect(Rectangle captionTextBounds) {
			return new Rectangle(CalcLeftTextLocation(), captionTextBounds.Top, 0, 0) { Size = CalcReminderTextSize() };
		}
		protected virtual Size CalcReminderTextSize() {
			string text = string.IsNullOrEmpty(ReminderText) && Control.ShowReminderField ? "sW" : ReminderText;
			// Reminder text is limited to the span from the shared text column to the band's right
			// edge.
			return PaintAppearance.CalcTextSize(GInfo.Cache, text, BandRect.Right - CalcLeftTextLocation()).ToSize();
		}
		int CalcLeftTextLocation() {
			// Hidden captions are Rectangle.Empty with Right 0, so only shown captions push the
			// column right. All row texts start at this column plus 8.
			return Math.Max(Math.Max(Math.Max(LocationCaptionRect.Right, ReminderCaptionRect.Right), StartDateCaptionRect.Right), EndDateCaptionRect.Right) + DefaultCaptionToTextHorzIndent;
		}
		/// <summary>
		/// Mirrors each caption and text rectangle within ContentRect. The band and subject
		/// rectangles are left as computed.
		/// </summary>
		void ApplyRTL() {
			startDateTextRect = StartDateTextRect.GetRTLRect(ContentRect);
			endDateTextRect = EndDateTextRect.GetRTLRect(ContentRect);
			startTimeTextRect = StartTimeTextRect.GetRTLRect(ContentRect);
			endTimeTextRect = EndTimeTextRect.GetRTLRect(ContentRect);
			locationTextRect = LocationTextRect.GetRTLRect(ContentRect);
			reminderTextRect = ReminderTextRect.GetRTLRect(ContentRect);
			startDateCaptionRect = StartDateCaptionRect.GetRTLRect(ContentRect);
			endDateCaptionRect = EndDateCaptionRect.GetRTLRect(ContentRect);
			locationCaptionRect = LocationCaptionRect.GetRTLRect(ContentRect);
			reminderCaptionRect = ReminderCaptionRect.GetRTLRect(ContentRect);
		}
	}
}
