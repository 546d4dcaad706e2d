/*
 * Converts footnote position codes 0 to 3 to the model's note position and back. The encoder has
 * two forms: one writes all four positions, and the form for document properties covers only the
 * first three.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	#region FootNotePositionCalculator
	public static class FootNotePositionCalculator {
		public static NotePosition CalcFootNotePosition(int typeCode) {
			switch (typeCode) {
				case 0x0: return NotePosition.EndOfSection;
				case 0x1: return NotePosition.BottomOfPage;
				case 0x2: return NotePosition.BelowText;
				case 0x3: return NotePosition.EndOfDocument;
				// Unknown codes read as BottomOfPage, but an unlisted position is written as 0,
				// which reads back as EndOfSection.
				default: return NotePosition.BottomOfPage;
			}
		}
		public static byte CalcFootNotePositionTypeCode(NotePosition position) {
			switch (position) {
				case NotePosition.EndOfSection: return 0x0;
				case NotePosition.BottomOfPage: return 0x1;
				case NotePosition.BelowText: return 0x2;
				case NotePosition.EndOfDocument: return 0x3;
				default: return 0;
			}
		}
		/// <summary>
		/// Differs from CalcFootNotePositionTypeCode only in having no case for EndOfDocument,
		/// which therefore is written as 0, the same code as EndOfSection.
		/// </summary>
		public static byte CalcFootNotePositionTypeCodeForDocumentProperties(NotePosition position) {
			switch (position) {
				case NotePosition.EndOfSection: return 0x0;
				case NotePosition.BottomOfPage: return 0x1;
				case NotePosition.BelowText: return 0x2;
				default: return 0;
			}
		}
	}
	#endregion
}
