/*
 * Builds the UI Automation tree for the scheduler's agenda grid. At the root is a pane that serves
 * the Scroll and Selection patterns. Under it sits a "Days" list with one item per group row in
 * the grid's current view info. Each day holds a caption and an "Appointments" list, which has one
 * item per data row under that group. Day-level elements store only a row handle and look up the
 * row info again on every query, so names and bounds follow the current layout. Each
 * GetChildrenInfo reports the counts that the matching OnChildrenCountChanged then adds as
 * children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraEditors;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Utils;
using System.Windows.Forms;
using CYMENEX.XtraGrid.Views.Base;

namespace CYMENEX.XtraScheduler.Accessibility {
	/// <summary>
	/// Root accessible for the agenda grid control, adding the days list next to the children the
	/// base container creates.
	/// </summary>
	public class AgendaGridAccessible : ContainerBaseAccessible, IScrollProvider, ISelectionProvider {
		AgendaView agendaView;
		ScrollBarAccessible hScrollAccessible;
		/// <summary>
		/// Filled only in OnChildrenCountChanged from existing scroll bar children. While null,
		/// scroll percents read 0 and Scroll and SetScrollPercent leave that axis alone.
		/// </summary>
		ScrollBarAccessible vScrollAccessible;
		public AgendaGridAccessible(AgendaView agendaView, GridControl ownerControl)
			: base(ownerControl) {
			this.agendaView = agendaView;
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = base.GetChildrenInfo();
			// One extra "Days" entry on top of the base children, only while a view is attached;
			// it matches the single AddChild below.
			if(agendaView != null)
				result["Days"] = 1;
			return result;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if(agendaView != null) {
				AddChild(new AgendaDaysListAccessible(agendaView));
				// Runs after the base has created its children, so existing scroll bar accessibles
				// can be cached by orientation. Entries with a null ScrollBar are skipped, and if
				// two share an orientation the last one found is kept.
				foreach(ScrollBarAccessible accessible in FindAllExistingAccessible(a => a is ScrollBarAccessible).Select(a => (ScrollBarAccessible)a)) {
					if(accessible.ScrollBar != null && accessible.ScrollBar.ScrollBarType == ScrollBarType.Vertical) {
						vScrollAccessible = accessible;
					} else if(accessible.ScrollBar != null && accessible.ScrollBar.ScrollBarType == ScrollBarType.Horizontal) {
						hScrollAccessible = accessible;
					}
				}
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override string GetName() {
			return "Agenda";
		}
		/// <summary>
		/// This object answers both Scroll and Selection through its explicit interface members;
		/// every other pattern goes to the base.
		/// </summary>
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.Scroll)
				return this;
			else if(pattern == AutomationPattern.Selection)
				return this;
			else
				return base.GetPatternProvider(pattern);
		}
		protected AgendaGridControl Control { get { return (AgendaGridControl)base.Control; } }
		protected SchedulerGridView GridView { get { return (SchedulerGridView)Control?.MainView; } }
		ScrollBarAccessible HScrollAccessible { get { return hScrollAccessible; } }
		ScrollBarAccessible VScrollAccessible { get { return vScrollAccessible; } }
		double IScrollProvider.HorizontalScrollPercent { get { return HScrollAccessible == null ? 0 : HScrollAccessible.ScrollPercent; } }
		double IScrollProvider.VerticalScrollPercent { get { return VScrollAccessible == null ? 0 : VScrollAccessible.ScrollPercent; } }
		/// <summary>
		/// View size is the owner control's width or height in pixels, not a percentage.
		/// </summary>
		double IScrollProvider.HorizontalViewSize { get { return GetOwnerControl().Width; } }
		double IScrollProvider.VerticalViewSize { get { return GetOwnerControl().Height; } }
		/// <summary>
		/// False when there is no grid view, because the null-conditional chain yields null and
		/// null != null is false.
		/// </summary>
		bool IScrollProvider.HorizontallyScrollable { get { return GridView?.ScrollInfo.HScroll != null; } }
		bool IScrollProvider.VerticallyScrollable { get { return GridView?.ScrollInfo.VScroll != null; } }
		/// <summary>
		/// An axis scrolls only when its amount is not NoAmount, the grid currently has that scroll
		/// bar, and a matching accessible was cached.
		/// </summary>
		void IScrollProvider.Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
			if(horizontalAmount != ScrollAmount.NoAmount && GridView?.ScrollInfo.HScroll != null)
				HScrollAccessible?.DoScroll(horizontalAmount);
			if(verticalAmount != ScrollAmount.NoAmount && GridView?.ScrollInfo.VScroll != null)
				VScrollAccessible?.DoScroll(verticalAmount);
		}
		/// <summary>
		/// A negative percent, such as the usual -1 for no change, leaves that axis where it is.
		/// </summary>
		void IScrollProvider.SetScrollPercent(double horizontalPercent, double verticalPercent) {
			if(horizontalPercent >= 0)
				HScrollAccessible?.SetScrollPercents(horizontalPercent);
			if(verticalPercent >= 0)
				VScrollAccessible?.SetScrollPercents(verticalPercent);
		}
		protected SchedulerGridViewInfo GridViewInfo { get { return GridView?.ViewInfo; } }
		/// <summary>
		/// Maps the scheduler control's selected appointments to appointment elements in this tree,
		/// or returns a shared empty array when nothing is selected. Matching uses the appointment
		/// only, so an appointment shown on three days yields three elements.
		/// </summary>
		IRawElementProviderSimple[] ISelectionProvider.GetSelection() {
			AppointmentBaseCollection selection = agendaView?.Control.SelectedAppointments;
			if(selection == null || selection.Count < 1)
				return EmptyArray<IRawElementProviderSimple>.Instance;
			IRawElementProviderSimple[] result =
				FindAllAccessible(acc => acc is AgendaAppointmentAccessible && selection.Contains(((AgendaAppointmentAccessible)acc).Appointment), false)
				.Select(q => q.AutomationElementProvider).ToArray();
			return result;
		}
		bool ISelectionProvider.CanSelectMultiple { get { return true; } }
		bool ISelectionProvider.IsSelectionRequired { get { return false; } }
		/// <summary>
		/// Clearing the view first means later GetChildrenInfo calls report no "Days" child and
		/// selection returns empty.
		/// </summary>
		public override void Dispose() {
			agendaView = null;
			base.Dispose();
		}
	}
	/// <summary>
	/// List of days, with one child per group row currently in the grid view info.
	/// </summary>
	public class AgendaDaysListAccessible : BaseAccessible {
		AgendaView view;
		public AgendaDaysListAccessible(AgendaView view) {
			this.view = view;
		}
		protected AgendaView View { get { return view; } }
		/// <summary>
		/// Falls back to the base owner when no view is attached.
		/// </summary>
		public override Control GetOwnerControl() { return View?.GridControl ?? base.GetOwnerControl(); }
		protected override string GetName() { return "Days"; }
		SchedulerGridViewInfo GridViewInfo { get { return ((SchedulerGridView)View?.GridControl.MainView)?.ViewInfo; } }
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = new ChildrenInfo();
			// RowsInfo mixes group rows and data rows, so only group rows are counted. For
			// example, rows [group, data, data, group, data] give 2 days, and with no view info
			// the count is 0.
			result[ChildType.Dynamic] = GridViewInfo == null ? 0 : GridViewInfo.RowsInfo.OfType<SchedulerGridGroupRowInfo>().Count();
			return result;
		}

		protected override void OnChildrenCountChanged() {
			if(GridViewInfo != null) {
				foreach(var groupRowInfo in GridViewInfo.RowsInfo.OfType<SchedulerGridGroupRowInfo>()) {
					// Each day keeps only the group row handle, not the row info object, so it
					// stays valid while the layout is rebuilt.
					AddChild(new AgendaDayAccessible(View, groupRowInfo.RowHandle));
				}
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		public override void Dispose() {
			view = null;
			base.Dispose();
		}
	}
	/// <summary>
	/// Common base for agenda day elements: it gets the grid view info and owner control from the
	/// agenda view.
	/// </summary>
	public abstract class AgendaSchedulerElementAccessible : BaseSchedulerElementAccessible {
		protected AgendaSchedulerElementAccessible(AgendaView view)
			: base(view) {
		}
		protected AgendaView View { get { return (AgendaView)base.View; } }
		protected SchedulerGridViewInfo GridViewInfo { get { return ((SchedulerGridView)View?.GridControl.MainView)?.ViewInfo; } }
		public override Control GetOwnerControl() { return View?.GridControl ?? base.GetOwnerControl(); }
		/// <summary>
		/// Converts client coordinates to screen coordinates through the owner control; with no
		/// owner, the client rectangle is returned unchanged.
		/// </summary>
		public override Rectangle ScreenBounds { get { return GetOwnerControl()?.RectangleToScreen(ClientBounds) ?? ClientBounds; } }
	}
	public class AgendaDayAccessible : AgendaSchedulerElementAccessible {
		readonly int rowHandle;
		public AgendaDayAccessible(AgendaView view, int rowHandle)
			: base(view) {
			this.rowHandle = rowHandle;
		}
		/// <summary>
		/// Looked up again on each access; null when the handle no longer maps to a group row.
		/// </summary>
		SchedulerGridGroupRowInfo GroupRowInfo { get { return GridViewInfo?.GetGridRowInfo(rowHandle) as SchedulerGridGroupRowInfo; } }
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = new ChildrenInfo();
			if(View != null) {
				// Two fixed children, caption then appointments, added in the same order in
				// OnChildrenCountChanged.
				result["AgendaDayCaptionAccessible"] = 1;
				result["AgendaDayAppointmentsAccessible"] = 1;
			}
			return result;
		}
		protected override void OnChildrenCountChanged() {
			if(View != null) {
				AddChild(new AgendaDayCaptionAccessible(View, rowHandle));
				AddChild(new AgendaDayAppointmentsAccessible(View, rowHandle));
			}
		}
		/// <summary>
		/// Bounds cover the group row and every row whose parent is this group. For example, a
		/// group at (0,0,200,20) with rows at (0,20,200,30) and (0,50,200,30) gives (0,0,200,80).
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(GridViewInfo == null || GroupRowInfo == null)
					return Rectangle.Empty;
				Rectangle result = GroupRowInfo.TotalBounds;
				foreach(SchedulerGridDataRowInfo appointment in GridViewInfo.RowsInfo.Where(e => GridViewInfo.View.GetParentRowHandle(e.RowHandle) == GroupRowInfo.RowHandle)) {
					result = Rectangle.Union(result, appointment.TotalBounds);
				}
				return result;
			}
		}
		public AgendaGridHeader Header { get { return GroupRowInfo?.Header; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ListItem;
		}
		protected override string GetName() {
			if(Header == null)
				return string.Empty;
			// Caption and additional caption joined by one space; an empty additional caption
			// leaves a trailing space.
			return Header.Caption + " " + Header.AdditionalCaption;
		}
		/// <summary>
		/// Days do not offer SelectionItem; the base decides all other default patterns.
		/// </summary>
		protected override bool IsDefaultPatternSupported(AutomationPattern pattern) {
			if(pattern == AutomationPattern.SelectionItem)
				return false;
			return
				base.IsDefaultPatternSupported(pattern);
		}
	}
	/// <summary>
	/// Static text for a day's header; its bounds are the group row's alone, without the
	/// appointment rows.
	/// </summary>
	public class AgendaDayCaptionAccessible : AgendaSchedulerElementAccessible {
		readonly int rowHandle;
		public AgendaDayCaptionAccessible(AgendaView view, int rowHandle)
			: base(view) {
			this.rowHandle = rowHandle;
		}
		SchedulerGridGroupRowInfo GroupRowInfo { get { return GridViewInfo?.GetGridRowInfo(rowHandle) as SchedulerGridGroupRowInfo; } }
		public override Rectangle ClientBounds {
			get {
				return GroupRowInfo?.TotalBounds ?? Rectangle.Empty;
			}
		}
		public AgendaGridHeader Header { get { return GroupRowInfo?.Header; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
		protected override string GetName() {
			return GetNameCore(Header);
		}
		/// <summary>
		/// Takes the header as a parameter so the Header lookup runs once per name request.
		/// </summary>
		static string GetNameCore(AgendaGridHeader localHeader) {
			if(localHeader == null)
				return string.Empty;
			return localHeader.Caption + " " + localHeader.AdditionalCaption;
		}
	}
	public class AgendaDayAppointmentsAccessible : AgendaSchedulerElementAccessible {
		readonly int rowHandle;
		public AgendaDayAppointmentsAccessible(AgendaView view, int rowHandle) : base(view) {
			this.rowHandle = rowHandle;
		}
		SchedulerGridGroupRowInfo GroupRowInfo { get { return GridViewInfo?.GetGridRowInfo(rowHandle) as SchedulerGridGroupRowInfo; } }
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo result = new ChildrenInfo();
			if(GridViewInfo != null && GroupRowInfo != null)
				result[ChildType.Dynamic] = GridViewInfo.RowsInfo.Where(e => GridViewInfo.View.GetParentRowHandle(e.RowHandle) == GroupRowInfo.RowHandle).Count();
			return result;
		}
		protected override void OnChildrenCountChanged() {
			if(GridViewInfo != null && GroupRowInfo != null) {
				foreach(var appointment in GridViewInfo.RowsInfo.Where(e => GridViewInfo.View.GetParentRowHandle(e.RowHandle) == GroupRowInfo.RowHandle)) {
					// Each row becomes an element keyed by the appointment and the date from its
					// view info, so one appointment shown on several days gives separate elements.
					AddChild(new AgendaAppointmentAccessible(View, ((SchedulerGridDataRowInfo)appointment).AppointmentViewInfo.Appointment, ((SchedulerGridDataRowInfo)appointment).AppointmentViewInfo.Date));
				}
			}
		}
		public override Rectangle ClientBounds {
			get {
				Rectangle result = Rectangle.Empty;
				if(GridViewInfo != null && GroupRowInfo != null) {
					foreach(SchedulerGridDataRowInfo appointment in GridViewInfo.RowsInfo.Where(e => GridViewInfo.View.GetParentRowHandle(e.RowHandle) == GroupRowInfo.RowHandle)) {
						// Starts from the first row's bounds instead of joining with
						// Rectangle.Empty. A union with Empty would pull in the origin: Empty with
						// (10,40,100,20) gives (0,0,110,60). With no rows the result stays empty.
						if(result == Rectangle.Empty)
							result = appointment.TotalBounds;
						else result = Rectangle.Union(result, appointment.TotalBounds);
					}
				}

				return result;
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		protected override string GetName() {
			return "Appointments";
		}
	}
	/// <summary>
	/// Element for one appointment occurrence, told apart from other occurrences by the appointment
	/// plus its date.
	/// </summary>
	public class AgendaAppointmentAccessible : BaseAppointmentAccessible {
		readonly DateTime date;
		BaseAccessible htmlAccessible;
		public AgendaAppointmentAccessible(AgendaView view, Appointment apt, DateTime date) : base(view, apt) {
			this.date = date;
			// When the appointment's view info has an HTML element client, an HTML accessible is
			// built once here and becomes the only child in place of the base children.
			AppointmentViewInfo vi = FindAppointmentViewInfo();
			if(vi != null && vi.HtmlElement != null && vi.HtmlElement.Client != null)
				htmlAccessible = CYMENEX.Utils.Html.DxHtmlBaseAccessible.CreateDxHtmlAccessible(vi.HtmlElement.Client, null);

		}
		/// <summary>
		/// Reports focus only on itself, never on a child.
		/// </summary>
		protected override BaseAccessible GetFocused() {
			if(Focused)
				return this;
			return null;
		}
		protected override ChildrenInfo GetChildrenInfo() {
			if(htmlAccessible != null)
				return new ChildrenInfo { { "HtmlAccessible", 1 } };
			return base.GetChildrenInfo();
		}
		protected override void OnChildrenCountChanged() {
			if(htmlAccessible != null)
				AddChild(htmlAccessible);
			else
				base.OnChildrenCountChanged();
		}
		protected override CYMENEX.XtraScheduler.Drawing.AppointmentViewInfo FindAppointmentViewInfo() {
			// Searches a copy of all appointment view infos for the one with the same appointment
			// and date.
			return View?.ViewInfo?.CopyAllAppointmentViewInfos().Find(a => a.Appointment == Appointment && ((AgendaAppointmentViewInfo)a).Date == Date);
		}
		protected AgendaView View { get { return (AgendaView)base.View; } }
		public DateTime Date { get { return date; } }
		public override Control GetOwnerControl() { return View?.GridControl; }
		protected override bool Focused {
			get {
				if(View == null)
					return false;
				// Focused when the grid's focused row object is an agenda view info for this same
				// appointment and date.
				AgendaAppointmentViewInfo focused = ((SchedulerGridView)((AgendaGridControl)(View?.GridControl)).MainView).FocusedRowObject as AgendaAppointmentViewInfo;
				return focused != null && focused.Appointment == Appointment && focused.Date == Date;
			}
		}
		protected override List<BaseAccessible> GetAllAppointmentAccessibles() {
			// Walks up the parents to the "Days" list so that appointment elements from every day
			// are gathered. If no such ancestor exists, the list is empty.
			BaseAccessible day = ParentCore;
			while(day != null) {
				if(day is AgendaDaysListAccessible)
					break;
				day = day.ParentCore;
			}
			if(day is AgendaDaysListAccessible) {
				return day.FindAllAccessible(a => a is BaseAppointmentAccessible, false).ToList();
			}
			return new List<BaseAccessible>();
		}
		public override Rectangle ScreenBounds { get { return GetOwnerControl()?.RectangleToScreen(ClientBounds) ?? ClientBounds; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ListItem;
		}
	}
	/// <summary>
	/// Pane for a day view's all-day area, with one child per cell of its scroll container.
	/// </summary>
	public class AllDayAreaAccessible : BaseSchedulerElementAccessible {
		public AllDayAreaAccessible(DayView view) : base(view) {
		}
		public DayView DayView { get { return (DayView)base.View; } }
		/// <summary>
		/// Non-empty only when ShowAllDayArea is true and the scroll container exists.
		/// </summary>
		public override Rectangle ClientBounds { get { return DayView?.ShowAllDayArea == true ? DayView.ViewInfo?.AllDayAreaScrollContainer?.Bounds ?? Rectangle.Empty : Rectangle.Empty; } }
		public override object GetOwner() { return DayView?.ViewInfo?.AllDayAreaScrollContainer; }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override string GetName() {
			return "All-Day Area";
		}
		protected override ChildrenInfo GetChildrenInfo() {
			// One "Day Header" entry per all-day cell, or 0 when the container or its cells are
			// missing.
			return new ChildrenInfo("Day Header", DayView?.ViewInfo?.AllDayAreaScrollContainer?.Cells?.Count ?? 0);
		}
		protected override void OnChildrenCountChanged() {
			if(DayView?.ViewInfo?.AllDayAreaScrollContainer?.Cells != null) {
				foreach(SchedulerViewCellBase c in DayView.ViewInfo.AllDayAreaScrollContainer.Cells) {
					// Each cell becomes an all-day cell element built from the cell's resource and
					// interval.
					AddChild(new AllDayCellAccessible(DayView, c.Resource, c.Interval));
				}
			}
		}
	}
}
