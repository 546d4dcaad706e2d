/*
 * Describes a button panel item whose image is always the first glyph in its properties, and whose
 * content size depends on whether the image sits beside or above the text; the horizontal and
 * vertical layouts are summed or maxed accordingly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Customization;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.Utils;

namespace CYMENEX.Customization
{
    class PaletteItemInfo : BaseButtonInfo
    {
        public PaletteItemInfo(IBaseButton button) : base(button, false)
        {
        }

        protected override Image GetImage(BaseButtonPainter painter, IBaseButton Button)
        {
            // Glyphs must be a non-empty List<Bitmap>; otherwise the cast yields null or indexing
            // fails.
            return (Button.Properties.Glyphs as List<Bitmap>)[0] as Image;
        }

        protected override Size GetContentSize(Size textSize, Size imageSize, int interval, Size minSize)
        {
            bool showSide = IsSideImageLocation(Button.Properties.ImageLocation);
            // Example: side image, text 40x12, image 16x16, interval 4 gives width 60 and height
            // 16.
            int width = showSide ? textSize.Width + imageSize.Width + interval : Math.Max(textSize.Width, imageSize.Width);
            int height = showSide ? Math.Max(textSize.Height, imageSize.Height) : textSize.Height + imageSize.Height + interval;
            // Only the summed axis's opposite is raised to minSize: height for side layouts, width
            // for stacked ones.
            return showSide ? new Size(width, Math.Max(height, minSize.Height)) : new Size(Math.Max(width, minSize.Width), height);
        }
        protected internal List<AppearanceObject> AppearanceList
        {
            get { return base.AppearanceList; }
            internal set { base.AppearanceList = value; }
        }
        protected internal Control ParentControl { get { return base.ParentControl; } }
        /// <summary>
        /// Recomputed on every read.
        /// </summary>
        protected internal AppearanceObject StateAppearances { get { return GetStateAppearance(); } }
        public override void Calc(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect, bool isHorizontal)
        {
            Calc(cache, painter, offset, maxRect, isHorizontal, true);
        }
    }
}
