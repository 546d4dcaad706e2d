/*
 * Chooses frame indices within a skin image for the thumb and the track of a toggle switch. Each
 * method checks the image's frame count before returning a high index, so a short image falls back
 * to a lower frame instead of an index past its end.
 */
using CYMENEX.Common;
using CYMENEX.Base;
using CYMENEX.Skins;
using System.ComponentModel;

namespace CYMENEX.Utils.Drawing {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ToggleSwitchPainterHelper {
        /// <summary>
        /// An index is returned only when ImageCount is greater than it.
        /// </summary>
        public const int CheckedImageIndex = 5; //focused on
        public const int CheckedDisabledImageIndex = 6;
        public const int CheckedHotImageIndex = 7;
        public const int CheckedPressedImageIndex = 8;
        public const int UncheckedUnfocusedImageIndex = 9;
        public const int UncheckedUnfocusedHotImageIndex = 10;
        public const int CheckedUnfocusedImageIndex = 11;
        public const int CheckedUnfocusedHotImageIndex = 12;
        /// <summary>
        /// Worked example: on, not disabled, useFocusedState false and 13 frames gives 12 when Hot
        /// and 11 otherwise, while 7 frames gives 5. When useFocusedState is true, an enabled thumb
        /// falls through to SkinElementPainter's default index.
        /// </summary>
        public static int CalcThumbImageIndex(SkinImage skinImage, ObjectState state, bool useFocusedState, bool isOn) {
            if(skinImage == null) return 0;
            int imageCount = skinImage.ImageCount;
            if(isOn) {
                if(state.HasFlag(ObjectState.Disabled)) {
                    if(imageCount > CheckedDisabledImageIndex) return CheckedDisabledImageIndex;
                    return 0;
                }
                if(!useFocusedState) {
                    if(imageCount > CheckedUnfocusedHotImageIndex) {
                        if(!state.HasFlag(ObjectState.Hot)) return CheckedUnfocusedImageIndex;
                        return CheckedUnfocusedHotImageIndex;
                    }
                    if(imageCount > CheckedImageIndex) return CheckedImageIndex;
                }
            }
            else {
                // An unchecked thumb uses the unfocused frames only when it is enabled and the
                // image has more than 10 frames.
                if(!useFocusedState && imageCount > UncheckedUnfocusedHotImageIndex &&
                    !state.HasFlag(ObjectState.Disabled)) {
                    if(!state.HasFlag(ObjectState.Hot)) return UncheckedUnfocusedImageIndex;
                    return UncheckedUnfocusedHotImageIndex;
                }
            }
            return SkinElementPainter.Default.CalcDefaultImageIndex(skinImage, state);
        }
        /// <summary>
        /// Here state must equal Disabled exactly, unlike the HasFlag checks in
        /// CalcThumbImageIndex.
        /// </summary>
        public static int CalcImageIndex(SkinImage skinImage, ObjectState state, bool isFocused, bool isOn) {
            if(skinImage != null) {
                int rImageCount = skinImage.ImageCount;
                if(state == ObjectState.Disabled && rImageCount > 2) {
                    // With four or more frames a disabled on track gets 3, and with exactly three
                    // frames it gets 2. The non-short-circuit & gives the same result as &&.
                    if(rImageCount > 3 & isOn) return 3;
                    return 2;
                }
                if(isOn) {
                    if(isFocused && rImageCount > CheckedImageIndex) return CheckedImageIndex;
                    if(rImageCount > 1) return 1;
                }
                else {
                    // An off track uses frame 4 only when focused and the image has more than four
                    // frames.
                    if(isFocused && rImageCount > 4) return 4;
                }
            }
            // A null image, or one with too few frames for the cases above, falls back to frame 0.
            return 0;
        }
}
}
