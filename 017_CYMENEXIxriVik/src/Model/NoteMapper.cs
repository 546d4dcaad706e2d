/*
 * Keeps a two-way link between text runs and notes in two dictionaries updated together, and tells
 * each note when it is linked or unlinked.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	#region NoteMapper
	internal class NoteMapper {
		readonly Dictionary<TextRunBase, Note> runToNoteMapping = new Dictionary<TextRunBase, Note>();
		readonly Dictionary<Note, TextRunBase> noteToRunMapping = new Dictionary<Note, TextRunBase>();
		public void Link(TextRunBase run, Note note) {
			// A run that is already linked keeps its first note, and no notification is sent.
			if (runToNoteMapping.ContainsKey(run))
				return;
			runToNoteMapping.Add(run, note);
			noteToRunMapping.Add(note, run);
			note.OnLink();
		}
		public void Unlink(Note note) {
			TextRunBase run;
			if (noteToRunMapping.TryGetValue(note, out run)) {
				noteToRunMapping.Remove(note);
				runToNoteMapping.Remove(run);
				note.OnUnlink();
			}
		}
		public Note GetNote(TextRunBase run) {
			// An empty map returns null before any lookup, and a missing key also yields null.
			if (runToNoteMapping.Count <= 0)
				return null;
			Note result;
			runToNoteMapping.TryGetValue(run, out result);
			return result;
		}
		public TextRunBase GetRun(Note note) {
			if (noteToRunMapping.Count <= 0)
				return null;
			TextRunBase result;
			noteToRunMapping.TryGetValue(note, out result);
			return result;
		}
		public void Clear() {
			runToNoteMapping.Clear();
			noteToRunMapping.Clear();
		}
	}
	#endregion
}
