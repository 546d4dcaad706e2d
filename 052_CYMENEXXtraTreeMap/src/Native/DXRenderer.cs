/*
 * Implements IRenderer by forwarding fills, outlines, images, paths and text to one IDXGraphics
 * context, which UpdateContext must set before any drawing call. Color-based methods build a
 * temporary solid or hatch brush and dispose it right after the single call that uses it. Text
 * methods that change rendering settings save the graphics state or text hint first and put it
 * back afterwards. The glow methods lay text out as a path, stroke it with a round-joined pen and
 * then fill it. Smoothing mode changes can be nested through a push/pop stack.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.DataVisualization.Native;
using System.Collections.Generic;
namespace CYMENEX.XtraTreeMap.Native {
    public class DXRenderer :IRenderer {
        /// <summary>
        /// Previous smoothing modes: SetSmoothingMode pushes them and RestoreSmoothingMode pops
        /// them, so nested changes unwind in reverse order.
        /// </summary>
        private readonly Stack<DXSmoothingMode> smoothingCache = new Stack<DXSmoothingMode>();
        IDXGraphics context;
        DXStringFormat stringFormat;
        /// <summary>
        /// Holds the state returned by context.Save in the glow-text methods until the matching
        /// Restore at the end of the same call.
        /// </summary>
        object graphicsForItem;
        /// <summary>
        /// Lazily creates one shared format with no wrapping, whole-line limiting and no clipping,
        /// then overwrites its alignments on every call. Callers always get the same instance, so
        /// they must use it before the next call changes it. Vertical alignment defaults to Near.
        /// </summary>
        DXStringFormat GetStringFormat(DXStringAlignment horizontalAlignment, DXStringAlignment verticalAlignment = DXStringAlignment.Near) {
            if (stringFormat == null) {
                stringFormat = DXStringFormat.CreateGenericDefault();
                stringFormat.FormatFlags = DXStringFormatFlags.NoWrap | DXStringFormatFlags.LineLimit | DXStringFormatFlags.NoClip;
            }
            stringFormat.Alignment = horizontalAlignment;
            stringFormat.LineAlignment = verticalAlignment;
            return stringFormat;
        }
        /// <summary>
        /// Sets the high-quality text, shape and image settings used by the text methods; callers
        /// wrap it in Save/Restore so the settings don't outlast the call.
        /// </summary>
        void InitTextImageGraphics(IDXGraphics gr) {
            gr.TextRenderingHint = CYMENEX.Drawing.DXTextRenderingHint.AntiAliasGridFit;
            gr.SmoothingMode = CYMENEX.Drawing.DXSmoothingMode.AntiAlias;
            gr.InterpolationMode = CYMENEX.Drawing.DXInterpolationMode.High;
        }
        /// <summary>
        /// Replaces the target context, which every drawing method dereferences. Antialiasing is
        /// only switched on, never off: with useAntialiasing false the context keeps its current
        /// smoothing mode.
        /// </summary>
        public void UpdateContext(IDXGraphics graphics, bool useAntialiasing) {
            this.context = graphics;
            if (context != null && useAntialiasing)
                graphics.SmoothingMode = CYMENEX.Drawing.DXSmoothingMode.AntiAlias;
        }
        public void FillRectangle(System.Drawing.Rectangle bounds, DXBrush brush) {
            context.FillRectangle(brush, bounds);
        }
        public void FillRectangle(System.Drawing.Rectangle bounds, System.Drawing.Color color) {
            // The brush lives only for this call and is disposed after the fill.
            using (DXBrush brush = new DXSolidBrush(color))
                FillRectangle(bounds, brush);
        }
        public void FillRectangle(Rectangle bounds, DXHatchStyle hatch, Color color, Color backColor) {
            using (DXBrush brush = new DXHatchBrush(hatch, color, backColor))
                context.FillRectangle(brush, bounds);
        }
        public void FillRectangle(Rectangle bounds, DXHatchStyle hatch, Color color) {
            // The three-argument form draws the hatch over a transparent background.
            FillRectangle(bounds, hatch, color, Color.Transparent);
        }
        /// <summary>
        /// Draws the outline as four filled bands inside bounds rather than with a pen, so the
        /// border lies within the rectangle's edges. Top and bottom span the full width, and the
        /// side bands fill the height between them. Example: bounds (0,0,10,10) with thickness 2
        /// gives top (0,0,10,2), left (0,2,2,6), bottom (0,8,10,2) and right (8,2,2,6).
        /// </summary>
        public void DrawRectangle(Rectangle bounds, System.Drawing.Color color, float thickness) {
            RectangleF[] rects = new RectangleF[] {
                new RectangleF(bounds.Location, new SizeF(bounds.Width, thickness)),
                new RectangleF(new PointF(bounds.X, bounds.Y + thickness), new SizeF(thickness, bounds.Height - 2.0f * thickness)),
                new RectangleF(new PointF(bounds.X, bounds.Bottom - thickness), new SizeF(bounds.Width, thickness)),
                new RectangleF(new PointF(bounds.Right - thickness, bounds.Y + thickness), new SizeF(thickness, bounds.Height - 2.0f * thickness))
            };
            using (DXBrush brush = new DXSolidBrush(color)) {
                context.FillRectangles(brush, rects);
            }
        }
        public void DrawBoundedText(String text, DXFont font, System.Drawing.Color color, System.Drawing.RectangleF bounds, DXStringAlignment alignment, DXStringAlignment lineAlignment, DXTextRenderingHint textRenderingHint) {
            // Snaps the float bounds to pixels: StrongRound rounds the position and Ceiling rounds
            // the size up, so the text area is never made smaller.
            System.Drawing.Rectangle textBounds = new Rectangle(MathUtils.StrongRound(bounds.X), MathUtils.StrongRound(bounds.Y), MathUtils.Ceiling(bounds.Width), MathUtils.Ceiling(bounds.Height));
            // The caller's hint applies only to this string; the previous hint is kept here and
            // put back after drawing.
            DXTextRenderingHint renderingHint = context.TextRenderingHint;
            context.TextRenderingHint = textRenderingHint;
            // A fresh format is built here instead of the shared one, so the caller's alignments
            // and the measurer's tab stops apply without the shared no-wrap flags.
            DXStringFormat format = new DXStringFormat();
            format.Alignment = alignment;
            format.LineAlignment = lineAlignment;
            format.TabStops = TextMeasurer.TabStops;
            using (DXBrush brush = new DXSolidBrush(color))
                context.DrawString(text, TextMeasurer.Default.ScaleFont(font), brush, textBounds, format);
            context.TextRenderingHint = renderingHint;
        }
        public void DrawGlowText(String text, System.Drawing.Color textColor, System.Drawing.Color glowTextColor, DXFont font, System.Drawing.RectangleF bounds, DXStringAlignment alignment, DXStringAlignment verticalAlignment, float strokeSize) {
            System.Drawing.Rectangle textBounds = new Rectangle(MathUtils.StrongRound(bounds.X), MathUtils.StrongRound(bounds.Y), MathUtils.Ceiling(bounds.Width), MathUtils.Ceiling(bounds.Height));
            // State is saved before InitTextImageGraphics changes the quality settings and
            // restored at the end.
            graphicsForItem = context.Save();
            InitTextImageGraphics(context);
            using (DXGraphicsPath path = new DXGraphicsPath()) {
                font = TextMeasurer.Default.ScaleFont(font);
                // Converts the point size to a pixel em size for the path, using the context's
                // vertical DPI, or 96 when that is not positive; e.g. 12 pt at 96 DPI gives 96 *
                // 12 / 72 = 16.
                float emSize = ((context.DpiY > 0) ? context.DpiY : 96f) * font.Size / 72.0f;
                DXFont resFont = new DXFont(font, emSize);
                DXStringFormat format = GetStringFormat(alignment, verticalAlignment);
                path.AddString(text, resFont, textBounds, format);
                // The outline is stroked in the glow color first and then filled with the text
                // color. The fill covers the inner half of the stroke, leaving a halo of about
                // strokeSize / 2 around the glyphs, and round joins keep the halo's corners
                // smooth.
                using (DXPen pen = new DXPen(glowTextColor, strokeSize) { LineJoin = DXLineJoin.Round }) {
                    context.DrawPath(pen, path);
                    using (DXSolidBrush backBrush = new DXSolidBrush(textColor)) {
                        context.FillPath(backBrush, path);
                    }
                }
            }
            context.Restore(graphicsForItem);
        }
        public void DrawGlowTextRotated(string text, System.Drawing.Color textColor, System.Drawing.Color glowTextColor, DXFont font, RectangleF bounds, DXStringAlignment alignment, float strokeSize, float angle) {
            System.Drawing.Rectangle textBounds = new Rectangle(MathUtils.StrongRound(bounds.X), MathUtils.StrongRound(bounds.Y), MathUtils.Ceiling(bounds.Width), MathUtils.Ceiling(bounds.Height));
            graphicsForItem = context.Save();
            InitTextImageGraphics(context);
            // Brings any angle, negative ones included, into [0, 360): -30 becomes (-30 + 360) %
            // 360 = 330.
            angle = (angle % 360 + 360) % 360;
            // Angles strictly between 90 and 270 would render upside down, so a half turn is
            // added: 120 becomes 300.
            if (angle > 90.0f && angle < 270.0f)
                angle += 180.0f;
            // Each line is laid out separately; trimming '\r' below handles CRLF line endings.
            String[] lines = text.Split('\n');
            using (DXGraphicsPath path = new DXGraphicsPath()) {
                // The rotation is about the centre of the unrounded bounds and is applied to the
                // finished path, so all lines turn together as one block.
                DXMatrix matrix = new DXMatrix();
                matrix.RotateAt(angle, new System.Drawing.PointF(bounds.X + 0.5f * bounds.Width, bounds.Y + 0.5f * bounds.Height), DXMatrixOrder.Prepend);
                font = TextMeasurer.Default.ScaleFont(font);
                float emSize = ((context.DpiY > 0) ? context.DpiY : 96f) * font.Size / 72.0f;
                DXFont resFont = new DXFont(font, emSize);
                DXStringFormat format = GetStringFormat(alignment);
                for (int i = 0; i < lines.Length; i++) {
                    path.AddString(lines[i].Trim('\r'), resFont, textBounds, format);
                    // Moves the next line down by the scaled font's height, truncated to whole
                    // pixels.
                    textBounds.Y += (int)font.Height;
                }
                path.Transform(matrix);
                using (DXPen pen = new DXPen(glowTextColor, strokeSize) { LineJoin = DXLineJoin.Round }) {
                    context.DrawPath(pen, path);
                    using (DXSolidBrush brush = new DXSolidBrush(textColor)) {
                        context.FillPath(brush, path);
                    }
                }
            }
            context.Restore(graphicsForItem);
        }
        public void DrawHVText(string text, Color textColor, DXFont font, RectangleF bounds, DXStringAlignment alignment, CYMENEX.DataVisualization.Native.DockStyleCore textDockStyle) {
            // The saved state covers both the quality settings and the rotation set below, and
            // Restore undoes both.
            object state = context.Save();
            InitTextImageGraphics(context);
            DXStringFormat format = GetStringFormat(alignment, DXStringAlignment.Near);
            // Only left- or right-docked text is rotated; other dock styles draw horizontally in
            // bounds.
            if (textDockStyle == DockStyleCore.Left || textDockStyle == DockStyleCore.Right) {
                DXMatrix matrix = new DXMatrix();
                if (textDockStyle == DockStyleCore.Left) {
                    // Left docking combines two rotations: a -270 degree turn about a point half
                    // the height in from the top-left, and a half turn about the bounds centre.
                    // With DXMatrixOrder.Prepend, the later call applies to points first.
                    matrix.RotateAt(-270.0f, new PointF(bounds.X + bounds.Height * 0.5f, bounds.Y + bounds.Height * 0.5f), DXMatrixOrder.Prepend);
                    matrix.RotateAt(180.0f, new PointF(bounds.X + bounds.Width * 0.5f, bounds.Y + bounds.Height * 0.5f), DXMatrixOrder.Prepend);
                }
                else {
                    // Right docking uses a single 90 degree turn about that same point.
                    matrix.RotateAt(90.0f, new PointF(bounds.X + bounds.Height * 0.5f, bounds.Y + bounds.Height * 0.5f), DXMatrixOrder.Prepend);
                }
                // The rotation stays in effect only until the Restore below.
                context.Transform = matrix;
            }
            using (DXSolidBrush brush = new DXSolidBrush(textColor))
                context.DrawString(text, TextMeasurer.Default.ScaleFont(font), brush, bounds, format);
            context.Restore(state);
        }
        public void DrawImage(DXImage image, System.Drawing.Rectangle bounds) {
            // A null image is skipped without drawing.
            if (image != null)
                context.DrawImage(image, bounds);
        }
        public void FillPath(Color color, DXGraphicsPath path) {
            using (DXSolidBrush brush = new DXSolidBrush(color))
                context.FillPath(brush, path);
        }
        public void DrawPath(DXPen pen, DXGraphicsPath path) {
            context.DrawPath(pen, path);
        }
        /// <summary>
        /// This overload takes backColor before color, unlike the hatched FillRectangle, yet both
        /// build DXHatchBrush(hatch, color, backColor).
        /// </summary>
        public void FillPath(DXGraphicsPath path, DXHatchStyle hatch, Color backColor, Color color) {
            using (DXBrush brush = new DXHatchBrush(hatch, color, backColor))
                context.FillPath(brush, path);
        }
        public void FillEllipse(Rectangle bounds, Color color) {
            using (DXBrush brush = new DXSolidBrush(color)) {
                context.FillEllipse(brush, bounds);
            }
        }
        /// <summary>
        /// Records the current mode before switching; pair each call with RestoreSmoothingMode.
        /// </summary>
        public void SetSmoothingMode(DXSmoothingMode smoothingMode) {
            smoothingCache.Push(context.SmoothingMode);
            context.SmoothingMode = smoothingMode;
        }
        public void RestoreSmoothingMode() {
            // Extra restores on an empty stack leave the mode unchanged.
            if (smoothingCache.Count > 0)
                context.SmoothingMode = smoothingCache.Pop();
        }
    }
}
