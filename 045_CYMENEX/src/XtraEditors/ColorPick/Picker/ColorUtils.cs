/*
 * Converts colors to and from eight-digit hex strings in alpha, red, green, blue order, and checks
 * text input for hex colors and 0–255 components; Parse and ValidateHexColor share one compiled
 * pattern that allows an optional leading '#'.
 */
using System.Drawing;
using System.Text.RegularExpressions;

namespace CYMENEX.XtraEditors.ColorPick.Picker {

    internal static class ColorUtils {

        static Regex Regex = new System.Text.RegularExpressions.Regex("^#?(?<value>[A-Fa-f0-9]{8})$", RegexOptions.Compiled);

        public static Color Parse(string hexString) {

            var match = Regex.Match(hexString);
            if (!match.Success) throw new System.Exception();

            var s = match.Groups["value"].Value;
            // Parsed as a long so that eight digits above 7FFFFFFF still fit; for example
            // "#80FF0000" gives alpha 0x80, red 0xFF, green 0 and blue 0.
            var i = long.Parse(s, System.Globalization.NumberStyles.HexNumber);
            byte b = (byte)(i & 0xFF);
            byte g = (byte)((i >> 8) & 0xFF);
            byte r = (byte)((i >> 16) & 0xFF);
            byte a = (byte)((i >> 24) & 0xFF);

            return Color.FromArgb(a, r, g, b);
        }

        public static bool ValidateHexColor(string hexString) {
            return Regex.Match(hexString).Success;
        }

        public static bool ValidateColorComponent(string text) {
            int a;
            if (!(int.TryParse(text, out a))) return false;
            // Values outside the range of a byte are rejected.
            if (a < 0 || a > 255) return false;
            return true;
        }

        public static string Format(System.Drawing.Color color) {
            return "#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
