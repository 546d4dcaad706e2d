using CYMENEX.Skins.Info;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CYMENEX.Skins
{

    /// <summary>
    /// Sets GDI+ rendering modes on a Graphics before a skin image is drawn, counting each kind of
    /// draw in SkinCounters. It can save one set of modes and restore it later.
    /// </summary>
    public static class GraphicsOptimizerEx
    {
        #region Initialization



        /// <summary>
        /// Static constructor
        /// </summary>


        static GraphicsOptimizerEx()
        {
            // Optimization is on unless a caller turns it off. The flag gates OptimizeForImage,
            // Save and Restore, but not the four public OptimizeFor methods.
            AllowOptimization = true;
        }

        #endregion Initialization

        #region Graphics states 

        /// <summary>
        /// Gets or sets graphics' compositing mode
        /// </summary>
        static CompositingMode CompositingMode { get; set; }

        /// <summary>
        /// Gets or sets graphics' compositing quality
        /// </summary>
        static CompositingQuality CompositingQuality { get; set; }

        /// <summary>
        /// Gets or sets graphics' pixel offset mode
        /// </summary>
        static PixelOffsetMode PixelOffsetMode { get; set; }

        /// <summary>
        /// Gets or sets smoothing mode
        /// </summary>
        static SmoothingMode SmoothingMode { get; set; }

        /// <summary>
        /// Gets or sets interpolation mode
        /// </summary>
        static InterpolationMode InterpolationMode { get; set; }
        #endregion Graphics states 

        public static bool AllowOptimization { get; set; }

        /// <summary>
        /// Determines, if drawing should be unscaled
        /// </summary>
        /// <param name="srcSize">Source size</param>
        /// <param name="dstSize">Destination size</param>
        /// <returns>True if unscaled</returns>
        internal static bool IsUnscaled(Size srcSize, Size dstSize)
        {
            // Compares both width and height. For example, 16x16 to 16x17 counts as scaled.
            if (srcSize != dstSize)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Optimizes graphics by determining source and destination sizes
        /// </summary>
        /// <param name="g">Destination graphics</param>
        /// <param name="img">Image</param>
        /// <param name="srcSize">Source size</param>
        /// <param name="dstSize">Destination size</param>
        /// <param name="drawTransparent">True, if image should be drawn with transparency</param>
        public static void OptimizeForImage(Graphics g, Image img, Size srcSize, Size dstSize, bool drawTransparent)
        {
            // Returns without counting or changing g. img is dereferenced after this check without
            // a null test.
            if (!AllowOptimization || g == null)
            {
                return;
            }
            // Only opaque 24bpp images take the SourceCopy path; any other pixel format, even one
            // with no alpha channel, is drawn with SourceOver. Passing drawTransparent forces
            // SourceOver even for a 24bpp image.
            if (img.PixelFormat == PixelFormat.Format24bppRgb && !drawTransparent)
            {
                if (IsUnscaled(srcSize, dstSize))
                {
                    OptimizeForUnscaledNonTransparent(g);
                }
                else
                {
                    OptimizeForScaledNonTransparent(g);
                }
            }
            else
            {
                if (IsUnscaled(srcSize, dstSize))
                {
                    OptimizeForUnscaledTransparent(g);
                }
                else
                {
                    OptimizeForScaledTransparent(g);
                }
            }
        }
        /// <summary>
        /// Optimizes drawing graphics for unscaled non-transparent bitmap
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void OptimizeForUnscaledNonTransparent(Graphics g)
        {
            SkinCounters.SkinDrawNonScaleNonTransparentCounter++;
            // SourceCopy replaces destination pixels instead of blending with them. This is only
            // correct when every source pixel is opaque, which the 24bpp check in OptimizeForImage
            // guarantees.
            g.CompositingMode = CompositingMode.SourceCopy;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.None;
            g.SmoothingMode = SmoothingMode.None;
            // NearestNeighbor is acceptable here because source and destination sizes are equal.
            // Scaled draws use Default instead, so enlarged images are not blocky.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
        }
        /// <summary>
        /// Optimizes drawing graphics for scaled non-transparent bitmap
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void OptimizeForScaledNonTransparent(Graphics g)
        {
            SkinCounters.SkinDrawScaleNonTransparentCounter++;
            g.CompositingMode = CompositingMode.SourceCopy;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.Default;
            g.SmoothingMode = SmoothingMode.None;
            g.InterpolationMode = InterpolationMode.Default;
        }

        /// <summary>
        /// Optimizes drawing graphics for unscaled transparent bitmap
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void OptimizeForUnscaledTransparent(Graphics g)
        {
            // This counter is named ...Count, unlike the three ...Counter fields used by the other
            // draw kinds.
            SkinCounters.SkinDrawNonScaleTransparentCount++;
            g.CompositingMode = CompositingMode.SourceOver;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.Default;
            g.SmoothingMode = SmoothingMode.None;
            g.InterpolationMode = InterpolationMode.Default;
        }
        /// <summary>
        /// Optimizes drawing graphics for scaled transparent bitmap
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void OptimizeForScaledTransparent(Graphics g)
        {
            SkinCounters.SkinDrawScaleTransparentCounter++;
            g.CompositingMode = CompositingMode.SourceOver;
            g.CompositingQuality = CompositingQuality.HighSpeed;
            g.PixelOffsetMode = PixelOffsetMode.Default;
            g.SmoothingMode = SmoothingMode.None;
            g.InterpolationMode = InterpolationMode.Default;
        }

        /// <summary>
        /// Saves graphics states
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void Save(Graphics g)
        {
            // Save and Restore check the same flag, so turning AllowOptimization off between a
            // Save and its Restore leaves the optimized settings on g.
            if (!AllowOptimization || g == null)
            {
                return;
            }

            // The saved state lives in one static slot, not per Graphics. A nested Save, or a Save
            // from another thread, overwrites the previous values before its Restore runs.
            CompositingMode = g.CompositingMode;
            CompositingQuality = g.CompositingQuality;
            PixelOffsetMode = g.PixelOffsetMode;
            SmoothingMode = g.SmoothingMode;
            InterpolationMode = g.InterpolationMode;
        }

        /// <summary>
        /// Rstores graphics states
        /// </summary>
        /// <param name="g">Graphics</param>
        public static void Restore(Graphics g)
        {
            if (!AllowOptimization || g == null)
            {
                return;
            }

            // Writes back whatever the last Save stored. If Save was never called, the properties
            // still hold their enum defaults and those are applied to g.
            g.CompositingMode = CompositingMode;
            g.CompositingQuality = CompositingQuality;
            g.PixelOffsetMode = PixelOffsetMode;
            g.SmoothingMode = SmoothingMode;
            g.InterpolationMode = InterpolationMode;
        }
    }
}
