/*
 * Drives automatic sliding by registering a timer animation for the slider with the shared
 * animator, keyed by this instance and a private id object. On each callback the slider moves
 * forward or backward according to its AutoSlide setting, and a setting of None removes the timer.
 * IsActive records whether Start or Stop ran last.
 */
using CYMENEX.Utils.Drawing.Animation;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Controls;

class SlideAnimationManager : ISupportXtraAnimation {
    public SlideAnimationManager(ImageSlider slider) {
        this.Slider = slider;
    }
    public ImageSlider Slider { get; set; }
    public bool IsActive { get; set; }

    readonly object AutoSlideAnimationId = new object();
    public void Start() {
        if (Slider.IsDesignMode) return;
        // Removing any existing timer first keeps at most one auto-slide animation per manager, so
        // calling Start again restarts it with the current interval.
        Stop();
        TimerAnimationInfo info = new TimerAnimationInfo(this, AutoSlideAnimationId, Slider.AutoSlideInterval, 
            new CustomAnimationInvoker(OnAutoSlideAnimation));
        XtraAnimator.Current.AddAnimation(info);
        IsActive = true;
    }
    void OnAutoSlideAnimation(BaseAnimationInfo info) {
        switch (Slider.AutoSlide) {
            case AutoSlide.None:
                Stop();
                return;
            case AutoSlide.Forward:
                Slider.SlideNext();
                break;
            case AutoSlide.Backward:
                Slider.SlidePrev();
                break;
        }
    }
    public void Stop() {
        BaseAnimationInfo info = XtraAnimator.Current.Get(this, AutoSlideAnimationId);
        if (info != null) XtraAnimator.Current.Animations.Remove(info);
        IsActive = false;
    }

    #region ISupportXtraAnimation Members
    Control ISupportXtraAnimation.OwnerControl {
        get { return Slider; }
    }
    bool ISupportXtraAnimation.CanAnimate { get { return true; } }
    #endregion
}
