/*
 * Sets a SkinElementInfo's AllowedParts to the eight edge and corner image parts, leaving out any
 * center part.
 */
using CYMENEX.Skins;

namespace CYMENEX.Skins {
    public static class SkinElementInfoExtensions {
        public static void AllowBorderParts(this SkinElementInfo info) {
            info.AllowedParts = SkinImagePart.TopLeft | SkinImagePart.TopCenter | SkinImagePart.TopRight |
                SkinImagePart.MiddleLeft | SkinImagePart.MiddleRight |
                SkinImagePart.BottomLeft | SkinImagePart.BottomCenter | SkinImagePart.BottomRight;
        }
    }
}
