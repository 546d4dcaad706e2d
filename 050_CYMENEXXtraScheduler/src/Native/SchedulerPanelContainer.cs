/*
 * Base for scheduler panel strips: the control, visibility, front flag and size are fixed at
 * construction. Subclasses supply panel bounds, client-area trimming and separator placement in
 * left-to-right terms. The base class mirrors the separator through the coordinate converter.
 * Painter calls CreateActiveViewPainter on every access, so the converter follows the current
 * active view rather than a cached painter.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
    public abstract class SchedulerPanelContainer {
        private readonly SchedulerControl control;
        private readonly bool isVisible;
        private readonly bool isInFront;
        private readonly int panelSize;
        /// <summary>
        /// The offset is subtracted from the panel length and added to the separator length by both
        /// shown subclasses.
        /// </summary>
        public abstract Rectangle CalculateBounds(Rectangle clientBounds, int offset);
        public abstract Rectangle ExcludeBoundsFromClientBounds(Rectangle clientBounds);
        protected abstract Rectangle CalculateSeparatorBounds(Rectangle viewBounds, int offset);

        protected SchedulerViewBase ControlActiveView { get { return control.ActiveView; } }
        protected ViewPainter Painter { get { return control.CreateActiveViewPainter(); } }
        protected SchedulerCoordConverter CoordConverter { get { return Painter.CoordConverter; } }

        protected bool IsVisible { get { return isVisible; } }
        protected int PanelSize { get { return panelSize; } }
        public bool IsInFront { get { return isInFront; } }
        /// <summary>
        /// The space a panel claims at the corner: its full size when visible, zero when hidden.
        /// </summary>
        public int CornerSize {
            get {
                if (!IsVisible)
                    return 0;
                return PanelSize;
            }
        }

        protected SchedulerPanelContainer(SchedulerControl control, bool visibility, bool isInFront, int panelSize) {
            this.control = control;
            this.isVisible = visibility;
            this.isInFront = isInFront;
            this.panelSize = panelSize;
        }
        /// <summary>
        /// The separator is computed unmirrored, then mapped against viewBounds; hidden panels give
        /// Rectangle.Empty.
        /// </summary>
        public Rectangle CalculateViewAndContainerSeparatorBounds(Rectangle viewBounds, int offset) {
            if (isVisible)
                return CoordConverter.Transform(viewBounds, CalculateSeparatorBounds(viewBounds, offset));
            return Rectangle.Empty;
        }
    }
}
