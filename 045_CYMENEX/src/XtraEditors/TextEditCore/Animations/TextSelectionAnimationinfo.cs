/*
 * Animates the text selection one visual line at a time. Selection rectangles are grouped into
 * lines by their Top. Each line keeps a TextSelectionAnimation that holds start and end rectangles
 * for a bounds transition and start and end opacity for a fade. UpdateAnimation is the entry
 * point: it first fades out or drops lines that vanished, then retargets lines that still exist,
 * and adds fading-in entries for new ones. GetOpacity and GetBounds derive the current state from
 * TimerElapsedMs. Each frame invalidates the control, and CheckUpdate invalidates it too when no
 * invalidation happened recently.
 */
namespace CYMENEX.XtraEditors.TextEditCore.Animations {
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Drawing.Text;
    using CYMENEX.XtraEditors.TextEditController;

    class TextSelectionAnimationInfo : SmoothAnimationInfo {
        TextEditAnimator animator;
        public TextSelectionAnimationInfo(TextEditAnimator animator, object animationId, int ms)
            : base(animator, animationId, ms) {
            this.animator = animator;
            this.AnimationType = AnimationType.OneTime;
            Animations = new List<TextSelectionAnimation>();
        }
        public List<TextSelectionAnimation> Animations { get; set; }
        protected override void FrameStepCore(float k) {
            base.FrameStepCore(k);
            InvalidateSelection();
        }
        void InvalidateSelection() {
            LastUpdateTime = GetTime();
            animator.Owner.Owner.Instance.Invalidate();
        }
        /// <summary>
        /// Repaints when more than 30 has passed on the GetTime clock since the last invalidation,
        /// whether a frame step or this method made it.
        /// </summary>
        public void CheckUpdate() {
            if(GetTime() - this.LastUpdateTime > 30)
                InvalidateSelection();
        }
        public long LastUpdateTime { get; set; }
        /// <summary>
        /// curMs is now minus one animation length. The result is true only if every entry's later
        /// start time, of fade or of bounds, lies at least that far back, meaning all transitions
        /// have finished; an empty list gives true.
        /// </summary>
        public bool ShouldRemoveSelectionAnimation() {
            long ms = this.AnimationLength / 10000;
            long curMs = this.TimerElapsedMs - ms;
            for (int i = 0; i < Animations.Count; i++) {
                TextSelectionAnimation anim = Animations[i];
                if(Math.Max(anim.StartFadeMs, anim.StartBoundsMs) > curMs)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// With forceUpdate the selection jumps to the new rectangles without any transition.
        /// </summary>
        public void UpdateAnimation(List<RectangleF> boundsList, bool forceUpdate) {
            List<LineBoundsList> listBoundsList = CreateListBoundsList(boundsList);
            if(forceUpdate) {
                ForceUpdateAnimation(listBoundsList);
                return;
            }
            // This runs before matching: it drops finished fade-outs and zero-width entries and
            // starts fading out lines absent from the new list.
            RemovePrevLineAnimations(listBoundsList);
            int boundsListLength = listBoundsList.Count;
            // prevLength is captured before the loop, so entries appended here for new lines are
            // never matched by later lines with the same Top.
            int prevLength = Animations.Count;
            for (int i = 0; i < boundsListLength; i++) {
                LineBoundsList bounds = listBoundsList[i];
                bool updated = false;
                for (int j = 0; j < prevLength; j++) {
                    TextSelectionAnimation anim = Animations[j];
                    // The first existing entry with the same Top is the one reused for this line.
                    if(bounds.Top == anim.Top) {
                        updated = true;
                        bool forceSet = false;
                        // A line that was fading out is faded back in from its current opacity; if
                        // it had already reached 0, its bounds regrow from the left edges instead
                        // of from stale rectangles.
                        if(anim.EndOpacity != 1f) {
                            anim.StartOpacity = GetOpacity(anim);
                            anim.EndOpacity = 1f;
                            anim.StartFadeMs = TimerElapsedMs;
                            if(anim.StartOpacity == 0f)
                                forceSet = true;
                        }
                        // AreEqual compares against the target rectangles, so a line already
                        // heading to the same bounds keeps its running transition.
                        if(bounds.AreEqual(anim.EndBounds))
                            break;
                        // The new transition starts from where the line is drawn now, computed by
                        // GetBounds before EndBounds changes; a null start makes GetBounds grow
                        // the rectangles from zero width.
                        if(forceSet) {
                            anim.StartBounds = null;
                        } else
                            anim.StartBounds = GetBounds(anim);
                        anim.StartBoundsMs = TimerElapsedMs;
                        anim.EndBounds = bounds.Bounds;
                        break;
                    }
                }
                if(!updated) {
                    // A new line appears at its final rectangles and only fades in from 0 to 1.
                    TextSelectionAnimation anim = new TextSelectionAnimation();
                    anim.StartBounds = anim.EndBounds = bounds.Bounds;
                    anim.Top = bounds.Top;
                    anim.StartOpacity = 0;
                    anim.EndOpacity = 1;
                    anim.StartFadeMs = anim.StartBoundsMs = this.TimerElapsedMs;
                    Animations.Add(anim);
                }
            }
        }
        /// <summary>
        /// Only consecutive rectangles with equal Top are merged, so the input must keep each
        /// line's rectangles together; e.g. tops 10, 10, 30, 10 yield three lines, two of them with
        /// Top 10. Null input gives null.
        /// </summary>
        protected internal List<LineBoundsList> CreateListBoundsList(List<RectangleF> boundsList) {
            if(boundsList == null)
                return null;
            List<LineBoundsList> listBoundsList = new List<LineBoundsList>();
            LineBoundsList LastBounds = null;
            for (int i = 0, nLength = boundsList.Count; i < nLength; i++) {
                RectangleF bounds = boundsList[i];
                if(LastBounds != null && LastBounds.Top == bounds.Top) {
                    LastBounds.Bounds.Add(bounds);
                } else {
                    LastBounds = new LineBoundsList();
                    LastBounds.Top = bounds.Top;
                    LastBounds.Bounds.Add(bounds);
                    listBoundsList.Add(LastBounds);
                }
            }
            return listBoundsList;
        }
        /// <summary>
        /// Replaces every entry with a static, fully opaque line whose start and end rectangles are
        /// the same list; null input just clears the selection.
        /// </summary>
        public void ForceUpdateAnimation(List<LineBoundsList> boundsList) {
            Animations.Clear();
            if(boundsList == null)
                return;
            for (int i = 0; i < boundsList.Count; i++) {
                LineBoundsList bounds = boundsList[i];
                TextSelectionAnimation anim = new TextSelectionAnimation();
                anim.EndBounds = anim.StartBounds = bounds.Bounds;
                anim.Top = bounds.Top;
                anim.StartOpacity = anim.EndOpacity = 1;
                anim.StartFadeMs = anim.StartBoundsMs = this.TimerElapsedMs;
                Animations.Add(anim);
            }
        }
        void RemovePrevLineAnimations(List<LineBoundsList> boundsList) {
            for (int i = 0; i < Animations.Count; i++) {
                TextSelectionAnimation item = Animations[i];
                // Entries already fading out are kept until their fade has lasted longer than
                // TextEditAnimator.SelectionAnimationLength, then removed; stepping the index back
                // keeps the loop from skipping the next entry.
                if(item.EndOpacity == 0f) {
                    if(TimerElapsedMs - item.StartFadeMs > TextEditAnimator.SelectionAnimationLength) {
                        Animations.RemoveAt(i);
                        i--;
                    }
                    continue;
                }
                if(item.EndBounds != null && item.StartBounds != null) {
                    // An entry counts as empty when each paired rectangle is at most 1 wide at
                    // both start and end, which also holds when either list is empty; such entries
                    // are removed at once instead of being faded.
                    bool zeroSelection = true;
                    int cnt = Math.Min(item.EndBounds.Count, item.StartBounds.Count);
                    for (int j = 0; j < cnt; j++) {
                        if(item.EndBounds[j].Width <= 1 && item.StartBounds[j].Width <= 1)
                            continue;
                        zeroSelection = false;
                        break;
                    }
                    if(zeroSelection) {
                        Animations.RemoveAt(i);
                        i--;
                        continue;
                    }
                }
                bool updated = false;
                for (int j = 0; j < boundsList.Count; j++) {
                    LineBoundsList bounds = boundsList[j];
                    if(item.Top == bounds.Top) {
                        updated = true;
                        break;
                    }
                }
                // A line missing from the new selection starts fading to 0 from its current
                // opacity.
                if(!updated) {
                    item.StartFadeMs = TimerElapsedMs;
                    item.StartOpacity = GetOpacity(item);
                    item.EndOpacity = 0f;
                }
            }
        }
        /// <summary>
        /// The fade is linear in the time since StartFadeMs and clamped at the end value; e.g. with
        /// a 200 ms length, 50 ms into a 0-to-1 fade gives 0.25.
        /// </summary>
        public float GetOpacity(TextSelectionAnimation animation) {
            float ms = (TimerElapsedMs - animation.StartFadeMs) * 10000f;
            return animation.StartOpacity + (animation.EndOpacity - animation.StartOpacity) * Math.Min(1, ms / this.AnimationLength);
        }
        /// <summary>
        /// Rectangles are paired by index, and one missing on either side is replaced by its
        /// counterpart with zero width, so extra rectangles grow out of or shrink into their left
        /// edge. Only left and right are interpolated, and the vertical extent comes from the end
        /// rectangle; e.g. start 10–50 and end 20–80 at k = 0.5 give 15–65.
        /// </summary>
        public List<RectangleF> GetBounds(TextSelectionAnimation animation) {
            List<RectangleF> res = new List<RectangleF>();
            float ms = (TimerElapsedMs - animation.StartBoundsMs) * 10000f;
            float k = Math.Min(1, ms / this.AnimationLength);
            int startLength = animation.StartBounds == null ? 0 : animation.StartBounds.Count;
            int endLength = animation.EndBounds == null ? 0 : animation.EndBounds.Count;
            int length = Math.Max(endLength, startLength);
            for (int i = 0; i < length; i++) {
                RectangleF startBounds;
                if(i < startLength)
                    startBounds = animation.StartBounds[i];
                else {
                    startBounds = animation.EndBounds[i];
                    startBounds.Width = 0;
                }
                RectangleF endBounds;
                if(i < endLength)
                    endBounds = animation.EndBounds[i];
                else {
                    endBounds = animation.StartBounds[i];
                    endBounds.Width = 0;
                }
                float left = startBounds.Left + (endBounds.Left - startBounds.Left) * k;
                float right = (startBounds.Right) + (endBounds.Right - (startBounds.Right)) * k;
                res.Add(RectangleF.FromLTRB(left, endBounds.Y, right, endBounds.Bottom));
            }
            return res;
        }
    }
    /// <summary>
    /// One visual line of selection: its Top and the rectangles found on it, in input order.
    /// </summary>
    class LineBoundsList {
        public LineBoundsList() {
            Bounds = new List<RectangleF>();
        }
        public List<RectangleF> Bounds { get; set; }
        public float Top { get; set; }
        /// <summary>
        /// Equal only with the same count and the same rectangle at every index.
        /// </summary>
        public bool AreEqual(List<RectangleF> endBounds) {
            int length = this.Bounds.Count;
            if(length != endBounds.Count) 
                return false;
            for (int i = 0; i < length; i++) {
                if(endBounds[i] != Bounds[i])
                    return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Per-line animation state, with times on the TimerElapsedMs clock; a null StartBounds means
    /// the bounds grow from zero width at the end rectangles' left edges.
    /// </summary>
    class TextSelectionAnimation {
        public List<RectangleF> StartBounds { get; set; }
        public List<RectangleF> EndBounds { get; set; }
        public float Top { get; set; }
        public long StartBoundsMs { get; set; }
        public long StartFadeMs { get; set; }
        public float StartOpacity { get; set; }
        public float EndOpacity { get; set; }
    }
}
