/*
 * Translates footnote numbering-restart codes 0 to 2 into Continuous, NewSection and NewPage, and
 * back again. Anything outside that range reads as Continuous and is written as 0, so the two
 * methods agree on the three known values.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	#region FootNoteNumberingRestartCalculator
	public static class FootNoteNumberingRestartCalculator {
		public static NoteNumberingRestartType CalcFootNoteNumberingRestart(int typeCode) {
			switch (typeCode) {
				case 0x0: return NoteNumberingRestartType.Continuous;
				case 0x1: return NoteNumberingRestartType.NewSection;
				case 0x2: return NoteNumberingRestartType.NewPage;
				// Codes above 2 or below 0 restart nothing and count as Continuous.
				default: return NoteNumberingRestartType.Continuous;
			}
		}
		public static byte CalcFootNoteNumberingRestartTypeCode(NoteNumberingRestartType numberingRestart) {
			switch (numberingRestart) {
				case NoteNumberingRestartType.Continuous: return 0x0;
				case NoteNumberingRestartType.NewSection: return 0x1;
				case NoteNumberingRestartType.NewPage: return 0x2;
				// Values outside the three listed cases are written as 0, the code for Continuous.
				default: return 0;
			}
		}
	}
	#endregion
}
