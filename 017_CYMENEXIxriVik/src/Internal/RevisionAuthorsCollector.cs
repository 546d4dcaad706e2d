/*
 * Gathers the distinct author names of tracked revisions in a document. It reads property-change
 * revisions from character and paragraph styles, then walks every piece table from
 * GetPieceTables(true) with a RevisionIterator. All names are merged into one HashSet, so
 * duplicates collapse. The per-source methods are lazy iterators, so the work happens only as
 * UnionWith consumes them.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class RevisionAuthorsCollector {
		/// <summary>
		/// Wraps a piece table so its RevisionIterator can be used in foreach. Each enumeration
		/// creates a fresh iterator.
		/// </summary>
		class PieceTableRevisionCollection : IEnumerable<IRevisionInfo> {
			public PieceTableRevisionCollection(PieceTable pieceTable) {
				this.PieceTable = pieceTable;
			}
			PieceTable PieceTable { get; }
			public IEnumerator<IRevisionInfo> GetEnumerator() {
				return new RevisionIterator(PieceTable);
			}
			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		}

		public HashSet<string> ObtainAllAuthors(DocumentModel documentModel) {
			// Uses the default string comparer, so names that differ only in case stay separate,
			// and a null author is kept as one entry.
			HashSet<string> result = new HashSet<string>();
			result.UnionWith(ObtainAllAuthors(documentModel.CharacterStyles));
			result.UnionWith(ObtainAllAuthors(documentModel.ParagraphStyles));
			foreach (PieceTable pieceTable in documentModel.GetPieceTables(true))
				result.UnionWith(ObtainAllAuthors(pieceTable));
			return result;
		}

		IEnumerable<string> ObtainAllAuthors(CharacterStyleCollection styleCollection) {
			foreach(CharacterStyle style in styleCollection) {
				// Styles with no revisions object, or with no property change, add nothing.
				CharacterStylePropertiesChangeRevision revision = style.InnerRevisions?.PropertiesChangeRevision;
				if(revision != null)
					yield return revision.Author;
			}
		}

		IEnumerable<string> ObtainAllAuthors(ParagraphStyleCollection styleCollection) {
			foreach(ParagraphStyle style in styleCollection) {
				// Same rule as for character styles: only a present property-change revision
				// yields its author.
				ParagraphStylePropertiesChangeRevision revision = style.InnerRevisions?.PropertiesChangeRevision;
				if(revision != null)
					yield return revision.Author;
			}
		}

		IEnumerable<string> ObtainAllAuthors(PieceTable pieceTable) {
			PieceTableRevisionCollection collection = new PieceTableRevisionCollection(pieceTable);
			foreach (IRevisionInfo revisionInfo in collection)
				yield return revisionInfo.Author;
		}
	}
}
