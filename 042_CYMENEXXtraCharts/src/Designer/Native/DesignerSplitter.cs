/*
 * A chart designer splitter, hidden from the toolbox, that shows a horizontal-resize cursor and
 * paints its own skinned background.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraCharts.Designer.Native {
    [ToolboxItem(false)]
    public class DesignerSplitter : SplitterControl {
        public DesignerSplitter() {
            Cursor = Cursors.SizeWE;
        }

        protected override void OnPaint(PaintEventArgs e) {
            using(GraphicsCache cache = new GraphicsCache(e)) {
                using(SolidBrush brush = new SolidBrush(CommonSkins.GetSkin(LookAndFeel).GetSystemColor(SystemColors.Control))) {
                    // The whole client area is filled with the skin's Control color first, and the
                    // splitter painter then draws over it.
                    cache.FillRectangle(brush, ClientRectangle);
                }
                ObjectPainter.DrawObject(cache, Painter, null);
            }
        }
    }
}
