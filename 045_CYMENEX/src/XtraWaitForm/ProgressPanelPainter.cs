/*
 * Paints a progress panel on top of the base control content. When the panel's animation helper
 * uses a DotAnimator or RangeAnimator, it copies resolved fore colors into the panel's dot
 * indicator properties and lets the helper's custom indicator painter draw the content rectangle.
 * Otherwise it draws the animator's item in ImageBounds, then the caption and the description. All
 * rectangles and texts are read from ProgressPanelViewInfo, so the painter only uses geometry that
 * the view info's CalcRects has already computed.
 */
using System.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Animation;

namespace CYMENEX.XtraWaitForm {
    public class ProgressPanelPainter : BaseControlPainter {
        public ProgressPanelPainter() { }
        /// <summary>
        /// The custom path returns early, so caption and description are not drawn here in that
        /// case. Only their colors reach the indicator, through ApplyForeColor, which runs on every
        /// paint so panel color changes are picked up.
        /// </summary>
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent(info);
            ProgressPanelViewInfo viewInfo = info.ViewInfo as ProgressPanelViewInfo;
            if(ShouldDrawCustomAnimation(viewInfo)) {
                ApplyForeColor(viewInfo, viewInfo.OwnerControl);
                DrawCustomAnimation(info);
                return;
            }
            DrawAnimation(info);
            DrawCaption(info);
            DrawDescription(info);
        }
        /// <summary>
        /// Returns false when the view info, panel or helper is null, or when the animator is of
        /// any other type.
        /// </summary>
        protected virtual bool ShouldDrawCustomAnimation(ProgressPanelViewInfo viewInfo) {
            var helper = viewInfo?.OwnerControl?.AnimationHelper;
            return helper != null
                && (helper.Animator is DotAnimator
                || helper.Animator is RangeAnimator);
        }

        /// <summary>
        /// Each of the three colors uses the panel's explicit ForeColor when it is set. When it is
        /// Color.Empty, the color comes from the view info's GetForeColor, which asks the form's
        /// transparency manager or the panel. Nothing changes when the panel, the view info or the
        /// dot properties are null.
        /// </summary>
        protected virtual void ApplyForeColor(ProgressPanelViewInfo viewInfo, ProgressPanel panel) {
            if(panel == null
                || viewInfo == null
                || panel.GetDotWaitingindicatorProperties() == null)
                return;
            var dotAnimationProps = panel.GetDotWaitingindicatorProperties();
            dotAnimationProps.Appearance.ForeColor = panel.Appearance.ForeColor == Color.Empty
                ? viewInfo.GetForeColor() : panel.Appearance.ForeColor;
            dotAnimationProps.AppearanceCaption.ForeColor = panel.AppearanceCaption.ForeColor == Color.Empty
                ? viewInfo.GetForeColor() : panel.AppearanceCaption.ForeColor;
            dotAnimationProps.AppearanceDescription.ForeColor = panel.AppearanceDescription.ForeColor == Color.Empty
                ? viewInfo.GetForeColor() : panel.AppearanceDescription.ForeColor;
        }

        /// <summary>
        /// Draws over ContentRect (the padded area) rather than ImageBounds, in the Normal state.
        /// </summary>
        protected virtual void DrawCustomAnimation(ControlGraphicsInfoArgs info) {
            ProgressPanelViewInfo viewInfo = (ProgressPanelViewInfo) info.ViewInfo;
            ObjectInfoArgs args = new ObjectInfoArgs(info.Cache, viewInfo.ContentRect, ObjectState.Normal);
            viewInfo.OwnerControl.AnimationHelper.CustomIndicatorInfo.Painter.DrawObject(args);
        }

        /// <summary>
        /// ImageBounds is already centered horizontally by the view info when no label is shown.
        /// </summary>
        protected virtual void DrawAnimation(ControlGraphicsInfoArgs info) {
            ProgressPanelViewInfo viewInfo = (ProgressPanelViewInfo) info.ViewInfo;
            viewInfo.OwnerControl.AnimationHelper.Animator.DrawAnimatedItem(info.Cache, viewInfo.ImageBounds);
        }
        protected virtual void DrawCaption(ControlGraphicsInfoArgs info) {
            ProgressPanelViewInfo viewInfo = (ProgressPanelViewInfo) info.ViewInfo;
            if(!viewInfo.ShouldDrawCaption)
                return;

            // The merged appearance (panel caption appearance over the default) is built for this
            // one draw and disposed afterwards.
            using(FrozenAppearance appearance = new FrozenAppearance()) {
                AppearanceHelper.Combine(appearance, new AppearanceObject[] { viewInfo.OwnerControl.AppearanceCaption }, viewInfo.OwnerControl.DefaultAppearanceCaption);
                DrawStringCore(appearance, info, viewInfo.Caption, viewInfo.CaptionBounds);
            }
        }
        protected virtual void DrawDescription(ControlGraphicsInfoArgs info) {
            ProgressPanelViewInfo viewInfo = (ProgressPanelViewInfo) info.ViewInfo;
            if(!viewInfo.ShouldDrawDescription)
                return;

            // Same scheme as DrawCaption, using the description appearances and DescriptionBounds.
            using(FrozenAppearance appearance = new FrozenAppearance()) {
                AppearanceHelper.Combine(appearance, new AppearanceObject[] { viewInfo.OwnerControl.AppearanceDescription }, viewInfo.OwnerControl.DefaultAppearanceDescription);
                DrawStringCore(appearance, info, viewInfo.Description, viewInfo.DescriptionBounds);
            }
        }
        /// <summary>
        /// Maps the fore color through the active skin first. GetLabelForeBrush then substitutes
        /// the transparency manager's color if the result is still empty. The cloned string format
        /// is disposed by the using block, leaving the appearance's own format object untouched.
        /// </summary>
        private void DrawStringCore(AppearanceObject appearance, ControlGraphicsInfoArgs info, string text, Rectangle bounds) {
            appearance.ForeColor = Utils.Colors.DXSkinColorHelper.GetDXSkinColor(appearance.ForeColor, info.Cache.ActiveSkinName, "");
            ProgressPanelViewInfo viewInfo = (ProgressPanelViewInfo) info.ViewInfo;
            using(StringFormat sf = appearance.GetStringFormat().Clone() as StringFormat) {
                appearance.DrawString(info.Cache, text, bounds, viewInfo.GetLabelForeBrush(appearance), sf);
            }
        }
    }
}
