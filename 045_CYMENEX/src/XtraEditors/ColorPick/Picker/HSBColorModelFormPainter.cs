/*
 * Paints the two panels of the color picker in HSB mode: a two-dimensional color grid and a single
 * gradient strip. SelectedColorEditOption decides which component is held fixed. On the grid, the
 * fixed component comes from GradientValue and the other two vary across the panel. On the strip,
 * the selected component varies by row, and the other values come from the grid cursor. Both paint
 * methods clear the background, fill the colors, and then draw the border, cursor and labels in
 * that order, so these overlays sit on top of the fill. Geometry comes from the control and from
 * DialogSettings margins.
 */
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using ColorConverter = System.Drawing.ColorConverter;

namespace CYMENEX.XtraEditors.ColorPick.Picker {
    public class HSBColorModelFormPainter : ColorModelFormPainterBase {
        public HSBColorModelFormPainter(ColorModelUserControlAbstractBase control) : base(control) {
        }

        /// <summary>
        /// The fill depends on the option: Hue gives a saturation/brightness grid, Saturation gives
        /// hue/brightness, and Brightness gives hue/saturation. Any other option leaves only the
        /// cleared background under the overlays.
        /// </summary>
        public override void DrawColorGrid(PaintEventArgs e) {
            double gradientValue = this.Control.GradientValue;
            Rectangle clientRect = this.Control.ColorGridPanel.ClientRectangle;
            this.ClearBackground(e.Graphics, this.Control.ColorGridPanel);
            switch (this.Control.SelectedColorEditOption) {
                case ColorEditOption.Hue:
                    this.DrawSaturationLightnessGrid(e.Graphics, gradientValue);
                    break;
                case ColorEditOption.Saturation:
                    this.DrawHueLightnessGrid(e.Graphics, gradientValue);
                    break;
                case ColorEditOption.Brightness:
                    this.DrawHueSaturationGrid(e.Graphics, gradientValue);
                    break;
            }
            // The border rectangle is made INT_Bottom - 1 pixels shorter than the panel's client
            // area.
            clientRect.Height -= this.DialogSettings.INT_Bottom - 1;
            this.DrawControlBorder(e.Graphics, clientRect);
            this.PaintGridCursor(e.Graphics);
            this.DrawGridLabels(e.Graphics);
        }

        public override void DrawGradientPanel(PaintEventArgs e) {
            var clientRect = this.Control.GradientPanel.ClientRectangle;
            // This height equals y1 in the gradient drawers below, so the border ends where the
            // colored rows stop.
            clientRect.Height = this.Control.SelectGradientAreaRect.Height + this.DialogSettings.INT_Top + 1;
            var graphics = e.Graphics;
            this.ClearBackground(graphics, this.Control.GradientPanel);
            switch (this.Control.SelectedColorEditOption) {
                case ColorEditOption.Hue:
                    this.DrawHueGradient(graphics);
                    break;
                case ColorEditOption.Saturation:
                    this.DrawSaturationGradient(graphics);
                    break;
                case ColorEditOption.Brightness:
                    this.DrawBrightnessGradient(graphics);
                    break;
            }
            this.DrawControlBorder(graphics, clientRect);
            this.DrawGradientCursor(graphics);
            this.DrawGradientLabel(graphics, clientRect);
        }

        void DrawSaturationLightnessGrid(Graphics graphics, double startingHue) {
            int size, targetY;
            this.Control.InitColorGridValues(out size, out targetY);
            HueSatBright hsb = new HueSatBright();
            hsb.Hue = (float) startingHue;
            for (int i = 0; i < size; i++) {
                hsb.Saturation = (float) i / size;
                hsb.Brightness = 1;
                Color top = hsb.AsRGB;
                hsb.Brightness = 0;
                Color bottom = hsb.AsRGB;
                this.DrawGradientLine(graphics, this.DialogSettings.INT_Top, targetY, i, top, bottom);
            }
        }

        /// <summary>
        /// The hue is a fraction i/size from 0 to 1, not degrees. Each line runs from full
        /// brightness to black at the fixed saturation.
        /// </summary>
        void DrawHueLightnessGrid(Graphics graphics, double startingSaturation) {
            int size, targetY;
            this.Control.InitColorGridValues(out size, out targetY);
            HueSatBright hsb = new HueSatBright();
            hsb.Saturation = (float) startingSaturation;
            for (int i = 0; i < size; i++) {
                hsb.Hue = (float) i / size;
                hsb.Brightness = 1;
                Color top = hsb.AsRGB;
                hsb.Brightness = 0;
                Color bottom = hsb.AsRGB;
                this.DrawGradientLine(graphics, this.DialogSettings.INT_Top, targetY, i, top, bottom);
            }
        }

