/*
 * Paints a text editor's background, border, focus rectangle, context image and text. An owner
 * edit can take over most stages through its Process* calls before the base painter's drawing is
 * used. DrawContent fills the area around the mask box and draws the context image, then sends the
 * text through DrawTextCore. DrawTextCore picks one of several paths: incremental-search
 * highlighting, glass text, value-change animation or DrawString. DrawString prefers an HTML
 * layout cached on the view info, then the view info's text painter, then the appearance's own
 * string drawing. Grid context images cross-fade between the previous and current image.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Registrator;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.Data.Filtering;
    using CYMENEX.Data.Utils;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Drawing.Helpers;
    using CYMENEX.Utils.Text;
    using CYMENEX.Skins;
    using CYMENEX.Utils.Svg;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.Design;
    using CYMENEX.Printing.Native;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Utils.Drawing.Animation;

    public class TextEditPainter : BaseEditPainter {
        /// <summary>
        /// Used when content drawing is off. It fills the whole border rectangle with the back
        /// brush if background filling is on, then fills the margins around the mask box. An owner
        /// edit returning true from ProcessDrawTextBoxArea replaces this whole step.
        /// </summary>
        protected virtual void DrawTextBoxArea(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            if(vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawTextBoxArea(info)) return;
            if(vi.FillBackground) {
                info.Cache.Paint.FillRectangle(info.Graphics, vi.PaintAppearance.GetBackBrush(info.Cache), vi.BorderRect);
            }
            DrawEmptyArea(info, vi.MaskBoxRect);
        }

        /// <summary>
        /// True tells the base painter that the owner edit already drew the background; without an
        /// owner edit the result is always false.
        /// </summary>
        protected override bool ProcessDrawBackground(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = (TextEditViewInfo)info.ViewInfo;
            return vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawBackground(info);
        }

        protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // Advanced mode only matters when there is no owner edit or an error icon is shown.
            // Every other case draws the base background.
            if(vi is null || !vi.RequestUseAdvancedMode()) {
                base.DrawBackgroundCore(info);
                return;
            }
            if (vi.OwnerEdit is null || !vi.ErrorIconBounds.IsEmpty) {
                // A skin element is drawn over the border rectangle only when the view info asks
                // for one.
                if (vi.DrawBackgroundSkinElement) {
                    vi.BackgroundPainter.Draw(info.Cache, info.ViewInfo.BorderRect);
                } else {
                    base.DrawBackgroundCore(info);
                }
                return;
            }
            base.DrawBackgroundCore(info);
        }

        /// <summary>
        /// Fills up to four strips of the content rectangle that the mask box leaves uncovered:
        /// above, below, left and right. Top and bottom strips span the full content width and side
        /// strips the full content height, so corners are painted twice. Example: content
        /// (0,0,100,20) and mask (4,2,90,16) give top height 2, bottom at y 18 with height 2, left
        /// width 4, and right at x 94 with width 6.
        /// </summary>
        protected virtual void DrawEmptyArea(ControlGraphicsInfoArgs info, Rectangle maskBoxRect) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // Nothing is filled when background filling is off, the mask box equals the content
            // area, or the mask box is empty.
            if(!vi.FillBackground 
                || maskBoxRect == vi.ContentRect
                || maskBoxRect.IsEmpty)return;
            Brush bgBrush = vi.PaintAppearance.GetBackBrush(info.Cache, vi.Bounds);
            Rectangle fillRect = vi.ContentRect;
            fillRect.Height = maskBoxRect.Y - vi.ContentRect.Y;
            // A height or width of zero or less means the mask box reaches or passes that edge, so
            // the strip is skipped.
            if(fillRect.Height > 0) info.Paint.FillRectangle(info.Graphics, bgBrush, fillRect);
            fillRect.Y = maskBoxRect.Bottom;
            fillRect.Height = vi.ContentRect.Bottom - maskBoxRect.Bottom;
            if(fillRect.Height > 0) info.Paint.FillRectangle(info.Graphics, bgBrush, fillRect);
            // Reset, because the two steps above changed Y and Height.
            fillRect = vi.ContentRect;
            fillRect.Width = maskBoxRect.X - vi.ContentRect.X;
            if(fillRect.Width > 0) info.Paint.FillRectangle(info.Graphics, bgBrush, fillRect);
            fillRect = vi.ContentRect;
            fillRect.X = maskBoxRect.Right;
            fillRect.Width = vi.ContentRect.Right - maskBoxRect.Right;
            if(fillRect.Width > 0) info.Paint.FillRectangle(info.Graphics, bgBrush, fillRect);
        }

        /// <summary>
        /// With content drawing off, only the text box area and context image are painted. Base
        /// content and text follow only when the owner edit asks for text box content.
        /// </summary>
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            if(!vi.AllowDrawContent) {
                DrawTextBoxArea(info);
                // With DrawFocusRect set, the context image is drawn here during content drawing;
                // otherwise DrawContextImageCore draws it from the focus-rectangle stage.
                if (!vi.AllowDrawContent && vi.DrawFocusRect) DrawContextImage(info);
                if (vi.OwnerEdit is null || !vi.OwnerEdit.ShouldDrawTextBoxContent) return;
            }
            base.DrawContent(info);
            if (vi.AllowDrawContent && vi.DrawFocusRect) DrawContextImage(info);
            // Text comes last so it sits above the background and context image; the owner edit
            // may replace it through ProcessDrawText.
            if(vi.OwnerEdit is null || !vi.OwnerEdit.ProcessDrawText(info)) DrawText(info);
        }

        protected override void DrawBorder(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // In advanced mode with no owner edit, no border is drawn at all.
            if(vi.OwnerEdit is null && vi.RequestUseAdvancedMode()) {
                return;
            }
            if (vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawBorder(info)) {
                return;
            }
            base.DrawBorder(info);
        }

        protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // The owner edit may draw the focus rectangle itself and stop the base drawing.
            if (vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawFocusRect(info)) {
                return;
            }
            base.DrawFocusRectCore(info);
        }

        protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
            base.DrawFocusRect(info);
            // Gives the context image its turn after the base focus rectangle is drawn.
            DrawContextImageCore(info);
        }

        protected override void DrawContextImageCore(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // Draws only when DrawFocusRect is false, because DrawContent already drew the image
            // in the other case; this keeps it from being painted twice.
            if(vi != null && !vi.DrawFocusRect) {
                DrawContextImage(info);
            }
        }
        
        /// <summary>
        /// Draws inside the bounds shrunk by ContextImagePadding. It uses the item's image-changing
        /// animation if running, the grid cross-fade for grid in-place editors, or otherwise a
        /// single draw. That single draw is tinted with the fore color when glyph skinning is
        /// allowed.
        /// </summary>
        protected virtual void DrawContextImage(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            if(vi.ContextImageBounds.IsEmpty) return;
            Rectangle r = vi.ContextImageBounds.Deflate(vi.ContextImagePadding);
            if(vi.Item.IsInImageChangingAnimation)
                DrawAnimatedContextImage(info.Cache, vi, r);
            else if(vi.InplaceType == InplaceType.Grid) 
                DrawContextGridImage(info, vi, r);
            else {
                if(vi.Item.GetAllowGlyphSkinning()) {
                    ImageAttributes attr = ImageColorizer.GetColoredAttributes(vi.Appearance.GetForeColor());
                    // The source rectangle covers the whole image, so it is scaled into r.
                    info.Cache.Paint.DrawImage(info.Graphics, vi.ContextImage, r, new Rectangle(Point.Empty, vi.ContextImage.Size), attr);
                } else
                    info.Cache.Paint.DrawImage(info.Graphics, vi.ContextImage, r);
            }
        }

        /// <summary>
        /// Picks an SVG palette from the state: a selected cell in a focused grid uses the Selected
        /// state, anything else uses the view info's State. The container's image is preferred.
        /// Without one, the repository item's ContextImageOptions supply it, unless
        /// useReporitoryItem is false, which returns null. The bounds argument is not read.
        /// </summary>
        Image GetContextImage(ISkinProvider skinProvider, TextEditViewInfo vi, TextEditViewInfoContextImageContainer contextImage, Rectangle bounds, bool useReporitoryItem = true) {
            Image img = null;
            string state = (vi.IsCellSelected && vi.IsGridFocused) ? SelectionState.Selected.ToString() : vi.State.ToString();
            if(contextImage != null && contextImage.HasImage) {
                img = contextImage.GetImage(skinProvider.GetElementSvgPalette(state, GridSkins.SkinProductId, GridSkins.SkinGridRow), vi.GInfo.Cache.ScaleFactor);
            } else {
                if(!useReporitoryItem) return null;
                img = vi.Item.ContextImageOptions.GetImage(Size.Empty, true, skinProvider.GetElementSvgPalette(state, GridSkins.SkinProductId, GridSkins.SkinGridRow));
            }
            return img;
        }

        /// <summary>
        /// Cross-fades the current image img0 over the previous image img1 with opacities from
        /// FormatRuleAnimationInfo. With no animation, or a disposed one, img0 is drawn once at
        /// full opacity.
        /// </summary>
        void DrawContextGridImage(ControlGraphicsInfoArgs info, TextEditViewInfo vi, Rectangle bounds) {
            ISkinProvider skinProvider = GetRealLookAndFeelForSvgPalette(vi);
            CYMENEX.Utils.Drawing.Animation.FormatRuleAnimationInfo anim = vi.ContextImageContainer == null ? null : vi.ContextImageContainer.AnimationInfo;
            // When the current container has neither animation nor image, the previous container's
            // animation is reused so a fading-out image can still be drawn.
            if (anim == null && (vi.ContextImageContainer == null || !vi.ContextImageContainer.HasImage) && vi.previousContextImage != null) {
                anim = vi.previousContextImage.AnimationInfo;
            }
            Image img0 = GetContextImage(skinProvider, vi, vi.ContextImageContainer, bounds);
            if (img0 is null && anim is null) return;
            if(anim is null || anim.IsDisposed) {
                if (img0 is null) return;
                var attr = GetAnimatedColorMatrix(vi.Item.GetAllowGlyphSkinning(), vi.PaintAppearance.GetForeColor(), 1);
                info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, img0, bounds, new Rectangle(Point.Empty, img0.Size), attr);
            } else {
                // Passes false so a missing previous image yields null instead of the repository
                // item's default image.
                Image img1 = GetContextImage(skinProvider, vi, vi.previousContextImage, bounds, false);
                float opacity = anim.GetImageOpacity(img0, img1, isNewValue: false);
                // An opacity of -1, or a missing image, skips that layer; the previous image is
                // drawn first so the current one lands on top.
                if(opacity != -1.0f && img1 != null) {
                    var attr = GetAnimatedColorMatrix(vi.Item.GetAllowGlyphSkinning(), vi.PaintAppearance.GetForeColor(), opacity);
                    info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, img1, bounds, new Rectangle(Point.Empty, img1.Size), attr);
                }
                opacity = anim.GetImageOpacity(img0, img1, isNewValue: true);
                if (opacity != -1.0f && img0 != null) {
                    var attr = GetAnimatedColorMatrix(vi.Item.GetAllowGlyphSkinning(), vi.PaintAppearance.GetForeColor(), opacity);
                    info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, img0, bounds, new Rectangle(Point.Empty, img0.Size), attr);
                }
            }
        }

        ISkinProvider GetRealLookAndFeelForSvgPalette(TextEditViewInfo vi) {
            return vi.GetRealLookAndFeelForSvgPalette();
        }
        /// <summary>
        /// The previous image's opacity is 1 - 2*frame, floored at 0; the current image's is
        /// 2*frame - 1, capped at 1. The previous image fades over the first half of the frame
        /// range and the current one over the second. Example: frame 0.75 gives previous 0 and
        /// current 0.5.
        /// </summary>
        protected virtual void DrawAnimatedContextImage(GraphicsCache cache, TextEditViewInfo vi, Rectangle r) {
            bool allowGlyphSkinning = vi.Item.GetAllowGlyphSkinning();
            Color color = vi.Appearance.GetForeColor();
            float frame = vi.Item.ImageChangingAnimationProvider.CurrentFrame;
            float opacityPrevalue = Math.Max(0.0f, 1 - frame * 2);
            float opacityCurrValue = Math.Min(1.0f, frame * 2 - 1);
            Image prevImage = vi.Item.GetPrevContextImage();
            if (prevImage != null) {
                ColorMatrix colorMatrix = GetAnimatedColorMatrix(allowGlyphSkinning, color, opacityPrevalue);
                cache.Paint.DrawImageWithColorMatrix(cache.Graphics, prevImage, r, new Rectangle(Point.Empty, prevImage.Size), colorMatrix);
            }
            if(vi.ContextImage != null) {
                ColorMatrix colorMatrix = GetAnimatedColorMatrix(allowGlyphSkinning, color, opacityCurrValue);
                cache.Paint.DrawImageWithColorMatrix(cache.Graphics, vi.ContextImage, r, new Rectangle(Point.Empty, vi.ContextImage.Size), colorMatrix);
            }
        }
        /// <summary>
        /// With glyph skinning, the matrix tints the image to the fore color with alpha
        /// 255*opacity, truncated (0.5 gives 127); without it, only opacity is applied.
        /// </summary>
        protected internal ColorMatrix GetAnimatedColorMatrix(bool allowGlyphSkinning, Color foreColor, float opacity) {
            if(allowGlyphSkinning) {
                return ImageColorizer.GetColorMatrix(foreColor, (int)(255 * opacity));
            }
            return ImageColorizer.GetOpacityColorMatrix(opacity);
        }
        #region Match.
        /// <summary>
        /// Runs the static matcher on the view info's display text, matched string and its contains
        /// and partial flags.
        /// </summary>
        internal bool IsTextMatch(TextEditViewInfo viewInfo, out int containsIndex, out int matchedLength) {
            return IsTextMatch(viewInfo.DisplayText, viewInfo.MatchedString, viewInfo.MatchedStringUseContains, viewInfo.MatchedStringAllowPartial, out containsIndex, out matchedLength);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static bool IsTextMatch(string sourceText, string matchedText, bool allowContains, bool allowPartial, out int containsIndex, out int matchedLength) {
            containsIndex = 0;
            string text = sourceText;
            string matchedString = matchedText;
            // Starts at the full length so a whole-string match reports it unchanged.
            matchedLength = matchedString.Length;
            if(text == matchedString) return true;
            if(BaseEdit.StringStartsWidth(text, matchedString, true)) return true;
            if(allowContains) {
                containsIndex = text.IndexOf(matchedString, StringComparison.CurrentCultureIgnoreCase);
                if(containsIndex > -1) return true;
            }
            if(allowPartial) {
                while(matchedLength > 0) {
                    matchedString = matchedString.Substring(0, matchedLength);
                    if(BaseEdit.StringStartsWidth(text, matchedString, true)) return true;
                    if(allowContains) {
                        containsIndex = text.IndexOf(matchedString, StringComparison.CurrentCultureIgnoreCase);
                        if(containsIndex > -1) return true;
                    }
                    matchedLength--;
                }
            }
            // Any failure leaves containsIndex at -1.
            containsIndex = -1;
            return false;
        }

        protected virtual bool CheckAllowDrawMatchedText(TextEditViewInfo textInfo, string displayText) {
            // With HTML formatting on, any '<' in the display text turns match highlighting off
            // for it.
            if(textInfo.AllowHtmlString && displayText.Contains("<")) return false;
            return true;
        }
        /// <summary>
        /// Returns true only when it drew highlighted text, so DrawTextCore skips normal drawing.
        /// Precomputed MatchedRanges take priority over matching the search string.
        /// </summary>
        internal bool CheckDrawMatchedText(ControlGraphicsInfoArgs info, Rectangle r, string displayText) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            if(vi.HasMatchedString && CheckAllowDrawMatchedText(vi, displayText)) {
                if(vi.MatchedRanges != null) {
                    DrawMatchedRanges(info, displayText);
                    return true;
                } else {
                    string matchedString = vi.MatchedString;
                    int containsIndex, matchedLength;
                    if(IsTextMatch(vi, out containsIndex, out matchedLength)) {
                        // Keeps only the part of the search string that matched, so highlighting
                        // covers just that part.
                        matchedString = matchedString.Substring(0, matchedLength);
                        // Without contains mode the found position is discarded and -1 is passed
                        // on.
                        if(!vi.MatchedStringUseContains)
                            containsIndex = -1;
                        DrawMatchedString(info, r, displayText, matchedString,
                            vi.PaintAppearance, vi.IsInvertIncrementalSearchString, containsIndex);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Draws the whole display text in the mask box, using the search-highlight fore and back
        /// colors on MatchedRanges; it ignores the rectangle given to CheckDrawMatchedText.
        /// </summary>
        protected virtual void DrawMatchedRanges(ControlGraphicsInfoArgs info, string displayText) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            AppearanceDefault defAppearance = LookAndFeelHelper.GetHighlightSearchAppearance(vi.LookAndFeel, !vi.UseHighlightSearchAppearance);
            info.Cache.Paint.DrawMultiColorString(info.Cache, vi.MaskBoxRect, displayText, vi.MatchedRanges,
                vi.PaintAppearance, vi.PaintAppearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions), 
                defAppearance.ForeColor, defAppearance.BackColor, vi.IsInvertIncrementalSearchString);
        }
        #endregion
        protected virtual void DrawText(ControlGraphicsInfoArgs info) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            string displayText = vi.DisplayText;
            DrawTextCore(info, vi, displayText);
        }
        /// <summary>
        /// Passes a null action, so the pipeline ends in the four-argument DrawString with the
        /// appearance's fore color.
        /// </summary>
        internal virtual void DrawTextCore(ControlGraphicsInfoArgs info, TextEditViewInfo vi, string displayTextToDrawText) {
            this.DrawTextCore(info, vi, vi.MaskBoxRect, displayTextToDrawText, null);
        }

        internal virtual void DrawTextCore(ControlGraphicsInfoArgs info, TextEditViewInfo vi, Rectangle r, string displayText, Color foreColor) {
            // Wraps the explicit fore color in a lambda so the shared pipeline ends in the
            // five-argument DrawString.
            DrawTextCore(info, vi, r, displayText, (inf, rect, text, app)=> DrawString(inf, rect, text, app, foreColor));
        }
        /// <summary>
        /// Stops at the first step that handles the text. The order is: text not allowed or empty
        /// rectangle, search highlighting, field-binding display, glass on Vista, value-change
        /// animation, and finally the action or DrawString.
        /// </summary>
        void DrawTextCore(ControlGraphicsInfoArgs info, TextEditViewInfo vi, Rectangle r, string text, Action<ControlGraphicsInfoArgs, Rectangle, string, AppearanceObject> action) {
            if(!vi.AllowDrawText || r.IsEmpty) return;
            if(vi.IsSupportIncrementalSearch && CheckDrawMatchedText(info, r, text)) return;
            // While field bindings are shown and the view info has binding text, this method draws
            // no text.
            if(TextEditViewInfo.ShowFieldBindings && vi.GetDataBindingText() != "") {
                return;
            }
            // The glass path bypasses the action, so a fore color passed to DrawTextCore is not
            // used here.
            if(info.IsDrawOnGlass && NativeVista.IsVista) {
                ObjectPainter.DrawTextOnGlass(info.Graphics, vi.PaintAppearance, text, r, vi.PaintAppearance.GetStringFormat());
                return;
            }
            if(vi.InValueChangeAnimation) {
                ((TextEditValueAnimationInfo)vi.GetValueChangeAnimation()).Draw(info.Cache, info, r);
                return;
            }
            if(action is null)
                DrawString(info, r, text, vi.PaintAppearance);
            else
                action(info, r, text, vi.PaintAppearance);
        }
        
        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance) {
            DrawString(info, bounds, text, appearance, appearance.ForeColor);
        }

        /// <summary>
        /// Builds layout arguments for the HTML string painter. Any trimming turns off partially
        /// visible rows, text height is rounded, and hyperlinks take the view info's LinkColor.
        /// </summary>
        protected virtual StringCalculateArgs CreateStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, TextEditViewInfo vi, string text, Rectangle bounds) {
            StringCalculateArgs args = new StringCalculateArgs(cache, appearance, vi.GetDefaultTextOptionsForHtmlText(), text, bounds, vi.GetHtmlContext());
            if(appearance.TextOptions.Trimming > Trimming.None) args.AllowPartiallyVisibleRows = false;
            args.RoundTextHeight = true;
            args.HyperlinkColor = vi.LinkColor;
            return args;
        }

        /// <summary>
        /// Returns the StringInfo cached on the view info, or null when HTML is off. The layout is
        /// rebuilt only when the text, bounds height or bounds width changed; otherwise the cached
        /// layout is moved to the new location.
        /// </summary>
        protected StringInfo CheckPrepareHtmlString(ControlGraphicsInfoArgs info, AppearanceObject appearance, Rectangle bounds, string text, Color foreColor) {
            TextEditViewInfo vi = (TextEditViewInfo)info.ViewInfo;
            if(!vi.AllowHtmlString) return null;
            // The HTML size is measured first when the text changed or no height is cached, since
            // the bounds adjustment below reads it.
            if(vi.StringInfo == null || vi.StringInfo.SourceString != text || vi.HtmlTextSizeCore.Height == 0) vi.RecalcHtmlTextSize(info.Cache, bounds, text);
            if(vi.StringInfo == null || 
                vi.StringInfo.SourceString != text || 
                vi.HtmlTextBoundsWithoutImages.Height != bounds.Height || vi.StringInfo.OriginalBounds.Width != bounds.Width) {
                // Taller HTML grows the bounds evenly on both sides, up to the client height.
                // Example: bounds height 16, HTML 30, client 24 gives (min(24,30) - 16)/2 = 4 per
                // side, so height 24.
                if(vi.HtmlTextSizeCore.Height > bounds.Height) bounds.Inflate(0, (Math.Min(vi.ClientRect.Height, vi.HtmlTextSizeCore.Height) - bounds.Height) / 2);
                var args = this.CreateStringCalculateArgs(info.Cache, appearance, vi, text, bounds);
                vi.StringInfo = StringPainter.Default.Calculate(args);
            } else {
                vi.StringInfo.SetLocation(bounds.Location);
            }
            // Colors are pushed into the cached layout when a subclass or the view info requests
            // it, and the view info's dirty flag is then cleared.
            if(ShouldUpdateStringInfoAppearanceColors || vi.ShouldUpdateStringInfoColors)  {
                vi.StringInfo.UpdateAppearanceColors(foreColor, appearance.BackColor, appearance.BackColor2);
                vi.IsStringInfoColorsDirty = false;
            }
            vi.StringInfo.AutoCorrectForeColor = vi.GetAutoCorrectForeColor() ? DefaultBoolean.True : DefaultBoolean.False;
            vi.StringInfo.UseHighlightTextColorForDXSkinColors = ShouldUseHighlightedDXSkinColor(vi);
            // Match info is reset on every call, since the same StringInfo object is reused across
            // draws.
            StringPainter.Default.ResetMatchInfo(vi.StringInfo);
            return vi.StringInfo;
        }

        /// <summary>
        /// Highlighted skin colors apply only to a selected cell in a focused grid whose look and
        /// feel has a Selected SVG palette for the grid row element.
        /// </summary>
        protected virtual bool ShouldUseHighlightedDXSkinColor(TextEditViewInfo vi) {
            return vi.InplaceType == InplaceType.Grid && vi.IsCellSelected && vi.IsGridFocused 
                && vi.LookAndFeel.HasSvgPalette(SelectionState.Selected.ToString(), GridSkins.SkinProductId, GridSkins.SkinGridRow);
        }

        protected internal virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance, Color foreColor) {
            // Zero-size bounds or null/empty text draw nothing.
            if(bounds.Width < 1 || bounds.Height < 1 || string.IsNullOrEmpty(text)) return;
            if(info.IsDrawOnGlass && NativeVista.IsVista) {
                ObjectPainter.DrawTextOnGlass(info.Graphics, appearance, text, bounds);
                return;
            }
            TextEditViewInfo vi = (TextEditViewInfo)info.ViewInfo;
            // The HTML path returns before the contrast correction below; for HTML that correction
            // is passed through AutoCorrectForeColor instead.
            if(vi.AllowHtmlString) {
                StringInfo info2 = this.CheckPrepareHtmlString(info, appearance, bounds, text, foreColor);
                if(info2 != null) {
                    StringPainter.Default.DrawString(info.Cache, info2);
                    return;
                }
            }
            if(vi.GetAutoCorrectForeColor()) {
                // Replaces the fore color with one computed against the appearance's back color.
                foreColor = ContrastColor.CalcDefaultForeColor(appearance.BackColor, foreColor);
            }
            if (vi.QueryUseAdvancedMode()) {
                // The text painter keeps state between calls: set the text, draw, then release the
                // font provider after each draw.
                vi.TextPainter.SetText(text);
                vi.TextPainter.Draw(info.Cache, appearance, foreColor, bounds);
                vi.TextPainter.ReleaseFontProvider();
            } else {
                // Non-advanced drawing formats with the appearance's text options, using the view
                // info's DefaultTextOptions as fallback.
                StringFormatInfo flags = appearance.GetTextOptions().GetStringFormatInfo(vi.DefaultTextOptions);
                appearance.DrawString(info.Cache, text, bounds, foreColor, flags);
            }
        }
        
        /// <summary>
        /// Subclasses return true to push appearance colors into the cached HTML layout on every
        /// draw.
        /// </summary>
        protected virtual bool ShouldUpdateStringInfoAppearanceColors { get { return false; } }
        protected virtual void DrawMatchedString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, string matchedText, AppearanceObject appearance, bool invert, int containsIndex) {
            TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
            // A matched text longer than the display text is cut back to the display text itself.
            if(matchedText.Length > text.Length) matchedText = text;
            AppearanceDefault defAppearance = LookAndFeelHelper.GetHighlightSearchAppearance(vi.LookAndFeel, !vi.UseHighlightSearchAppearance);
            info.Cache.Paint.DrawMultiColorString(info.Cache, bounds, text, matchedText,
                appearance, appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions), defAppearance.ForeColor, defAppearance.BackColor, invert, containsIndex);
        }

    }
}

#pragma warning restore 1591
