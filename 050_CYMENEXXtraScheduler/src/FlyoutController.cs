/*
 * Shows and closes a single appointment flyout for a scheduler control. ShowFlyout asks the
 * owner's events whether to show and what control to use, wraps that control in a new FlyoutPanel,
 * and opens it as a beak form aimed at the appointment's on-screen bounds. Two pieces of state are
 * shared. The panel is disposed and nulled on every close that gets past the visibility check. A
 * weak reference to the shown appointment survives such closes and blocks reopening for that same
 * appointment until it is reset or collected. Closing on lost focus leaves the flyout open while
 * focus is inside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Localization;

namespace CYMENEX.XtraScheduler {
	#region FlyoutController
	public class FlyoutController : IDisposable {
		#region Static Members
		/// <summary>
		/// Multiplied by the default text height to get the default flyout width; for a 13-pixel
		/// text height the width is Math.Round(19.3846... * 13) = 252.
		/// </summary>
		const double DefaultFontHorizontalFactor = 19.384615384615383;
		#endregion
		#region Fields
		FlyoutPanel flyoutPanel;
		SchedulerControl owner;
		/// <summary>
		/// Weak, so the controller does not keep the last shown appointment alive;
		/// GetActiveAppointment returns null once it has been collected.
		/// </summary>
		WeakReference activeAppointment;
		#endregion
		public FlyoutController(SchedulerControl owner) {
			Guard.ArgumentNotNull(owner, "owner");
			this.owner = owner;
		}
		#region Properties
		internal FlyoutPanel FlyoutPanel { get { return flyoutPanel; } }
		internal SchedulerControl Owner { get { return owner; } }
		internal WeakReference ActiveAppointment { get { return activeAppointment; } }
		internal virtual bool IsFlyoutVisible {
			get { return FlyoutPanel != null && FlyoutPanel.Visible; }
		}
		#endregion
		#region Methods
		public virtual void ShowFlyout(IAppointmentView aptView) {
			Guard.ArgumentNotNull(aptView, "aptView");
			Appointment activeAppointment = GetActiveAppointment();
			// Hovering the appointment already recorded as active does nothing, even after its
			// flyout was closed with CloseAllFlyouts(false), because that close leaves the
			// reference in place.
			if (aptView.Appointment == null || activeAppointment == aptView.Appointment)
				return;
			// Only one flyout exists at a time, so a visible one is closed and its panel disposed
			// before another is built.
			if (IsFlyoutVisible)
				CloseAllFlyouts(false);
			Control flyoutControl = CreateFlyoutControl(aptView);
			// Null when the appointment is gone or a Showing handler cancelled; in that case no
			// panel is created and no appointment is recorded.
			if (flyoutControl == null)
				return;
			this.flyoutPanel = new FlyoutPanel();
			InitializeFlyoutPanel(this.flyoutPanel);
			this.flyoutPanel.Controls.Add(flyoutControl);
			// Keeps the panel's Size following the flyout control's Size as the control changes.
			this.flyoutPanel.BindProperty("Size", "Size", flyoutControl, DataSourceUpdateMode.OnPropertyChanged);
			// Recorded only after a control was produced, so a cancelled flyout does not block a
			// later attempt for the same appointment.
			this.activeAppointment = new WeakReference(aptView.Appointment);
			ShowFlyoutCore(flyoutControl, aptView);
		}
		public virtual void CloseFlyout(IAppointmentView aptView) {
			CloseAllFlyouts(false);
		}
		/// <summary>
		/// Passing true clears the active appointment so the same appointment can show its flyout
		/// again; false keeps it.
		/// </summary>
		public virtual void CloseAllFlyouts(bool allowRecurrence) {
			if (allowRecurrence) {
				this.ResetActiveAppointment();
			}
			this.CloseAll();
		}
		public void EnsureFlyoutsClosed() {
			if (this.IsFlyoutVisible)
				this.CloseAllFlyouts(false);
		}
		public void Dispose() {
			Dispose(true);
		}
		internal Appointment GetActiveAppointment() {
			Appointment res = null;
			if (this.activeAppointment != null)
				res = this.activeAppointment.Target as Appointment;
			return res;
		}
		/// <summary>
		/// Unlike CloseAllFlyouts, this keeps the flyout open while focus is inside the panel and
		/// never clears the active appointment.
		/// </summary>
		internal void CloseAllFlyoutsOnLostFocus() {
			if (!IsFlyoutVisible)
				return;
			CloseAll(true);
		}
		protected internal virtual Control CreateFlyoutControl(IAppointmentView aptView) {
			// The data is built before the null check; CreateFlyoutData skips the customize event
			// when there is no appointment. GetSubjectAppearance requires aptView to be an
			// AppointmentViewInfo.
			IAppointmentFlyoutData flyoutData = CreateFlyoutData(aptView, new AppearanceObject(), GetSubjectAppearance(aptView), Owner?.TimeZoneHelper);
			if (aptView.Appointment == null)
				return null;
			AppointmentFlyoutShowingEventArgs e = new AppointmentFlyoutShowingEventArgs(flyoutData);
			RaiseAppointmentFlyoutShowing(e);
			// Checked again after the Showing handlers run; a handler may cancel, or may supply
			// its own control in e.Control, which is then used instead of the default one.
			if (e.Cancel || aptView.Appointment == null)
				return null;
			return e.Control ?? CreateDefaultFlyoutControl(aptView, flyoutData);
		}
		protected internal virtual IAppointmentFlyoutData CreateFlyoutData(IAppointmentView aptView, AppearanceObject appearance, AppearanceObject subjectAppearance, TimeZoneHelper timeZoneHelper) {
			CustomizeAppointmentFlyoutEventArgs e = new CustomizeAppointmentFlyoutEventArgs();
			e.Fill(aptView.Appointment, appearance, subjectAppearance, timeZoneHelper);
			// Fill runs even for a null appointment, but the customize handlers are raised only
			// when there is one.
			if (aptView.Appointment != null)
				RaiseCustomizeAppointmentFlyout(e);
			return e;
		}
		protected internal virtual void RaiseCustomizeAppointmentFlyout(CustomizeAppointmentFlyoutEventArgs flyoutData) {
			Owner.RaiseCustomizeAppointmentFlyout(flyoutData);
		}
		protected internal virtual void RaiseAppointmentFlyoutShowing(AppointmentFlyoutShowingEventArgs e) {
			Owner.RaiseAppointmentFlyoutShowing(e);
		}
		protected internal BeakPanelBeakLocation GetFlyoutPosition() {
			// Inherit and No both put the beak on the left; only RightToLeft.Yes moves it to the
			// right.
			return (Owner.RightToLeft != RightToLeft.Yes) ? BeakPanelBeakLocation.Left : BeakPanelBeakLocation.Right;
		}
		protected virtual void ShowFlyoutCore(Control flyoutControl, IAppointmentView appointmentView) {
			// Opens the panel using the appointment's clipped screen bounds and the current mouse
			// position; the visibility controller receives both the flyout control and the panel.
			flyoutPanel.ShowBeakForm(GetAppointmentBounds(appointmentView), Control.MousePosition, false, Owner, Point.Empty, new AppointmentFlyoutVisibilityController(flyoutControl, this.FlyoutPanel));
		}
		protected virtual void InitializeFlyoutPanel(FlyoutPanel flyout) {
			flyout.RightToLeft = Owner.RightToLeft;
			flyout.OptionsBeakPanel.BeakLocation = GetFlyoutPosition();
			flyout.OptionsBeakPanel.AnimationType = CYMENEX.Utils.Win.PopupToolWindowAnimation.Fade;
			// Outer clicks are not set to close the panel; it is closed through this controller's
			// close methods and lost-focus handling.
			flyout.OptionsBeakPanel.CloseOnOuterClick = false;
			flyout.LookAndFeel.SetSkinStyle(Owner.LookAndFeel.ActiveSkinName);
			flyout.OwnerControl = Owner;
		}
		protected virtual Control CreateDefaultFlyoutControl(IAppointmentView aptView, IAppointmentFlyoutData flyoutData) {
			AppointmentFlyoutControlController appointmentFlyoutControlController = new AppointmentFlyoutControlController(flyoutData);
			AppointmentFlyoutControl appointmentFlyoutControl = CreateDefaultFlyoutControlInstance();
			InitializeAppointmentFlyoutControl(aptView, appointmentFlyoutControl, appointmentFlyoutControlController);
			InitializeBindings(appointmentFlyoutControlController, appointmentFlyoutControl);
			return appointmentFlyoutControl;
		}
		protected virtual AppointmentFlyoutControl CreateDefaultFlyoutControlInstance() {
			return new AppointmentFlyoutControl();
		}
		void ResetActiveAppointment() {
			this.activeAppointment = null;
		}
		/// <summary>
		/// Hides with HideBeakForm(true) and then disposes the panel, so FlyoutPanel is null after
		/// any close that gets past both checks.
		/// </summary>
		protected virtual void CloseAll(bool stayOpenIfFocusInside = false) {
			if (!IsFlyoutVisible)
				return;
			if (stayOpenIfFocusInside && FlyoutPanel.ContainsFocus)
				return;
			this.flyoutPanel.HideBeakForm(true);
			DestroyFlyoutPanel();
		}
		void InitializeAppointmentFlyoutControl(IAppointmentView aptView, AppointmentFlyoutControl aptFlyoutControl, AppointmentFlyoutControlController controller) {
			aptFlyoutControl.LookAndFeel.SetSkinStyle(Owner.LookAndFeel.ActiveSkinName);
			int width = (int)Math.Round(DefaultFontHorizontalFactor * GetDefaultTextHeight(controller.Appearance));
			// Height is 180 scaled for the owner's vertical DPI; the width comes from the font, as
			// traced at DefaultFontHorizontalFactor.
			aptFlyoutControl.Size = new Size(width, this.Owner.ScaleDPI.ScaleVertical(180));
			aptFlyoutControl.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			aptFlyoutControl.SubjectAutoHeight = this.Owner.OptionsFlyout.SubjectAutoHeight;
			aptFlyoutControl.AllowHtmlText = this.Owner.ActiveView.GetAllowHtmlText();
			aptFlyoutControl.AppointmentBandDrawer = new DefaultAppointmentBandDrawer(aptView, this.Owner);
		}
		int GetDefaultTextHeight(AppearanceObject appearance) {
			GraphicsInfo gi = new GraphicsInfo();
			// A graphics context at the owner's DPI is acquired only to measure text, and the
			// finally block releases it even if measuring throws.
			gi.AddGraphics(null, owner.ScaleDPI);
			try {
				Size textSize = appearance.CalcDefaultTextSize(gi.Cache);
				return textSize.Height;
			}
			finally {
				gi.ReleaseGraphics();
			}
		}
		void InitializeBindings(AppointmentFlyoutControlController aptFlyoutControlController, AppointmentFlyoutControl aptFlyoutControl) {
			// Each binding links a flyout control property to a controller property and updates on
			// property change, so the control shows the values the controller holds.
			aptFlyoutControl.BindProperty("StartDateText", "StartDate", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("EndDateText", "EndDate", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("StartTimeText", "StartTime", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("EndTimeText", "EndTime", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("Subject", "Subject", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("LocationText", "LocationText", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ReminderText", "ReminderText", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("SubjectAppearance", "SubjectAppearance", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ControlAppearance", "Appearance", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowLocationField", "ShowLocationField", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowReminderField", "ShowReminderField", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowSubjectBand", "ShowSubjectBand", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowStatusBand", "ShowStatusBand", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowStartDateField", "ShowStartDateField", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
			aptFlyoutControl.BindProperty("ShowEndDateField", "ShowEndDateField", aptFlyoutControlController, DataSourceUpdateMode.OnPropertyChanged);
		}
		AppearanceObject GetSubjectAppearance(IAppointmentView aptView) {
			// The direct cast throws InvalidCastException for views that are not
			// AppointmentViewInfo. With no display text item a fresh AppearanceObject is used;
			// otherwise the flyout gets a Clone of the item's appearance rather than the item's
			// own object.
			AppointmentViewInfo viewInfo = (AppointmentViewInfo)aptView;
			if (viewInfo.DisplayTextItem == null)
				return new AppearanceObject();
			else
				return (AppearanceObject)viewInfo.DisplayTextItem.Appearance.Clone();
		}
		void DestroyFlyoutPanel() {
			if (flyoutPanel != null)
				flyoutPanel.Dispose();
			flyoutPanel = null;
		}
		Rectangle GetAppointmentBounds(IAppointmentView aptView) {
			AppointmentViewInfo viewInfo = aptView as AppointmentViewInfo;
			// Views that are not AppointmentViewInfo are rejected with InvalidOperationException.
			if (!(aptView is AppointmentViewInfo))
				throw new System.InvalidOperationException("appointmentView");
			Rectangle aptRect = viewInfo.GetVisualBounds();
			// Clipping to ViewBounds keeps the target inside the visible view; for example, an
			// appointment starting above the scrolled area is cut at the view's top edge. If the
			// two do not overlap, Intersect yields an empty rectangle.
			return RectangleToScreen(Rectangle.Intersect(aptRect, owner.ViewBounds));
		}
		Rectangle RectangleToScreen(Rectangle rect) {
			// Converted through the active view's PointToScreen, so rect must be in that view's
			// client coordinates.
			return new Rectangle(owner.ActiveView.PointToScreen(rect.Location), rect.Size);
		}
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				// CloseAll acts only on a visible panel; DestroyFlyoutPanel also disposes a panel
				// that is hidden.
				CloseAll();
				DestroyFlyoutPanel();
			}
			// These fields are cleared even when disposing is false.
			owner = null;
			flyoutPanel = null;
			activeAppointment = null;
		}
		#endregion
	}
	#endregion
}
