/*
 * Concrete move-from bookmark destinations. The start and end variants both use the importer's
 * MoveFromRevisionBookmarks, so an end group finds the entry that its start group created under
 * the same name. Either variant creates an ImportMoveFromRevisionBookmarkInfo when the name is
 * new. CreateEmptyClone returns a new destination of the same kind bound to the same importer.
 */
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region MoveFromBookmarkStartDestination
	public class MoveFromBookmarkStartDestination : MoveBookmarkStartDestination {
		#region Constructors
		public MoveFromBookmarkStartDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		#endregion
		#region RevisionBookmarks
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveFromRevisionBookmarks; } }
		#endregion
		protected override ImportRevisionBookmarkInfo CreateRevisionBookmark() {
			return new ImportMoveFromRevisionBookmarkInfo();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new MoveFromBookmarkStartDestination(Importer);
		}
	}
	#endregion
	#region MoveFromBookmarkEndDestination
	public class MoveFromBookmarkEndDestination : MoveBookmarkEndDestination {
		#region Constructors
		public MoveFromBookmarkEndDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		#endregion
		#region RevisionBookmarks
		/// <summary>
		/// This must be the start destination's collection; otherwise the end could not find the
		/// entry the start made.
		/// </summary>
		protected override System.Collections.Specialized.OrderedDictionary RevisionBookmarks { get { return Importer.MoveFromRevisionBookmarks; } }
		#endregion
		protected override ImportRevisionBookmarkInfo CreateRevisionBookmark() {
			return new ImportMoveFromRevisionBookmarkInfo();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new MoveFromBookmarkEndDestination(Importer);
		}
	}
	#endregion
}
