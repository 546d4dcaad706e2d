/*
 * Sets the document's encryption password inside a BeginUpdate/EndUpdate pair and flags the model
 * as modified.
 */
using System;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Model
{
    internal static class EncryptionPasswordHelper
    {
        public static void SetEncryptionPassword(DocumentModel documentModel, string password)
        {
            // Null or empty passwords pass. Anything over 255 characters throws, with the message
            // formatted using 256.
            if (!String.IsNullOrEmpty(password) && password.Length > 255)
            {
                string message = String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_PasswordTooLong), 255 + 1);
                throw new ArgumentException(message);
            }
            // EndUpdate sits in finally, so the update closes even if setting the password throws.
            documentModel.BeginUpdate();
            try
            {
                documentModel.Properties.Encryption.Password = password;
                documentModel.Modified = true;
            }
            finally
            {
                documentModel.EndUpdate();
            }
        }
   }
}
