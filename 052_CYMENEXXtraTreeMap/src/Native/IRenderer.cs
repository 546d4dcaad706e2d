/*
 * Declares the drawing surface that views paint through. UpdateContext is the only member that
 * takes a graphics target and the antialiasing choice, so the fill, outline, text, image and path
 * calls draw into whatever context it last bound.
 */
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.DataVisualization.Native;
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap.Native {
    public interface IRenderer {
        void UpdateContext(IDXGraphics graphics, bool useAntiAliasing);

        void FillRectangle(Rectangle bounds, Color color);
        void FillRectangle(Rectangle bounds, DXBrush brush);
        /// <summary>
        /// The hatch fill comes with an explicit back color here and without one in the next
        /// overload.
        /// </summary>
        void FillRectangle(Rectangle bounds, DXHatchStyle hatch, Color color, Color backColor);
        void FillRectangle(Rectangle bounds, DXHatchStyle hatch, Color color);
        void DrawRectangle(Rectangle bounds, Color color, float thickness);
        void DrawBoundedText(string text, DXFont font, Color color, RectangleF bounds, DXStringAlignment alignment,
            DXStringAlignment lineAlignment, DXTextRenderingHint textRenderingHint);
        void DrawGlowText(string text, Color textColor, Color glowTextColor, DXFont font, RectangleF bounds,
            DXStringAlignment alignment, DXStringAlignment verticalAlignment, float strokeSize);
        /// <summary>
        /// The rotated variant takes an angle and a single alignment, with no vertical alignment
        /// parameter.
        /// </summary>
        void DrawGlowTextRotated(string text, Color textColor, Color glowTextColor, DXFont nativeFont, RectangleF bounds,
            DXStringAlignment alignment, float strokeSize, float angle);
        void DrawHVText(string text, Color textColor, DXFont font, RectangleF bounds, DXStringAlignment alignment,
            DockStyleCore textDockStyle);

        void DrawImage(DXImage image, Rectangle bounds);

        void FillPath(Color color, DXGraphicsPath path);
        /// <summary>
        /// Argument order differs from the hatch overloads of FillRectangle: the path comes first
        /// and backColor precedes color.
        /// </summary>
        void FillPath(DXGraphicsPath path, DXHatchStyle hatch, Color backColor, Color color);
        void FillEllipse(Rectangle bounds, Color color);
        void DrawPath(DXPen pen, DXGraphicsPath path);
        /// <summary>
        /// RestoreSmoothingMode takes no argument, so the renderer itself must hold the mode that
        /// SetSmoothingMode replaced.
        /// </summary>
        void RestoreSmoothingMode();
        void SetSmoothingMode(DXSmoothingMode smoothingMode);
    }
}
