/*
 * Builds tooltip text for the color picker. Create returns an RGB or HSB subclass, and each
 * subclass supplies the content text through FormatContentCore. RefreshOpacityInfo turns the mouse
 * X position over the opacity bar into a percentage tip and can also apply that opacity.
 * RefreshSampleInfo fills a super tooltip whose first item is a title, set to the color's ARGB
 * hex, and whose second item is the content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;

namespace CYMENEX.XtraEditors.ColorPick.Picker {
    public abstract class SuperToolTipManagerBase {
        #region static
        public abstract string FormatContentCore(ToolTipItem contentItem, ColorModelUserControlAbstractBase control);

        /// <summary>
        /// Any model other than RGB gets the HSB manager.
        /// </summary>
        public static SuperToolTipManagerBase Create(ColorModel model) {
            if (model == ColorModel.RGB) {
                return new RGBSuperTiptManager();
            }
            return new HSBSuperTipManager();
        }
        #endregion
        /// <summary>
        /// When capture is true, the opacity is taken from the mouse first. Tooltip work runs only
        /// when X differs from LastOpacityHover, so purely vertical moves do not reset the tip.
        /// Leaving the area removes every tip.
        /// </summary>
        public void RefreshOpacityInfo(ColorModelUserControlAbstractBase control, ToolTip toolip, MouseEventArgs e, bool capture) {
            Rectangle clientRect = control.SelectOpacityAreaRect;
            if (capture) {
                control.SetColorOpacityFromMouse(e.X);
            }
            if (control.LastOpacityHover != e.X) {
                control.LastOpacityHover = e.X;
                if (!clientRect.Contains(e.Location)) {
                    toolip.RemoveAll();
                    return;                    
                }
                // The percentage is the X offset past INT_Left over the area width, rounded up and
                // clamped to 0 to 100. With width 200 and INT_Left 5, X 105 gives 50, and X 106
                // gives ceil(50.5), which is 51.
                int tipOpacity = (int)Math.Ceiling(100d * (e.X - control.DialogSettings.INT_Left) / clientRect.Width);  
                if (tipOpacity > 100) tipOpacity = 100;
                if (tipOpacity < 0) tipOpacity = 0;
                toolip.SetToolTip(control.OpacityPanel, tipOpacity.ToString() + '%');
            }            
        }

        public virtual void RefreshSampleInfo(ToolTipControllerShowEventArgs e, ColorModelUserControlAbstractBase control) {
            Color color = control.SelectedColor;
           
            var titleItem = GetToolTipTitleItem(e);
            titleItem.Text = FormatTitleCore(titleItem, color);
           
            var contentItem = this.GetToolTipContentItem(e);
            contentItem.Text = FormatContentCore(contentItem, control);
        }

        /// <summary>
        /// The title is expected at index 0. The as cast returns null if the item there is of a
        /// different type.
        /// </summary>
        protected ToolTipTitleItem GetToolTipTitleItem(ToolTipControllerShowEventArgs e) {
            return e.SuperTip.Items[0] as ToolTipTitleItem;
        }

        protected ToolTipItem GetToolTipContentItem(ToolTipControllerShowEventArgs e) {
            return e.SuperTip.Items[1] as ToolTipItem;
        }


        /// <summary>
        /// "X02" writes two uppercase hex digits per channel, alpha first, so opaque red becomes
        /// "#FFFF0000".
        /// </summary>
        protected virtual string FormatTitleCore(ToolTipTitleItem titleItem, Color color) {
            return string.Format("#{0}{1}{2}{3}", color.A.ToString("X02"), color.R.ToString("X02"), color.G.ToString("X02"), color.B.ToString("X02"));
        }

    }
}
