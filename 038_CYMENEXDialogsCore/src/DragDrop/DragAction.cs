/*
 * What one step of a drag can report: keep dragging, drop, or cancel.
 */
namespace CYMENEX.Dialogs.Core.DragDrop
{
    public enum DragAction
    {
        Continue,
        Drop,
        Cancel
    }
}
