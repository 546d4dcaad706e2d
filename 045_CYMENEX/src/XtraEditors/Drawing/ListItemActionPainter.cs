/*
 * Default painter for list item actions, with a fixed 10x10 minimum size and a solid fill whose
 * color shows the state.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
namespace CYMENEX.XtraEditors.Drawing {
    public class ListItemActionPainter : ObjectPainter {
        public static readonly ListItemActionPainter Default = new ListItemActionPainter();
        public static readonly ListItemActionPainter Delete = new ListItemDeleteActionPainter();
        public override System.Drawing.Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
            return new Rectangle(0, 0, 10, 10);
        }
        public override void DrawObject(ObjectInfoArgs e) {
            Brush br = Brushes.Red;
            if(e.State == ObjectState.Hot) br = Brushes.Green;
            // Pressed is tested as a flag after the exact Hot check, so the fill is red normally,
            // green when hot and yellow whenever pressed.
            if((e.State & ObjectState.Pressed) == ObjectState.Pressed) br = Brushes.Yellow;
            e.Cache.FillRectangle(br, e.Bounds);
        }
    }
}
