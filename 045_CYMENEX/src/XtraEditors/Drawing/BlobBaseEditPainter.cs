/*
 * Reuses the button-edit painter unchanged and adds no drawing of its own.
 */
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing {
    public class BlobBaseEditPainter : ButtonEditPainter { }
}
