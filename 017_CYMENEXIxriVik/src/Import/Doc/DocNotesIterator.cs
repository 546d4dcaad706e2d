using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;
using CYMENEX.IxriVik.Utils;
#if !SL
#endif

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocNotesIterator
	public class DocNotesIterator {
		#region Fields
		protected const int FlagSize = 2;
		readonly Dictionary<int, DocObjectCollection> footNotes;
		readonly Dictionary<int, DocObjectCollection> endNotes;
		readonly List<int> footNotesPositions;
		readonly List<int> endNotePositions;
		readonly List<bool> footNoteFlags;
		readonly List<bool> endNoteFlags;
		#endregion
		public DocNotesIterator(FileInformationBlock fib, BinaryReader reader) {
			footNotes = new Dictionary<int, DocObjectCollection>();
			endNotes = new Dictionary<int, DocObjectCollection>();
			footNotesPositions = new List<int>();
			endNotePositions = new List<int>();
			footNoteFlags = new List<bool>();
			endNoteFlags = new List<bool>();
			ReadReferences(reader, fib);
		}

		#region Properties
		public Dictionary<int, DocObjectCollection> FootNotes { get { return footNotes; } }
		public Dictionary<int, DocObjectCollection> EndNotes { get { return endNotes; } }
		protected internal List<int> FootNotePositions { get { return footNotesPositions; } }
		protected internal List<int> EndNotePositions { get { return endNotePositions; } }
		internal List<bool> FootNoteFlags { get { return footNoteFlags; } }
		internal List<bool> EndNoteFlags { get { return endNoteFlags; } }
		internal bool ContainsFootNoteWithCustomSymbol { get; private set; }
		internal bool ContainsEndNoteWithCustomSymbol { get; private set; }
		#endregion

		void ReadReferences(BinaryReader reader, FileInformationBlock fib) {
			ReadNoteReferences(reader, fib.FootNotesReferenceOffset, fib.FootNotesReferenceSize, footNotesPositions, footNoteFlags);
			ContainsFootNoteWithCustomSymbol = FootNoteFlags.Contains(false);
			ReadNoteReferences(reader, fib.EndNotesReferenceOffset, fib.EndNotesReferenceSize, endNotePositions, endNoteFlags);
			ContainsEndNoteWithCustomSymbol = EndNoteFlags.Contains(false);
		}
		void ReadNoteReferences(BinaryReader reader, int offset, int size, List<int> positions, List<bool> flags) {
			int noteCount = (size - 4) / (4 + FlagSize);
			reader.BaseStream.Seek(offset, SeekOrigin.Begin);
			for (int i = 0; i < noteCount; i++)
				positions.Add(reader.ReadInt32());
			reader.ReadInt32();
			for (int i = 0; i < noteCount; i++) {
				bool autoNumbering = reader.ReadInt16() != 0;
				flags.Add(autoNumbering);
			}
		}
		public IDocObject GetAutoNumberedNoteObject(DocObjectInfo info, DocPropertyContainer propertyContainer) {
			int position = info.Position;
			int index = FootNotePositions.IndexOf(position);
			if (index >= 0)
				return FootNoteFlags[index] ? DocObjectFactory.Instance.CreateDocObject(DocObjectType.AutoNumberedFootnoteReference, info, propertyContainer) : null;
			else {
				index = EndNotePositions.IndexOf(position);
				if (index >= 0)
					return EndNoteFlags[index] ? DocObjectFactory.Instance.CreateDocObject(DocObjectType.AutoNumberedEndnoteReference, info, propertyContainer) : null;
				else
					return DocObjectFactory.Instance.CreateDocObject(DocObjectType.NoteNumber, info, propertyContainer);
			}
		}
		public DocObjectCollection GetFootNoteObjects(int characterPosition) {
			DocObjectCollection result;
			if (!FootNotes.TryGetValue(characterPosition, out result))
				result = new DocObjectCollection();
			return result;
		}
		public DocObjectCollection GetEndNoteObjects(int characterPosition) {
			DocObjectCollection result;
			if (!EndNotes.TryGetValue(characterPosition, out result))
				result = new DocObjectCollection();
			return result;
		}
		public IEnumerable<int> GetInnerNoteObjectsPosition(int start, int end) {
			foreach (int position in GetInnerNoteObjectsPositionCore(FootNotePositions, start, end))
				yield return position;
			foreach (int position in GetInnerNoteObjectsPositionCore(EndNotePositions, start, end))
				yield return position;
		}
		IEnumerable<int> GetInnerNoteObjectsPositionCore(List<int> collection, int start, int end) {
			return collection.Where(position => start < position && position < end);
		}
	}
	#endregion
}
