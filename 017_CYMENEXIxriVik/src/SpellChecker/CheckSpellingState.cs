/*
 * Enumerates four spelling check states: beginning, restart, waiting for the next page, and stop.
 */
namespace CYMENEX.IxriVik.SpellChecker
{
    public enum CheckSpellingState
    {
        BeginningCheck,
        Restart,
        WaitForNextPage,
        StopCheck
    }
}
