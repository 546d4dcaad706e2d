/*
 * Holds the shared drawing constants for form controls: default fill and border colors, plus pixel
 * sizes and offsets for check boxes, labels, list box and scrollbar thumbs, radio buttons and
 * group box captions.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Drawing {
    public static class FormControlDrawingDataProvider {
        /// <summary>
        /// These fields are static and writable rather than const or readonly, so assigning one
        /// changes the value for every later reader in the process.
        /// </summary>
        public static Color BaseElementColor = Color.FromArgb(255, 240, 240, 240);
        public static Color BaseBorderColor = Color.Black;
        public static Color ButtonBorderColor = Color.FromArgb(255, 100, 100, 100);
        public static Color ComboBoxBorderColor = Color.FromArgb(255, 130, 135, 144);
        public static Color ScrollbarThumbColor = Color.FromArgb(255, 205, 205, 205);
        public static float BorderThicknessInPixels = 1.0f;
        public static float CheckBoxCheckRectWidthInPixels = 12.0f;
        public static float CheckBoxCheckOffsetInPixels = 5.0f;
        public static float CheckBoxMixedBoundsOffsetInPixels = 3.0f;
        public static float LableLeftTextOffsetInPixels = 4.0f;
        public static float LableTopTextOffsetInPixels = 5.0f;
        public static float ListBoxScrollbarWidthInPixels = 20.0f;
        public static float RadioButtonCenterXOffsetInPixels = 11.0f;
        public static float RadioButtonRadiusInPixels = 6.0f;
        public static float ScrollbarThumbWidthInPixels = 8.0f;
        public static float GroupBoxBorderToTextDistanceInPixels = 5.0f;
        public static float GroupBoxBorderOffsetInPixels = 8.0f;
    }
}
