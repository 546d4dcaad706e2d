/*
 * Paints the container editor as a border only, with no content of its own. The parent background
 * is drawn across the editor's full bounds.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Filtering.Repository {
    public class RepositoryItemCustomUIFiltersContainerEditPainter : BaseEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
                info.ViewInfo.BeginPaint();
                // The finally block makes EndPaint run even if DrawBorder throws, so BeginPaint
                // and EndPaint stay paired.
                try {
                    DrawBorder(info);
                } finally {
                    info.ViewInfo.EndPaint();
                }
        }

        protected override void DrawParentBackground(ViewInfo.BaseEditViewInfo vi, GraphicsCache cache) {
            // Passes the whole view info bounds, so the parent shows through the editor's entire
            // area.
            DrawParentBackground(vi, cache, vi.Bounds);
        }
    }
}
