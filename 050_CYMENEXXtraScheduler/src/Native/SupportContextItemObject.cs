/*
 * Base for objects that give the scheduler's context-button engine its items, options, bounds,
 * look and feel, and callbacks. Each instance owns one collection view info, built in the
 * constructor, and lazily creates a handler for it that ContextButtonsMouseHandler drives.
 * Subclasses supply the data object and rectangles. CheckContextButtonsLayout compares the current
 * display bounds with the last ones seen and either shifts the existing layout or invalidates it.
 * Click, tooltip and customize callbacks are forwarded to scheduler events, with clicks on default
 * appointment buttons handled by the button itself.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.UI;

namespace CYMENEX.XtraScheduler.Native
{
    public abstract class SupportContextItemObject : ISupportContextItems
    {
        private readonly SchedulerControl scheduler;
        private readonly ContextItemCollectionViewInfo contextItemCollectionViewInfo;
        private ContextItemCollectionHandler contextButtonsHandler;

        /// <summary>
        /// Only AppointmentViewInfo is supported; for any other view info this returns null.
        /// </summary>
        public static SupportContextItemObject CreateSupportContextButtonObject(
            SchedulerControl control, ObjectInfoArgs viewInfo)
        {
            AppointmentViewInfo info = viewInfo as AppointmentViewInfo;
            if (info == null) return null;
            return new SupportContextItemAppointment(control, info);
        }

        /// <summary>
        /// ContextItems and Options are abstract yet read here, so a subclass override must not
        /// rely on its own fields; the scheduler is assigned first because the appointment
        /// overrides read it.
        /// </summary>
        protected SupportContextItemObject(SchedulerControl schedulerControl)
        {
            this.scheduler = schedulerControl;
            this.contextItemCollectionViewInfo = new ContextItemCollectionViewInfo(ContextItems,
                Options, this)
            { ScaleDpiProvider = this.scheduler };
        }

        protected SchedulerControl Scheduler => scheduler;

        protected internal ContextItemCollectionViewInfo ContextButtonsViewInfo =>
            contextItemCollectionViewInfo;

        /// <summary>
        /// Created on first access and cached, so every caller shares one handler and its hover
        /// state.
        /// </summary>
        protected internal ContextItemCollectionHandler ContextButtonsHandler
        {
            get
            {
                if (contextButtonsHandler == null && contextItemCollectionViewInfo != null)
                    contextButtonsHandler =
                        new ContextItemCollectionHandler(contextItemCollectionViewInfo);
                return contextButtonsHandler;
            }
        }

        protected virtual bool ShowOutsideDisplayBounds => false;
        protected abstract ObjectInfoArgs ObjectInfo { get; }
        protected abstract ContextItemCollection ContextItems { get; }
        protected abstract SchedulerContextItemCollectionOptions Options { get; }
        protected abstract Rectangle ActivationBounds { get; }
        protected abstract Rectangle DisplayBounds { get; }

        /// <summary>
        /// Display bounds from the last layout check; it starts empty, so the first check with
        /// non-empty bounds always updates layout.
        /// </summary>
        private Rectangle CalculatedContextButtonDisplayBounds { get; set; }

        protected abstract Rectangle DrawBounds { get; }

        protected internal void CheckContextButtonsLayout()
        {
            Rectangle newBounds = DisplayBounds;
            Rectangle calculatedBounds = CalculatedContextButtonDisplayBounds;
            // If only the position changed, for example from (10,10,100,20) to (10,40,100,20), the
            // items are offset by (0,30); a size change forces a full relayout.
            if (calculatedBounds != newBounds)
            {
                if (calculatedBounds.Size == newBounds.Size)
                {
                    contextItemCollectionViewInfo.MakeOffset(newBounds.X - calculatedBounds.X,
                        newBounds.Y - calculatedBounds.Y);
                }
                else
                {
                    contextItemCollectionViewInfo.InvalidateViewInfo();
                }

                CalculatedContextButtonDisplayBounds = newBounds;
            }
        }

        bool ISupportContextItems.CloneItems => true;

        Control ISupportContextItems.Control => scheduler;

        bool ISupportContextItems.DesignMode => scheduler.IsDesignMode;

        UserLookAndFeel ISupportContextItems.LookAndFeel =>
            scheduler.LookAndFeel.ActiveLookAndFeel;

        ContextItemCollection ISupportContextItems.ContextItems => ContextItems;

        ContextItemCollectionOptions ISupportContextItems.Options => Options;

        Rectangle ISupportContextItems.ActivationBounds => ActivationBounds;

        Rectangle ISupportContextItems.DisplayBounds => DisplayBounds;

        Rectangle ISupportContextItems.DrawBounds => DrawBounds;

        bool ISupportContextItems.ShowOutsideDisplayBounds => ShowOutsideDisplayBounds;

        ItemHorizontalAlignment ISupportContextItems.GetCaptionHorizontalAlignment(
            ContextButton btn) => ItemHorizontalAlignment.Center;

        ItemVerticalAlignment
            ISupportContextItems.GetCaptionVerticalAlignment(ContextButton btn) =>
            ItemVerticalAlignment.Center;

        ItemHorizontalAlignment ISupportContextItems.GetGlyphHorizontalAlignment(
            ContextButton btn) => ItemHorizontalAlignment.Center;

        ItemLocation ISupportContextItems.GetGlyphLocation(ContextButton btn) =>
            ItemLocation.Center;

        /// <summary>
        /// Captions and glyphs are centered, with 3 as the glyph-to-caption indent.
        /// </summary>
        int ISupportContextItems.GetGlyphToCaptionIndent(ContextButton btn) => 3;

        ItemVerticalAlignment ISupportContextItems.GetGlyphVerticalAlignment(
            ContextButton btn) => ItemVerticalAlignment.Center;

        /// <summary>
        /// Redraw requests become invalidations of the scheduler control.
        /// </summary>
        void ISupportContextItems.Redraw(Rectangle rect) => scheduler.Invalidate(rect);

        void ISupportContextItems.Redraw() => scheduler.Invalidate();

        void ISupportContextItems.Update() => scheduler.Update();

        void ISupportContextItems.RaiseContextItemClick(ContextItemClickEventArgs e)
        {
            // The data object is attached before dispatch, so click handlers can tell which
            // appointment was clicked.
            e.DataItem = ObjectInfo;
            DefaultAppointmentContextButton btn = e.Item as DefaultAppointmentContextButton;
            if (btn == null)
                scheduler.RaiseContextButtonClick(e);
            else
                btn.OnContextButtonClick(scheduler, e);
        }

        void ISupportContextItems.RaiseCustomContextButtonToolTip(ContextButtonToolTipEventArgs e) =>
            scheduler.RaiseCustomContextButtonToolTip(e);

        /// <summary>
        /// The customize event carries the item together with the data object it will show for.
        /// </summary>
        void ISupportContextItems.RaiseCustomizeContextItem(ContextItem item) =>
            scheduler.RaiseContextButtonCustomize(
                new SchedulerContextButtonCustomizeEventArgs(item, ObjectInfo));
    }
}
