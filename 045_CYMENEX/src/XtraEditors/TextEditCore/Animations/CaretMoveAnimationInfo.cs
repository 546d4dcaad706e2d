/*
 * Moves the caret smoothly from one point to another. Each animation frame invalidates the editor
 * control so it repaints, and GetValue returns the point for the current moment, interpolated
 * linearly between StartPoint and EndPoint by elapsed time.
 */
namespace CYMENEX.XtraEditors.TextEditCore.Animations {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Text;
    using CYMENEX.XtraEditors.TextEditController;

   class CaretMoveAnimationInfo : SmoothAnimationInfo
   {
      readonly TextEditAnimator animator;
      public CaretMoveAnimationInfo(TextEditAnimator animator, object animationId, int ms, PointF start, PointF end)
         : base(animator, animationId, ms)
      {
         this.animator = animator;
         StartPoint = start;
         EndPoint = end;
      }
      public PointF StartPoint { get; set; }
      public PointF EndPoint { get; set; }
      protected override void FrameStepCore(float k)
      {
         base.FrameStepCore(k);
         // Invalidating on every frame repaints the control so the caret is drawn at its new
         // position.
         animator.Owner.Owner.Instance.Invalidate();
      }
      public PointF GetValue()
      {
         var k = GetProgress();
         var x = StartPoint.X + (EndPoint.X - StartPoint.X) * k;
         var y = StartPoint.Y + (EndPoint.Y - StartPoint.Y) * k;
         return new PointF(x, y);
      }
      /// <summary>
      /// Multiplying elapsed milliseconds by 10000 puts them on AnimationLength's scale, and the
      /// clamp keeps progress at 1 once time runs out; e.g. 300 ms elapsed of a 200 ms animation
      /// still gives 1.
      /// </summary>
      public float GetProgress()
      {
         float ms = this.ActualElapsedMs * 10000f;
         return Math.Min(1, ms / this.AnimationLength);
      }
   }
}
