/*
 * Holds API hyperlink wrappers for one sub-document and lets callers find, create, remove and
 * query them. Creation and removal go through the piece table and the hyperlink source, not
 * through list methods. Create therefore reads the list's Count before and after the piece table
 * call to locate the new entry.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeHyperlinkCollection
	public class NativeHyperlinkCollection : List<NativeHyperlink>, HyperlinkCollection {
		readonly NativeSubDocument document;
		public NativeHyperlinkCollection(NativeSubDocument document) {
			Guard.ArgumentNotNull(document, "document");
			this.document = document;
		}
		PieceTable PieceTable { get { return document.PieceTable; } }
		/// <summary>
		/// A linear scan that returns the first wrapper whose source has the given field index, or
		/// null when none matches.
		/// </summary>
		protected internal NativeHyperlink Find(int fieldIndex) {
			for (int i = 0; i < Count; i++) {
				if (this[i].HyperlinkSource.FieldIndex == fieldIndex)
					return this[i];
			}
			return null;
		}
		protected internal NativeHyperlink Find(HyperlinkSource hyperlinkSource) {
			for (int i = 0; i < Count; i++) {
				if (this[i].HyperlinkSource.Equals(hyperlinkSource))
					return this[i];
			}
			return null;
		}
		#region ISimpleCollection<Hyperlink> Members
		Hyperlink ISimpleCollection<Hyperlink>.this[int index] {
			get {
				return this[index];
			}
		}
		#endregion
		#region IEnumerable<Hyperlink> Members
		IEnumerator<Hyperlink> IEnumerable<Hyperlink>.GetEnumerator() {
			return new EnumeratorAdapter<Hyperlink, NativeHyperlink>(GetEnumerator());
		}
		#endregion
		#region ICreateHyperlinkCollection Members
		public Hyperlink Create(DocumentPosition start, int length) {
			if (document != null) {
				document.CheckValid();
				Guard.ArgumentNotNull(start, "start");
				Guard.ArgumentNonNegative(length, "length");
				document.CheckDocumentPosition(start);
				// If the count grew, the new hyperlink is taken to be the item at the old count.
				// With 3 items before and 4 after, it returns the item at index 3; if nothing was
				// added, it returns null.
				int countBeforeAdd = Count;
				PieceTable.CreateHyperlink(start.LogPosition, length, new HyperlinkInfo());
				if (Count > countBeforeAdd)
					return this[countBeforeAdd];
			}
			return null;
		}
		public Hyperlink Create(DocumentRange range) {
			return Create(range.Start, range.Length);
		}
		#endregion
		#region HyperlinkCollection Members
		void HyperlinkCollection.Remove(Hyperlink hyperlink) {
			if (document != null) {
				document.CheckValid();
				// Removal deletes the source in the model. The argument is cast to
				// NativeHyperlink, so any other Hyperlink implementation raises an
				// InvalidCastException.
				Guard.ArgumentNotNull(hyperlink, "hyperlink");
				((NativeHyperlink)hyperlink).HyperlinkSource.Delete();
			}
		}
		public ReadOnlyHyperlinkCollection Get(DocumentRange range) {
			document.CheckValid();
			document.CheckDocumentRange(range);
			NativeDocumentRange normalizedRange = (NativeDocumentRange)range;
			RunIndex rangeStart = normalizedRange.NormalizedStart.Position.RunIndex;
			RunIndex rangeEnd = normalizedRange.NormalizedEnd.Position.RunIndex;
			NativeHyperlinkCollection result = new NativeHyperlinkCollection(document);
			int count = PieceTable.HyperlinkInfos.Count;
			for (int i = 0; i < count; i++) {
				NativeHyperlink hyperlink = this[i];
				// Keeps hyperlinks whose range starts and ends inside the given range, each
				// wrapped again as a new object over the same source.
				if (hyperlink.Range.Start >= range.Start && hyperlink.Range.End <= range.End)
					result.Add(new NativeHyperlink(document, hyperlink.HyperlinkSource));
			}
			return result;
		}
		#endregion
	}
	#endregion
}
