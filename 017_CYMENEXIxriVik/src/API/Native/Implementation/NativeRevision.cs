/*
 * Wraps one tracked revision for the public API. Author, date, type, accept and reject are all
 * forwarded to the revision info, and the document range is built lazily.
 */
using System;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils;
using CYMENEX.Office.DocumentModel;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class NativeRevision : Revision {
		readonly Lazy<NativeDocumentRange> range;

		public NativeRevision(NativeDocument mainDocument, IRevisionInfo revisionInfo) {
			RevisionInfo = revisionInfo;
			// The range is built on first access from the revision's normalized bounds in the main
			// document, and the same range object is returned on every later access.
			this.range = new Lazy<NativeDocumentRange>(() => new NativeDocumentRange(mainDocument, RevisionInfo.Range.NormalizedStart, RevisionInfo.Range.NormalizedEnd));
		}

		IRevisionInfo RevisionInfo { get; }

		#region Revision Members
		public string Author => RevisionInfo.Author;
		public DateTime? DateTime => RevisionInfo.DateTime;
		public RevisionType Type => (RevisionType)RevisionInfo.RevisionType;
		public DocumentRange Range => range.Value;
		public void Accept() {
			RevisionInfo.AcceptChanges();
		}
		public void Reject() {
			RevisionInfo.RejectChanges();
		}
		#endregion
	}
}
