/*
 * Represents the whole scheduler control to accessibility clients. It holds one child for the
 * active view, except the agenda view, which gets none. It serves the UI Automation scroll pattern
 * by forwarding to the horizontal and vertical scroll bar elements found among its existing
 * elements. Change notifications arrive through UpdateChildren, which either rebuilds everything
 * or passes the change on to the view element. The view element and both scroll bar references are
 * set in OnChildrenCountChanged, so they reflect the last rebuild.
 */
using System.Linq;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.Accessibility;
using CYMENEX.XtraEditors;
using CYMENEX.UIAutomation;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public class SchedulerControlAccessible : ContainerBaseAccessible, IScrollProvider
    {
        #region fields
        SchedulerControl schedulerControl;
        /// <summary>
        /// Built on demand for every view except the agenda, for which it stays null.
        /// </summary>
        BaseViewAccessible viewAccessible = null;
        ScrollBarAccessible hScrollAccessible = null;
        ScrollBarAccessible vScrollAccessible = null;
        #endregion

        public SchedulerControlAccessible(SchedulerControl owner)
            : base(owner)
        {
            this.schedulerControl = owner;
        }

        protected internal BaseViewAccessible ViewAccessible
        {
            get
            {
                // For the agenda view no rebuild is attempted and null is returned.
                if (viewAccessible == null && !IsAgenda)
                    ForceUpdateChildren();
                return viewAccessible;
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        public SchedulerControl Scheduler { get { return schedulerControl; } }

        public override Control GetOwnerControl()
        {
            return Scheduler;
        }

        internal void UpdateChildren(AccessibilityChangeType changeType)
        {
            // A full change rebuilds this element's children, which creates a new view element;
            // any other change goes to the current view element.
            if (changeType == AccessibilityChangeType.Everything)
            {
                ForceUpdateChildren();
                return;
            }
            ViewAccessible?.UpdateChildren(changeType);
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            ChildrenInfo info = base.GetChildrenInfo();
            if (!IsAgenda)
                info["View"] = 1;
            return info;
        }
        protected override void OnChildrenCountChanged()
        {
            // After Dispose the control reference is null, so a rebuild then adds nothing, not
            // even the base children.
            if (Scheduler == null)
                return;
            base.OnChildrenCountChanged();
            if (!IsAgenda)
            {
                // The view creates its own accessible instance, so the child's class follows the
                // type of the active view.
                viewAccessible = CreateViewAccessible(Scheduler.ActiveView);
                AddChild(viewAccessible);
            }

            // Scroll bars are looked up among existing elements rather than created here. If
            // several of one orientation exist, the last one seen is kept, and an element with no
            // ScrollBar object is skipped.
            var scrollbars = this.FindAllExistingAccessible(a => a is ScrollBarAccessible).Select(a => (ScrollBarAccessible)a);
            foreach (ScrollBarAccessible scroll in scrollbars)
            {
                if (scroll.ScrollBar != null && scroll.ScrollBar.ScrollBarType == ScrollBarType.Vertical)
                    this.vScrollAccessible = scroll;
                else if (scroll.ScrollBar != null && scroll.ScrollBar.ScrollBarType == ScrollBarType.Horizontal)
                    this.hScrollAccessible = scroll;
            }
        }
        bool IsAgenda
        {
            get { return (Scheduler != null) && (Scheduler.ActiveView is AgendaView); }
        }
        BaseViewAccessible CreateViewAccessible(SchedulerViewBase view)
        {
            return view.CreateAccessibleInstance();
        }
        
        ScrollBarAccessible HScrollAccessible { get { return hScrollAccessible; } }
        ScrollBarAccessible VScrollAccessible { get { return vScrollAccessible; } }
        #region IScrollProvider Members

        double IScrollProvider.HorizontalScrollPercent
        {
            // With no horizontal scroll bar found, 0 is reported and HorizontallyScrollable is
            // false.
            get { return (HScrollAccessible != null) ? HScrollAccessible.ScrollPercent : 0.0; }
        }

        double IScrollProvider.VerticalScrollPercent
        {
            get { return (VScrollAccessible != null) ? VScrollAccessible.ScrollPercent : 0.0; }
        }

        double IScrollProvider.HorizontalViewSize
        {
            // View sizes are the control's own width and height, or 0 once the control reference
            // has been cleared.
            get { return Scheduler?.Width ?? 0; }
        }

        double IScrollProvider.VerticalViewSize
        {
            get { return Scheduler?.Height ?? 0; }
        }

        bool IScrollProvider.HorizontallyScrollable
        {
            get { return HScrollAccessible != null; }
        }

        bool IScrollProvider.VerticallyScrollable
        {
            get { return VScrollAccessible != null; }
        }
        protected override object GetPatternProvider(AutomationPattern pattern)
        {
            // The agenda view does not offer the scroll pattern here, matching its lack of a view
            // child.
            if (pattern == ScrollPattern.Pattern && !IsAgenda)
                return this;
            return base.GetPatternProvider(pattern);
        }
        void IScrollProvider.Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            // Each axis is handled on its own; NoAmount or a missing scroll bar leaves that axis
            // untouched.
            if (horizontalAmount != ScrollAmount.NoAmount && HScrollAccessible != null)
                HScrollAccessible.DoScroll(horizontalAmount);
            if (verticalAmount != ScrollAmount.NoAmount && VScrollAccessible != null)
                VScrollAccessible.DoScroll(verticalAmount);
        }

        void IScrollProvider.SetScrollPercent(double horizontalPercent, double verticalPercent)
        {
            // A negative value, such as the UI Automation NoScroll value of -1, leaves that axis
            // unchanged; other values are passed on without a range check here.
            if (horizontalPercent >= 0.0)
                HScrollAccessible?.SetScrollPercents(horizontalPercent);
            if (verticalPercent >= 0.0)
                VScrollAccessible?.SetScrollPercents(verticalPercent);
        }

        #endregion

        public override void Dispose()
        {
            // Cleared before the base dispose, so later calls see no control: IsAgenda turns false
            // and OnChildrenCountChanged returns early.
            schedulerControl = null;
            base.Dispose();
        }
    }
}
