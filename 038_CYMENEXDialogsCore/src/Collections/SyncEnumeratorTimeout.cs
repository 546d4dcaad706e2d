/*
 * Holds the time budget, 50 by default, that the synchronous enumeration step receives before the
 * fill moves to a background task.
 */
namespace CYMENEX.Dialogs.Core.Collections
{
    internal static class SyncEnumeratorTimeout
    {
        private const int defaultValue = 50;
        private static int timeout;

        static SyncEnumeratorTimeout()
        {
            timeout = defaultValue;
        }

        internal static int Get()
        {
            return timeout;
        }
    }
}
