/*
 * Builds endnotes read during OpenXml import and files each one. Normal endnotes go into the
 * importer's endnote table keyed by id, and any other type becomes the document model's endnote
 * separator.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region EndnoteDestination
	public class EndnoteDestination : NoteDestinationBase<Endnote> {
		public EndnoteDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		OpenXmlImporter Importer { get { return ((OpenXmlImporter)base.Importer); } }
		#region Properties
		#endregion
		#region NoteDestinationBase members
		protected internal override Endnote CreateNote(NoteType type) {
			return new Endnote(DocumentModel, type);
		}
		protected internal override void AddNote(Endnote note, string id) {
			if (!CanAddEndnote(note, id))
				return;
			if (note.Type == NoteType.Normal)
				Importer.Endnotes.Add(id, note);
			else
				DocumentModel.Endnotes.SetSeparator(note);
		}
		#endregion
		/// <summary>
		/// A note is rejected if its id is empty or a normal note's id is already used. A separator
		/// is rejected if one of its type already exists or its id was never recorded.
		/// </summary>
		bool CanAddEndnote(Note note, string id) {
			if (String.IsNullOrEmpty(id))
				return false;
			else if (note.Type == NoteType.Normal)
				return !Importer.Endnotes.ContainsKey(id);
			else {
				if (DocumentModel.Endnotes.GetSeparator(note.Type) != null)
					return false;
				return Importer.EndnoteSeparatorId.Contains(id);
			}
		}
	}
	#endregion
}
