/*
 * Paints an appointment band with skin elements tinted in the appointment's color. The background
 * is drawn first, then the left and right borders, and the color taken from the background is
 * returned as the computed fore color. The status band is recolored through a color matrix when
 * the appointment color is neither empty nor white and the status is Tentative, Busy or
 * WorkingElsewhere; other cases use the base painting. Skin metrics are read once in the
 * constructor. Element infos come from SkinCache, which must be assigned from outside. While it is
 * null, no background or borders are drawn and the returned fore color stays empty.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler {
    public class DefaultAppointmentBandDrawerPainter : AppointmentBandDrawerPainterBase {
        #region init
        public DefaultAppointmentBandDrawerPainter(UserLookAndFeel lookAndFeel, Color appointmentColor, AdjustColorMode adjustForeColorMode, ScaleHelper scaleDpi)
            : base(adjustForeColorMode) {
            AppointmentColor = appointmentColor;
            LookAndFeel = lookAndFeel;

            // Width and paddings are scaled for the current DPI through scaleDpi; a missing status
            // padding falls back to empty edges.
            StatusBandWidth = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptAppointmentVerticalStatusLineWidth, scaleDpi);
            StatusPadding = SkinPainterHelper.GetSkinRoundScaledPaddingsProperty(LookAndFeel, SchedulerSkins.OptStatusPadding, SkinPaddingEdges.Empty, scaleDpi);
            // Content padding comes from the same skin element that later paints the background.
            ContentPadding = SkinPainterHelper.GetSkinPaddings(LookAndFeel, SchedulerSkins.SkinAppointmentContent, scaleDpi);

            // The threshold falls back to 0 when the skin does not define it, and the alternate
            // fore color falls back to Color.Empty.
            AlternateForeColorThreshold = SkinPainterHelper.GetSkinIntegerProperty(LookAndFeel, SchedulerSkins.AppointmentAlternateForeColorThreshold, 0);
            this.AlternateForeColor = SchedulerSkinManager.GetOrLoadSkinValue(LookAndFeel, SchedulerSkins.AppointmentAlternateForeColor, skin => skin.Properties.GetColor(SchedulerSkins.AppointmentAlternateForeColor, Color.Empty));
        }
        #endregion
        public override bool CanAdjustForeColor {
            get {
                // In Auto mode the skin decides, and it defaults to true when it has no such
                // option; every other mode defers to the base class.
                if (AdjustForeColorMode == AdjustColorMode.Auto)
                    return SchedulerSkins.GetSkin(LookAndFeel).Properties.GetBoolean(SchedulerSkins.OptCanAdjustAppointmentForeColor, true);
                return base.CanAdjustForeColor;
            }
        }
        /// <summary>
        /// Source of the colored skin element infos; it must be set before painting or the
        /// background and borders are skipped.
        /// </summary>
        internal ColoredSkinElementCache SkinCache { get; set; }
        UserLookAndFeel LookAndFeel { get; }
        Color AppointmentColor { get; }
        /// <summary>
        /// Measures the minimum size of the plain skin border element, without tinting it in the
        /// appointment color.
        /// </summary>
        public override Rectangle GetAppointmentLeftBorderMinBounds(GraphicsCache cache) {
            return ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, new SkinElementInfo(SchedulerSkins.GetSkin(LookAndFeel)[SchedulerSkins.SkinAppointmentLeftBorder]));
        }
        public override Rectangle GetAppointmentRightBorderMinBounds(GraphicsCache cache) {
            return ObjectPainter.CalcObjectMinBounds(cache, SkinElementPainter.Default, new SkinElementInfo(SchedulerSkins.GetSkin(LookAndFeel)[SchedulerSkins.SkinAppointmentRightBorder]));
        }
        public virtual SkinElementInfo GetRightBorderElement(GraphicsCache cache, Rectangle bounds) {
            return GetSkinElementInfo(cache, SchedulerSkins.SkinAppointmentRightBorder, bounds);
        }
        #region paint
        protected override Color DrawBackground(GraphicsCache cache, AppointmentBandDrawerViewInfoBase viewInfo) {
            // The cast requires the view info to be a DefaultAppointmentBandDrawerViewInfo; any
            // other type throws InvalidCastException.
            DefaultAppointmentBandDrawerViewInfo dviewInfo = (DefaultAppointmentBandDrawerViewInfo)viewInfo;
            Color calculatedForeColor = DrawBackgroundCore(cache, dviewInfo);
            DrawLeftBorder(cache, dviewInfo);
            DrawRightBorder(cache, dviewInfo);
            return calculatedForeColor;
        }
        protected virtual Color DrawBackgroundCore(GraphicsCache cache, DefaultAppointmentBandDrawerViewInfo viewInfo) {
            Color calculatedForeColor = Color.Empty;
            SkinElementInfo back = GetBackgroundElement(cache, viewInfo.Bounds);
            if (back != null) {
                // The background element's color is returned only when fore color adjustment is
                // allowed; otherwise Color.Empty is returned even though the background is still
                // drawn.
                if (CanAdjustForeColor)
                    calculatedForeColor = SkinPainterHelper.GetBackgroundColor(back);
                ObjectPainter.DrawObject(cache, SkinElementPainter.Default, back);
            }
            return calculatedForeColor;
        }
        protected virtual void DrawLeftBorder(GraphicsCache cache, DefaultAppointmentBandDrawerViewInfo viewInfo) {
            SkinElementInfo left = GetLeftBorderElement(cache, viewInfo.LeftBorderBounds);
            if (left != null) {
                ObjectPainter.DrawObject(cache, SkinElementPainter.Default, left);
            }
        }
        protected virtual void DrawRightBorder(GraphicsCache cache, DefaultAppointmentBandDrawerViewInfo viewInfo) {
            SkinElementInfo right = GetRightBorderElement(cache, viewInfo.RightBorderBounds);
            if (right != null) {
                ObjectPainter.DrawObject(cache, SkinElementPainter.Default, right);
            }
        }
        protected override void DrawStatus(GraphicsCache cache, AppointmentBandDrawerViewInfoBase viewInfo) {
            DefaultAppointmentBandDrawerViewInfo bviewInfo = (DefaultAppointmentBandDrawerViewInfo)viewInfo;
            // Empty or white appointment colors, non-AppointmentStatus statuses and statuses other
            // than the three skinned types fall back to the base painting.
            if (!ShouldDrawSkinningStatus(bviewInfo)) {
                base.DrawStatus(cache, viewInfo);
                return;
            }
            // The status brush is first rendered into an offscreen bitmap the size of the status
            // band, so that the result can be redrawn through a color matrix; the bitmap and
            // graphics are disposed after the draw.
            using (Bitmap sourceBitmap = new Bitmap(viewInfo.StatusBandRect.Width, viewInfo.StatusBandRect.Height)) {
                Rectangle sourceBitmapRect = new Rectangle(0, 0, viewInfo.StatusBandRect.Width, viewInfo.StatusBandRect.Height);
                using (Graphics graphics = Graphics.FromImage(sourceBitmap)) {
                    graphics.FillRectangle(viewInfo.StatusBrush, sourceBitmapRect);
                }
                float[][] matrix = ImageColorizer.GetGrayscaleMatrix();
                Color decolor = AppointmentColor;

                Color sourceColor = AppointmentStatusCollection.GetDefaultStatusColor(bviewInfo.View.Status.Type);
                // Luminance of the status type's default color with weights 0.3, 0.59 and 0.11,
                // scaled to 0..1. For example, pure red (255, 0, 0) gives 0.3 and white gives 1.
                float gray = ((float)sourceColor.R * 0.3f + sourceColor.G * 0.59f + sourceColor.B * 0.11f) / 255;
                // Busy and Tentative pass a brightness of 0.85 to the colorizer, and
                // WorkingElsewhere passes 1.
                float brightness = ((bviewInfo.View.Status.Type == AppointmentStatusType.Busy) || (bviewInfo.View.Status.Type == AppointmentStatusType.Tentative))
                    ? 0.85f : 1f;
                float[][] matrixColorize = ImageColorizer.GetReplaceColorMatrix(decolor, gray, brightness);
                // The grayscale and replace-color matrices are multiplied into one ColorMatrix so
                // that a single DrawImage call applies both to the rendered bitmap.
                ColorMatrix image_colorize = new ColorMatrix(ImageColorizer.MultiplyMatrices(matrix, matrixColorize));

                cache.DrawImage(sourceBitmap,
                    bviewInfo.StatusBandRect,
                    0, 0, sourceBitmap.Width, sourceBitmap.Height, image_colorize);
            }
        }
        bool ShouldDrawSkinningStatus(DefaultAppointmentBandDrawerViewInfo viewInfo) {
            // Comparing ARGB values also catches white colors that are not the named Color.White,
            // because Color equality compares names as well as values.
            if (AppointmentColor == Color.Empty || AppointmentColor.ToArgb() == Color.White.ToArgb())
                return false;
            AppointmentStatus status = viewInfo.View.Status as AppointmentStatus;
            if (status == null)
                return false;
            return (status.Type == AppointmentStatusType.Tentative) || (status.Type == AppointmentStatusType.Busy) || (status.Type == AppointmentStatusType.WorkingElsewhere);
        }
        #endregion
        #region skin helpers
        SkinElementInfo GetBackgroundElement(GraphicsCache cache, Rectangle bounds) {
            return GetSkinElementInfo(cache, SchedulerSkins.SkinAppointmentContent, bounds);
        }
        SkinElementInfo GetLeftBorderElement(GraphicsCache cache, Rectangle bounds) {
            return GetSkinElementInfo(cache, SchedulerSkins.SkinAppointmentLeftBorder, bounds);
        }
        /// <summary>
        /// Returns null while no cache is set, and callers treat that as nothing to draw. Otherwise
        /// the element tinted with AppointmentColor is bound to the current graphics cache.
        /// </summary>
        SkinElementInfo GetSkinElementInfo(GraphicsCache cache, string elementName, Rectangle rect) {
            if (SkinCache == null)
                return null;
            SkinElementInfo info = SkinCache.GetColoredSkinElementInfo(elementName, AppointmentColor, LookAndFeel, rect);
            info.Cache = cache;
            return info;
        }
        #endregion
    }
}
