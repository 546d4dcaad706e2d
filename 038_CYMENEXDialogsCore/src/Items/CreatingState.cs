/*
 * Outcome of creating an item: created, failed, or not allowed.
 */
namespace CYMENEX.Dialogs.Core.Items
{
    public enum CreatingState
    {
        Success,

        Error,

        Forbidden,
    }
}
