/*
 * Paints an information panel from a view info that has already been calculated. It fills the
 * background over the whole bounds, then a white content area, then draws the close image, caption
 * and description, each only when the view info says it should. It reads only rectangles,
 * appearances and text that the view info has already prepared.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class InformationPanelControlPainter {
        public InformationPanelControlPainter() {
        }

        /// <summary>
        /// The background must come first, because the content area is then filled white over part
        /// of it and the text and image are drawn on top.
        /// </summary>
        public void Draw(InformationPanelControlGraphicsInfoArgs info) {
            DrawBackground(info);
            DrawContent(info);
        }
        protected virtual void DrawBackground(InformationPanelControlGraphicsInfoArgs info) {
            info.ViewInfo.PaintAppearance.DrawBackground(info.Cache, info.Bounds);
        }
        protected virtual void DrawContent(InformationPanelControlGraphicsInfoArgs info) {
            InformationPanelControlViewInfo viewInfo = info.ViewInfo;
            // The white fill covers only ContentRect, so the padding band around it, including the
            // caption strip at the top, keeps the background colour.
            info.Cache.FillRectangle(Color.White, viewInfo.ContentRect);
            if(viewInfo.ShouldDrawCloseImage) {
                DrawCloseButton(info);
            }

            if(viewInfo.ShouldDrawCaption) {
                DrawCaption(info);
            }

            if(viewInfo.ShouldDrawDescription) {
                DrawDescription(info);
            }
        }
        void DrawCloseButton(InformationPanelControlGraphicsInfoArgs info) {
            InformationPanelControlViewInfo viewInfo = info.ViewInfo;
            info.Cache.DrawImage(viewInfo.CloseButtonImage, viewInfo.CloseButtonImageRect);
        }
        void DrawCaption(InformationPanelControlGraphicsInfoArgs info) {
            InformationPanelControlViewInfo viewInfo = info.ViewInfo;
            using(var format = new StringFormat()) {
                format.LineAlignment = StringAlignment.Center;
                // The caption is drawn with a white brush and centred vertically in its rectangle,
                // which spans the full height of the top padding band.
                viewInfo.PaintCaptionAppearance.DrawString(info.Cache, viewInfo.Caption, viewInfo.CaptionRect, Brushes.White, format);
            }
        }
        void DrawDescription(InformationPanelControlGraphicsInfoArgs info) {
            InformationPanelControlViewInfo viewInfo = info.ViewInfo;
            viewInfo.PaintAppearance.DrawString(info.Cache, viewInfo.Description, viewInfo.DescriptionRect);
        }
    }
}
