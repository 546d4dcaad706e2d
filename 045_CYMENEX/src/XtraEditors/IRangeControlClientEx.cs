/*
 * Range control client extension that computes ruler height from a graphics cache.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors
{
    public interface IRangeControlClientEx
    {
        int CalcRulerHeight(IGraphicsCache cache);
    }
}
