/*
 * Reads a four-byte legacy password hash from hex data after the group's state is popped and
 * stores it, in reverse byte order, as the document's Word2003PasswordHash.
 */
#region Using Directives

using System.IO;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region LegacyPasswordHashDestination
	public class LegacyPasswordHashDestination : HexStreamDestination {
		public LegacyPasswordHashDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected internal override HexStreamDestination CreateEmptyClone() {
			return new LegacyPasswordHashDestination(Importer);
		}
		public override void AfterPopRtfState() {
			try {
				Value.Seek(0, SeekOrigin.Begin);
				ReadPasswordHash();
			} catch {
			}
		}
		protected internal virtual void ReadPasswordHash() {
			byte[] hash = new byte[4];
			// Fills from the end: stream bytes 01 02 03 04 give the array {04, 03, 02, 01}.
			for (int i = 3; i >= 0; i--)
				hash[i] = (byte)Value.ReadByte();
			Importer.DocumentModel.ProtectionProperties.Word2003PasswordHash = hash;
		}
	}
	#endregion
}
