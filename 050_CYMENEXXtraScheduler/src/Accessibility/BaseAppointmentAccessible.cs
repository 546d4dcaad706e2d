/*
 * Exposes scheduler appointments to accessibility clients as UI Automation elements.
 * AppointmentsAccessible is the pane that builds children for the more buttons, the visible
 * navigation buttons and each appointment view info. It adds the appointments sorted by start.
 * Each AppointmentAccessible keeps only its appointment, resource and interval, and looks up the
 * matching view info again on every query, so bounds, status and name follow the current layout.
 * Selection state is read from and written to the control's SelectedAppointments collection. The
 * last selected appointment counts as focused.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;
	using CYMENEX.Accessibility;
	using CYMENEX.UIAutomation;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.XtraScheduler.Drawing;

	/// <summary>
	/// Base element for one appointment, matched to its view info by appointment only; it serves
	/// the SelectionItem pattern.
	/// </summary>
	public class BaseAppointmentAccessible : BaseSchedulerElementAccessible, ISelectionItemProvider {
		Appointment apt;
		public BaseAppointmentAccessible(SchedulerViewBase view, Appointment apt)
			: base(view) {
			this.apt = apt;
		}
		public Appointment Appointment { get { return apt; } }
		public override object GetOwner() {
			return Appointment;
		}
		protected override string GetDefaultAction() {
			return AccSchedulerLocalizer.GetString(AccSchedulerStringId.DoubleClickingOpensNewAppointment);
		}
		/// <summary>
		/// BeginInvoke posts the edit form to the control's message loop, so the accessibility call
		/// returns before the modal form opens. With no scheduler, nothing happens.
		/// </summary>
		protected override void DoDefaultAction() {
			if (Scheduler != null) {
				Scheduler.BeginInvoke(new Action(() => {
					Scheduler.ShowEditAppointmentForm(Appointment);
				}));
			}
		}
		protected override string GetDescription() {
			return AccSchedulerLocalizer.GetString(AccSchedulerStringId.AppointmentDescription);
		}
		/// <summary>
		/// Empty when there is no layout or the appointment has no view info in it, for example
		/// when it is scrolled out of the visible range; BaseSchedulerElementAccessible.GetState
		/// then reports Invisible.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if (View == null || View.ViewInfo == null)
					return Rectangle.Empty;
				var viewInfo = FindAppointmentViewInfo();
				if (viewInfo == null)
					return Rectangle.Empty;
				return viewInfo.GetVisualBounds();
			}
		}

		protected override AccessibleRole GetRole() {
			return AccessibleRole.Cell;
		}
		/// <summary>
		/// Joins the non-null parts with ", " in the order subject, duration, status, location,
		/// resource, recurring, then appends the position after ". ". Example: subject "Standup",
		/// location "Room 1", third of five appointments gives "Standup, &lt;duration&gt;, Location
		/// Room 1. 3 of 5". Each helper returns null rather than an empty string, so skipped parts
		/// leave no stray separator.
		/// </summary>
		protected override string GetName() {
			string[] texts = { GetTextSubject(), GetTextDuration(), GetTextStatus(), GetTextLocation(),
				GetTextResource(), GetTextRecurring() };
			string name = "";
			foreach (string text in texts) {
				if (text != null) {
					if (name.Length > 0)
						name += ", ";
					name += text;
				}
			}
			string position = GetTextPosition();
			if (!string.IsNullOrEmpty(position))
				name += ". " + position;
			return name;
		}
		string GetTextDuration() {
			// A missing appointment falls back to DateTime.MinValue for both ends, so the text
			// still formats.
			DateTime start = Appointment?.Start ?? DateTime.MinValue, end = Appointment?.End ?? DateTime.MinValue;
			object dateTimeFormat = string.Empty;
			// The second format argument is the start value only when start and end fall on
			// different dates, for example Mon 22:00 to Tue 01:00. For 09:00 to 17:00 on one day
			// it is an empty string.
			if (!start.Date.Equals(end.Date))
				dateTimeFormat = start;
			return string.Format(AccSchedulerLocalizer.GetString(AccSchedulerStringId.AppointmentStartAndEndTimeText), start, dateTimeFormat, end, end);
		}
		string GetTextStatus() {
			var viewInfo = FindAppointmentViewInfo();
			if (!string.IsNullOrEmpty(viewInfo?.Status?.DisplayName))
				return string.Format("{0} {1}", AccSchedulerLocalizer.GetString(AccSchedulerStringId.AppointmentStatusText), viewInfo.Status.DisplayName);
			return null;
		}
		string GetTextSubject() {
			string subject = Appointment?.Subject;
			if (!string.IsNullOrEmpty(subject))
				return subject;
			return null;
		}
		string GetTextLocation() {
			string location = Appointment?.Location;
			if (!string.IsNullOrEmpty(location))
				return "Location " + location;
			return null;
		}
		string GetTextResource() {
			var viewInfo = FindAppointmentViewInfo();
			if (viewInfo?.Resource?.HasCaption() == true)
				return "Resource " + viewInfo.Resource.Caption;
			return null;
		}
		string GetTextRecurring() {
			if (Appointment?.IsRecurring == true)
				return "Recurring appointment";
			return null;
		}
		/// <summary>
		/// Position is 1-based within the parent's appointment children. An element that is not
		/// among them, or has no parent, gets no position suffix.
		/// </summary>
		string GetTextPosition() {
			var accessibles = GetAllAppointmentAccessibles();
			if (accessibles != null && accessibles.Contains(this)) {
				return $"{accessibles.IndexOf(this) + 1} of {accessibles.Count}";
			};
			return null;
		}
		protected virtual List<BaseAccessible> GetAllAppointmentAccessibles() {
			return ParentCore?.FindAllAccessible(a => a is BaseAppointmentAccessible, false).ToList()
				?? new List<BaseAccessible>();
		}
		/// <summary>
		/// Returns the first view info for this appointment. An appointment spread over several
		/// resources or intervals has more than one, which is why AppointmentAccessible narrows the
		/// match.
		/// </summary>
		protected virtual AppointmentViewInfo FindAppointmentViewInfo() {
			return View?.ViewInfo?.CopyAllAppointmentViewInfos().Find(a => a.Appointment == Appointment);
		}
		protected override AccessibleStates GetState() {
			// Selectable, multi-selectable and focusable are added on top of the visibility flags
			// from the base class, so even an invisible appointment keeps them.
			var state = base.GetState() | AccessibleStates.Selectable | AccessibleStates.MultiSelectable | AccessibleStates.Focusable;
			if (Selected)
				state |= AccessibleStates.Selected;
			if (Focused)
				state |= AccessibleStates.Focused;
			return state;
		}
		bool Selected {
			get {
				var view = View;
				if (view is null)
					return false;
				return view.Control.SelectedAppointments.Contains(Appointment);
			}
		}
		/// <summary>
		/// Focus means being the last item of SelectedAppointments. Only one appointment can be
		/// focused, and it is usually the most recently added selection.
		/// </summary>
		protected virtual bool Focused {
			get {
				return View != null && View.Control.SelectedAppointments.LastOrDefault() == Appointment;
			}
		}
		public override string Value => "Appointment";
		/// <summary>
		/// The IsDisposed guard makes a second Dispose a no-op.
		/// </summary>
		public override void Dispose() {
			if (!IsDisposed) {
				this.apt = null;
				base.Dispose();
			}
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if (pattern == AutomationPattern.SelectionItem)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region ISelectionItemProvider
		/// <summary>
		/// Select replaces the whole selection. AddToSelection and RemoveFromSelection change only
		/// this appointment. All three do nothing without an appointment or a scheduler.
		/// </summary>
		void ISelectionItemProvider.Select() {
			if (Appointment != null && Scheduler != null) {
				Scheduler.SelectedAppointments.Clear();
				Scheduler.SelectedAppointments.Add(Appointment);
			}
		}
		void ISelectionItemProvider.AddToSelection() {
			if (Appointment != null && Scheduler != null) 
				Scheduler.SelectedAppointments.Add(Appointment);
		}
		void ISelectionItemProvider.RemoveFromSelection() {
			if (Appointment != null && Scheduler != null) 
				Scheduler.SelectedAppointments.Remove(Appointment);
		}
		bool ISelectionItemProvider.IsSelected {
			get {
				return Selected;
			}
		}
		IRawElementProviderSimple ISelectionItemProvider.SelectionContainer {
			get {
				return ParentCore?.AutomationElementProvider;
			}
		}
		#endregion
	}
	/// <summary>
	/// One appointment as it appears in a particular resource and interval. It also serves
	/// ScrollItem, and it exposes an HTML child when the view info renders HTML.
	/// </summary>
	public class AppointmentAccessible : BaseAppointmentAccessible, IScrollItemProvider {
		Resource resource;
		TimeInterval interval;
		BaseAccessible htmlAccessible;
		public AppointmentAccessible(SchedulerViewBase view, Appointment apt, Resource resource, TimeInterval interval) : base(view, apt) {
			this.resource = resource;
			this.interval = interval;
			// Resource and interval have to be assigned before this call, because the overridden
			// FindAppointmentViewInfo compares against them.
			var viewInfo = FindAppointmentViewInfo();
			if (viewInfo?.HtmlElement?.Client != null)
				htmlAccessible = Utils.Html.DxHtmlBaseAccessible.CreateDxHtmlAccessible(viewInfo.HtmlElement.Client, null);
		}
		protected override BaseAccessible GetFocused() {
			return Focused ? this : null;
		}
		/// <summary>
		/// The HTML child must be declared in the count here and then added in
		/// OnChildrenCountChanged. Both methods switch on the same null test, so the count and the
		/// children match.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			if (htmlAccessible != null) {
				return new ChildrenInfo() { ["HtmlAccessible"] = 1 };
			}
			return base.GetChildrenInfo();
		}
		protected override void OnChildrenCountChanged() {
			if (htmlAccessible != null) {
				AddChild(htmlAccessible);
				return;
			}
			base.OnChildrenCountChanged();
		}
		public Resource Resource { get { return resource; } }
		public TimeInterval Interval { get { return interval; } }
		/// <summary>
		/// Requires the same appointment, the same resource Id (null on both sides matches) and an
		/// equal interval. This picks the one segment this element stands for, not just the first
		/// one.
		/// </summary>
		protected override AppointmentViewInfo FindAppointmentViewInfo() {
			return View?.ViewInfo?.CopyAllAppointmentViewInfos().Find(a => {
				if (a.Appointment == Appointment)
					if (a.Resource?.Id == Resource?.Id)
						return a.Interval.Equals(Interval);
				return false;
			});
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if (pattern == AutomationPattern.ScrollItem)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region IScrollItemProvider
		/// <summary>
		/// Only DayView scrolls: it moves the top visible row to the time of day of the interval
		/// start, for example 14:30, and then syncs the scroll bar. In other views the call does
		/// nothing.
		/// </summary>
		void IScrollItemProvider.ScrollIntoView() {
			if (View is DayView) {
				((DayView)View).TopRowTime = Interval.Start.TimeOfDay;
				Scheduler?.UpdateDateTimeScrollBarValue();
			}
		}
		#endregion
		public override void Dispose() {
			if (!IsDisposed) {
				resource = null;
				interval = null;
				base.Dispose();
			}
		}
	}
	/// <summary>
	/// Container pane for all appointment, more-button and navigation-button elements; it serves
	/// the Selection pattern over its appointment children.
	/// </summary>
	public class AppointmentsAccessible : BaseSchedulerElementAccessible, ISelectionProvider {
		public AppointmentsAccessible(SchedulerViewBase view)
			: base(view) {
		}
		public override Rectangle ClientBounds {
			get { return Scheduler?.ClientBounds ?? Rectangle.Empty; }
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override string GetName() {
			return "Appointments";
		}
		/// <summary>
		/// The three counts use the same sources and filters as OnChildrenCountChanged: every more
		/// button, only visible navigation buttons, and every appointment view info.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			var count = new ChildrenInfo();
			if (View?.ViewInfo != null) {
				count["Appointment"] += GetAppointmentsCount();
				count["More Button"] = View.ViewInfo.GetMoreButtons().Count();
				count["Navigation Button"] = View.ViewInfo.NavigationButtons.Where(b => b.Visible).Count();
			}
			return count;
		}
		int GetAppointmentsCount() {
			return View?.ViewInfo?.CopyAllAppointmentViewInfos().Count ?? 0;
		}
		protected override void OnChildrenCountChanged() {
			if (View?.ViewInfo == null)
				return;
			foreach (var btn in View.ViewInfo.GetMoreButtons()) {
				AddChild(new MoreButtonAccessible(View, btn.Resource, btn.Interval));
			}
			foreach (var btn in View.ViewInfo.NavigationButtons) {
				if (btn.Visible)
					AddChild(new NavigationButtonAccessible(View, btn.Resource, btn is Drawing.NavigationButtonNext));
			}
			AddChildAppointmentsAccessible();
		}
		void AddChildAppointmentsAccessible() {
			if (View?.ViewInfo == null)
				return;
			var infos = View.ViewInfo.CopyAllAppointmentViewInfos();
			// Sorts by segment start and breaks ties by the appointment's own start. This sets the
			// order in which appointment children are added, and so the "n of m" position in their
			// names.
			infos.Sort((a, b) => {
				int result = Comparer.Default.Compare(a.Interval.Start, b.Interval.Start);
				if (result != 0)
					return result;
				return Comparer.Default.Compare(a.AppointmentInterval.Start, b.AppointmentInterval.Start);
			});
			for (int i = 0; i < infos.Count; i++) {
				AddChild(new AppointmentAccessible(View, infos[i].Appointment, infos[i].Resource, infos[i].Interval));
			}
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if (pattern == AutomationPattern.Selection)
				return this;
			return base.GetPatternProvider(pattern);
		}
		#region ISelectionProvider
		IRawElementProviderSimple[] ISelectionProvider.GetSelection() {
			var items = GetSelectedAppointmentsAccessible()
				.Select(acc => acc.AutomationElementProvider)
				.ToArray();
			return items;
		}
		/// <summary>
		/// Lazy filter over the current children. It yields nothing when the scheduler is null.
		/// </summary>
		IEnumerable<AppointmentAccessible> GetSelectedAppointmentsAccessible() {
			var children = Children;
			foreach (var child in children) {
				if (child is AppointmentAccessible && Scheduler != null &&
					Scheduler.SelectedAppointments.Contains(((AppointmentAccessible)child).Appointment)) {
					yield return (AppointmentAccessible)child;
				}
			}
		}
		bool ISelectionProvider.CanSelectMultiple {
			get {
				return true;
			}
		}
		bool ISelectionProvider.IsSelectionRequired {
			get {
				return false;
			}
		}
		#endregion
	}
}
