/*
 * Says how a dropped element snaps: not at all, by setting its alignment, or by setting its
 * anchor.
 */
namespace CYMENEX.XtraEditors.TableLayout
{
    public enum ElementDragDropSnapType
    {
        None,
        SetAlignment,
        SetAnchor
    }
}
