/*
 * Move-revision bookmark lookups go through an ordered dictionary of id to bookmark info that each
 * subclass supplies. The first time an id appears, a subclass factory can create the info and
 * store it under that id, so later elements with the same id reuse that same object.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public abstract class ContainerMoveBaseDestination : BookmarkElementDestination {
		public ContainerMoveBaseDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected abstract OrderedDictionary RevisionBookmarks { get; }
		protected override ImportBookmarkInfo GetImportBookmarkInfo(string id) {
			ImportRevisionBookmarkInfo moveRevisionBookmarkInfo = (ImportRevisionBookmarkInfo)RevisionBookmarks[id];
			// The OrderedDictionary indexer returns null for an id it does not hold, which is how
			// a first sighting is detected here.
			if (moveRevisionBookmarkInfo == null) {
				moveRevisionBookmarkInfo = CreateImportMoveRevisionBookmarkInfo();
				// A factory may return null; then nothing is stored and null is returned, so an
				// unknown id is never added.
				if (moveRevisionBookmarkInfo != null)
					RevisionBookmarks.Add(id, moveRevisionBookmarkInfo);
			}
			return moveRevisionBookmarkInfo;
		}
		protected abstract ImportRevisionBookmarkInfo CreateImportMoveRevisionBookmarkInfo();
	}
}
