/*
 * Defines a skin-only embedded look-and-feel whose skin name is read from the ISkinProvider given
 * to the constructor. Style, UseWindowsXPTheme and ActiveLookAndFeel are fixed by getter
 * overrides. Mask colors and touch settings come from the provider when it implements
 * ISkinProviderEx, and from the base class otherwise.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;

namespace CYMENEX.LookAndFeel.Helpers {
    public class SkinEmbeddedLookAndFeel : EmbeddedLookAndFeel {
        ISkinProvider provider;
        public SkinEmbeddedLookAndFeel(ISkinProvider provider) {
            this.provider = provider;
            // Reset is called after the base constructor; its setters store values, but the
            // overridden getters below report fixed values regardless.
            Reset();
        }

        public override void Reset() {
            UseWindowsXPTheme = false;
            UseDefaultLookAndFeel = false;
            Style = LookAndFeelStyle.Skin;
        }
        ISkinProviderEx ProviderEx { get { return provider as ISkinProviderEx; } }
        public override bool UseWindowsXPTheme { get { return false; } }
        public override LookAndFeelStyle Style { get { return LookAndFeelStyle.Skin; } }
        /// <summary>
        /// Reads provider.SkinName on every access, so a change of the provider's skin is seen
        /// immediately.
        /// </summary>
        public override string ActiveSkinName { get { return provider.SkinName; } }
        public override string SkinName { get { return ActiveSkinName; } }
        public override UserLookAndFeel ActiveLookAndFeel { get { return this; } }
        public override Color GetMaskColor() {
            if(ProviderEx != null) return ProviderEx.GetMaskColor();
            return base.GetMaskColor();
        }

        public override Color GetMaskColor2() {
            if(ProviderEx != null) return ProviderEx.GetMaskColor2();
            return base.GetMaskColor2();
        }
        public override bool GetTouchUI() {
            if(ProviderEx != null) return ProviderEx.GetTouchUI();
            return base.GetTouchUI();
        }
        public override float GetTouchScaleFactor() {
            if(ProviderEx != null) return ProviderEx.GetTouchScaleFactor();
            return base.GetTouchScaleFactor();
        }
    }
}
