/*
 * Groups the per-piece-table state that a document import needs. The tables importer, the fields
 * importer and a map of delayed character formatting are built around one piece table. The fields
 * importer shares the field-info stack of the generic import info, so the two see the same
 * nested-field state.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	/// <summary>
	/// Records a horizontal merge as a start cell index and the number of cells it covers.
	/// </summary>
	public class DocTableCellHorizontalMerging {
		readonly int firstCellIndex;
		readonly int count;
		public DocTableCellHorizontalMerging(int firstCellIndex, int count) {
			this.firstCellIndex = firstCellIndex;
			this.count = count;
		}
		public int FirstCellIndex { get { return firstCellIndex; } }
		public int Count { get { return count; } }
	}
	public class DocImportPieceTableInfo {
		readonly PieceTable pieceTable;
		/// <summary>
		/// Built from the same piece table; its FieldInfoStack is handed to the fields importer.
		/// </summary>
		readonly CYMENEX.IxriVik.Internal.ImportPieceTableInfo pieceTableInfo;
		readonly DocFieldsImporter fieldsImporter;
		readonly DocTablesImporter tablesImporter;
		/// <summary>
		/// Maps runs already inserted to character info whose application is deferred until later
		/// in the import.
		/// </summary>
		readonly Dictionary<TextRunBase, CharacterInfo> delayedFormatting;
		public DocImportPieceTableInfo(DocImporter importer, PieceTable pieceTable) {
			this.pieceTable = pieceTable;
			// Must be created before the fields importer, which reads its FieldInfoStack.
			this.pieceTableInfo = new CYMENEX.IxriVik.Internal.ImportPieceTableInfo(pieceTable);
			this.tablesImporter = new DocTablesImporter(importer, pieceTable);
			this.fieldsImporter = new DocFieldsImporter(pieceTable, this.pieceTableInfo.FieldInfoStack);
			this.delayedFormatting = new Dictionary<TextRunBase, CharacterInfo>();
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public CYMENEX.IxriVik.Internal.ImportPieceTableInfo PieceTableInfo { get { return pieceTableInfo; } }
		public DocFieldsImporter FieldsImporter { get { return fieldsImporter; } }
		public DocTablesImporter TablesImporter { get { return tablesImporter; } }
		public Dictionary<TextRunBase, CharacterInfo> DelayedFormatting { get { return delayedFormatting; } }
	}
}
