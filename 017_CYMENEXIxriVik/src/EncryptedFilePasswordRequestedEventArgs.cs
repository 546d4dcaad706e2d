/*
 * Event data requesting the password of an encrypted document, created with Cancel false; the
 * password is kept inside an EncryptionPassword owned by this object.
 */
using CYMENEX.Office.Crypto;
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik
{
    public class EncryptedFilePasswordRequestedEventArgs : HandledCancelEventArgs, IDisposable
    {
        EncryptionPassword encryptionPassword = new EncryptionPassword();

        public EncryptedFilePasswordRequestedEventArgs(string documentName) : base(false)
        {
            DocumentName = documentName;
        }

        public string DocumentName { get; }
        public string Password { get => encryptionPassword.Password; set => encryptionPassword.Password = value; }

        /// <summary>
        /// Explicit implementation, so callers must cast to IDisposable; nulling the field makes a
        /// repeated call do nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            encryptionPassword?.Dispose();
            encryptionPassword = null;
        }
    }
}
