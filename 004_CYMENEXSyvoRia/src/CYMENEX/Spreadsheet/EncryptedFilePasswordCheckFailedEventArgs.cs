/*
 * Declares the COM-visible handler type for the event raised when an encrypted file's password
 * check fails.
 */
namespace CYMENEX.Spreadsheet {
	using System.Runtime.InteropServices;
	using CYMENEX.Office;

	[ComVisible(true)]
	public delegate void EncryptedFilePasswordCheckFailedEventHandler(object sender, EncryptedFilePasswordCheckFailedEventArgs e);
}
