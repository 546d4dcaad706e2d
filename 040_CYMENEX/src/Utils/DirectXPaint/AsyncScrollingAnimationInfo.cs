/*
 * Scroll animation that passes each whole-number value from the base tween to a DirectXScroller
 * and calls its OnFinish on the final frame.
 */
namespace CYMENEX.Utils.DirectXPaint {
    public class AsyncScrollingAnimationInfo : BaseAsyncAnimationInfo {
        DirectXScroller scroller;
        public AsyncScrollingAnimationInfo(DirectXScroller scroller, double start, double end, int ms) : 
            base(scroller, start, end, ms) {
            this.scroller = scroller;
        }
        protected override void FrameStepCore(double value, bool isFinalFrame) {
            var owner = scroller;
            if(owner == null)
                return;
            owner.OnFrameStepCore(value);
            if(isFinalFrame)
                owner.OnFinish();
        }
        public override void Dispose() {
            base.Dispose();
            // With the scroller cleared, any later frame step returns before touching it.
            scroller = null;
        }
    }
}
