/*
 * Lets an element report the height it needs for a given width.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IHeightAdaptable
    {
        int CalcHeight(GraphicsCache cache, int width);
    }
}
