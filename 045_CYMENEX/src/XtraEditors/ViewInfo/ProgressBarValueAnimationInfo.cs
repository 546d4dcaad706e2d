/*
 * Animates a progress bar from one value to another and repaints only what changed. Each frame the
 * base class advances Value, this class adds half a unit toward End (clamped to End), passes it to
 * the view info and rebuilds its progress arguments. The animation runs on a thread only when the
 * owner control is a DirectX client that uses DirectX painting. Invalidate skips repainting when
 * the drawn percent already matches and otherwise invalidates the whole bar or its in-place
 * bounds.
 */
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class ProgressBarValueAnimationInfo : FloatAnimationInfo {
        public ProgressBarValueAnimationInfo(ProgressBarViewInfo viewInfo, int duration, int start, int end)
            : base(viewInfo, viewInfo.ValueChangeAnimationId, duration, start, end, true) {
            this.ViewInfo = viewInfo;
            Utils.DirectXPaint.IDirectXClient client = ((ISupportXtraAnimation)ViewInfo).OwnerControl as Utils.DirectXPaint.IDirectXClient;
            RunThread = client != null && client.UseDirectXPaint;
        }
        protected ProgressBarViewInfo ViewInfo { get; set; }
        protected override void FrameStepCore(float k) {
            base.FrameStepCore(k);
            // Example: Start 10, End 50, Value 20.3 gives 20.8; near the end, Value 49.8 gives
            // min(50, 50.3) = 50.
            float val = End > Start ? Math.Min(End, Value + 0.5f) : Math.Max(End, Value - 0.5f);
            ViewInfo.UpdateAnimatedPosition(val);
            ViewInfo.UpdateProgressInfo(ViewInfo.ProgressInfo);
        }
        protected Rectangle? LastInvalidateRect { get; set; }
        protected Rectangle GetDeltaRect(Rectangle prevRect, Rectangle currRect) {
            // A moved rectangle returns the whole current rectangle.
            if(prevRect.Location != currRect.Location) {
                return currRect;
            }
            // For the same location, the strip between the two right edges is returned; prev
            // (0,0,40,10) and curr (0,0,60,10) give (40,0,20,10).
            Rectangle rect = new Rectangle(Math.Min(prevRect.Right, currRect.Right), prevRect.Y, Math.Abs(prevRect.Right - currRect.Right), prevRect.Height);
            // Equal right edges give zero width, so the previous rectangle is returned.
            if(rect.Width == 0) rect = prevRect;
            return rect;
        }
        protected override void Invalidate() {
            if(ViewInfo.LastDrawPercents == ViewInfo.ProgressInfo.Percent) return;
            Control control = ((ISupportXtraAnimation)ViewInfo).OwnerControl;
            if(control == null) return;
            // In-place editors repaint only when in-place animation bounds have been set.
            if(ViewInfo.InplaceType == InplaceType.Standalone || !ViewInfo.InplaceAnimationBounds.IsEmpty) {
                Rectangle rect = ViewInfo.InplaceType == InplaceType.Standalone ? ViewInfo.Bounds : ViewInfo.InplaceAnimationBounds;
                XtraAnimator.Current.Invalidate(control, rect);
                LastInvalidateRect = ViewInfo.ProgressInfo.ProgressBounds;
            }
        }
    }
}
