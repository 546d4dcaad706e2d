/*
 * Exposes tracked revisions across all piece tables of a document, or within one sub-document or
 * range, as new revision wrappers yielded lazily by iterators. The bulk accept and reject methods
 * run inside one document model update bracket. They accept or reject each revision as enumeration
 * reaches it, rather than collecting the revisions first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class NativeRevisionCollection : RevisionCollection {
		readonly NativeDocument document;
		public NativeRevisionCollection(NativeDocument document) {
			this.document = document;
		}

		NativeDocument Document => this.document;
		DocumentModel DocumentModel => this.document.DocumentModel;

		#region RevisionCollection Members
		public void AcceptAll() {
			DoTransactedAction(() => {
				foreach (Revision revision in this)
					revision.Accept();
			});
		}
		public void RejectAll() {
			DoTransactedAction(() => {
				foreach (Revision revision in this)
					revision.Reject();
			});
		}
		/// <summary>
		/// The predicate is invoked once for each revision reached; when there are no revisions it
		/// is never called.
		/// </summary>
		public void AcceptAll(Predicate<Revision> predicate) {
			DoTransactedAction(() => {
				using (var iterator = GetEnumerator()) {
					while (iterator.MoveNext()) {
						var revision = iterator.Current;
						if (predicate.Invoke(revision))
							revision.Accept();
					}
				}
			});
		}
		public void RejectAll(Predicate<Revision> predicate) {
			DoTransactedAction(() => {
				using (var iterator = GetEnumerator()) {
					while (iterator.MoveNext()) {
						var revision = iterator.Current;
						if (predicate.Invoke(revision))
							revision.Reject();
					}
				}
			});
		}
		/// <summary>
		/// The sub-document is cast to NativeSubDocument to reach its piece table, so any other
		/// implementation raises an InvalidCastException.
		/// </summary>
		public void AcceptAll(SubDocument subDocument) {
			DoTransactedAction(() => {
				foreach (Revision revision in EnumerateRevisions(((NativeSubDocument)subDocument).PieceTable))
					revision.Accept();
			});
		}
		public void RejectAll(SubDocument subDocument) {
			DoTransactedAction(() => {
				foreach (Revision revision in EnumerateRevisions(((NativeSubDocument)subDocument).PieceTable))
					revision.Reject();
			});
		}
		public void AcceptAll(SubDocument subDocument, Predicate<Revision> predicate) {
			DoTransactedAction(() => {
				foreach (Revision revision in EnumerateRevisions(((NativeSubDocument)subDocument).PieceTable))
					if (predicate.Invoke(revision))
						revision.Accept();
			});
		}
		public void RejectAll(SubDocument subDocument, Predicate<Revision> predicate) {
			DoTransactedAction(() => {
				foreach (Revision revision in EnumerateRevisions(((NativeSubDocument)subDocument).PieceTable))
					if (predicate.Invoke(revision))
						revision.Reject();
			});
		}
		public IEnumerable<Revision> Get(DocumentRange documentRange) {
			// The iterator starts at the range start and yields a revision only if it lies wholly
			// inside the range. The loop stops at the first revision that starts after the range
			// end. For a range from 10 to 20, a revision from 12 to 18 is yielded, one from 15 to
			// 25 is skipped, and one starting at 21 ends the search.
			RevisionIterator iterator = new RevisionIterator(((NativeDocumentRange)documentRange).PieceTable, documentRange.Start.LogPosition);
			while (iterator.MoveNext()) {
				RunInfo runInfo = iterator.Current.Range;
				if (runInfo.Start.LogPosition > documentRange.End.LogPosition)
					yield break;
				if (runInfo.Start.LogPosition >= documentRange.Start.LogPosition && runInfo.End.LogPosition <= documentRange.End.LogPosition)
					yield return new NativeRevision(this.Document, iterator.Current);
			}
		}
		public IEnumerable<Revision> Get(SubDocument subDocument) {
			return EnumerateRevisions(((NativeSubDocument)subDocument).PieceTable);
		}
		/// <summary>
		/// Nothing is read until enumeration begins, and each pass creates new wrapper objects, so
		/// wrappers from different passes are distinct instances.
		/// </summary>
		public IEnumerator<Revision> GetEnumerator() {
			foreach (PieceTable table in DocumentModel.GetPieceTables(true))
				foreach (Revision revision in EnumerateRevisions(table))
					yield return revision;
		}
		#endregion
		/// <summary>
		/// The update bracket is closed in a finally block, so an exception from an accept or
		/// reject still ends it.
		/// </summary>
		void DoTransactedAction(Action action) {
			DocumentModel.BeginUpdate();
			try {
				action.Invoke();
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		IEnumerable<Revision> EnumerateRevisions(PieceTable pieceTable) {
			RevisionIterator iterator = new RevisionIterator(pieceTable);
			while (iterator.MoveNext())
				yield return new NativeRevision(this.Document, iterator.Current);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
