/*
 * Paints a radio group editor: the base content and skin inplace background, each item through the
 * view info's RadioPainter, and then a focus rectangle for the group when the view info requests
 * one. Each item borrows the shared cache only while it is drawn.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.Drawing {
    public class RadioGroupPainter : BaseEditPainter {
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent(info);
            DrawRadioGroupItems(info);
            if(info.ViewInfo.ShouldDrawFocusRectCore())
                DrawFocusRect(info);
        }
        protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) {
            base.DrawBackgroundCore(info);
            DrawSkinInplaceBackground(info);
        }
        protected override void DrawParentBackground(BaseEditViewInfo vi, GraphicsCache cache) {
            DrawParentBackground(vi, cache, vi.Bounds);
        }

        protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
            RadioGroupViewInfo vi = info.ViewInfo as RadioGroupViewInfo;
            // Because && binds tighter than ||, this returns when both focus flags are off or when
            // the focus rectangle is empty.
            if(!vi.DrawFocusRect && !vi.AllowDrawFocusRect || vi.FocusRect.IsEmpty) return;
            base.DrawFocusRectCore(info);
        }
        protected virtual void DrawRadioGroupItems(ControlGraphicsInfoArgs info) {
            RadioGroupViewInfo vi = info.ViewInfo as RadioGroupViewInfo;
            // Clipping to ItemsRect applies only to inplace editors whose columns or height
            // auto-size.
            bool isClip = (vi.AutoSizeColumns || vi.Item.AutoHeight) && vi.InplaceType != InplaceType.Standalone;
            GraphicsClipState saveState = null;
            if(isClip) saveState = info.Cache.ClipInfo.SaveAndSetClip(vi.ItemsRect);
            bool shouldDrawFocusRect = vi.ShouldDrawFocusRectCore();
            foreach(RadioGroupItemViewInfo itemInfo in vi.ItemsInfo) {
                itemInfo.Cache = info.Cache;
                try {
                    // The appearance is reset each pass, so a disabled color from an earlier paint
                    // does not carry over.
                    itemInfo.Appearance.Assign(vi.PaintAppearance);
                    if(!itemInfo.Enabled || !vi.Enabled) {
                        itemInfo.Appearance.ForeColor = vi.GetDisabledColor();
                    }
                    bool focus = itemInfo.Focused;
                    // A focused item shows its focused look only when no focus rectangle will be
                    // drawn around its caption.
                    itemInfo.UseFocusedState = focus && !shouldDrawFocusRect;
                    vi.RadioPainter.DrawObject(itemInfo);
                    if(focus && shouldDrawFocusRect && vi.Item.AllowFocused) {
                        if(itemInfo.CaptionRect.Width > 0)
                            info.Cache.DrawFocusRectangle(vi.GetFocusRect(itemInfo), info.ViewInfo.PaintAppearance.ForeColor, Color.Empty);
                    }
                }
                finally {
                    itemInfo.Cache = null;
                }
            }
            if(isClip) info.Cache.ClipInfo.RestoreClipRelease(saveState);
        }
    }
}
