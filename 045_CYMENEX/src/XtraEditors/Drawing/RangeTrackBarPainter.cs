/*
 * Range track bar painter that adds nothing to TrackBarPainter; its constructor only calls the
 * base constructor.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Drawing
{
    public class RangeTrackBarPainter : TrackBarPainter
    {
        public RangeTrackBarPainter() : base()
        {
        }
    }
}