        /// <summary>
        /// Each line holds one hue and runs from full saturation to gray at the fixed brightness.
        /// </summary>
        void DrawHueSaturationGrid(Graphics graphics, double startingLightness) {
            int size, targetY;
            this.Control.InitColorGridValues(out size, out targetY);
            HueSatBright hsb = new HueSatBright();
            hsb.Brightness = startingLightness;
            for (int i = 0; i < size; i++) {
                hsb.Hue = (double) i / size;
                hsb.Saturation = 1;
                Color Left = hsb.AsRGB;
                hsb.Saturation = 0;
                Color right = hsb.AsRGB;
                this.DrawGradientLine(graphics, this.DialogSettings.INT_Top, targetY, i, Left, right);

            }
        }


        /// <summary>
        /// Lightness 0.5 with saturation 1 gives fully saturated hues. Row i gets hue (y1 - i)/y1,
        /// so hue falls toward the bottom. For example, with y1 100, row 50 gets hue 0.5.
        /// </summary>
        void DrawHueGradient(Graphics graphics) {
            HueSatLight hsb = new HueSatLight();
            hsb.Lightness = 0.5f;
            hsb.Saturation = 1;
            var y1 = this.Control.SelectGradientAreaRect.Height + this.DialogSettings.INT_Top + 1;
            var x1 = this.Control.GradientPanel.Width - this.DialogSettings.INT_Right;
            for (int i = this.DialogSettings.INT_Top, height = y1; i < height; i++) {
                hsb.Hue = (double)(y1 - i) / y1;
                using (Pen pen = new Pen(hsb.AsRGB.ConvertTo<System.Drawing.Color>())) {
                    graphics.DrawLine(pen, new Point(this.DialogSettings.INT_Left, i), new Point(x1, i));
                }
            }
        }

        /// <summary>
        /// The grid cursor supplies hue from GridXCore over CalculationWidth, and saturation from
        /// the inverted GridYCore, so a cursor at the top gives 1. Brightness then falls row by row
        /// as (y1 - i)/y1.
        /// </summary>
        void DrawBrightnessGradient(Graphics graphics) {
            HueSatBright hsb = new HueSatBright();
            hsb.Hue = (double)this.Control.GridXCore / this.Control.CalculationWidth;

            var y1 = this.Control.SelectGradientAreaRect.Height + this.DialogSettings.INT_Top + 1;
            var x1 = this.Control.GradientPanel.Width - this.DialogSettings.INT_Right;
            hsb.Saturation = (double)(this.Control.CalculationHeight - this.Control.GridYCore) / this.Control.CalculationHeight;
            for (int i = this.DialogSettings.INT_Top; i < y1; i++) {
                hsb.Brightness = (float)(y1 - i) / y1;
                using (Pen pen = new Pen(hsb.AsRGB)) {
                    graphics.DrawLine(pen, new Point(this.DialogSettings.INT_Left, i), new Point(x1, i));
                }
            }
        }

        /// <summary>
        /// Saturation varies by row, and brightness comes from the cursor's Y position squeezed
        /// into the 0.3 to 1 band. For example, with area height 255 and GridYCore 51, value is 0.8
        /// and brightness is 0.86.
        /// </summary>
        void DrawSaturationGradient(Graphics graphics) {
            HueSatBright hsb = new HueSatBright();
            hsb.Hue = (float)this.Control.GridXCore / this.Control.CalculationWidth;

            var y1 = this.Control.SelectGradientAreaRect.Height + this.DialogSettings.INT_Top + 1;
            var x1 = this.Control.GradientPanel.Width - this.DialogSettings.INT_Right;
            var value = (this.Control.SelectGradientAreaRect.Height - this.Control.GridYCore) / 255.0;
            hsb.Brightness = (value * 0.7) + 0.3;
            for (int i = this.DialogSettings.INT_Top; i < y1; i++) {
                hsb.Saturation = (float)(y1 - i) / y1;
                using (Pen pen = new Pen(hsb.AsRGB)) {
                    graphics.DrawLine(pen, new Point(this.DialogSettings.INT_Left, i), new Point(x1, i));
                }
            }
        }
    }
}
