/*
 * An editor painter that inherits all its button-edit drawing unchanged.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing
{
    public class TimeSpanEditPainter : ButtonEditPainter
    {
    }
}
