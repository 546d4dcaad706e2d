/*
 * Closes move-from and move-to ranges. Each end element pops the importer's shared revision
 * bookmark stack, which start elements fill. It then finds the bookmark for its id in the
 * move-from or move-to dictionary without creating one, and records the importer's current log
 * position as the end.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public abstract class ContainerMoveEndDestination : ContainerMoveBaseDestination {
		protected ContainerMoveEndDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignBookmarkPosition(ImportBookmarkInfo bookmark) {
			bookmark.End = Importer.Position.LogPosition;
		}
		protected override ImportBookmarkInfo GetImportBookmarkInfo(string id) {
			Stack<ImportRevisionBookmarkInfo> revisionBookmarks = Importer.RevisionBookmarks;
			// Stack.Pop throws on an empty stack, so an end element without a start is tolerated.
			// The pop removes the top entry whatever its id, so starts and ends are paired only by
			// nesting order.
			if (revisionBookmarks.Count > 0)
				revisionBookmarks.Pop();
			return base.GetImportBookmarkInfo(id);
		}
		protected override ImportRevisionBookmarkInfo CreateImportMoveRevisionBookmarkInfo() {
			// Returning null means an end element whose id had no start yields null, and the
			// dictionary is left as it was.
			return null;
		}
	}
	public class ContainerMoveFromEndDestination : ContainerMoveEndDestination {
		public ContainerMoveFromEndDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Uses the same dictionary as the move-from start destination, so the end finds the info
		/// that the start created.
		/// </summary>
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveFromRevisionBookmarks; } }
	}
	public class ContainerMoveToEndDestination : ContainerMoveEndDestination {
		public ContainerMoveToEndDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Shares the move-to dictionary with the move-to start destination.
		/// </summary>
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveToRevisionBookmarks; } }
	}
}
