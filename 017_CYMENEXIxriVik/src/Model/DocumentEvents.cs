/*
 * Event argument types for document notifications. They carry either the deferred changes gathered
 * when an update completes, or a piece table plus the index of the paragraph (with its section),
 * field or content control concerned. Each constructor rejects a null reference argument through
 * Guard.ArgumentNotNull. Values are stored in readonly fields that cannot be reassigned after
 * construction.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public class DocumentUpdateCompleteEventArgs : EventArgs {
		readonly DocumentModelDeferredChanges deferredChanges;
		public DocumentUpdateCompleteEventArgs(DocumentModelDeferredChanges deferredChanges) {
			// The deferred-changes object is required; a null argument is rejected here instead of
			// surfacing later in handlers.
			CYMENEX.Utils.Guard.ArgumentNotNull(deferredChanges, "deferredChanges");
			this.deferredChanges = deferredChanges;
		}
		public DocumentModelDeferredChanges DeferredChanges { get { return deferredChanges; } }
	}
	public class ParagraphEventArgs : EventArgs {
		readonly PieceTable pieceTable;
		/// <summary>
		/// Only pieceTable is null-checked; the section and paragraph indices are stored as given,
		/// without range checks.
		/// </summary>
		readonly SectionIndex sectionIndex;
		readonly ParagraphIndex paragraphIndex;
		public ParagraphEventArgs(PieceTable pieceTable, SectionIndex sectionIndex, ParagraphIndex paragraphIndex) {
			CYMENEX.Utils.Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.sectionIndex = sectionIndex;
			this.paragraphIndex = paragraphIndex;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }
		public SectionIndex SectionIndex { get { return sectionIndex; } }
	}
	public class FieldEventArgs : EventArgs {
		readonly PieceTable pieceTable;
		/// <summary>
		/// A plain int with no range check, so negative or out-of-range indices are accepted as is.
		/// </summary>
		readonly int fieldIndex;
		public FieldEventArgs(PieceTable pieceTable, int fieldIndex) {
			CYMENEX.Utils.Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.fieldIndex = fieldIndex;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public int FieldIndex { get { return fieldIndex; } }
	}
	public class ContentControlEventArgs : EventArgs {
		readonly PieceTable pieceTable;
		/// <summary>
		/// Like the field index, this index is stored without validation against the piece table.
		/// </summary>
		readonly int contentControlIndex;
		public ContentControlEventArgs(PieceTable pieceTable, int contentControlIndex) {
			CYMENEX.Utils.Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.contentControlIndex = contentControlIndex;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public int ContentControlIndex { get { return contentControlIndex; } }
	}
}
