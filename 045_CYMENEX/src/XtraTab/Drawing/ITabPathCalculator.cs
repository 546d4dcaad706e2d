/*
 * Builds the graphics path for a tab drawn in a rectangle at the given header location.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab.Drawing {
    public interface ITabPathCalculator  {
        GraphicsPath GetTabPath(Rectangle r, TabHeaderLocation tabPos);
    }
}
