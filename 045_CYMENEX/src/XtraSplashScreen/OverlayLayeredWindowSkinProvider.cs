/*
 * Skin provider that reports the skin name given to its constructor through the explicitly
 * implemented ISkinProvider.SkinName.
 */
using CYMENEX.Skins;
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class OverlayLayeredWindowSkinProvider : ISkinProvider
    {
        string ISkinProvider.SkinName => skinName;

        public OverlayLayeredWindowSkinProvider(string skinName)
        {
            this.skinName = skinName;
        }

        private readonly string skinName;
    }
}
