/*
 * Two FormShadow subclasses that differ only in the shadow window type they create for each side.
 * Both react to a glow colour change by copying the new colour to Shadow when it exists and
 * invalidating the shadow windows. Both hand glow on/off changes to ApplyGlowEffect.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.FormShadow
{
    public class XtraFormShadow : FormShadow
    {
        public XtraFormShadow(IFormShadowClient client) : base(client)
        {
        }

        /// <summary>
        /// Factory override that gives each requested side type an XtraFormShadowWindow.
        /// </summary>
        protected override ShadowWindow CreateShadowWindow(ShadowWindowTypes hdt)
        {
            return new XtraFormShadowWindow(this, hdt);
        }

        protected override void OnActiveGlowColorChanged()
        {
            // Shadow may be null; the invalidation runs either way.
            if (Shadow != null)
            {
                Shadow.ActiveGlowColor = ActiveGlowColor;
            }
            InvalidateShadowWindows();
        }

        protected override void OnInactiveGlowColorChanged()
        {
            if (Shadow != null)
            {
                Shadow.InactiveGlowColor = InactiveGlowColor;
            }
            InvalidateShadowWindows();
        }

        protected override void OnIsGlowChanged()
        {
            ApplyGlowEffect();
        }
    }

    public class RibbonFormShadow : FormShadow
    {
        public RibbonFormShadow(IFormShadowClient client) : base(client)
        {
        }

        /// <summary>
        /// Same as XtraFormShadow, except that each side gets a RibbonFormShadowWindow.
        /// </summary>
        protected override ShadowWindow CreateShadowWindow(ShadowWindowTypes hdt)
        {
            return new RibbonFormShadowWindow(this, hdt);
        }

        protected override void OnActiveGlowColorChanged()
        {
            if (Shadow != null)
            {
                Shadow.ActiveGlowColor = ActiveGlowColor;
            }
            InvalidateShadowWindows();
        }

        protected override void OnInactiveGlowColorChanged()
        {
            if (Shadow != null)
            {
                Shadow.InactiveGlowColor = InactiveGlowColor;
            }
            InvalidateShadowWindows();
        }

        protected override void OnIsGlowChanged()
        {
            ApplyGlowEffect();
        }
    }
}
