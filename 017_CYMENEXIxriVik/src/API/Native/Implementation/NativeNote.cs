/*
 * Wraps a model note for the public API and locates it through the run that references it in the
 * main document. A note counts as deleted once that referenced run is gone, and the checked
 * members then throw. BeginUpdate opens a model update and hands out a sub-document for the note's
 * own piece table. EndUpdate releases that sub-document and closes the update, so each BeginUpdate
 * needs a matching EndUpdate.
 */
#region #Using
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeNote
	public class NativeNote : Note {
		public NativeNote(NativeDocument document, Model.Note note) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(note, "note");
			Document = document;
			ModelNote = note;
		}
		NativeDocument Document { get; }
		internal Model.Note ModelNote { get; }
		#region Note Members
		public DocumentRange Range { get { return GetRange(); } }
		/// <summary>
		/// True when the referenced run is a TextRunBase other than a NoteRun.
		/// </summary>
		public bool IsCustom { get { return !(GetRun() is NoteRun); } }
		public SubDocument BeginUpdate() {
			CheckValid();
			Document.DocumentModel.BeginUpdate();
			return Document.MainDocument.GetNativeSubDocument(ModelNote.PieceTable);
		}
		public void EndUpdate(SubDocument document) {
			CheckValid();
			Document.MainDocument.ReleaseNativeSubDocument((NativeSubDocument)document);
			Document.DocumentModel.EndUpdate();
		}
		#endregion
		void CheckValid() {
			Document.CheckValid();
			if (ModelNote.GetReferencedRun() == null)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseDeletedNoteError);
		}
		internal TextRunBase GetRun() {
			Document.CheckValid();
			TextRunBase run = ModelNote.GetReferencedRun();
			if (run == null)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseDeletedNoteError);
			return run;
		}
		/// <summary>
		/// Spans the reference run from its start to its end in the main piece table; GetRun throws
		/// if the note was deleted.
		/// </summary>
		DocumentRange GetRange() {
			PieceTable pieceTable = Document.PieceTable;
			RunIndex itemIndex = GetRun().GetRunIndex();
			var start = DocumentModelPosition.FromRunStart(pieceTable, itemIndex);
			var end = DocumentModelPosition.FromRunEnd(pieceTable, itemIndex);
			return new NativeDocumentRange(Document.MainDocument, start, end);
		}
		public bool Convert() {
			return ModelNote.Convert();
		}
	}
	#endregion
}
