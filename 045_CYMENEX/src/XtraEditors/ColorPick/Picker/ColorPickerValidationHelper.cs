/*
 * Checks text typed into the color picker's fields and reports the result through an error
 * provider. Each Is...Valid method first rejects null or empty text, then parses it and tests a
 * range or a format. ValidateCore takes one of these checks as a Validator delegate and, from its
 * result, either clears the control's error or shows a message and cancels the event.
 */
namespace CYMENEX.XtraEditors.ColorPick.Picker {
    class ColorPickerValidationHelper {
        public static bool IsRgbValid(string text) {
            return IsIntValueInRange(text, 0, 255);
        }

        /// <summary>
        /// Opacity uses the same 0 to 255 integer range as a color channel, so "128" passes and
        /// "256" fails.
        /// </summary>
        public static bool IsOpacityValid(string text) {
            return IsRgbValid(text);
        }

        /// <summary>
        /// Up to eight hex digits, which is enough for a full ARGB value such as "FF336699". A "#"
        /// or "0x" prefix makes the parse fail.
        /// </summary>
        public static bool IsRgbHexValid(string text) {
            if (string.IsNullOrEmpty(text)) return false;
            if (text.Length > 8) return false;
            uint val;
            return uint.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out val);
        }

        /// <summary>
        /// Both bounds are inclusive and fractions are allowed, so "359" passes and "359.5" fails.
        /// </summary>
        public static bool IsHueValid(string text) {
            return IsFloatValueInRange(text, 0, 359);
        }

        public static bool IsSatBrightValid(string text) {
            return IsFloatValueInRange(text, 0, 100);
        }

        /// <summary>
        /// Both bounds are inclusive. Text that is empty or not an integer fails before the range
        /// test, so "12.5" is rejected.
        /// </summary>
        static bool IsIntValueInRange(string text, int left, int right) {
            if (string.IsNullOrEmpty(text))
                return false;
            int value;
            if (!int.TryParse(text, out value))
                return false;
            return value >= left && value <= right;
        }

        /// <summary>
        /// float.TryParse without a culture argument reads the decimal separator from the current
        /// culture.
        /// </summary>
        static bool IsFloatValueInRange(string text, int left, int right) {
            if (string.IsNullOrEmpty(text))
                return false;
            float value;
            if (!float.TryParse(text, out value))
                return false;
            return value >= left && value <= right;
        }

        public delegate bool Validator(string text);
        /// <summary>
        /// When the check passes, the error is cleared and Cancel is reset to false. When it fails,
        /// errorMsg is shown with its icon to the right of the control and Cancel is set so the
        /// caller's event is cancelled.
        /// </summary>
        public static void ValidateCore(DXErrorProvider.DXErrorProvider dxp, Validator callback, System.Windows.Forms.Control control, string text, System.ComponentModel.CancelEventArgs e, string errorMsg) {
            if (callback(text)) {
                dxp.SetError(control, string.Empty);
                e.Cancel = false;
                return;
            }
            dxp.SetIconAlignment(control, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            dxp.SetError(control, errorMsg); 
            e.Cancel = true;
        }
    }

}
