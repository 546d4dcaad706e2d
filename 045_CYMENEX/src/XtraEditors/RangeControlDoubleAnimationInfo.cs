/*
 * Animates the range control's viewport toward a single target value along one spline. Each frame
 * updates the view info and invalidates the whole client area.
 */
namespace CYMENEX.XtraEditors {
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.Utils.Drawing.Animation;
	public class RangeControlDoubleAnimationInfo : BaseAnimationInfo {
		public RangeControlDoubleAnimationInfo(RangeControl rangeControl, double start, double end, int animLength) : 
			base(rangeControl, rangeControl.AnimationId, (int)(10000L * animLength / 300L), 300) {
			this.RangeControl = rangeControl;
			// RunThread follows the control's DirectX painting flag.
			RunThread = RangeControl.UseDirectXPaintCore;
			Start = start;
			End = end;
			ValueHelper = new SplineAnimationHelper();
			ValueHelper.Init((float)Start, (float)End, 1);
		}
		public RangeControl RangeControl { get; private set; }
		public double Start { get; private set; }
		public double End { get; private set; }
		public double Value { get; private set; }
		SplineAnimationHelper ValueHelper { get; set; }
		public override void FrameStep() {
			double t = (float)CurrentFrame / (float)FrameCount;
			// Forcing t to 1 on the final frame makes the value land exactly on End; unlike
			// RangeAnimationInfo, nothing is committed afterwards.
			if (IsFinalFrame) t = 1;
			Value = ValueHelper.CalcSpline(t);
			RangeControl.RangeViewInfo.UpdateAnimatedViewPort(Value);
			CYMENEX.Utils.Drawing.Animation.XtraAnimator.Current.Invalidate(RangeControl, RangeControl.ClientRectangle);
		}
	}
}
