/*
 * Exposes a calendar control to accessibility clients as a tree. In the TouchUI view the touch
 * base class handles everything. In other views the control lists one AccessibleCalendar per month
 * panel in the view info, then whichever header, Today and Clear buttons are shown. Each
 * AccessibleCalendar lists its day cells and then its own header buttons. Focus is tracked at both
 * levels, by hit-testing child bounds against a point or by finding the selected day cell, and
 * each change of focus is reported to clients through the control.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Drawing;

namespace CYMENEX.Accessibility {
	public class AccessibleCalendarControl : AccessibleTouchCalendar {
		public AccessibleCalendarControl(CYMENEX.XtraEditors.Controls.CalendarControl owner)
			: base(owner) {
		}
		public CYMENEX.XtraEditors.Controls.CalendarControl Calendar { get { return Control as CYMENEX.XtraEditors.Controls.CalendarControl; } }
		/// <summary>
		/// The getter returns the long date form; the setter changes the date only when the text
		/// parses, so text that does not parse is ignored without an error.
		/// </summary>
		public override string Value {
			get {
				if(Calendar == null) return null;
				return Calendar.DateTime.ToLongDateString();
			}
			set {
				DateTime dt;
				if(Calendar != null && DateTime.TryParse(value, out dt)) Calendar.DateTime = dt;
			}
		}
		protected override string GetName() {
			return "Calendar";
		}
		/// <summary>
		/// Outside TouchUI this counts month panels only, not the header, Today and Clear buttons
		/// that CreateChildrenCore adds after them.
		/// </summary>
		protected override int AccessibleElementCount {
			get {
				if(View == CYMENEX.XtraEditors.Repository.CalendarView.TouchUI) return base.AccessibleElementCount;
				return HasCalendars ? Calendar.ViewInfo.Calendars.Count : 0;
			}
		}
		/// <summary>
		/// Falls back to Classic when there is no control, so the TouchUI checks treat a missing
		/// control as non-touch.
		/// </summary>
		CYMENEX.XtraEditors.Repository.CalendarView View { get { return Calendar != null ? Calendar.ActualCalendarView : CYMENEX.XtraEditors.Repository.CalendarView.Classic; } }
		bool HasCalendars { get { return Calendar != null && Calendar.ViewInfo != null && Calendar.ViewInfo.Calendars != null; } }
		/// <summary>
		/// Children go in a fixed order: month panels at indexes 0 to count-1, then header buttons,
		/// then Today, then Clear. For example, two panels with a shown header put the first header
		/// button at index 2.
		/// </summary>
		protected override void CreateChildrenCore() {
			if(View == CYMENEX.XtraEditors.Repository.CalendarView.TouchUI) {
				base.CreateChildrenCore();
				return;
			}
			if(HasCalendars) {
				int count = Calendar.ViewInfo.Calendars.Count;
				for(int n = 0; n < count; n++) {
					AddChild(new AccessibleCalendar(Calendar, n));
				}
				if(Calendar.ShowHeader) {
					foreach(var el in ControlElements.Buttons) AddChild(el);
				}
				if(Calendar.ShowTodayButton)
					AddChild(new AccessibleCalendarFooterTodayButton(Calendar));
				if(Calendar.ShowClearButton) AddChild(new AccessibleCalendarFooterClearButton(Calendar));
			}
		}
		/// <summary>
		/// Adds Header, Today and Clear counts under the same conditions that make
		/// CreateChildrenCore add those buttons, so the counts match the children created.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			var info = base.GetChildrenInfo();
			if(Calendar != null && View != CYMENEX.XtraEditors.Repository.CalendarView.TouchUI) {
				if(Calendar.ShowHeader) info["Header"] = ControlElements.Buttons.Count;
				if(Calendar.ShowTodayButton) info["Today"] = 1;
				if(Calendar.ShowClearButton) info["Clear"] = 1;
			}
			return info;
		}
		AccessibleCalendarButtons controlElements = null;
		/// <summary>
		/// Built once, on first use, from the view in effect at that moment and then kept even if
		/// the view changes. Vista gets the Vista button set, Classic and ClassicNew get the
		/// classic set, and any other view gets the plain set.
		/// </summary>
		AccessibleCalendarButtons ControlElements {
			get {
				if(controlElements == null) {
					CYMENEX.XtraEditors.Repository.CalendarView view = Calendar.ActualCalendarView;
					if(view == CYMENEX.XtraEditors.Repository.CalendarView.Vista) 
						controlElements = new AccessibleVistaCalendarButtons(Calendar.ViewInfo.Header as CYMENEX.XtraEditors.Controls.VistaCalendarHeaderViewInfo);
					else
					if(view == CYMENEX.XtraEditors.Repository.CalendarView.Classic || view == CYMENEX.XtraEditors.Repository.CalendarView.ClassicNew) 
						controlElements = new ClassicCalendarButtons(Calendar.ViewInfo.Header as CYMENEX.XtraEditors.Controls.CalendarHeaderViewInfo);
					else 
						controlElements = new AccessibleCalendarButtons(Calendar.ViewInfo.Header as CYMENEX.XtraEditors.Controls.CalendarHeaderViewInfo);
				}
				return controlElements;
			}
		}
		/// <summary>
		/// Linear search of the children for the panel whose view info is equal by object.Equals;
		/// null when there are no children or no match.
		/// </summary>
		public AccessibleCalendar GetAccessibleCalendar(CYMENEX.XtraEditors.ViewInfo.CalendarObjectViewInfo calendarInfo) {
			if(Children != null) {
				foreach(BaseAccessible ac in Children) {
					AccessibleCalendar cCalendar = ac as AccessibleCalendar;
					if(cCalendar != null && object.Equals(cCalendar.CalendarInfo, calendarInfo)) return cCalendar;
				}
			}
			return null;
		}
		BaseAccessible focusedObject;
		/// <summary>
		/// Setting the same object again does nothing, and null clears focus silently; only a
		/// change to a non-null object raises a Focus event.
		/// </summary>
		BaseAccessible FocusedObject {
			get { return focusedObject; }
			set {
				if(FocusedObject == value) return;
				focusedObject = value;
				if(FocusedObject == null) return;
				Calendar.AccessibleNotifyClients(AccessibleEvents.Focus, FocusedObject);
			}
		}
		/// <summary>
		/// Focuses the first child whose bounds contain the point, or none. When that child is a
		/// month panel, the point is passed down so the panel can focus the cell or button under
		/// it.
		/// </summary>
		public void CheckFocusedAccessibleObject(Point pt) {
			BaseAccessible curBase = GetFocusedAccessibleObject(pt);
			FocusedObject = curBase;
			AccessibleCalendar accControl = curBase as AccessibleCalendar;
			if(accControl != null) accControl.CheckFocusedAccessibleObject(pt);
		}
		BaseAccessible GetFocusedAccessibleObject(Point pt) {
			foreach(BaseAccessible ac in Children) {
				if(ac.ClientBounds.Contains(pt)) return ac;
			}
			return null;
		}
		/// <summary>
		/// Stops at the first month panel that finds a selected day cell to focus.
		/// </summary>
		public void CheckFocusedAccessibleObject() {
			foreach(BaseAccessible ac in Children) {
				AccessibleCalendar cAccCalendar = ac as AccessibleCalendar;
				if(cAccCalendar != null && cAccCalendar.CheckFocusedAccessibleObject()) return;
			}
		}
	}
	/// <summary>
	/// One month panel, located by its index into the view info's calendar list rather than by a
	/// held reference.
	/// </summary>
	public class AccessibleCalendar : BaseAccessible {
		BaseAccessible focusedObject;
		AccessibleCalendarButtons controlElements = null;
		public AccessibleCalendar(CYMENEX.XtraEditors.Controls.CalendarControl calendar, int calendarIndex) {
			Calendar = calendar;
			CalendarIndex = calendarIndex;
		}
		public CYMENEX.XtraEditors.Controls.CalendarControl Calendar { get; }
		public int CalendarIndex { get; }
		/// <summary>
		/// Looked up on every read; null when there is no view info or list, or the index is past
		/// the end, e.g. index 2 when only two panels exist.
		/// </summary>
		public CYMENEX.XtraEditors.ViewInfo.CalendarObjectViewInfo CalendarInfo {
			get {
				if(Calendar?.ViewInfo == null) return null;
				var calendars = Calendar.ViewInfo.Calendars;
				if(calendars == null || calendars.Count <= CalendarIndex) return null;
				return calendars[CalendarIndex];
			}
		}
		public override Rectangle ClientBounds {
			get { return CalendarInfo != null ? CalendarInfo.Bounds : Rectangle.Empty; }
		}
		protected override string GetName() {
			if(CalendarInfo != null) return CalendarInfo.Header.MonthCaption;
			return string.Empty;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
		ChildrenInfo ChildrensInfo { get; set; }
		/// <summary>
		/// Computed on the first call and then reused, so later changes to the cell count are not
		/// reflected. The range covers the day cells, so 42 cells give a range of 42; the Buttons
		/// entry counts header buttons.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			if(ChildrensInfo == null) {
				ChildrensInfo = new ChildrenInfo();
				ChildrensInfo[ChildType.ChildRange] = CalendarInfo == null ? 0 : CalendarInfo.DayCells.Count;
				if(Calendar != null)
					ChildrensInfo["Buttons"] = ControlElements.Buttons.Count;
			}
			return ChildrensInfo;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			CreateChildrenCore();
		}
		internal BaseAccessible FocusedObject {
			get { return focusedObject; }
			set {
				if(FocusedObject == value) return;
				focusedObject = value;
				if(FocusedObject == null) return;
				if(CalendarInfo == null) return;
				CYMENEX.XtraEditors.Controls.CalendarControl calendarControl = CalendarInfo.Calendar as CYMENEX.XtraEditors.Controls.CalendarControl;
				if(calendarControl != null)
					calendarControl.AccessibleNotifyClients(AccessibleEvents.Focus, FocusedObject);
			}
		}
		/// <summary>
		/// Day cells come first, at indexes matching their cell numbers, followed by the header
		/// buttons.
		/// </summary>
		protected virtual void CreateChildrenCore() {
			if(CalendarInfo == null) return;
			for(int n = 0; n < CalendarInfo.DayCells.Count; n++) AddChild(new AccessibleCalendarCell(this, n));
			foreach(var el in ControlElements.Buttons) AddChild(el);
		}
		/// <summary>
		/// Same view-based, build-once choice as the control's button set, but built from this
		/// panel's own header.
		/// </summary>
		AccessibleCalendarButtons ControlElements {
			get {
				if(controlElements == null) {
					CYMENEX.XtraEditors.Repository.CalendarView view = Calendar.ActualCalendarView;
					if(view == CYMENEX.XtraEditors.Repository.CalendarView.Vista)
						controlElements = new AccessibleVistaCalendarButtons(CalendarInfo.Header);
					else
					if(view == CYMENEX.XtraEditors.Repository.CalendarView.Classic || view == CYMENEX.XtraEditors.Repository.CalendarView.ClassicNew)
						controlElements = new ClassicCalendarButtons(CalendarInfo.Header);
					else
						controlElements = new AccessibleCalendarButtons(CalendarInfo.Header);
				}
				return controlElements;
			}
		}
		/// <summary>
		/// With no children, focus is cleared; otherwise the first child whose bounds contain the
		/// point is focused, or none.
		/// </summary>
		protected internal void CheckFocusedAccessibleObject(Point pt) {
			if(Children == null) {
				FocusedObject = null;
				return;
			}
			BaseAccessible res = null; ;
			foreach(BaseAccessible ac in Children) {
				if(ac.ClientBounds.Contains(pt)) {
					res = ac;
					break;
				}
			}
			FocusedObject = res;
		}
		/// <summary>
		/// Focuses the first day cell whose state has the Selected flag and reports whether one was
		/// found; buttons are skipped.
		/// </summary>
		protected internal bool CheckFocusedAccessibleObject() {
			if(Children == null) return false;
			foreach(BaseAccessible ac in Children) {
				AccessibleCalendarCell accCell = ac as AccessibleCalendarCell;
				if(accCell != null) {
					var cell = accCell.CellInfo;
					if(cell != null && cell.State.HasFlag(CYMENEX.Utils.Drawing.ObjectState.Selected)) {
						FocusedObject = ac;
						return true;
					}
				}
			}
			return false;
		}
		public override string Value {
			get {
				if(Calendar == null) return null;
				return Calendar.DateTime.ToLongDateString();
			}
			set {
				DateTime dt;
				if(Calendar != null && DateTime.TryParse(value, out dt)) Calendar.DateTime = dt;
			}
		}
	}
}
