/*
 * Item-creation outcome in the Old namespace, with the same three members as Items.CreatingState.
 */
namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal enum CreatingState
    {
        Success,

        Error,

        Forbidden,
    }
}
