/*
 * Abstract UI Automation element for one scheduler time cell, identified by a resource and a time
 * interval. Subclasses supply the drawn cell, its row and column index and its header elements.
 * The element exposes selection-item, grid-item and table-item patterns. It reads its selected and
 * focused state from the scheduler's live selection. Select, AddToSelection, RemoveFromSelection
 * and the default action all call SetControlSelection. That method swaps in a new selection,
 * clears appointment selections, raises change events and redraws.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
	/// <summary>
	/// Resource and interval are fixed at construction and are nulled only by Dispose.
	/// </summary>
	public abstract class BaseTimeCellAccessible: BaseSchedulerElementAccessible, ISelectionItemProvider, ITableItemProvider,IGridItemProvider {
		private Resource resource;
		private TimeInterval interval;
		protected abstract SchedulerViewCellBase GetCell();
		protected abstract int GetRowIndex();
		protected abstract int GetColumnIndex();
		protected abstract IEnumerable<BaseAccessible> GetColumnHeaders();
		protected abstract IEnumerable<BaseAccessible> GetRowHeaders();
		public BaseTimeCellAccessible(SchedulerViewBase view,Resource resource, TimeInterval interval) : base(view) {
			this.resource = resource;
			this.interval = interval;
		}
		public Resource Resource {
			get { return resource; }
		}
		public TimeInterval Interval {
			get { return interval; }
		}
		public override object GetOwner() {
			return this.GetCell();
		}
		public override Rectangle ClientBounds {
			get {
				SchedulerViewCellBase cell = GetCell();
				if(cell == null)
					return Rectangle.Empty;
				return cell.Bounds;
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Cell;
		}
		protected override AccessibleStates GetState() {
			// Every cell advertises selectable, multi-selectable and focusable. Selected and
			// Focused are added only when the live selection matches.
			AccessibleStates states = base.GetState() | AccessibleStates.Selectable | AccessibleStates.MultiSelectable | AccessibleStates.Focusable;
			if(Selected) {
				states |= AccessibleStates.Selected;
			}
			if(Focused) {
				states |= AccessibleStates.Focused;
			}
			return states;
		}
		protected virtual bool Selected {
			get {
				if((View == null) || (View.Control == null) || (View.Control.Selection == null))
					return false;
				// A cell counts as selected when its resource matches and the selection interval
				// contains the cell's whole interval. For example, a 9:00–11:00 selection on the
				// same resource selects the 10:00–10:30 cell.
				return (View.Control.Selection.Resource == Resource) && (View.Control.Selection.Interval.Contains(Interval));
			}
		}
		protected virtual bool Focused {
			get {
				// The focused cell sits at the moving end of the selection. In a forward selection
				// of 9:00–11:00, the cell ending at 11:00 is focused. In a backward one, the cell
				// starting at 9:00 is focused.
				if(Selected && View.Control.Selection.Interval.Contains(View.Control.Selection.FirstSelectedInterval))
					return (!View.Control.Selection.Forward) ? View.Control.Selection.Interval.Start == Interval.Start : View.Control.Selection.Interval.End == Interval.End;
				return false;
			}
		}
		public override void Dispose() {
			if(IsDisposed)
				return;
			resource = null;
			interval = null;
			base.Dispose();
		}
		protected override string GetDefaultAction() {
			return "New Appointment";
		}
		protected override void DoDefaultAction() {
			if((Interval == null) || (Scheduler == null))
				return;
			// BeginInvoke queues the work on the control's thread, so the automation call returns
			// first. The selection is set before the command runs, so the command sees this cell's
			// interval.
			Scheduler.BeginInvoke(new Action(() => {
				this.SetControlSelection(this.Interval);
				this.CreateNewAppointmentCommand(Scheduler.InnerControl).Execute();
			}));
		}
		protected virtual NewAppointmentCommandBase CreateNewAppointmentCommand(Native.InnerSchedulerControl control) {
			return new NewAppointmentCommand(control);
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			if(pattern == AutomationPattern.SelectionItem || pattern == AutomationPattern.GridItem || pattern == AutomationPattern.TableItem)
				return this;
			return base.GetPatternProvider(pattern);
		}
		/// <summary>
		/// Both the selection checks and the new selection use this resource, so an override
		/// changes both consistently.
		/// </summary>
		protected virtual Resource GetResourceForSelection() {
			return this.Resource;
		}
		void ISelectionItemProvider.Select() {
			this.SetControlSelection(this.Interval);
		}
		void ISelectionItemProvider.AddToSelection() {
			// Nothing happens when the cell is already inside the selection or the selection
			// belongs to another resource. Otherwise the selection becomes its Merge with this
			// cell.
			if((Scheduler == null) || (Scheduler.Selection == null) || (Interval == null) || Scheduler.Selection.Interval.Contains(Interval) || Scheduler.Selection.Resource != GetResourceForSelection())
				return;
			TimeInterval selectionCell = Scheduler.Selection.Interval.Merge(Interval);
			this.SetControlSelection(selectionCell);
		}
		void ISelectionItemProvider.RemoveFromSelection() {
			if((Scheduler == null) || (Scheduler.Selection == null) || (Interval == null) || (!Scheduler.Selection.Interval.Contains(Interval)) || (Scheduler.Selection.Resource != GetResourceForSelection()))
				return;
			// Subtracting can split the selection. Because the selection is a single interval, the
			// longest remaining piece is kept. For example, 9:00–12:00 minus 10:00–10:30 leaves 60
			// and 90 minutes, so 10:30–12:00 stays. On ties, the strict > keeps the earlier piece.
			// If nothing remains, the selection is left as it was.
			TimeIntervalCollection intervals = Scheduler.Selection.Interval.Subtract(Interval);
			if(intervals.Count == 0)
				return;
			TimeInterval selectionCell = intervals[0];
			for(int i = 1; i < intervals.Count; i++)
				if(intervals[i].Duration > selectionCell.Duration)
					selectionCell = intervals[i];
			this.SetControlSelection(selectionCell);
		}
		void SetControlSelection(TimeInterval interval) {
			if((Scheduler == null) || (interval == null))
				return;
			// The new selection stores clones of the interval, with the first-selected interval
			// equal to the whole range.
			Native.SchedulerViewSelection selection = new Native.SchedulerViewSelection() { Resource = GetResourceForSelection(), Interval = interval.Clone(true), FirstSelectedInterval = interval.Clone(true) };
			// When no appointments are selected and the selection would not change, the update is
			// skipped. If appointments are selected, it proceeds so that they get cleared.
			if((Scheduler.SelectedAppointments.Count <= 0) && selection.Equals(Scheduler.Selection))
				return;
			// Appointment and dependency selections are cleared before the new cell selection is
			// assigned. The mouse handler is then synced, events are raised and the view is
			// redrawn last.
			Scheduler.AppointmentSelectionController.ClearSelection();
			Scheduler.AppointmentDependencySelectionController.ClearSelection();
			Scheduler.Selection = selection;
			Scheduler.MouseHandler.UpdateActiveViewSelection(Scheduler.Selection);
			Scheduler.InnerControl.RaiseSelectionChanged();
			Scheduler.InnerControl.RaiseUpdateUI();
			Scheduler.MouseHandler.Redraw();
		}
		bool ISelectionItemProvider.IsSelected {
			get { return Selected; }
		}
		IRawElementProviderSimple ISelectionItemProvider.SelectionContainer {
			get {
				if(ViewAccessible != null)
					return ((BaseAccessible)ViewAccessible).AutomationElementProvider;
				return null;
			}
		}
		protected BaseViewAccessible ViewAccessible {
			get {
				// Walks up the parent chain to the nearest view element, giving null when none is
				// found.
				BaseAccessible accessible = ParentCore;
				while(accessible != null && !(accessible is BaseViewAccessible))
					accessible = accessible.ParentCore;
				return accessible as BaseViewAccessible;
			}
		}
		int IGridItemProvider.Row { get { return GetRowIndex(); } }
		int IGridItemProvider.Column { get { return GetColumnIndex(); } }
		/// <summary>
		/// Every cell spans exactly one row and one column.
		/// </summary>
		int IGridItemProvider.RowSpan { get { return 1; } }
		int IGridItemProvider.ColumnSpan { get { return 1; } }
		IRawElementProviderSimple IGridItemProvider.ContainingGrid {
			get {
				if(ViewAccessible != null)
					return ((BaseAccessible)ViewAccessible).AutomationElementProvider;
				return null;
			}
		}
		IRawElementProviderSimple[] ITableItemProvider.GetColumnHeaderItems() {
			IRawElementProviderSimple[] item = GetColumnHeaders().Select(a => a.AutomationElementProvider).ToArray();
			return item;
		}
		IRawElementProviderSimple[] ITableItemProvider.GetRowHeaderItems() {
			IRawElementProviderSimple[] item = GetRowHeaders().Select(a => a.AutomationElementProvider).ToArray();
			return item;
		}
	}
}
