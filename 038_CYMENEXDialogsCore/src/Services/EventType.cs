/*
 * Kinds of view events passed from sources to listeners.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    public enum EventType
    {
        SelectedItemsChanged,

        FocusedItemChanged,

        ActualItemChanged,
    }
}
