/*
 * Exposes a scheduler view as an accessible element. Its name joins the view's display name with
 * its visible date range. The only child added at this level is an appointments container, created
 * anew on each children rebuild. Hit tests ask that container first, so appointment elements win
 * over whatever the base class finds at the same point. Subclasses add their own children and
 * supply the selected cells, which this element reports through the UI Automation selection
 * pattern.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public abstract class BaseViewAccessible : BaseSchedulerElementAccessible, ISelectionProvider
    {
        /// <summary>
        /// Assigned only in OnChildrenCountChanged; the AppointmentsAccessible property reads it
        /// through an on-demand rebuild.
        /// </summary>
        private AppointmentsAccessible appointmentsAccessible = null;

        protected BaseViewAccessible(SchedulerViewBase view)
            : base(view)
        {
        }

        public override object GetOwner()
        {
            return View;
        }
        public override Rectangle ClientBounds
        {
            get { return (Scheduler != null) ? Scheduler.ClientBounds : Rectangle.Empty; }
        }
        protected override string GetName()
        {
            return GetCalendarName() + ", " + GetTextVisibleInterval();
        }
        private string GetCalendarName()
        {
            return (View != null) ? View.DisplayName : "Calendar";
        }
        protected string GetTextVisibleInterval()
        {
            // With no view or no visible intervals an empty string is returned, so the name then
            // ends with a bare comma and space.
            TimeIntervalCollection visibleIntervals = (View != null) ? View.InnerVisibleIntervals : null;
            if (visibleIntervals == null)
                return string.Empty;

            TimeInterval interval = visibleIntervals.Interval;

            System.DateTime start = interval.Start;
            System.DateTime end = interval.End;

            // Start and end are each passed twice, so the localized format can show each value
            // through two placeholders with different format specifiers.
            return string.Format(AccSchedulerLocalizer.GetString(AccSchedulerStringId.ViewAccessibleVisibleIntervalFormat),
                start, start, end, end);
        }
        public AppointmentsAccessible AppointmentsAccessible
        {
            get
            {
                // A null field triggers ForceUpdateChildren and the field is then read again; it
                // is still null if that rebuild does not reach OnChildrenCountChanged.
                if (appointmentsAccessible == null)
                    ForceUpdateChildren();
                return appointmentsAccessible;
            }
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            ChildrenInfo info = base.GetChildrenInfo();
            info["Appointments"] = 1;
            return info;
        }
        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            // A fresh container replaces the previous one on every rebuild and is added after the
            // base call, so it follows the base children at this level.
            this.appointmentsAccessible = new AppointmentsAccessible(View);
            AddChild(appointmentsAccessible);
        }
        public override BaseAccessible GetBaseAccessible(int x, int y, bool recursive)
        {
            BaseAccessible result = (AppointmentsAccessible != null) ? AppointmentsAccessible.GetBaseAccessible(x, y, recursive) : null;
            // On a hit below the container, a non-recursive query gets the container itself, the
            // direct child, while a recursive query gets the deep hit. A miss, or a hit on the
            // container itself, falls through to the base hit test.
            if (result is BaseSchedulerElementAccessible && !(result is AppointmentsAccessible))
            {
                if (!recursive)
                {
                    return AppointmentsAccessible;
                }
                return result;
            }
            return base.GetBaseAccessible(x, y, recursive);
        }
        protected internal virtual void UpdateChildren(AccessibilityChangeType changeType)
        {
            // Only appointment changes are handled here, by resetting the container's collection;
            // any other change type does nothing at this level.
            if (changeType == AccessibilityChangeType.Appointments)
                AppointmentsAccessible?.ForceResetCollection();
        }
        protected override object GetPatternProvider(AutomationPattern pattern)
        {
            if (pattern == SelectionPattern.Pattern)
                return this;
            return base.GetPatternProvider(pattern);
        }

        #region ISelectionProvider Members

        IRawElementProviderSimple[] ISelectionProvider.GetSelection()
        {
            // The subclass decides which cells count as selected, and each is returned as its
            // automation provider.
            AutomationElementProvider[] selCells = this.GetSelectedCellsAccessible().Select(acc => acc.AutomationElementProvider).ToArray();
            return selCells;
        }

        protected abstract IEnumerable<BaseAccessible> GetSelectedCellsAccessible();

        bool ISelectionProvider.CanSelectMultiple
        {
            get { return true; }
        }

        bool ISelectionProvider.IsSelectionRequired
        {
            // Both flags are fixed, whatever view or selection is current.
            get { return true; }
        }
        #endregion
    }
}
