/*
 * Event data for a failed encrypted-file integrity check, created with Cancel already true.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik
{
    public class EncryptedFileIntegrityCheckFailedEventArgs : HandledCancelEventArgs
    {
        public EncryptedFileIntegrityCheckFailedEventArgs() : base(true)
        {
        }
    }
}
