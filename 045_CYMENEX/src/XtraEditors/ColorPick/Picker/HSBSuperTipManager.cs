/*
 * Builds the tooltip text for a color control from its current HSB value and color. It reads both
 * from the control once. Hue, saturation, brightness and opacity are formatted into labelled
 * strings, and the method returns them one per line as a single string.
 */
namespace CYMENEX.XtraEditors.ColorPick.Picker {
    using System.Text;
    using System.Drawing;
    using CYMENEX.Utils.Colors;


    internal class HSBSuperTipManager : SuperToolTipManagerBase {
        #region Protected Methods

        /// <summary>
        /// Hue, saturation and brightness come from SelectedHsb, but opacity comes from the alpha
        /// channel of SelectedColor. Because AppendLine adds every line, the returned text ends
        /// with a newline after the opacity line as well.
        /// </summary>
        public override string FormatContentCore(CYMENEX.Utils.ToolTipItem contentItem, ColorModelUserControlAbstractBase control) {
            var currentColor = control.SelectedColor;
            var currentHsb = control.SelectedHsb;

            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(GetHueComponentInfo(currentHsb));
            stringBuilder.AppendLine(GetSatComponentInfo(currentHsb));
            stringBuilder.AppendLine(GetBrightComponentInfo(currentHsb));
            stringBuilder.AppendLine(GetOpacityComponentInfo(currentColor));

            return stringBuilder.ToString();
        }

        #endregion

        #region Private Methods

        private string GetHueComponentInfo(HueSatBright hsb) {
            // Hue is multiplied by 360, so a stored 0.5 prints as 180.0. The "0.0" format always
            // shows one decimal place and uses the current culture's decimal separator.
            return string.Format("Hue:       {0}", (hsb.Hue * 360d).ToString("0.0"));
        }

        private string GetSatComponentInfo(HueSatBright hsb) {
            // Saturation is multiplied by 100, so 0.25 prints as 25.0.
            return string.Format("Sat:        {0}", (hsb.Saturation * 100d).ToString("0.0"));
        }

        private string GetBrightComponentInfo(HueSatBright hsb) {
            return string.Format("Bright:    {0}", (hsb.Brightness * 100d).ToString("0.0"));
        }

        private string GetOpacityComponentInfo(Color color) {
            // Opacity is the raw alpha byte from 0 to 255, not a percentage, so a fully opaque
            // color shows 255.
            return string.Format("Opacity: {0}", color.A.ToString());
        }

        #endregion
    }
}
