/*
 * Holds the state and helpers shared by scheduler view painters. The right-to-left direction is
 * fixed at construction, and the vertical header caption angle and a coordinate converter are
 * derived from it. A DPI scale falls back to no scaling when it is unset. Skin lookups stamp the
 * right-to-left flag onto each non-null skin element info they return. Static helpers reset and
 * offset the drawing transform together with the maximum clip bounds, and render a paint callback
 * into a new 32-bit ARGB bitmap.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using System.Drawing.Printing;
using CYMENEX.Printing;

using CYMENEX.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;

using CYMENEX.Utils.Internal;
using uPainter = CYMENEX.Utils.WXPaint.WXPPainter;
using CYMENEX.LookAndFeel;



#endregion

namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.Utils.DPI;
    using SchedulerCoordConverter = CYMENEX.XtraScheduler.Native.SchedulerCoordConverter;	

    public abstract class ViewPainterBase {
        #region Static methods


        /// <summary>
        /// Resets the matrix before translating, so offsets do not accumulate across calls. The
        /// maximum clip bounds shift by the same amount, keeping clip tests in the translated
        /// coordinates.
        /// </summary>
        public static void TranslateTransform(GraphicsCache cache, int dx, int dy) {
            cache.ResetMatrix();
            cache.Paint.TranslateTransform(cache.Graphics, dx, dy, MatrixOrder.Prepend);
            IntersectClipper.OffsetMaximumBounds(cache, dx, dy);
        }
        /// <summary>
        /// The caller owns the returned bitmap. The cache given to paint is disposed before the
        /// bitmap is returned, so the callback must not keep a reference to it.
        /// </summary>
        internal static Bitmap DrawToBitmap(Size bitmapSize, Rectangle availableBounds, ScaleHelper scaleDPI, Action<GraphicsCache> paint)
        {
            int width = bitmapSize.Width;
            int height = bitmapSize.Height;

            // int.MaxValue and any non-positive size become 1, so the Bitmap constructor always
            // receives a usable size.
            width = width == int.MaxValue ? 1 : (width <= 0 ? 1 : width);
            height = height == int.MaxValue ? 1 : (height <= 0 ? 1 : height);

            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics gr = Graphics.FromImage(bitmap))
            using (GraphicsCache loadingCache = new GraphicsCache(gr, scaleDPI))
            {
                paint(loadingCache);
            }
            return bitmap;
        }
        #endregion
        private readonly bool isRightToLeft;
        private readonly int verticalHeaderCaptionRotatedAngle;
        private readonly SchedulerCoordConverter coordConverter;
		/// <summary>
		/// Null until set; the ScaleDPI getter then returns ScaleHelper.NoScale, so readers never
		/// get null.
		/// </summary>
		ScaleHelper scaleDPI;

        internal bool IsRightToLeft { get { return isRightToLeft; } }
        internal SchedulerCoordConverter CoordConverter { get { return coordConverter; } }

        internal ScaleHelper ScaleDPI {	
			get { return scaleDPI ?? ScaleHelper.NoScale; }
			set { scaleDPI = value; }
		}

        protected int VerticalHeaderCaptionRotatedAngle { get { return verticalHeaderCaptionRotatedAngle; } }
        public virtual void Initialize() {
        }

        protected ViewPainterBase(bool isRightToLeft) {
            this.isRightToLeft = isRightToLeft;
            // Captions are rotated 270 degrees for left-to-right layouts and 90 degrees for
            // right-to-left.
            this.verticalHeaderCaptionRotatedAngle = isRightToLeft ? 90 : 270;
            this.coordConverter = SchedulerCoordConverter.CreateCoordConverter(isRightToLeft);
        }

        #region skin element
        protected internal SkinElementInfo GetSkinElementInfo(UserLookAndFeel lookAndFeel, string skinElementName, Rectangle bounds) {
            SkinElementInfo result = SkinPainterHelper.UpdateObjectInfoArgs(lookAndFeel, skinElementName, bounds);
            // Returns null when the skin helper finds nothing for the name, so callers must check
            // the result.
            if (result == null)
                return null;
           
            result.RightToLeft = isRightToLeft;
            return result;
        }
        protected internal SkinElementInfo GetSkinElementInfo(UserLookAndFeel lookAndFeel, string skinElementName, string reserveSkinElementName, Rectangle bounds) {
            // Falls back to the reserve element name when the first lookup returns null; the
            // right-to-left flag is set on the new info either way.
            SkinElement element = GetSkinElement(lookAndFeel, skinElementName);
            if(element == null)
                element = GetSkinElement(lookAndFeel, reserveSkinElementName);
            return new SkinElementInfo(element, bounds) { 
                RightToLeft = isRightToLeft,
            };
        }
        protected internal SkinElementInfo GetSkinElementInfo(UserLookAndFeel lookAndFeel, string skinElementName, Rectangle bounds, Color color) {
            SkinElementInfo result = SkinPainterHelper.UpdateObjectInfoArgs(lookAndFeel, skinElementName, bounds, color);
            if (result == null)
                return null;
            
            result.RightToLeft = isRightToLeft;
            return result;
        }
        protected internal SkinElement GetSkinElement(UserLookAndFeel lookAndFeel, string skinElementName) { 
            return SkinPainterHelper.GetSkinElement(lookAndFeel, skinElementName);
        }
        protected SkinElementInfo GetSkinElementInfo(SkinElement skinElement, Rectangle bounds) {
            return new SkinElementInfo(skinElement, bounds) { RightToLeft = IsRightToLeft };
        }
        protected internal SkinElementInfo GetSkinElementInfo(UserLookAndFeel lookAndFeel, string skinElementName) {
            return GetSkinElementInfo(lookAndFeel, skinElementName, Rectangle.Empty);
        }
        protected internal SkinElementInfo GetSkinElementInfo(UserLookAndFeel lookAndFeel, string skinElementName, string reserveSkinElementName) {
            return GetSkinElementInfo(lookAndFeel, skinElementName, reserveSkinElementName, Rectangle.Empty);
        }
        protected SkinPaddingEdges GetSkinContentPaddings(UserLookAndFeel lookAndFeel, string skinElementName, ScaleHelper scaleDpi)
        {
            // The paddings are adjusted for the painter's direction through GetRightToLeft; a null
            // result from the skin helper is passed through as null.
            SkinPaddingEdges skinPaddings = SkinPainterHelper.GetSkinPaddings(lookAndFeel, skinElementName, scaleDpi);
            return skinPaddings != null ? skinPaddings.GetRightToLeft(isRightToLeft) : null;
        }
        #endregion
    }
}
