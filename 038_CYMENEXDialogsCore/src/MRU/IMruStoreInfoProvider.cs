/*
 * Reads or writes MRU entries one at a time between Begin and End calls; Begin and Try calls
 * return a bool.
 */
namespace CYMENEX.Dialogs.Core.MRU
{
    internal interface IMruStoreInfoProvider
    {
        bool BeginRead();

        bool TryRead(out MruItem result);

        void EndRead();

        bool BeginWrite();

        bool TryWrite(MruItem item);

        void EndWrite();
    }
}
