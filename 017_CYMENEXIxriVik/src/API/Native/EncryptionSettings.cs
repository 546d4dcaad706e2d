/*
 * Carries the encryption type and password used to build the model's EncryptionOptions, keeping a
 * non-empty password inside a disposable EncryptionPassword rather than a plain field. Password
 * tells null apart from empty: an empty string is remembered only as a flag and reads back as
 * string.Empty, while null reads back as null. Dispose and the finalizer both release the held
 * EncryptionPassword.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Crypto;

namespace CYMENEX.IxriVik.API.Native
{
    public class EncryptionSettings : DocumentEncryption, IDisposable
    {
        private EncryptionPassword encryptionPassword = null;
        private bool isStringEmpty = false;

        public EncryptionSettings() { }
        public EncryptionSettings(string password)
        {
            this.Password = password;
        }
        public EncryptionSettings(string password, EncryptionType type)
        {
            this.Password = password;
            this.Type = type;
        }
        public EncryptionType Type { get; set; }
        public string Password {
            get { return encryptionPassword != null ? encryptionPassword.Password : isStringEmpty ? string.Empty : null; }
            set {
                if (string.IsNullOrEmpty(value))
                {
                    // Null clears the flag and empty sets it. In both cases any held password
                    // object is disposed and dropped.
                    isStringEmpty = value != null;
                    encryptionPassword?.Dispose();
                    encryptionPassword = null;
                    return;
                }
                // The existing password object is reused when one non-empty password replaces
                // another.
                if (encryptionPassword == null)
                    encryptionPassword = new EncryptionPassword();
                encryptionPassword.Password = value;
            }
        }

        /// <summary>
        /// Reads Password at call time, so after disposal it yields null or empty, depending on the
        /// flag.
        /// </summary>
        internal EncryptionOptions ToModelOptions()
        {
            return new EncryptionOptions()
            {
                Type = this.Type,
                Password = this.Password
            };
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~EncryptionSettings()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            encryptionPassword?.Dispose();
            encryptionPassword = null;
        }
    }
}
