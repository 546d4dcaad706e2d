/*
 * Exposes a skin name, fixed at construction, through the skin provider interface.
 */
namespace CYMENEX.XtraEditors {
    internal class PaletteSkinProvider : CYMENEX.Skins.ISkinProvider {
        private readonly string skinName;
        public PaletteSkinProvider(string skinName) {
            this.skinName = skinName;
        }
        public string SkinName {
            get { return skinName; }
        }
    }
}
