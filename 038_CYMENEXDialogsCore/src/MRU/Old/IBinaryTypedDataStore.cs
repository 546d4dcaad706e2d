/*
 * Named byte-array storage used between Begin and End calls; BeginRead and BeginWrite return a
 * bool.
 */
namespace CYMENEX.Dialogs.Core.MRU.Old
{
    internal interface IBinaryTypedDataStore
    {
        bool BeginWrite();

        void EndWrite();

        void Write(string dataName, byte[] data);

        bool BeginRead();

        void EndRead();

        byte[] Read(string dataName);
    }
}
