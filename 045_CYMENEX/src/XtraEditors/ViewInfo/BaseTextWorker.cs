/*
 * Abstract base for text workers that draw, measure and hit-test the text of one step progress bar
 * content block. It stores the block's view info with three delegates. Derived workers call these
 * delegates with that view info to get the text, the active appearance and the drawing bounds, so
 * each call reflects the block's state at that moment. Subclasses supply drawing, best-size
 * calculation for one or more appearances, and lookup of the link under a point.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Text;
using CYMENEX.Drawing.Text.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text.Internal;
using CYMENEX.XtraEditors.Drawing;
using System;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
    internal abstract class BaseTextWorker : ITextPaintProxy, ITextCalculationStrategy {
        protected readonly StepProgressBarItemContentBlockViewInfo info;
        protected readonly Func<StepProgressBarItemContentBlockViewInfo, AppearanceObject> activeAppearanceGetter;
        protected readonly Func<StepProgressBarItemContentBlockViewInfo, Rectangle> boundsGetter;
        protected readonly Func<StepProgressBarItemContentBlockViewInfo, string> textGetter;

        public abstract void Draw(ControlGraphicsInfoArgs info);
        public abstract Size CalcTextBestSize(GraphicsCache cache, int availableWidth, params AppearanceObject[] appearances);
        public abstract Size CalcTextBestSize(GraphicsCache cache, Rectangle bounds, params AppearanceObject[] appearances);
        public abstract StringBlock GetLinkByPoint(Point pt);

        /// <summary>
        /// Arguments are stored without null checks, so a null delegate fails only when a derived
        /// worker later invokes it.
        /// </summary>
        protected BaseTextWorker(StepProgressBarItemContentBlockViewInfo info, 
            Func<StepProgressBarItemContentBlockViewInfo, string> textGetter,
            Func<StepProgressBarItemContentBlockViewInfo, AppearanceObject> activeAppearanceGetter,
            Func<StepProgressBarItemContentBlockViewInfo, Rectangle> boundsGetter) {
            this.info = info;
            this.textGetter = textGetter;
            this.activeAppearanceGetter = activeAppearanceGetter;
            this.boundsGetter = boundsGetter;
        }
    }
}
