/*
 * Paints the hypertext label editor on top of the button-edit painter. The mask box rectangle is
 * refreshed before each draw, and the HTML text is drawn in place of the display text. Search
 * matches in formatted text are highlighted by applying match colors to the prepared HTML string.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
    using System.Windows.Forms;	   
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Paint;
    using CYMENEX.Utils.Text;
    using CYMENEX.XtraEditors.Mask;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Data.Utils;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Helpers;
    using CYMENEX.Drawing;
   using CYMENEX.XtraEditors.Repository;

    public class HypertextLabelPainter : ButtonEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
            ((info.ViewInfo as HypertextLabelViewInfo)).UpdateMaskBoxRectBeforeDraw(info.Cache);
            base.Draw(info);
        }
        internal override void DrawTextCore(ControlGraphicsInfoArgs info, TextEditViewInfo vi, string displayTextToDrawText) {
            HypertextLabelViewInfo miVi = (vi as HypertextLabelViewInfo);
            // The passed display text is ignored, and the view info's HTMLText is drawn instead.
            base.DrawTextCore(info, vi, miVi.HTMLText);
        }
        protected override bool CheckAllowDrawMatchedText(TextEditViewInfo textInfo, string displayText) {
            // Match drawing is allowed whenever the first range has non-empty text, even where the
            // base check would refuse.
            if(textInfo.MatchedRanges != null && !textInfo.MatchedRanges.IsEmpty && textInfo.MatchedRanges.Ranges.Count > 0 && !string.IsNullOrEmpty(textInfo.MatchedRanges.GetText(0))) return true;
            return base.CheckAllowDrawMatchedText(textInfo, displayText);
        }
        protected override void DrawMatchedRanges(ControlGraphicsInfoArgs info, string displayText) {
            HypertextLabelViewInfo textInfo = (info.ViewInfo as HypertextLabelViewInfo);
            if(textInfo.MatchedRanges == null) return;
            // When the ranges were built from this display text, or there are no ranges, the base
            // painter handles the matches.
            if(textInfo.MatchedRanges.Source == displayText || textInfo.MatchedRanges.IsEmpty || textInfo.MatchedRanges.Ranges.Count == 0) {
                base.DrawMatchedRanges(info, displayText);
                return;
            }
            AppearanceDefault hlApp = LookAndFeelHelper.GetHighlightSearchAppearance(textInfo.LookAndFeel, !textInfo.UseHighlightSearchAppearance);
           StringInfo stringInfo = CheckPrepareHtmlString(info, textInfo.PaintAppearance, textInfo.MaskBoxRect,  displayText, textInfo.PaintAppearance.ForeColor);
            // If CheckPrepareHtmlString returns null, no matched text is drawn.
            if(stringInfo != null) {
                StringPainter.Default.ApplyMatch(stringInfo, textInfo.MatchedRanges.Ranges, hlApp.BackColor, hlApp.ForeColor);
                StringPainter.Default.DrawString(info.Cache, stringInfo);
            }
        }
        protected override bool ShouldUseHighlightedDXSkinColor(TextEditViewInfo vi) {
            HypertextLabelViewInfo htVi = vi as HypertextLabelViewInfo;
            // When UseForeColorForLink is set, the highlighted skin color is never used.
            if(htVi != null && htVi.UseForeColorForLink) return false;
            return base.ShouldUseHighlightedDXSkinColor(vi);
        }
       protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) {
            base.DrawBackgroundCore(info);
            // The skin in-place background is drawn after, and therefore over, the base
            // background.
            DrawSkinInplaceBackground(info);
        }
    }
}

#pragma warning restore 1591
