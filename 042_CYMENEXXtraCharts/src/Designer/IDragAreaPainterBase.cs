/*
 * Interface exposing a drag area's ObjectPainter and its horizontal margin value.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraCharts.Designer {
    public interface IDragAreaPainterBase {
        ObjectPainter ObjectPainter { get; }
        int HorizontalMargins { get; }
    }
}
