/*
 * Defines three printing bricks that each keep the appointment view info they were created for and
 * expose it through ViewInfo. The brush and separable bricks may be split across page boundaries
 * only when they have a view info, while the label brick is never split.
 */
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using CYMENEX.XtraPrinting.NativeBricks;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraScheduler.Printing.Native {
    public class SchedulerBrushBrick : BrushBrick, ISchedulerBrick {
        readonly AppointmentViewInfo viewInfo;
        public SchedulerBrushBrick(AppointmentViewInfo viewInfo, Brush brush) : base(brush) {
            this.viewInfo = viewInfo;
        }

        /// <summary>
        /// A brush brick created with a null view info stays whole in both directions; any non-null
        /// view info allows splitting both ways.
        /// </summary>
        public override bool SeparableHorz { get { return this.viewInfo != null; } }
        public override bool SeparableVert { get { return this.viewInfo != null; } }

        public AppointmentViewInfo ViewInfo { get { return viewInfo; } }
    }

    public class SchedulerLabelBrick : LabelBrick, ISchedulerBrick {
        AppointmentViewInfo viewInfo;

        public SchedulerLabelBrick(AppointmentViewInfo viewInfo) {
            this.viewInfo = viewInfo;
        }
        /// <summary>
        /// Label text is kept in one piece rather than cut at a page edge, whatever the view info.
        /// </summary>
        public override bool SeparableVert { get { return false; } }
        public override bool SeparableHorz { get { return false; } }
        public AppointmentViewInfo ViewInfo { get { return viewInfo; } }
    }

    public class SchedulerSeparableBrick : SeparableBrick, ISchedulerBrick {
        AppointmentViewInfo viewInfo;

        public SchedulerSeparableBrick(AppointmentViewInfo viewInfo) {
            this.viewInfo = viewInfo;
        }

        /// <summary>
        /// Same rule as the brush brick: splitting in both directions depends only on whether a
        /// view info was supplied.
        /// </summary>
        public override bool SeparableHorz { get { return this.viewInfo != null; } }
        public override bool SeparableVert { get { return this.viewInfo != null; } }
        public AppointmentViewInfo ViewInfo { get { return viewInfo; } }
    }
}
