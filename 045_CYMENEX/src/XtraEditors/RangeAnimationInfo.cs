/*
 * Animates a range control's selection from a start range to an end range, moving the minimum and
 * maximum along separate splines. The end range is first normalized and validated by the control's
 * client, so the target may differ from the requested values. Each FrameStep publishes CurrentMin
 * and CurrentMax, refreshes the view info and repaints; only the final frame commits the end range
 * to the control.
 */
namespace CYMENEX.XtraEditors {
	using System.Windows.Forms;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.Utils.Drawing.Animation;
	public class RangeAnimationInfo : BaseAnimationInfo {
		public RangeAnimationInfo(RangeControl rangeControl, double startMin, double startMax, double endMin, double endMax, int animLength) : 
				base(rangeControl, rangeControl.AnimationId, (int)(10000L * animLength / 300L), 300) {
			this.RangeControl = rangeControl;
			NormalizedRangeInfo nri = new NormalizedRangeInfo(endMin, endMax);
			if (RangeControl.Client != null)
				RangeControl.Client.ValidateRange(nri);
			StartMin = startMin;
			StartMax = startMax;
			EndMin = nri.Range.Minimum;
			EndMax = nri.Range.Maximum;
			Min = new SplineAnimationHelper();
			Min.Init((float)StartMin, (float)EndMin, 1);
			Max = new SplineAnimationHelper();
			Max.Init((float)StartMax, (float)EndMax, 1);
		}
		public RangeControl RangeControl { get; private set; }
		public double StartMin { get; private set; }
		public double EndMin { get; private set; }
		public double StartMax { get; private set; }
		public double EndMax { get; private set; }
		public double CurrentMin { get; private set; }
		public double CurrentMax { get; private set; }
		SplineAnimationHelper Min { get; set; }
		SplineAnimationHelper Max { get; set; }
		public override void FrameStep() {
			double t = (float)CurrentFrame / (float)FrameCount;
			if (IsFinalFrame) t = 1;
			CurrentMin = Min.CalcSpline(t);
			CurrentMax = Max.CalcSpline(t);
			RangeControl.RangeViewInfo.UpdateAnimatedRangeBounds();
			RangeControl.Invalidate();
			if (IsFinalFrame) {
				RangeControl.UpdateRange(EndMin, EndMax);
			}
		}
	}
}
