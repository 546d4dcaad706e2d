
/*
 * Holds a read-only set of culture, UI culture, skin and palette names, fixed in the constructor.
 * None of the four strings is checked, so any of them may be null.
 */
namespace CYMENEX.XtraSplashScreen {
    internal sealed class ThreadParameters {
        public ThreadParameters(string culture, string cultureUI, string skinName, string paletteName) {
            Culture = culture;
            CultureUI = cultureUI;
            SkinName = skinName;
            PaletteName = paletteName;
        }
        public string Culture { get; }
        public string CultureUI { get; }
        public string SkinName { get; }
        public string PaletteName { get; }
    }
}
