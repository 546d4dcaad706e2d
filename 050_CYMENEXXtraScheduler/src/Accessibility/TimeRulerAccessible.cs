/*
 * Exposes one time ruler of the day view as an accessible header pane. The element holds the
 * TimeRuler model object and reports it as the owner. For bounds and cells it looks up the
 * matching TimeRulerViewInfo in the view's current layout, so a ruler with no layout entry yields
 * empty bounds and no children. Each ruler cell becomes a child keyed by the ruler and the cell's
 * time.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class TimeRulerAccessible : BaseSchedulerElementAccessible
    {
        TimeRuler timeRuler;
        public TimeRulerAccessible(DayView view, TimeRuler timeRuler) : base(view)
        {
            this.timeRuler = timeRuler;
        }
        public DayView DayView { get { return (DayView)View; } }
        public TimeRuler TimeRuler { get { return timeRuler; } }
        /// <summary>
        /// Returns null when the view, its view info or a ruler entry for this ruler is missing.
        /// </summary>
        TimeRulerViewInfo GetViewInfo()
        {
            return DayView?.ViewInfo?.TimeRulers.Find(r => r.Ruler == TimeRuler);
        }
        public override object GetOwner()
        {
            return TimeRuler;
        }
        public override Rectangle ClientBounds
        {
            get 
            {
                TimeRulerViewInfo viewInfo = GetViewInfo();
                return viewInfo != null ? viewInfo.Bounds : Rectangle.Empty;
            }
        }
        protected override System.Windows.Forms.AccessibleRole GetRole()
        {
            return System.Windows.Forms.AccessibleRole.Pane;
        }
        protected override AutomationControlType? GetAutomationControlType()
        {
            return AutomationControlType.Header;
        }
        protected override string GetName()
        {
            string str = "Time Ruler";
            // A ruler captioned "Local" gives "Local Time Ruler"; a null ruler or an empty caption
            // leaves "Time Ruler".
            if (!string.IsNullOrEmpty(this.TimeRuler?.Caption))
                str = this.TimeRuler.Caption + " " + str;
            return str;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Cell", GetViewInfo()?.Cells?.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            TimeRulerViewInfo viewInfo = GetViewInfo();
            if (viewInfo?.Cells != null)
                foreach (TimeRulerCell cell in viewInfo.Cells)
                    AddChild(new TimeRulerCellAccessible(DayView, TimeRuler, cell.DateTime));
        }
        public override void Dispose()
        {
            // The IsDisposed guard makes repeated Dispose calls skip base.Dispose.
            if (!IsDisposed)
            {
                this.timeRuler = null;
                base.Dispose();
            }
        }
    }
}
