/*
 * Plays a transition between bitmap snapshots of a control by sliding, cross-fading or both, using
 * up to three frames. RunAnimation starts a two-frame run, or, while one is running, chains a new
 * target onto it through RemoveActiveAnimation. RemoveActiveAnimation rescales startPosition and
 * animationLength so the motion continues from where it was. The caller feeds progress through
 * OnFrameStep and paints with DrawFrame or DrawDirectXFrame. Both call Calculate, which turns
 * progress into a position from 0 up to animationLength and sets each frame's Left and Opacity.
 * Frames own their bitmaps; they are disposed when shifted out, and on OnEndAnimation and Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.Utils.Animation;

namespace CYMENEX.Utils {
    public class ControlAnimationManager : IDisposable{
        ControlAnimationType animationType;
        TransitionDirection direction;
        /// <summary>
        /// firstFrame is the frame being left and secondFrame the target. thirdFrame is a further
        /// target chained in mid-animation, and it is part of the run only while animationLength is
        /// 2.
        /// </summary>
        AnimationFrame firstFrame;
        AnimationFrame secondFrame;
        AnimationFrame thirdFrame;
        bool animateInLeft;
        /// <summary>
        /// animationLength is how many frame steps the run spans, 1 or 2. startPosition is where
        /// along that span the current run began, and currentFrame is progress from 0 to 1 within
        /// it.
        /// </summary>
        int animationLength = 1;
        double startPosition;
        double currentFrame;
        GraphicsOptimizer graphicsOptimizer;
        public ControlAnimationManager(ControlAnimationType animationType) {
            graphicsOptimizer = new GraphicsOptimizer();
            this.animationType = animationType;
            this.direction = TransitionDirection.Horizontal;
        }
        ControlAnimationType AnimationType { get { return animationType; } }
        public TransitionDirection Direction { get { return direction; } set { direction = value; } }
        /// <summary>
        /// Each of these frame accessors returns null when that slot is empty.
        /// </summary>
        protected internal Bitmap GetFirstFrameBitmap() {
            if(firstFrame == null)
                return null;
            return firstFrame.Bitmap;
        }
        protected internal Bitmap GetSecondFrameBitmap() {
            if(secondFrame == null)
                return null;
            return secondFrame.Bitmap;
        }
        protected internal Bitmap GetThirdFrameBitmap() {
            if(thirdFrame == null)
                return null;
            return thirdFrame.Bitmap;
        }
        /// <summary>
        /// With shouldRemoveAnimation false, from and to become a fresh two-frame run starting at
        /// position 0. With it true, from is ignored, to is chained onto the running animation, and
        /// progress says how far that animation had got. The frames take ownership of the bitmaps
        /// passed in.
        /// </summary>
        public void RunAnimation(Bitmap from, Bitmap to, int fromIndex, int toIndex, bool inLeft, bool shouldRemoveAnimation, double progress) {
            if(!shouldRemoveAnimation)
                firstFrame = new AnimationFrame(fromIndex, from);
            AnimationFrame frame = new AnimationFrame(toIndex, to);
            currentFrame = 0;
            if(shouldRemoveAnimation)
                RemoveActiveAnimation(progress, frame, inLeft);
            else {
                startPosition = 0;
                animationLength = 1;
                secondFrame = frame;
            }
            // This is stored only after RemoveActiveAnimation, so that method can compare the old
            // direction with inLeft.
            animateInLeft = inLeft;
        }
        protected void RemoveActiveAnimation(double current, AnimationFrame nextFrame, bool inLeft) {
            // A change of direction reverses the run. The frame being left swaps with the furthest
            // target, so the new run moves back through it.
            bool shouldReverse = animateInLeft != inLeft;
            if(shouldReverse && current < 1.0) {
                AnimationFrame tempFrame;
                if(animationLength == 1) {
                    tempFrame = firstFrame;
                    firstFrame = secondFrame;
                    secondFrame = tempFrame;
                }
                else {
                    tempFrame = firstFrame;
                    firstFrame = thirdFrame;
                    thirdFrame = tempFrame;
                }
            }
            // The previous run had finished. Its last reached frame becomes firstFrame, the other
            // frames are disposed, and nextFrame starts a fresh one-step run.
            if(current >= 1.0) {
                if(firstFrame != null) firstFrame.Dispose();
                if(animationLength == 2) {
                    firstFrame = thirdFrame;
                    thirdFrame = null;
                }
                else {
                    firstFrame = secondFrame;
                    secondFrame = null;
                }
                if(secondFrame != null) secondFrame.Dispose();
                secondFrame = nextFrame;
                animationLength = 1;
                startPosition = 0;
                return;
            }
            // Maps progress onto the old run's span: startPosition 0, animationLength 1 and
            // current 0.4 give 0.4. After a reversal the frames were swapped, so the position is
            // counted from the other end, 1 - 0.4 = 0.6.
            double position = startPosition + (animationLength - startPosition) * current;
            if(shouldReverse)
                position = animationLength - position;
            if(animationLength == 1) {
                startPosition = position;
                // Chaining the target already in secondFrame adds nothing, so the new frame is
                // disposed and the run stays one step long. Index -1 never counts as a match.
                if(secondFrame != null && secondFrame.Index == nextFrame.Index && secondFrame.Index != -1) {
                    nextFrame.Dispose();
                    return;
                }
                // Otherwise the run grows to two steps, and Calculate will move from startPosition
                // (say 0.6) to 2, ending on nextFrame.
                thirdFrame = nextFrame;
                animationLength = 2;
            }
            else {
                // Past 1.0 the old firstFrame is fully gone, so it is disposed and each frame
                // shifts down one slot. For example, position 1.3 becomes startPosition 0.3, with
                // nextFrame as the new third.
                if(position > 1.0) {
                    startPosition = position - 1.0;
                    if(firstFrame != null) firstFrame.Dispose();
                    firstFrame = secondFrame;
                    secondFrame = thirdFrame;
                    thirdFrame = nextFrame;
                }
                else {
                    // Still short of secondFrame: keep the position and replace the unreached
                    // thirdFrame with nextFrame.
                    startPosition = position;
                    if(thirdFrame != null) thirdFrame.Dispose();
                    thirdFrame = nextFrame;
                }
            }
        }
        /// <summary>
        /// Progress jumps to the end and all frames and bitmaps are released, so DrawFrame draws
        /// nothing until RunAnimation runs again.
        /// </summary>
        public void OnEndAnimation() {
            currentFrame = 1.0;
            DisposeFrames();
        }
        /// <summary>
        /// Only stores progress, from 0 to 1 of the current run; positions and opacities are
        /// recalculated at the next draw.
        /// </summary>
        public void OnFrameStep(double currentFrame) {
            this.currentFrame = currentFrame;
        }
        GraphicsOptimizer GraphicsOptimizer { get { return graphicsOptimizer; } }
        /// <summary>
        /// Fade and SlideFade paint through GDI on the device context, so partial opacity uses
        /// AlphaBlend; other types paint with GDI+ DrawImage. The finally block restores the
        /// Graphics settings that OptimizeGraphics changed, even if a draw throws.
        /// </summary>
        public void DrawFrame(Graphics g, Rectangle bounds) {
            bool isFadeAnimation = AnimationType == ControlAnimationType.Fade || AnimationType == ControlAnimationType.SlideFade;
            Calculate(bounds);
            GraphicsOptimizer.OptimizeGraphics(g);
            try {
                if(isFadeAnimation)
                    DrawFramesBitBlt(g, bounds);
                else DrawFramesStandard(g, bounds);
            }
            finally {
                GraphicsOptimizer.RestoreGraphicsParams(g);
            }
        }
        void Calculate(Rectangle bounds) {
            // currentPosition runs from startPosition to animationLength as currentFrame goes from
            // 0 to 1, capped at animationLength. For example, startPosition 0.4, length 2 and
            // currentFrame 0.5 give 0.4 + 0.5 * 1.6 = 1.2.
            double currentPosition = Math.Min(animationLength, startPosition + currentFrame * (animationLength - startPosition));
            CalcFramesLeft(bounds, currentPosition);
            bool isFadeAnimation = AnimationType == ControlAnimationType.Fade || AnimationType == ControlAnimationType.SlideFade;
            CalcFramesOpacity(currentPosition, isFadeAnimation);
        }
        /// <summary>
        /// Hands only the first two frames, with their bounds and opacities, to the slide-fade
        /// effect. thirdFrame is not drawn here, and nothing is drawn unless firstFrame and
        /// secondFrame both exist.
        /// </summary>
        protected internal virtual void DrawDirectXFrame(DXTransitionAnimationInfo animationInfo, Rectangle bounds) {
            Calculate(bounds);
            if(firstFrame == null || secondFrame == null)
                return;
            Rectangle frame1Bounds = CalcDirectXFrameBounds(firstFrame, bounds);
            Rectangle frame2Bounds = CalcDirectXFrameBounds(secondFrame, bounds);
            animationInfo.DrawSlideFadeEffect(bounds, frame1Bounds, frame2Bounds, firstFrame.Opacity, secondFrame.Opacity);
        }
        /// <summary>
        /// Places the frame along the animation axis at its Left offset, using the bitmap width and
        /// the full bounds height.
        /// </summary>
        Rectangle CalcDirectXFrameBounds(AnimationFrame frame, Rectangle bounds) {
            if(Direction == TransitionDirection.Vertical)
                return new Rectangle(0, frame.Left, frame.Bitmap.Width, bounds.Height);
            return new Rectangle(frame.Left, 0, frame.Bitmap.Width, bounds.Height);
        }
        /// <summary>
        /// One ImageAttributes and ColorMatrix are shared by all three draws; each translucent draw
        /// sets its own alpha before use.
        /// </summary>
        public void DrawFramesStandard(Graphics g, Rectangle bounds) {
            using(ImageAttributes attrs = new ImageAttributes()) {
                ColorMatrix matrix = new ColorMatrix();
                DrawFrameStandardCore(g, firstFrame, bounds, attrs, matrix);
                DrawFrameStandardCore(g, secondFrame, bounds, attrs, matrix);
                DrawFrameStandardCore(g, thirdFrame, bounds, attrs, matrix);
            }
        }
        /// <summary>
        /// One device context handle serves all three frames and is released in finally. While it
        /// is held, the Graphics object itself must not be drawn on.
        /// </summary>
        public void DrawFramesBitBlt(Graphics g, Rectangle bounds) {
            IntPtr hDC = g.GetHdc();
            try {
                DrawFrameBitBltCore(hDC, firstFrame, bounds);
                DrawFrameBitBltCore(hDC, secondFrame, bounds);
                DrawFrameBitBltCore(hDC, thirdFrame, bounds);
            }
            finally {
                g.ReleaseHdc(hDC);
            }
        }
        /// <summary>
        /// For fades, firstFrame fades out over positions 0 to 0.5, and secondFrame fades in over
        /// 0.5 to 1 and out over 1 to 1.5. thirdFrame fades in over 1.5 to 2. At 0.25 the opacities
        /// are 0.5, 0 and 0, so no two frames are ever partly visible at once. Other animation
        /// types keep every frame fully opaque.
        /// </summary>
        protected void CalcFramesOpacity(double currentPosition, bool isFadeAnimation) {
            float opacity1, opacity2, opacity3;
            if(isFadeAnimation) {
                opacity1 = (float)Math.Max(0, (0.5 - currentPosition) / 0.5);
                if(currentPosition > 1.0f)
                    opacity2 = (float)Math.Max(0, (1.5 - currentPosition) / 0.5);
                else opacity2 = (float)Math.Min(1.0f, Math.Max(0, (-0.5 + currentPosition) / 0.5));
                opacity3 = (float)Math.Min(1.0f, Math.Max(0, (-1.5 + currentPosition) / 0.5));
            }
            else {
                opacity1 = 1.0f;
                opacity2 = 1.0f;
                opacity3 = 1.0f;
            }
            if(firstFrame != null) firstFrame.Opacity = opacity1;
            if(secondFrame != null) secondFrame.Opacity = opacity2;
            if(thirdFrame != null) thirdFrame.Opacity = opacity3;
        }
        /// <summary>
        /// For slides the frames sit one size apart along the axis and shift by currentPosition
        /// sizes. With size 200 and currentPosition 0.25, inLeft gives Left values -49, 151 and
        /// 351, and otherwise 50, -150 and -350. Non-slide frames all take the bounds origin.
        /// </summary>
        protected void CalcFramesLeft(Rectangle bounds, double currentPosition) {
            bool isSlideAnimation = AnimationType == ControlAnimationType.Slide || AnimationType == ControlAnimationType.SlideFade;
            int position1, position2, position3;
            int size = Direction == TransitionDirection.Vertical ? bounds.Height : bounds.Width;
            int boundsPosition = Direction == TransitionDirection.Vertical ? bounds.Y : bounds.X;
            if(isSlideAnimation) {
                if(animateInLeft) {
                    position1 = -(int)(currentPosition * size - 0.5);
                    position2 = position1 + size;
                    position3 = position2 + size;
                }
                else {
                    position1 = (int)(currentPosition * size + 0.5);
                    position2 = position1 - size;
                    position3 = position2 - size;
                }
            }
            else {
                position1 = boundsPosition;
                position2 = boundsPosition;
                position3 = boundsPosition;
            }
            if(firstFrame != null) firstFrame.Left = position1;
            if(secondFrame != null) secondFrame.Left = position2;
            if(thirdFrame != null) thirdFrame.Left = position3;
        }
        /// <summary>
        /// Frames with no bitmap, no opacity or nothing inside bounds are skipped. Below full
        /// opacity, ColorMatrix entry Matrix33 scales alpha; at full opacity the plain overload
        /// avoids the attribute pass.
        /// </summary>
        protected void DrawFrameStandardCore(Graphics g, AnimationFrame frame, Rectangle bounds, ImageAttributes attr, ColorMatrix matrix) {
            if(frame == null || frame.Bitmap == null || frame.Opacity <= 0.0f)
                return;
            Rectangle imageRect, sourceRect;
            CalcRects(frame, bounds, out imageRect, out sourceRect);
            if(imageRect.Width > 0 && imageRect.Height > 0) {
                if(frame.Opacity != 1.0f) {
                    matrix.Matrix33 = frame.Opacity;
                    attr.SetColorMatrix(matrix);
                    g.DrawImage(frame.Bitmap, imageRect, sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height, GraphicsUnit.Pixel, attr);
                }
                else g.DrawImage(frame.Bitmap, imageRect, sourceRect, GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// destRect is the part of the frame inside bounds. srcRect has the same size and starts at
        /// however far the frame reaches past the bounds' leading edge. For example, horizontal
        /// bounds at X 0 with width 200, Left -49 and bitmap width 200 give destRect X 0 with width
        /// 151, and srcRect X 49.
        /// </summary>
        protected void CalcRects(AnimationFrame frame, Rectangle bounds, out Rectangle destRect, out Rectangle srcRect) {
            Rectangle frameRect;
            if(Direction == TransitionDirection.Vertical)
                frameRect = new Rectangle(bounds.X, frame.Left, frame.Bitmap.Width, bounds.Height);
            else frameRect = new Rectangle(frame.Left, bounds.Y, frame.Bitmap.Width, bounds.Height);
            destRect = Rectangle.Intersect(frameRect, bounds);
            srcRect = new Rectangle(Point.Empty, destRect.Size);
            if(Direction == TransitionDirection.Vertical)
                srcRect.Y = (frameRect.Y > bounds.Y) ? 0 : bounds.Y - frameRect.Y;
            else
                srcRect.X = (frameRect.X > bounds.X) ? 0 : bounds.X - frameRect.X;
        }
        /// <summary>
        /// Opacity becomes a 0 to 255 constant alpha, so 0.5 gives 127; full opacity uses a plain
        /// BitBlt copy.
        /// </summary>
        protected void DrawFrameBitBltCore(IntPtr hDC, AnimationFrame frame, Rectangle bounds) {
            if(frame == null || frame.Bitmap == null || frame.Opacity <= 0.0f)
                return;
            Rectangle imageRect, sourceRect;
            CalcRects(frame, bounds, out imageRect, out sourceRect);
            if(imageRect.Width > 0 && imageRect.Height > 0) {
                if(frame.Opacity != 1.0f)
                    ControlDrawingHelper.DrawImageAlphaBlend(hDC, frame.Bitmap, imageRect, sourceRect, (byte)(frame.Opacity * 0xFF));
                else
                    ControlDrawingHelper.DrawImageBitBlt(hDC, frame.Bitmap, imageRect, sourceRect);
            }
        }
        public void Dispose() {
            DisposeFrames();
            GC.SuppressFinalize(this);
        }
        protected void DisposeFrames() {
            if(firstFrame != null) {
                firstFrame.Dispose();
                firstFrame = null;
            }
            if(secondFrame != null) {
                secondFrame.Dispose();
                secondFrame = null;
            }
            if(thirdFrame != null) {
                thirdFrame.Dispose();
                thirdFrame = null;
            }
        }
    }
    /// <summary>
    /// Pairs a bitmap with an index naming the content it shows, plus the Left and Opacity that
    /// Calculate writes on every draw. Opacity starts at 0, so a frame is not painted until
    /// CalcFramesOpacity has run. Disposing the frame disposes its bitmap.
    /// </summary>
    public class AnimationFrame : IDisposable {
        int index;
        int left;
        float opacity;
        Bitmap bitmap;
        public AnimationFrame(int index, Bitmap bitmap) {
            this.index = index;
            this.bitmap = bitmap;
        }
        public int Index { get { return index; } }
        public int Left { get { return left; } set { left = value; } }
        public float Opacity { get { return opacity; } set { opacity = value; } }
        public Bitmap Bitmap { get { return bitmap; } }
        public void Dispose() {
            if(bitmap != null)
                bitmap.Dispose();
            bitmap = null;
            GC.SuppressFinalize(this);
        }
    }
}
