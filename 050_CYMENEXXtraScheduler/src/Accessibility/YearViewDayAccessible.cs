/*
 * Exposes one day cell of a year view as an accessible, selectable cell. It keeps only its date
 * and month number and looks the matching YearSingleMonthCell up again on each query, so bounds,
 * name and owner follow the current layout and become empty or null when no cell matches. Selected
 * and Focused come from the control's selection interval. The SelectionItem pattern methods build
 * a single new interval and pass it to SetControlSelection, which replaces the scheduler selection
 * and raises the change calls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public class YearViewDayAccessible : BaseSchedulerElementAccessible, ISelectionItemProvider
    {
        private DateTime day;
        private int month;
        /// <summary>
        /// Only the date and month are stored, never the cell itself; a null cell makes day the
        /// current date and time.
        /// </summary>
        public YearViewDayAccessible(YearView view, int month, YearSingleMonthCell cell) : base(view)
        {
            this.day = cell?.Date ?? DateTime.Now;
            this.month = month;
        }
        public YearView YearView => (YearView)View;
        /// <summary>
        /// Searches in two steps: the first month container whose interval maps to month, then the
        /// first cell in it whose Date equals day exactly. A view info that is not a YearViewInfo,
        /// or no match at either step, gives null.
        /// </summary>
        private YearSingleMonthCell GetCell()
        {
            return (YearView?.ViewInfo as YearViewInfo)?.CellContainers.OfType<YearHorizontalMonthViewInfo>()
                .FirstOrDefault(n => YearViewMonth.GetMonthByInterval(n.Interval) == month)
                ?.Cells.OfType<YearSingleMonthCell>().FirstOrDefault(n => n.Date == day);
        }
        public override Rectangle ClientBounds
        {
            get
            {
                YearSingleMonthCell item = GetCell();
                return item?.Bounds ?? Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Cell;
        }
        protected override string GetName()
        {
            YearSingleMonthCell item = GetCell();
            // The standard "M" format uses the culture's month-day pattern, for example "March 5"
            // in en-US; the name is empty when no cell is found.
            return item?.Date.ToString("M") ?? "";
        }
        public override object GetOwner()
        {
            return GetCell();
        }
        protected override AccessibleStates GetState()
        {
            // Selectable, multi-selectable and focusable are always set; Selected and Focused are
            // added only from the current selection.
            AccessibleStates state = base.GetState() | AccessibleStates.Selectable | AccessibleStates.MultiSelectable | AccessibleStates.Focusable;
            if (Selected)
                state |= AccessibleStates.Selected;
            if (Focused)
                state |= AccessibleStates.Focused;
            return state;
        }
        /// <summary>
        /// This is a half-open test: an interval from March 5 to March 7 contains March 5 and 6 but
        /// not March 7.
        /// </summary>
        private bool IsMeInInterval(TimeInterval interval)
        {
            return day >= interval.Start && day < interval.End;
        }
        protected bool Selected
        {
            get
            {
                return View?.Control?.Selection != null && IsMeInInterval(View.Control.Selection.Interval);
            }
        }
        private bool Focused
        {
            get
            {
                // The focused day is the moving edge of the selection. With Forward it is the last
                // covered day, End minus one day, so March 3 to March 6 gives March 5; otherwise
                // it is Start.
                if (Selected)
                    return View.Control.Selection.Forward ? View.Control.Selection.Interval.End.AddDays(-1) == day : View.Control.Selection.Interval.Start == day;
                return false;
            }
        }
        protected override object GetPatternProvider(AutomationPattern pattern)
        {
            // This object serves the SelectionItem pattern itself; every other pattern is left to
            // the base class.
            if (pattern == AutomationPattern.SelectionItemPattern)
                return this;
            return base.GetPatternProvider(pattern);
        }
        private TimeInterval GetMyInterval()
        {
            return new TimeInterval(day, day.AddDays(1));
        }
        void ISelectionItemProvider.Select()
        {
            SetControlSelection(GetMyInterval());
        }
        void ISelectionItemProvider.AddToSelection()
        {
            TimeInterval interval = GetMyInterval();
            if (Scheduler?.Selection != null && interval != null)
            {
                // A day already inside the selection changes nothing; otherwise the selection and
                // the day are merged into one interval.
                if (!Scheduler.Selection.Interval.Contains(interval))
                {
                    TimeInterval newSelection = Scheduler.Selection.Interval.Merge(interval);
                    SetControlSelection(newSelection);
                }
            }
        }
        void ISelectionItemProvider.RemoveFromSelection()
        {
            TimeInterval interval = GetMyInterval();

            if (Scheduler?.Selection != null && interval != null)
            {
                // Subtract can return several pieces, but the selection holds one interval, so the
                // longest piece is kept. Removing March 4 from March 1 to March 10 leaves March
                // 1–4 (3 days) and March 5–10 (5 days), and March 5–10 is kept. On a tie the first
                // piece in the collection wins; if nothing remains, the selection is left
                // unchanged.
                if (Scheduler.Selection.Interval.Contains(interval))
                {
                    TimeIntervalCollection intervals = Scheduler.Selection.Interval.Subtract(interval);
                    if (intervals.Count > 0)
                    {
                        TimeInterval lastInterval = intervals[0];
                        for (int i = 1; i < intervals.Count; i++)
                        {
                            if (intervals[i].Duration > lastInterval.Duration)
                                lastInterval = intervals[i];
                        }
                        SetControlSelection(lastInterval);
                    }
                }
            }
        }
        private void SetControlSelection(TimeInterval interval)
        {
            if (Scheduler != null && interval != null)
            {
                SchedulerViewSelection selection = new SchedulerViewSelection() { Resource = new EmptyResource(), Interval = interval.Clone(true), FirstSelectedInterval = interval.Clone(true) };

                // When no appointments are selected and the selection would not change, this does
                // nothing, so selecting the same day again raises no events and no redraw.
                if (Scheduler.SelectedAppointments.Count != 0 || !selection.Equals(Scheduler.Selection))
                {
                    // Appointment and dependency selections are cleared first, so only the day
                    // range stays selected.
                    Scheduler.AppointmentSelectionController.ClearSelection();
                    Scheduler.AppointmentDependencySelectionController.ClearSelection();

                    Scheduler.Selection = selection;
                    Scheduler.MouseHandler.UpdateActiveViewSelection(Scheduler.Selection);

                    // The events fire only after Selection is assigned and passed to the mouse
                    // handler, so handlers read the new state; Redraw comes last.
                    Scheduler.InnerControl.RaiseSelectionChanged();
                    Scheduler.InnerControl.RaiseUpdateUI();
                    Scheduler.MouseHandler.Redraw();
                }
            }
        }
        bool ISelectionItemProvider.IsSelected
        {
            get
            {
                return Selected;
            }
        }
        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
        {
            get
            {
                return ViewAccessible?.AutomationElementProvider;
            }
        }
        protected YearViewAccessible ViewAccessible
        {
            get
            {
                // Walks up the ParentCore chain until it reaches a YearViewAccessible; past the
                // root the loop ends and the cast gives null.
                BaseAccessible parent = ParentCore;
                while (parent != null)
                {
                    if (parent is YearViewAccessible) break;
                    parent = parent.ParentCore;
                }
                return parent as YearViewAccessible;
            }
        }
    }
}
