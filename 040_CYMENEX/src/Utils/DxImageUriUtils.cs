/*
 * Turns a look-and-feel's active skin name into a skin appearance type and then into the kind of
 * image to use.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;
namespace CYMENEX.Utils {
    public static class DxImageUriUtils {
        public static SkinAppearanceType GetAppearanceType(UserLookAndFeel lookAndFeel) {
            return SkinCollectionHelper.GetSkinAppearanceType(lookAndFeel.ActiveSkinName);
        }
        public static ImageType GetImageType(UserLookAndFeel lookAndFeel) {
            return GetImageType(GetAppearanceType(lookAndFeel));
        }
        public static ImageType GetImageType(SkinAppearanceType appearanceType) {
            // Colored is preset, so Default and any appearance type other than Office2013 and Gray
            // give Colored images.
            ImageType res = ImageType.Colored;
            switch(appearanceType) {
                case SkinAppearanceType.Default:
                    res = ImageType.Colored;
                    break;
                case SkinAppearanceType.Office2013:
                    res = ImageType.BlackAndWhite;
                    break;
                case SkinAppearanceType.Gray:
                    res = ImageType.Grayscaled;
                    break;
            }
            return res;
        }
    }
}
