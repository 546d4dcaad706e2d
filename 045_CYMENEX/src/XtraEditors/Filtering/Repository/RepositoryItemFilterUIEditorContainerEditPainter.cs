/*
 * Paints a filter UI editor container as a border only, with no content of its own. The parent
 * background is drawn across the full view bounds.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Filtering.Repository {
    public class RepositoryItemFilterUIEditorContainerEditPainter : BaseEditPainter {
        public override void Draw(ControlGraphicsInfoArgs info) {
                info.ViewInfo.BeginPaint();
                // The finally block makes EndPaint run even if DrawBorder throws.
                try {
                    DrawBorder(info);
                } finally {
                    info.ViewInfo.EndPaint();
                }
        }

        protected override void DrawParentBackground(ViewInfo.BaseEditViewInfo vi, GraphicsCache cache) {
            // Uses the whole bounds so the parent shows through the entire editor.
            DrawParentBackground(vi, cache, vi.Bounds);
        }
    }
}
