/*
 * Whether an accept comes from the selection or from typed text.
 */
namespace CYMENEX.Dialogs.Core.View
{
    public enum AcceptSource
    {
        Selection,

        Text,
    }
}
