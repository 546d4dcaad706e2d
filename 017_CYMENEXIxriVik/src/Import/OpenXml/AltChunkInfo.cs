/*
 * Holds an immutable record for one altChunk: a relationship id, a log position, the piece table
 * that position belongs to, and a flag telling whether a paragraph was inserted. The constructor
 * sets all four values once, and read-only properties expose them.
 */
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Export;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Printing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Data;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.AutoCorrect;
using CYMENEX.Office.AutoCorrect.Implementation;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting.Implementation;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class AltChunkInfo {
		readonly string relationId;
		readonly PieceTable pieceTable;
		readonly DocumentLogPosition logPosition;
		readonly bool paragraphInserted;
		/// <summary>
		/// The piece table must not be null, and Guard rejects it before any field is set. The
		/// relation id is not checked, so a null or empty id is stored as given.
		/// </summary>
		public AltChunkInfo(string relationId, DocumentLogPosition logPosition, PieceTable pieceTable, bool paragraphInserted) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.relationId = relationId;
			this.logPosition = logPosition;
			this.pieceTable = pieceTable;
			this.paragraphInserted = paragraphInserted;
		}
		public string RelationId { get { return relationId; } }
		public DocumentLogPosition LogPosition { get { return logPosition; } }
		public PieceTable PieceTable { get { return pieceTable; } }
		public bool ParagraphInserted { get { return paragraphInserted; } }
	}
}
