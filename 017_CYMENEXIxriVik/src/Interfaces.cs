/*
 * Callback that receives an EncryptionInfo and returns nothing.
 */
using CYMENEX.IxriVik.Forms;
namespace CYMENEX.IxriVik {
	public delegate void EncryptDocumentCallback(EncryptionInfo encryptionInfo);
}
