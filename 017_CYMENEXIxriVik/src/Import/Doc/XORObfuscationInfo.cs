/*
 * Splits a 32-bit file key into its high 16 bits as Key and its low 16 bits as VerificationId.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region XORObfuscationInfo
	public struct XORObfuscationInfo {
		/// <summary>
		/// For example, 0x12345678 gives Key 0x1234 and VerificationId 0x5678; a half with its top
		/// bit set becomes a negative short.
		/// </summary>
		public XORObfuscationInfo(int fileKey) : this() {
			Key = (short)(fileKey >> 16);
			VerificationId = (short)(fileKey & 0xffff);
		}
		public short Key { get; private set; }
		public short VerificationId { get; private set; }
	}
	#endregion
}
