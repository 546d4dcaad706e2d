/*
 * Checks a password by truncating its computed XOR verifier to short and comparing it with the id
 * given at construction.
 */
using CYMENEX.Office.Crypto;
using CYMENEX.XtraExport;
namespace CYMENEX.IxriVik.Import.Doc {
	public class XORPasswordVerifier : IPasswordVerifier {
		readonly short verificationId;
		public XORPasswordVerifier(short verificationId) {
			this.verificationId = verificationId;
		}
		public bool VerifyPassword(string password) {
			return (short)XORObfuscationHelper.CalculatePasswordVerifier(password) == verificationId;
		}
	}
}
