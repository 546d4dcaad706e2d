/*
 * Builds tooltip text that lists the selected color's red, green, blue and alpha bytes, one
 * labelled line each. Each value is printed unscaled as a decimal from 0 to 255.
 */
namespace CYMENEX.XtraEditors.ColorPick.Picker {
    using System.Text;
    using System.Drawing;


    internal class RGBSuperTiptManager : SuperToolTipManagerBase {
        #region Protected Methods

        /// <summary>
        /// Only SelectedColor is read. The result ends with a newline because AppendLine also adds
        /// the last line.
        /// </summary>
        public override string FormatContentCore(CYMENEX.Utils.ToolTipItem contentItem, ColorModelUserControlAbstractBase control) {
            var currentColor = control.SelectedColor;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(GetRedComponentInfo(currentColor));
            stringBuilder.AppendLine(GetGreenComponentInfo(currentColor));
            stringBuilder.AppendLine(GetBlueComponentInfo(currentColor));
            stringBuilder.AppendLine(GetOpacityComponentInfo(currentColor));

            return stringBuilder.ToString();
        }

        #endregion

        #region Private Methods

        private string GetRedComponentInfo(Color color) {
            // For example, Color.FromArgb(255, 200, 10, 0) gives the lines Red 200, Green 10, Blue
            // 0 and Opacity 255.
            return string.Format("Red:       {0}", color.R.ToString());
        }

        private string GetGreenComponentInfo(Color color) {
            return string.Format("Green:    {0}", color.G.ToString());
        }

        private string GetBlueComponentInfo(Color color) {
            return string.Format("Blue:       {0}", color.B.ToString());
        }

        private string GetOpacityComponentInfo(Color color) {
            return string.Format("Opacity: {0}", color.A.ToString());
        }

        #endregion
    }
}
