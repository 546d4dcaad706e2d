/*
 * Paints an image combo box as a button edit, but forces the SVG palette that the base painter
 * picks for a state into the view info's colorization mode.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using System.Drawing.Imaging;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Colors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraEditors.Drawing {
    public class ImageComboBoxEditPainter : ButtonEditPainter {
        protected override ISvgPaletteProvider GetSvgPalette(ButtonEditViewInfo be, ObjectState state, bool enabled) {
            ImageComboBoxEditViewInfo cbvi = be as ImageComboBoxEditViewInfo;
            // The parameter must be an ImageComboBoxEditViewInfo, because cbvi is used without a
            // null check.
            return SvgPaletteHelper.EnsureColorizationMode(base.GetSvgPalette(be, state, enabled), cbvi.SvgImageColorizationMode);
        }
    }
}
