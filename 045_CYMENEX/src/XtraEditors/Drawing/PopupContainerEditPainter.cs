/*
 * Popup container edit painter that overrides nothing, so all of its painting comes from
 * LookUpEditPainterBase.
 */
using System.Drawing.Drawing2D;

using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing {
    using CYMENEX.XtraEditors.Registrator;
    public class PopupContainerEditPainter : LookUpEditPainterBase {
    }
}
