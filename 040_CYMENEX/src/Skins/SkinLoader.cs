/*
 * Office returns true at once; any other value returns the result of having SkinManager force-load
 * bonus skins.
 */
namespace CYMENEX.Skins {
    public static class SkinLoader {
        public static bool RegisterSkins(CYMENEXSkins skins) {
            switch(skins) {
                    case CYMENEXSkins.Office: return true;
            }
            return SkinManager.Default.ForceLoadBonusSkins();
        }
        public enum CYMENEXSkins { Bonus, Office }
    }
}
