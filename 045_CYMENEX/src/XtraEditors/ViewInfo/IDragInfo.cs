/*
 * Drag contract where CanDrag tests a point, the begin, drag and end calls receive event args, and
 * IsDrag and PreviousPosition hold state.
 */
using CYMENEX.Utils;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IDragInfo
    {
        void BeginDrag(DragInfoEventArgs e);
        void EndDrag(DragInfoEventArgs e);
        void Drag(DragInfoEventArgs e);
        Point PreviousPosition { get; set; }
        bool CanDrag(Point p);
        bool IsDrag { get; set; }
    }
}
