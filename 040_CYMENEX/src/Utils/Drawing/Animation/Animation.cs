/*
 * Wraps an image so that an animator can ask it for frame counts, per-frame delays and loop count,
 * and can switch its visible frame. Two kinds of image are handled: skin-animated images, whose
 * Tag holds a SkinAnimatedImageParameters that tracks the frame as a number, and ordinary
 * multi-frame bitmaps, whose frame is chosen through the image's time dimension. The frame count
 * and loop count are computed lazily and cached, and replacing the Image clears both caches.
 * SkinAnimatedImageParameters derives its delay array from its frame count and interval.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using CYMENEX.Utils.Helpers;

namespace CYMENEX.Utils.Drawing.Animation
{
    public class AnimatedImageHelper
    {
        private Image imageCore;
        public Image Image { 
            get { return imageCore; }
            set {
                // Assigning the same image does nothing. Otherwise the old image is handed to
                // DestroyImageListImage, and the caches are reset so that counts are re-read from
                // the new image.
                if (imageCore == value) return;
                ImageCollection.DestroyImageListImage(imageCore);
                imageCore = value;
                OnImageChanged();
            }
        }

        public AnimatedImageHelper(Image img)
        {
            imageCore = img;
        }

        public void SetActiveFrame(BaseAnimationInfo info)
        {
            SetActiveFrame(Image, info.CurrentFrame);
        }
        
        public static void SetActiveFrame(Image image, int frame)
        {
            // For skin images only the stored frame number changes. For bitmaps, any exception
            // from SelectActiveFrame is swallowed, which leaves the previous frame showing.
            if (image == null || ImageGuard.IsDisposedOrInvalid(image)) return;
            SkinAnimatedImageParameters skin = image.Tag as SkinAnimatedImageParameters;
            if (skin != null)
            {
                skin.CurrentFrame = frame;
                return;
            }
            try
            {
                image.SelectActiveFrame(FrameDimension.Time, frame);
            }
            catch { }
        }
       
        #region Skin Animated Image
        public bool IsSkinAnimatedImage
        {
            get { return IsSkinAnimatedImageCore(Image); }
        }

        internal static bool IsSkinAnimatedImageCore(Image image)
        {
            return image != null && image.Tag is SkinAnimatedImageParameters;
        }
        private static SkinAnimatedImageParameters SkinAnimatedParametersCore(Image image)
        {
            if (image == null) return null;
             return image.Tag as SkinAnimatedImageParameters;
        }
        public SkinAnimatedImageParameters SkinAnimatedParameters
        {
            get { return SkinAnimatedParametersCore(Image); }
        }
        #endregion

        #region IAnimatedImage Members

        private void OnImageChanged()
        {
            framesCountCore = -1;
            loopCount = null;
        }

        public int AnimationInterval
        {
            get 
            {
                int[] intervals = AnimationIntervals;
                if (intervals == null) return 0;
                // Returns the first delay, or 0 when there are no intervals.
                return intervals[0];
            }
        }
        
        public int[] AnimationIntervals
        {
            get
            {
                if (Image == null) return null;
                // Skin delays are returned as stored. Bitmap delays from GetImageFrameDelay are
                // multiplied by 100000 in place before being returned.
                if (IsSkinAnimatedImage)
                    return SkinAnimatedParameters.FrameDelay;
                int[] walues = XtraAnimator.GetImageFrameDelay(Image);
                if (walues == null) return null;
                for (int i = 0; i < walues.Length; i++)
                    walues[i] *= 100000;
                return walues;
            }
        }

        public AnimationType AnimationType
        {
            get { return AnimationType.Cycle; }
        }

        private int framesCountCore = -1;
        /// <summary>
        /// Reports one extra frame whenever there is more than one. For example, 8 real frames give
        /// 9, while 1 gives 1 and 0 gives 0.
        /// </summary>
        public int FramesCount
        {
            get
            {
                int count = FramesCountCore;
                if (count > 1) count++;
                return count;
            }
        }

        internal int FramesCountCore
        {
            get
            {
                // The -1 sentinel marks "not yet computed". A null image returns 0 without
                // caching.
                if (Image == null) return 0;
                if (framesCountCore > -1) return framesCountCore;
                if (IsSkinAnimatedImage)
                    framesCountCore = SkinAnimatedParameters.FrameCount;
                else
                {
                    // A bitmap with no time dimension keeps -1 here, and that becomes a cached 0
                    // below.
                    Guid[] guides = Image.FrameDimensionsList;
                    for (int i = 0; i < guides.Length; i++)
                    {
                        if (guides[i] == FrameDimension.Time.Guid)
                        {
                            framesCountCore = XtraAnimator.GetImageFrameCount(Image);
                            break;
                        }
                    }
                }
                if (framesCountCore == -1) framesCountCore = 0;
                return framesCountCore;
            }
        }

        private int? loopCount = null;
        internal int LoopCount
        {
            get
            {
                // Queried once and then cached. FinishLoopAnimation overwrites the cache with 0,
                // so later reads return 0 without asking the image again.
                if (loopCount == null)
                    loopCount = XtraAnimator.GetImageLoopCount(Image);
                return loopCount.Value;
            }
        }
        internal void FinishLoopAnimation()
        {
            loopCount = 0;
        }
        public int GetAnimationInterval(int frameIndex)
        {
            int []intervals = AnimationIntervals;
            // An index past the end of the delay list, or a missing list, yields 0.
            if (intervals == null || intervals.Length <= frameIndex) return 0;
            return intervals[frameIndex];
        }

        /// <summary>
        /// True only when FramesCountCore exceeds 1.
        /// </summary>
        public bool IsAnimated { get { return FramesCount > 1; } }
        public void UpdateAnimation(BaseAnimationInfo info)
        {
            // The extra frame counted by FramesCount is never selected here. With 8 real frames,
            // frame 8 fails the check against FramesCountCore, which is 8.
            if (info.IsFinalFrame) return;
            if(Image != null && info.CurrentFrame < FramesCountCore) 
                SetActiveFrame(info);
        }
        #endregion
    }
    
    /// <summary>
    /// Frame state for a skin-drawn animation. Changing FrameCount or FrameInterval rebuilds the
    /// delay array.
    /// </summary>
    public class SkinAnimatedImageParameters: ICloneable
    {
        private int frameCount;
        private int frameInterval;
        int[] frameDelay;
        private int currentFrame;
        public SkinAnimatedImageParameters(int frameCount, int frameInterval)
        {
            this.frameCount = frameCount;
            this.frameInterval = frameInterval;
            CurrentFrame = 0;
            UpdateFrameDelay();
        }
        public virtual int FrameCount
        {
            get { return frameCount; }
            set 
            {
                if (frameCount == value) return;
                frameCount = value;
                UpdateFrameDelay();
            }
        }
        
        public virtual int FrameInterval 
        {
            get { return frameInterval; }
            set 
            {
                if (frameInterval == value) return;
                frameInterval = value;
                UpdateFrameDelay();
            }
        }
        public virtual int[] FrameDelay { get { return frameDelay; } }
        /// <summary>
        /// Uses integer division before multiplying. For example, 12 frames at frame 3 give 30 × 3
        /// = 90, while 7 frames give 51 degrees per frame.
        /// </summary>
        public virtual float Angle { get { return 360 / FrameCount * CurrentFrame; } }
        public virtual int CurrentFrame 
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // Copies the count, the interval and the current frame. The constructor rebuilds the
            // delay array instead of sharing it.
            return new SkinAnimatedImageParameters(frameCount, frameInterval) { CurrentFrame = currentFrame };
        }

        #endregion

        private void UpdateFrameDelay()
        {
            // Every frame gets the same delay of 10000 × frameInterval. For example, 4 frames at
            // an interval of 50 give four entries of 500000.
            frameDelay = new int[FrameCount];
            for (int i = 0; i < frameDelay.Length; i++)
                frameDelay[i] = 10000 * frameInterval;
        }
    }

    public struct PointD
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
