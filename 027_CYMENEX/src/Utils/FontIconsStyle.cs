/*
 * Selects which font-icon style applies: the latest one or Win10.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using CYMENEX.Drawing;

namespace CYMENEX.Utils {
    public enum FontIconsStyle {
        Latest,
        Win10,
    }

}
