/*
 * Paints lookup editors. The base class turns off text-height rounding when strings are measured.
 * The concrete painter draws a loading animation in place of the auto-suggest button while an
 * auto-suggest search is running. Otherwise it draws buttons through the base painter.
 */
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Animation;

using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing {
    public abstract class LookUpEditPainterBase : ButtonEditPainter {
        protected override StringCalculateArgs CreateStringCalculateArgs(GraphicsCache cache, AppearanceObject appearance, TextEditViewInfo vi, string text, Rectangle bounds) {
            StringCalculateArgs res = base.CreateStringCalculateArgs(cache, appearance, vi, text, bounds);
            // Lookup text height is measured unrounded.
            res.RoundTextHeight = false;
            return res;
        }
    }
    public class LookUpEditPainter : LookUpEditPainterBase {
        protected override void DrawButton(ButtonEditViewInfo viewInfo, EditorButtonObjectInfoArgs info) {
            if(info.IsAutoSuggestButton) {
                LookUpEditBaseViewInfo lookUpViewInfo = viewInfo as LookUpEditBaseViewInfo;
                // This check runs only for the auto-suggest button, and it also sets the button's
                // arrow and border flags, so the base draw sees them when no animation runs.
                if(this.EnsureAutoSuggestButtonInfo(lookUpViewInfo, info)) {
                    DrawAutoSuggestAnimator(lookUpViewInfo, info);
                    return;
                }
            }
            base.DrawButton(viewInfo, info);
        }
        protected virtual void DrawAutoSuggestAnimator(LookUpEditBaseViewInfo vi, EditorButtonObjectInfoArgs info) {
            LoadingAnimator animator = vi.Item.AutoSuggestAnimator;
            if(animator != null && info.Cache.ScaleDPI != null) {
                // The padding is two units scaled horizontally for DPI and is applied on every
                // side; for example, at 200% scaling a 20x20 button gets padding 4 and a 12x12
                // animation.
                int padding = info.Cache.ScaleDPI.ScaleHorizontal(2);
                // Invalidation covers the whole button, while drawing uses the inset bounds.
                animator.InvalidateBounds = info.Bounds;
                animator.Bounds = Rectangle.Inflate(info.Bounds, -padding, -padding);
                animator.DrawAnimatedItem(info.Cache, animator.Bounds);
            }
        }
        bool EnsureAutoSuggestButtonInfo(LookUpEditBaseViewInfo lookUpViewInfo, EditorButtonObjectInfoArgs info) {
            // A null view info, which happens when the cast fails, counts as no search in
            // progress.
            bool isShowAutoSuggestAnimation = lookUpViewInfo != null ? lookUpViewInfo.Item.IsAutoSuggestInProgress : false;
            // Arrow and border are hidden while animating and shown otherwise.
            info.DrawDropDownArrow = info.DrawBorder = !isShowAutoSuggestAnimation;
            return isShowAutoSuggestAnimation;
        }
    }
}
