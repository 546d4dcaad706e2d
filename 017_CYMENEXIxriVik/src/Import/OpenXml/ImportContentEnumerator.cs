/*
 * Turns the importer's step-by-step content reading into a single-pass IEnumerator<T>. The first
 * MoveNext opens the XML reader and begins the main document and its content. Each MoveNext then
 * asks the importer for the next item through the supplied callback, and a default(T) item ends
 * the import. Dispose ends the import if enumeration stopped early, disposes the reader, and
 * disposes the stream unless leaveOpen was set.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ImportContentEnumerator<T>
	internal class ImportContentEnumerator<T> : IEnumerator<T> {
		readonly OpenXmlStreamTextImporter importer;
		readonly Func<T> getCurrentItem;
		readonly Stream stream;
		readonly bool leaveOpen;
		/// <summary>
		/// Stays null until the first MoveNext, so creating the enumerator does no reading.
		/// </summary>
		XmlReader reader;
		int destinationCount;
		/// <summary>
		/// Set by whichever of MoveNext or Dispose ends the import first, so EndImportContent and
		/// EndImportMainDocument run at most once.
		/// </summary>
		bool finished;
		T currentItem;
		public ImportContentEnumerator(OpenXmlStreamTextImporter importer, Func<T> getCurrentItem, Stream stream, bool leaveOpen) {
			Guard.ArgumentNotNull(importer, "importer");
			Guard.ArgumentNotNull(getCurrentItem, "getCurrentItem");
			Guard.ArgumentNotNull(stream, "stream");
			this.importer = importer;
			this.getCurrentItem = getCurrentItem;
			this.stream = stream;
			this.leaveOpen = leaveOpen;
		}
		public T Current { get { return currentItem; } }
		object IEnumerator.Current { get { return Current; } }
		public void Dispose() {
			try {
				if (reader != null) {
					try {
						// Reached when the caller stops before MoveNext returned false; the import
						// is still closed before the reader goes away.
						if (!finished) {
							finished = true;
							importer.EndImportContent(reader, destinationCount);
							importer.EndImportMainDocument();
						}
					}
					finally {
						((IDisposable)reader).Dispose();
						reader = null;
					}
				}
			}
			finally {
				// In the outer finally, so the stream is still disposed when ending the import or
				// disposing the reader throws.
				if (!leaveOpen)
					stream.Dispose();
			}
		}
		public bool MoveNext() {
			if (reader == null) {
				reader = importer.BeginImport(stream);
				importer.BeginImportMainDocument();
				// The count returned here is kept and handed back to EndImportContent when the
				// import ends.
				destinationCount = importer.BeginImportContent(reader, importer.DoCreateMainDocumentDestination());
			}
			currentItem = importer.MoveNextImportContent<T>(reader, getCurrentItem);
			// default(T) is the end marker, so an item equal to it can never be yielded; for
			// string, a null item ends enumeration.
			bool result = object.Equals(currentItem, default(T));
			if (result) {
				finished = true;
				importer.EndImportContent(reader, destinationCount);
				importer.EndImportMainDocument();
			}
			return !result;
		}
		public void Reset() {
			throw new NotSupportedException();
		}
	}
	#endregion
}
