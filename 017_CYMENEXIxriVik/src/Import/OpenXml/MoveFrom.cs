/*
 * Four small destinations cover the four pairings of move direction with target. Move-from and
 * move-to sit on run bases and on paragraph mark bases. Each one only implements
 * CreateRevisionInfo, which builds its move-from or move-to revision info from a piece table,
 * author and optional date.
 */
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class MoveFromDestination : MoveRunDestination<ImportMoveFromRevisionInfo> {
		public MoveFromDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The date is nullable, so a revision without a date can pass null straight through.
		/// </summary>
		protected override ImportMoveFromRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportMoveFromRevisionInfo(pieceTable, author, dateTime);
		}
	}
	public class MoveToDestination : MoveRunDestination<ImportMoveToRevisionInfo> {
		public MoveToDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The same as the move-from factory but builds move-to info, so moved-in runs are tagged
		/// apart from moved-out ones.
		/// </summary>
		protected override ImportMoveToRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportMoveToRevisionInfo(pieceTable, author, dateTime);
		}
	}
	public class MoveFromParagraphMarkRevisionDestination : MoveParagraphRunRevisionDestination<ImportMoveFromRevisionInfo> {
		public MoveFromParagraphMarkRevisionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The paragraph mark variant returns the same info type as the run variant; only the
		/// generic base differs.
		/// </summary>
		protected override ImportMoveFromRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportMoveFromRevisionInfo(pieceTable, author, dateTime);
		}
	}
	public class MoveToParagraphMarkRevisionDestination : MoveParagraphRunRevisionDestination<ImportMoveToRevisionInfo> {
		public MoveToParagraphMarkRevisionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Builds move-to info for a paragraph mark, the fourth pairing.
		/// </summary>
		protected override ImportMoveToRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportMoveToRevisionInfo(pieceTable, author, dateTime);
		}
	}
}
