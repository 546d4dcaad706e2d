/*
 * Paints the color picker panels in RGB mode. The grid is fixed: hue runs across it and each line
 * fades from full to zero saturation at the brightness set in ColorModelSettings. The strip shows
 * lightness for the hue and saturation under the grid cursor. Drawing follows the same order as
 * the HSB painter: clear the background, fill, then draw the border, cursor and labels over the
 * fill.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Colors;
using ColorConverter = CYMENEX.Utils.Colors.ColorConverter;

namespace CYMENEX.XtraEditors.ColorPick.Picker {
    public class RGBColorModelFormPainter : ColorModelFormPainterBase {
        public RGBColorModelFormPainter(ColorModelUserControlAbstractBase control) : base(control) {
        }

        /// <summary>
        /// Unlike the HSB grid, this fill never reads GradientValue or the selected edit option.
        /// </summary>
        public override void DrawColorGrid(PaintEventArgs e) {
            Rectangle clientRect = this.Control.ColorGridPanel.ClientRectangle;
            this.ClearBackground(e.Graphics, this.Control.ColorGridPanel);
            this.DrawColorGridCore(e.Graphics);
            clientRect.Height -= this.DialogSettings.INT_Bottom - 1;
            this.DrawControlBorder(e.Graphics, clientRect);
            this.PaintGridCursor(e.Graphics);
            this.DrawGridLabels(e.Graphics);
        }

        public override void DrawGradientPanel(PaintEventArgs e) {
            var clientRect = this.Control.GradientPanel.ClientRectangle;
            clientRect.Height = this.Control.SelectGradientAreaRect.Height + this.DialogSettings.INT_Top + 1;
            var graphics = e.Graphics;
            this.ClearBackground(graphics, this.Control.GradientPanel);
            this.DrawLightnessGradient(graphics, clientRect);
            this.DrawControlBorder(graphics, clientRect);
            this.DrawGradientCursor(graphics);
            this.DrawGradientLabel(graphics, clientRect);            
        }

        /// <summary>
        /// Hue comes from the cursor X position as a 0 to 1 fraction. Each row from INT_Top down to
        /// clientRect.Height - 1 gets lightness (height - i)/height, so the top is nearly white and
        /// the bottom row gets 1/height. With height 100, row 25 has lightness 0.75.
        /// </summary>
        void DrawLightnessGradient(Graphics graphics, Rectangle clientRect) {
            HueSatLight hsl = new HueSatLight();
            hsl.Hue = (float) this.Control.GridXCore / this.Control.CalculationWidth;
            // Divides by the grid height. With CalculationHeight 255 and GridYCore 51 the saturation is 0.8.
            hsl.Saturation = (double) (this.Control.CalculationHeight - this.Control.GridYCore) / this.Control.CalculationHeight;
            ColorModelUserControlAbstractBase.PrepareHueSatLight(hsl);
            // clientRect.Height was set by the caller to the gradient area height plus INT_Top
            // plus 1, so the rows stop inside the border.
            int i1 = this.DialogSettings.INT_Top;
            int height = clientRect.Height;
            int i2 = this.Control.GradientPanel.Width - this.DialogSettings.INT_Right;
            for (int i = i1; i < height; i++) {
                hsl.Lightness = (float) (height - i) / height;
                using (Pen pen = new Pen(ColorConverter.FromHueSatLight(hsl))) {
                    graphics.DrawLine(pen, new Point(this.DialogSettings.INT_Left, i), new Point(i2, i));
                }
            }
        }

        /// <summary>
        /// Line i has hue i/size and fades from full saturation to gray. Brightness stays at the
        /// same fixed value on every line.
        /// </summary>
        void DrawColorGridCore(Graphics graphics) {
            int size, targetY;
            this.Control.InitColorGridValues(out size, out targetY);
            var hsb = new HueSatBright() { Brightness = ColorModelSettings.RgbColorGridBrightnessValue };
            for (int i = 0; i < size; i++) {
                hsb.Hue = (double) i / size;
                hsb.Saturation = 1;
                Color top = hsb.AsRGB;
                hsb.Saturation = 0;
                Color bottom = hsb.AsRGB;
                this.DrawGradientLine(graphics, this.DialogSettings.INT_Top, targetY, i, top, bottom);
            }
        }
    }
}
