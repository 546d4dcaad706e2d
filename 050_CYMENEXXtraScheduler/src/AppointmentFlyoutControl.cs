/*
 * Shows an appointment summary in a control that cannot be selected: a subject band, a status
 * band, and start-date, end-date, location and reminder fields whose text the caller supplies.
 * Each setter returns early when the value is unchanged, then usually calls OnPropertiesChanged
 * and resizes the control. Width drives the layout: every bounds change passes through
 * SetBoundsCore, which swaps in the view info's best height for the given width. A first-time flag
 * lets text and appearance changes resize the control only until the first full height adjustment.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel.VisualEffects;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.Utils.Design;
using CYMENEX.XtraScheduler.Drawing;
using System.Security.Permissions;

namespace CYMENEX.XtraScheduler {
	#region AppointmentFlyoutControl
	[ToolboxItem(false)]
	public class AppointmentFlyoutControl : BaseStyleControl {
		/// <summary>
		/// True until AdjustHeight first runs, and set again when DPI changes; while it is true,
		/// EnsureAdjustHeight resizes, and afterwards it does nothing.
		/// </summary>
		bool firstTimeAdjustHeight;
		AppearanceObject subjectAppearance;
		/// <summary>
		/// Filled on first read of DefaultAppearance and cached here.
		/// </summary>
		AppearanceDefault defaultAppearance;
		string subject;
		IAppointmentBandDrawer appointmentBandDrawer;
		bool showSubjectBand;
		bool showStatusBand;
		bool showStartDateField;
		bool showEndDateField;
		bool showLocationField;
		bool showReminderField;
		bool subjectAutoHeight;
		bool allowHtmlText;
		string startDateText;
		string endDateText;
		string startTimeText;
		string endTimeText;
		string locationText;
		string reminderText;
		public AppointmentFlyoutControl() {
			// Turning off Selectable keeps the control from taking focus. The defaults below match
			// the DefaultValue attributes: both bands and both date fields are shown, and location
			// and reminder are hidden.
			this.SetStyle(ControlStyles.Selectable, false);
			this.subject = string.Empty;
			this.subjectAppearance = CreateAppearance();
			this.appointmentBandDrawer = null;
			this.showSubjectBand = true;
			this.showStatusBand = true;
			this.showStartDateField = true;
			this.showEndDateField = true;
			this.showLocationField = false;
			this.showReminderField = false;
			this.subjectAutoHeight = false;
			this.startDateText = endDateText = startTimeText = endTimeText = locationText = reminderText = string.Empty;
			this.firstTimeAdjustHeight = true;
			this.allowHtmlText = false;
		}
		#region Properties
		#region Appearance
		[DXCategory(CategoryName.Appearance)]
		public string Subject {
			get { return subject; }
			set {
				if(Subject == value) return;
				subject = value;
				OnPropertiesChanged();
				// Calls AdjustHeight rather than EnsureAdjustHeight, so a new subject recomputes
				// the height even after the first adjustment.
				AdjustHeight();
			}
		}
		public bool SubjectAutoHeight {
			get { return subjectAutoHeight; }
			set {
				if(subjectAutoHeight == value) return;
				subjectAutoHeight = value;
				OnPropertiesChanged();
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(true), 
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowStartDateField {
			get { return showStartDateField; }
			set {
				if(ShowStartDateField == value) return;
				showStartDateField = value;
				// Visibility toggles always recompute the height but, unlike the text setters,
				// make no OnPropertiesChanged call.
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(true),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowSubjectBand {
			get { return showSubjectBand; }
			set {
				if(ShowSubjectBand == value) return;
				showSubjectBand = value;
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(true),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowStatusBand {
			get { return showStatusBand; }
			set {
				if(ShowStatusBand == value) return;
				showStatusBand = value;
				OnPropertiesChanged();
				// Unlike the other Show properties, this one resizes only while the first-time
				// flag is set, so changing it later leaves the current height as it is.
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(true),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowEndDateField {
			get { return showEndDateField; }
			set {
				if(ShowEndDateField == value) return;
				showEndDateField = value;
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(false),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowLocationField {
			get { return showLocationField; }
			set {
				if(ShowLocationField == value) return;
				showLocationField = value;
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(false),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public bool ShowReminderField {
			get { return showReminderField; }
			set {
				if(ShowReminderField == value) return;
				showReminderField = value;
				AdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string StartDateText {
			get { return startDateText; }
			set {
				if(StartDateText == value) return;
				startDateText = value;
				OnPropertiesChanged();
				// Example: on a new control, setting StartDateText runs AdjustHeight and clears
				// the flag; a later EndDateText change then only refreshes, with no resize, unless
				// a Show property, Subject, SubjectAutoHeight or a DPI change forces AdjustHeight.
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string EndDateText {
			get { return endDateText; }
			set {
				if(EndDateText == value) return;
				endDateText = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string StartTimeText {
			get { return startTimeText; }
			set {
				if(StartTimeText == value) return;
				startTimeText = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string EndTimeText {
			get { return endTimeText; }
			set {
				if(EndTimeText == value) return;
				endTimeText = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string LocationText {
			get { return locationText; }
			set {
				if(LocationText == value) return;
				locationText = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		DefaultValue(""),
#pragma warning restore 1591
		DXCategory(CategoryName.Appearance)
		]
		public string ReminderText {
			get { return reminderText; }
			set {
				if(ReminderText == value) return;
				reminderText = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
#pragma warning restore 1591
		]
		public IAppointmentBandDrawer AppointmentBandDrawer {
			get { return appointmentBandDrawer; }
			set {
				// Compares references, so assigning the same drawer instance again is a no-op.
				if(AppointmentBandDrawer == value) return;
				appointmentBandDrawer = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
				DXCategory(CategoryName.Appearance),
				DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
#pragma warning restore 1591
		]
		public virtual AppearanceObject SubjectAppearance {
			get { return subjectAppearance; }
			set {
				// There is no equality check, and the stored object is replaced; Dispose destroys
				// whichever object is stored at that time.
				subjectAppearance = value;
				OnPropertiesChanged();
				EnsureAdjustHeight();
			}
		}
		[
#pragma warning disable 1591
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
#pragma warning restore 1591
		]
		public AppearanceObject ControlAppearance {
			get { return Appearance; }
			set {
				// Passes the value to Assign on the existing Appearance rather than replacing the
				// object, so anything holding Appearance keeps the same instance.
				Appearance.Assign(value);
				OnPropertiesChanged();
			}
		}
		[
#pragma warning disable 1591
		DXCategory(CategoryName.Appearance),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
#pragma warning restore 1591
		]
		public override Color BackColor {
			// When no back color is set on Appearance, the default appearance's color is returned,
			// which is the system Control color unless a skin is active.
			get { return Appearance.BackColor != Color.Empty ? Appearance.BackColor : DefaultAppearance.BackColor; }
			set { base.BackColor = value; }
		}
		#endregion
		[
#pragma warning disable 1591
		Browsable(false)
#pragma warning restore 1591
		]
		public AppointmentFlyoutControlPainter Painter { get { return (AppointmentFlyoutControlPainter)base.Painter; } }
		[
#pragma warning disable 1591
		Browsable(false)
#pragma warning restore 1591
		]
		public AppointmentFlyoutControlViewInfo ViewInfo { get { return (AppointmentFlyoutControlViewInfo)base.ViewInfo; } }
		internal bool AllowHtmlText { 
			get { return allowHtmlText; }
			set {
				if (allowHtmlText == value) return;
				allowHtmlText = value;
				OnPropertiesChanged();
				// Like Subject, this always recomputes the height, whatever the first-time flag
				// says.
				AdjustHeight();
			}
		}
		protected internal AppearanceDefault DefaultAppearance {
			get {
				// Built on first read; this class never clears the field, so later reads return
				// the same object.
				if(defaultAppearance == null) defaultAppearance = CreateDefaultAppearance();
				return defaultAppearance;
			}
		}
		#endregion
		/// <summary>
		/// Gives the inherited scale helper protected internal access, so types in this assembly
		/// can reach it.
		/// </summary>
		protected internal DPI.ScaleHelper ScaleDPI { get { return base.ScaleDPI; } }
		#region Methods
		public int CalcBestHeight() {
			// Measures against the current Width, not a proposed one.
			return ViewInfo.CalcBestHeight(Width);
		}
		public override Size GetPreferredSize(Size proposedSize) {
			var preferredSize = base.GetPreferredSize(proposedSize);
			// Keeps the base width and replaces only the height with the best height for that
			// width.
			return new Size(preferredSize.Width, ViewInfo.CalcBestHeight(preferredSize.Width));
		}
		internal void AdjustHeight() {
			// Assigning Size goes through SetBoundsCore, which recomputes the height from the
			// width once more. Clearing the flag stops EnsureAdjustHeight from resizing on later
			// changes.
			this.Size = PreferredSize;
			this.firstTimeAdjustHeight = false;
		}
		internal void DoWndProc(ref Message msg) {
			// Calls the base handler directly, so unlike the WndProc override it does not drop
			// messages while the control is disposing.
			base.WndProc(ref msg);
		}
		protected override BaseControlPainter CreatePainter() {
			return new AppointmentFlyoutControlPainter();
		}
		protected override void OnScaleDpiChanged() {
			base.OnScaleDpiChanged();
			// Sets the flag before AdjustHeight so the rescaled layout gets a full refit;
			// AdjustHeight clears the flag again.
			firstTimeAdjustHeight = true;
			AdjustHeight();
		}
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new AppointmentFlyoutControlViewInfo(this);
		}
		protected override void WndProc(ref Message msg) {
			// Once Dispose has begun, window messages are ignored.
			if(fDisposing) return;
			base.WndProc(ref msg);
		}
		protected override void Dispose(bool disposing) {
			// Set before the base disposal so that messages arriving during teardown reach the
			// early return in WndProc.
			fDisposing = true;
			if(disposing) {
				DestroyAppearance(SubjectAppearance);
			}
			base.Dispose(disposing);
		}
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			// Example: a request for width 300 and height 50 becomes a height of
			// CalcBestHeight(300); the requested 50 is discarded.
			height = CalculateBestHeight(width, height);
			base.SetBoundsCore(x, y, width, height, specified);
		}
		protected virtual int CalculateBestHeight(int width, int height) {
			// The base version ignores the requested height; an override receives it and may use
			// it.
			return ViewInfo.CalcBestHeight(width);
		}
		protected virtual AppearanceDefault CreateDefaultAppearance() {
			// Starts from system ControlText on Control colors. When skins are active, it applies
			// the borderless panel skin element and then checks the colors against the look and
			// feel.
			AppearanceDefault defaultAppearance = new AppearanceDefault(SystemColors.ControlText, System.Drawing.SystemColors.Control);
			if(LookAndFeel != null && LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) {
				CommonSkins.GetSkin(LookAndFeel)[CommonSkins.SkinGroupPanelNoBorder].Apply(defaultAppearance, LookAndFeel);
				LookAndFeelHelper.CheckColors(LookAndFeel, defaultAppearance, this);
			}
			return defaultAppearance;
		}
		void EnsureAdjustHeight() {
			// Resizes only before the first AdjustHeight, or after a DPI change has reset the
			// flag.
			if(firstTimeAdjustHeight) AdjustHeight();
		}
		#endregion
		#region Serialization
		/// <summary>
		/// Follows the designer's ShouldSerialize/Reset naming pattern: Subject is saved only when
		/// it is not empty, and a reset goes through the setter, so it refreshes and resizes.
		/// </summary>
		bool ShouldSerializeSubject() { return this.Subject != string.Empty; }
		void ResetSubject() { this.Subject = string.Empty; }
		#endregion
	}
	#endregion
}
