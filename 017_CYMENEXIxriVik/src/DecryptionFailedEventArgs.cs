/*
 * Event data reporting a failed decryption, carrying the RichEditDecryptionException, which is
 * checked against null when created.
 */
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik
{
    public class DecryptionFailedEventArgs : EventArgs
    {
        public DecryptionFailedEventArgs(RichEditDecryptionException e)
        {
            Guard.ArgumentNotNull(e, nameof(e));

            Exception = e;
        }

        public RichEditDecryptionException Exception { get; }
    }
}
