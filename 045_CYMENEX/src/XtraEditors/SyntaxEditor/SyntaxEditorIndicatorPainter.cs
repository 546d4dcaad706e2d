/*
 * Paints the syntax editor's gutter and folding visuals: line numbers, dashed indent guides, fold
 * expand/collapse buttons, and the ruler that links a fold's button to its closing line. It also
 * recolors the text of collapsed lines. The constructor casts the provider to SyntaxEditController
 * and caches two view infos. Folding state is read fresh from the edit's FoldingManager on each
 * call, so markers and button bounds must already be computed by layout before painting.
 * ButtonFadeAnimationInfo turns stopwatch time into an interpolated float, optionally eased by a
 * spline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    internal class SyntaxEditorIndicatorPainter {
        ITextEditPropertiesProvider provider;
        SyntaxEditController controller;
        SyntaxEditControllerViewInfo vi;
        SyntaxEditViewInfo editVi;
        /// <summary>
        /// Read through the controller on every access rather than cached, so it reflects whichever
        /// folding manager the edit currently holds.
        /// </summary>
        SyntaxFoldingManagerBase FoldingManager {
            get { return controller.SyntaxEdit.FoldingManager; }
        }
        public SyntaxEditorIndicatorPainter(ITextEditPropertiesProvider provider) {
            this.provider = provider;
            // The provider passed in must itself be the SyntaxEditController, or this cast throws.
            this.controller = (SyntaxEditController)(provider);
            this.vi = controller.ViewInfo;
            this.editVi = (SyntaxEditViewInfo)controller.Owner.Instance.ViewInfo;
        }
        public void DrawIndicator(GraphicsCache cache, int index, Rectangle rect) {
            // Only an explicit True draws numbers; Default and False both skip.
            if(controller.SyntaxEdit.ShowLineNumbers != DefaultBoolean.True) {
                return;
            }
            int x = editVi.PanelTextRectangle.X;
            int width = editVi.PanelTextRectangle.Width;
            Font font = editVi.GetIndicatorFont();
            // The number is placed horizontally in the panel's text column and vertically in the
            // row rectangle passed in, then right-aligned so numbers of different widths share a
            // right edge.
            Rectangle bounds = new Rectangle(x, rect.Y, width, rect.Height);
            // Line indexes are zero-based and displayed numbers are one-based: index 0 prints "1".
            string text = (index + 1).ToString();
            int current = controller.Caret.State.LineIndex;
            Color color = controller.ElementsLookAndFeel.GetLineNumberColor();
            using(StringFormat sf = new StringFormat()) {
                // The caret's line is drawn bold so it stands out from the others.
                FontStyle style = index != current ? FontStyle.Regular : FontStyle.Bold;
                sf.Alignment = StringAlignment.Far;

                cache.DrawString(text, cache.GetFont(font, style), color, bounds, sf);
            }
        }
        public void DrawIndentGuides(GraphicsCache cache, DocumentLine line, int index, Rectangle rect) {
            if(controller.SyntaxEdit.ShowIndentGuides != DefaultBoolean.True) {
                return;
            }
            // Guides are drawn only on lines that have a folding marker.
            if(FoldingManager.QueryMarker(index) == null) {
                return;
            }
            string text = line.GetDisplayText();
            int scaledWidth = provider.ScaleDPI.ScaleHorizontal(1);
            int i = 0;
            // Counts the leading whitespace in columns; tabs add TabSpaceCount. With TabSpaceCount
            // 4, "\t  x" gives i = 6, and the loop stops at 'x'.
            for(int j = 0; j < text.Length; j++) {
                bool b = true;
                switch(text[j]) {
                    case '\t':
                        i += provider.TabSpaceCount;
                        break;
                    case ' ':
                        i++;
                        break;
                    default:
                        b = false;
                        break;
                }
                if(!b) {
                    break;
                }
            }
            using(Pen pen = new Pen(controller.ElementsLookAndFeel.GetIndentGuideColor())) {
                float size = 1f;
                float space = 2.0f * size;
                // Dash pattern of 1 unit drawn and 2 units blank gives a dotted guide.
                pen.DashPattern = new float[] { size, space, };
                pen.DashCap = DashCap.Flat;
                // One guide per tab stop inside the indent. For i = 6 and TabSpaceCount 4, guides
                // fall at columns 0 and 4.
                for(int x = 0; x < i; x += provider.TabSpaceCount) {
                    float indentX = rect.X + x * editVi.CharWidth;
                    RectangleF indentRect = new RectangleF(indentX, (float)rect.Y, (float)scaledWidth, (float)rect.Height);
                    RectangleF maskRect = editVi.MaskBoxRect;
                    // Guides whose x lies outside the horizontal span of MaskBoxRect are skipped.
                    if(indentRect.X < maskRect.X || indentRect.X > maskRect.Right) {
                        continue;
                    }
                    cache.DrawLine(pen, indentRect.Location, new PointF(indentRect.X, indentRect.Bottom));
                }
            }
        }
        public void HighlightCollapsedLine(TextEditCustomHighlightTextEventArgs e) {
            List<TextEdit.Block> blocks = e.Blocks;
            if(blocks.Count == 0) {
                return;
            }
            TextEdit.Block firstBlock = blocks[0];
            TextEdit.Block lastBlock = blocks[blocks.Count - 1];
            // Colors one span from the first block's start to the end of the last block. Blocks
            // (start 0, length 5) and (start 5, length 3) give start 0 and length 8.
            e.HighlightRange(firstBlock.StartIndex, lastBlock.StartIndex + lastBlock.Length - firstBlock.StartIndex, (block) => {
                block.ForeColor = controller.ElementsLookAndFeel.GetCollapsedLineForeColor();
            });
        }
        public void DrawLineButtonGuides(GraphicsCache cache, DocumentLine line, int index) {
            LineFoldingMarker marker = FoldingManager.QueryMarker(index);
            if(marker == null) {
                return;
            }
            Point offset = controller.TextProvider.GetScrolledTextPosition();
            Color color = controller.ElementsLookAndFeel.GetFoldingRulerColor();
            int closeLineIndex = marker.CloseLineIndex;
            // Nothing is drawn when the close index is negative, past the last document line, or
            // on the marker's own line.
            if(closeLineIndex < 0) {
                return;
            }
            if(closeLineIndex >= controller.Document.LinesCount) {
                return;
            }
            if(closeLineIndex == index) {
                return;
            }
            // The ruler is drawn only when the fold closes below this line and that closing line
            // is visible.
            if(closeLineIndex > index && FoldingManager.IsLineVisible(closeLineIndex)) {
                DocumentLine closeLine = controller.Document.Lines[closeLineIndex];
                int top = offset.Y + closeLine.Top;
                Rectangle buttonBounds = FoldingManager.GetButtonBounds(index);
                if(buttonBounds == Rectangle.Empty) {
                    return;
                }
                SkinPaddingEdges padding = editVi.PanelButtonContentMargins;
                int left = padding.Left;
                int right = padding.Right;
                // The ruler starts at the button's center. Button bounds are unscrolled, so
                // offset.Y is added to get screen coordinates.
                float x = buttonBounds.X + buttonBounds.Width / 2f;
                float top2 = buttonBounds.Y + buttonBounds.Height / 2f;
                PointF startPoint = new PointF(x, top2 + offset.Y);
                // The ruler ends at the bottom edge of the closing line.
                PointF endPoint = new PointF(x, top + closeLine.Size.Height);
                cache.DrawLine(cache.GetPen(color), startPoint, endPoint);
                PointF lineStart = new PointF(x, endPoint.Y);
                // A short horizontal tick at the ruler's foot, half the button's content width
                // after subtracting the skin's left and right margins.
                float delta = (buttonBounds.Width - left - right) / 2f;
                PointF lineEnd = new PointF(x + delta, endPoint.Y);
                cache.DrawLine(cache.GetPen(color), lineStart, lineEnd);
            }
        }

        public void DrawLineButton(GraphicsCache cache, DocumentLine line, int index) {
            if(!FoldingManager.ShowExpandButton(index)) {
                return;
            }
            // Collapsed folds show their button fully opaque; otherwise the opacity comes from the
            // folding manager.
            float opacity = FoldingManager.IsCollapsed(index) ? 1f : FoldingManager.GetButtonsOpacity(false);
            DrawButton(cache, line, index, opacity);
        }

        void DrawButton(GraphicsCache cache, DocumentLine line, int index, float opacity) {
            Rectangle listInnerRectangle = FoldingManager.GetButtonBounds(index);
            // Button bounds are stored in document coordinates, so the view's vertical scroll
            // position shifts them onto the screen.
            int top = vi.ScrollPosition.Y + listInnerRectangle.Y;

            Rectangle bounds = new Rectangle(listInnerRectangle.X, top, listInnerRectangle.Width, listInnerRectangle.Height);

            SkinPaddingEdges middleSizableElementContentMargins = editVi.PanelButtonContentMargins;

            // The content area is the button bounds minus the skin's margins. A 16x16 button with
            // 3-pixel margins on every side gives 10x10.
            int width = bounds.Width - middleSizableElementContentMargins.Left - middleSizableElementContentMargins.Right;
            int height = bounds.Height - middleSizableElementContentMargins.Top - middleSizableElementContentMargins.Bottom;

            float x = bounds.X + (bounds.Width - width) / 2;
            float y = bounds.Y + (line.Size.Height - height) / 2;
            RectangleF contentBounds = new RectangleF(x, y, width, height);

            // Paints the content area with the edit's background color before the skin element is
            // drawn over it.
            cache.FillRectangle(editVi.PaintAppearance.GetBackColor(), contentBounds);

            Rectangle buttonRect = bounds;
            buttonRect.X = (int)x;

            SkinElementInfo ei = new SkinElementInfo(controller.ElementsLookAndFeel.GetButtonElement(), bounds);
            // Image 0 of the skin button is used for collapsed folds and image 1 for expanded
            // ones.
            ei.ImageIndex = FoldingManager.IsCollapsed(index) ? 0 : 1;
            ei.Cache = cache;

            ColorMatrix m = new ColorMatrix();
            // In a GDI+ ColorMatrix, Matrix33 scales the alpha channel, so this applies the fade
            // opacity to the skin image.
            m.Matrix33 = opacity;
            ei.ColorMatrix = m;

            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, ei);
        }
    }

    class ButtonFadeAnimationInfo : Utils.Drawing.Animation.FloatAnimationInfo {
        Utils.Drawing.Animation.SplineAnimationHelper helper;
        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// The stopwatch starts at construction, so elapsed time counts from creation. A spline
        /// helper is created only when useSpline is true.
        /// </summary>
        public ButtonFadeAnimationInfo(CYMENEX.Utils.Drawing.Animation.ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline, bool fadeIn) : base(obj, animationId, ms, start, end, useSpline) {
            this.sw.Start();
            this.FadeIn = fadeIn;

            if(!useSpline) {
                return;
            }
            helper = new CYMENEX.Utils.Drawing.Animation.SplineAnimationHelper();
            helper.Init(0, 1, 1);
        }
        public bool FadeIn { get; }
        /// <summary>
        /// Linear interpolation between Start and End, with progress optionally eased first. Start
        /// 0.3, End 1 and progress 0.5 give 0.65.
        /// </summary>
        public float GetValue() {
            float progress = GetProgress();
            if(UseSpline) {
                // The helper exists only when the constructor received useSpline = true; this
                // branch depends on UseSpline staying consistent with that.
                progress = (float)helper.CalcSpline(progress);
            }
            return Start + (End - Start) * progress;
        }
        public float GetProgress() {
            // Multiplies elapsed milliseconds by 10,000, the number of 100-nanosecond ticks in a
            // millisecond, before comparing the result with DelayTicks and AnimationLength.
            float time = sw.ElapsedMilliseconds * 10000;
            float normalizedTime = (time < DelayTicks) ? 0 : time;
            // Progress is clamped at 1, so the value settles at End once the length has passed.
            return Math.Min(1f, normalizedTime / AnimationLength);
        }

        protected override void FrameStepCore(float k) {
            base.FrameStepCore(k);

            // Stopping the stopwatch on the final frame freezes GetProgress at its last value.
            if(IsFinalFrame) {
                sw.Stop();
            }
        }

        public override void Dispose() {
            base.Dispose();
            sw.Stop();
        }
    }
}
