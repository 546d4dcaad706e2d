/*
 * Keeps the password in an EncryptionPassword that is created on the first non-empty assignment
 * and is disposed and dropped when the value is cleared or Dispose runs. Each accepted set raises
 * PropertyChanged and sets PasswordChanged, which nothing here resets.
 */
using CYMENEX.Office.Crypto;
using CYMENEX.Utils;
using System;

namespace CYMENEX.SyvoRia.Forms {
    public abstract class PasswordViewModelBase : ViewModelBase, IPasswordSource, IDisposable {
        EncryptionPassword encryptionPassword;

        public string Password {
            get { return encryptionPassword?.Password ?? string.Empty; }
            set {
                // The getter yields an empty string when no object exists, so assigning null to an
                // empty password still passes this check.
                if (Password == value)
                    return;
                if(string.IsNullOrEmpty(value)) {
                    encryptionPassword?.Dispose();
                    encryptionPassword = null;
                }
                else {
                    if (encryptionPassword == null)
                        encryptionPassword = new EncryptionPassword();
                    encryptionPassword.Password = value;
                }
                PasswordChanged = true;
                OnPropertyChanged("Password");
            }
        }
        public bool PasswordChanged { get; set; }

        public void Dispose() {
            encryptionPassword?.Dispose();
            encryptionPassword = null;
        }
    }
}
