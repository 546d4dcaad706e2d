/*
 * A right-to-left text box whose single-character text is replaced by its mirrored form when one
 * exists, such as an opening bracket shown as a closing one.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Unicode;

	public class RtlTextBox : TextBox {
		#region Properties
		public override bool IsRtl { get { return true; } }
		#endregion
		public override Box CreateBox() {
			return new RtlTextBox();
		}
		public override string GetText(PieceTable table) {
			string s = base.GetText(table);
			// Longer or empty text is returned without mirroring.
			if (s.Length != 1)
				return s;
			char mirrorChar;
			BidiPairedBracketType pairedBracketType;
			return MirroredCharacters.TryGetMirrored(s[0], out mirrorChar, out pairedBracketType) ? new string(mirrorChar, 1) : s;
		}
	}
}
