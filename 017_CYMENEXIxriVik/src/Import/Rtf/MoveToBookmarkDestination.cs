/*
 * Concrete move-to bookmark destinations, mirroring the move-from pair but keyed in the importer's
 * MoveToRevisionBookmarks and creating ImportMoveToRevisionBookmarkInfo entries. Because start and
 * end share that collection, the end group updates the entry made by the start group of the same
 * name. A name seen first in an end group still gets a new entry. CreateEmptyClone yields a new
 * instance of the same kind for the same importer.
 */
using System.Collections.Specialized;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region MoveToBookmarkStartDestination
	public class MoveToBookmarkStartDestination : MoveBookmarkStartDestination {
		#region Constructors
		public MoveToBookmarkStartDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		#endregion
		#region RevisionBookmarks
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveToRevisionBookmarks; } }
		#endregion
		protected override ImportRevisionBookmarkInfo CreateRevisionBookmark() {
			return new ImportMoveToRevisionBookmarkInfo();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new MoveToBookmarkStartDestination(Importer);
		}
	}
	#endregion
	#region MoveToBookmarkEndDestination
	public class MoveToBookmarkEndDestination : MoveBookmarkEndDestination {
		#region Constructors
		public MoveToBookmarkEndDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		#endregion
		#region RevisionBookmarks
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveToRevisionBookmarks; } }
		#endregion
		protected override ImportRevisionBookmarkInfo CreateRevisionBookmark() {
			return new ImportMoveToRevisionBookmarkInfo();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new MoveToBookmarkEndDestination(Importer);
		}
	}
	#endregion
}
