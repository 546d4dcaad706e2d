/*
 * Mirrors the document's model note collection with a list of NativeNote wrappers. Insert hands
 * the insertion to the model, then styles the new reference mark and copies it into the note's own
 * text. Remove deletes the reference range from the main text, while the Add, Remove(Model.Note)
 * and Clear overloads keep the wrapper list matched to the model. The separator members let
 * callers edit, through a sub-document, the separator text the model keeps for each note type.
 */
#region #Using
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	public class NativeNoteCollection : NoteCollection, ReadOnlyNoteCollection, ISimpleCollection<Note>, IEnumerable<Note> {
		#region NativeNoteCollection
		List<NativeNote> InnerList { get; } = new List<NativeNote>();
		public NativeNoteCollection(NativeDocument document, Model.NoteCollection notes) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(notes, "notes");
			Document = document;
			ModelNotes = notes;
		}
		NativeDocument Document { get; }
		Model.NoteCollection ModelNotes { get; }
		#endregion
		#region ISimpleCollection<Note> Members
		Note ISimpleCollection<Note>.this[int index] => InnerList[index];
		#endregion
		#region ICollection Members
		int ICollection.Count => InnerList.Count;
		object ICollection.SyncRoot => ((ICollection)InnerList).SyncRoot;
		public bool IsSynchronized => ((ICollection)InnerList).IsSynchronized;
		public void CopyTo(Array array, int index) => ((ICollection)InnerList).CopyTo(array, index);
		#endregion
		#region IEnumerable<Note> Members
		IEnumerator<Note> IEnumerable<Note>.GetEnumerator() => InnerList.GetEnumerator();
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator IEnumerable.GetEnumerator() => InnerList.GetEnumerator();
		#endregion
		#region ReadOnlyNoteCollection Members
		/// <summary>
		/// Returns a detached collection of new wrappers for the notes whose reference range lies
		/// wholly inside the range, ends included. Reading item.Range throws if a listed note was
		/// deleted.
		/// </summary>
		public ReadOnlyNoteCollection Get(DocumentRange range) {
			Document.CheckValid();
			Document.CheckDocumentRange(range);
			NativeNoteCollection result = new NativeNoteCollection(Document, ModelNotes);
			int count = InnerList.Count;
			for (int i = 0; i < count; i++) {
				NativeNote item = InnerList[i];
				DocumentRange itemRange = item.Range;
				if (itemRange.Start >= range.Start && itemRange.End <= range.End)
					result.InnerList.Add(new NativeNote(Document, item.ModelNote));
			}
			return result;
		}
		#endregion
		public Note Insert(DocumentPosition position) {
			return InsertNoteCore(position, () => ModelNotes.InsertNote(Document.PieceTable, GetNormalizedLogPosition(position.LogPosition)));
		}
		public Note Insert(DocumentPosition position, string customMark) {
			return InsertNoteCore(position, () => ModelNotes.InsertNote(Document.PieceTable, GetNormalizedLogPosition(position.LogPosition), customMark));
		}
		DocumentLogPosition GetNormalizedLogPosition(DocumentLogPosition logPosition) {
			return Document.PieceTable.NormalizeLogPosition(logPosition);
		}
		Note InsertNoteCore(DocumentPosition position, Action inserter) {
			CheckDocumentPosition(position);
			DocumentModel documentModel = Document.DocumentModel;
			documentModel.BeginUpdate();
			try {
				// Default separators are created only when the model collection is still empty,
				// that is, before the first note.
				if(ModelNotes.Count == 0)
					ModelNotes.CreateDefaultSeparators(Document.DocumentModel);
				inserter();
				// Treats whichever wrapper was added to InnerList last during inserter() as the
				// note being returned.
				NativeNote note = InnerList[InnerList.Count - 1];
				int characterStyleIndex = documentModel.CharacterStyles.GetStyleIndexByName(note.ModelNote.NoteReferenceCharacterStyleName);
				int paragraphStyleIndex = documentModel.ParagraphStyles.GetStyleIndexByName(note.ModelNote.NoteTextParagraphStyleName);
				// The reference run in the main text gets the note's reference character style. It
				// is then copied into the note's piece table, so the note text opens with the same
				// mark.
				TextRunBase proxyReferenceRun = note.GetRun();
				proxyReferenceRun.CharacterStyleIndex = characterStyleIndex;
				PieceTable pieceTable = note.ModelNote.PieceTable;
				ReferenceCopyManager copyManager = new ReferenceCopyManager(documentModel.ActivePieceTable, pieceTable);
				TextRunBase realReferenceRun = proxyReferenceRun.Copy(copyManager); 
				documentModel.ResetMerging(); 
				copyManager.OnTargetRunInserted(proxyReferenceRun, realReferenceRun);
				// A space is inserted at the copy manager's target position, and the run at that
				// index is set to the default character style. The note's first paragraph then
				// gets the note-text paragraph style.
				pieceTable.InsertText(copyManager.TargetPosition.LogPosition, " ");
				pieceTable.Runs[copyManager.TargetPosition.RunIndex].CharacterStyleIndex = documentModel.CharacterStyles.DefaultItemIndex;
				pieceTable.Paragraphs.First.ParagraphStyleIndex = paragraphStyleIndex;
				return note;
			}
			finally {
				documentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Deletes the note's reference range from the main piece table inside one update; this
		/// method does not take the wrapper out of InnerList.
		/// </summary>
		public void Remove(Note note) {
			Guard.ArgumentNotNull(note, "note");
			Document.CheckValid();			
			Document.DocumentModel.BeginUpdate();
			try {
				DocumentRange range = note.Range;
				Document.PieceTable.DeleteContent(range.Start.LogPosition, range.Length, false);
			}
			finally {
				Document.DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// The index refers to the wrapper list in its current order; an out-of-range index throws
		/// from the List indexer.
		/// </summary>
		public void RemoveAt(int index) {
			Remove(InnerList[index]);
		}
		void CheckDocumentPosition(DocumentPosition position) {
			Guard.ArgumentNotNull(position, "position");
			Document.CheckValid();
			Document.CheckDocumentPosition(position);
		}
		/// <summary>
		/// Opens a model update that stays open until EndUpdateSeparator. The public separator type
		/// is cast directly to the model note type, and a missing separator is added before its
		/// sub-document is returned.
		/// </summary>
		public SubDocument BeginUpdateSeparator(NoteSeparatorType type) {
			Document.CheckValid();
			Document.DocumentModel.BeginUpdate();
			Model.NoteType noteType = (Model.NoteType)type;
			Model.Note separator = ModelNotes.GetSeparator(noteType);
			if (separator == null) {
				ModelNotes.AddSeparator(Document.DocumentModel, noteType);
				separator = ModelNotes.GetSeparator(noteType);
			}
			return Document.GetNativeSubDocument(separator.PieceTable);
		}
		public void EndUpdateSeparator(SubDocument document) {
			Document.CheckValid();
			Document.ReleaseNativeSubDocument((NativeSubDocument)document);
			Document.DocumentModel.EndUpdate();
		}
		public bool HasSeparator(NoteSeparatorType type) {
			return ModelNotes.GetSeparator((Model.NoteType)type) != null;
		}
		public void Clear() {
			InnerList.Clear();
		}
		public void Add(Model.Note note) {
			InnerList.Add(new NativeNote(Document, note));
		}
		/// <summary>
		/// Removes only the first wrapper whose model note equals the given one and does nothing
		/// when none matches.
		/// </summary>
		public void Remove(Model.Note note) {
			int count = InnerList.Count;
			for (int i = 0; i < count; i++)
				if (InnerList[i].ModelNote == note) {
					InnerList.RemoveAt(i);
					break;
				}
		}
		public bool Convert() {
			return ModelNotes.Convert(Document.DocumentModel);
		}
		public bool Swap() {
			return ModelNotes.Swap(Document.DocumentModel);
		}
	}
}
