/*
 * Event data for a failed password check on an encrypted document, carrying the document name and
 * the error; handlers can set TryAgain and Handled.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik
{
	public class EncryptedFilePasswordCheckFailedEventArgs : System.ComponentModel.HandledEventArgs
	{
        public EncryptedFilePasswordCheckFailedEventArgs(string documentName, RichEditDecryptionError error)
        {
            DocumentName = documentName;
            Error = error;
        }

        public string DocumentName { get; }
        public RichEditDecryptionError Error { get; }
        public bool TryAgain { get; set; }
    }
}
