/*
 * Destinations for header/footer VML drawing data: one records which relation path belongs to
 * which header/footer options, and the other sets a header/footer picture's aspect-ratio lock.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;


namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region  VmlDrawingHFRelationDestination
	public class VmlDrawingHFRelationDestination : VmlDrawingRelationDestination {
		readonly HeaderFooterOptions headerFooter;
		public VmlDrawingHFRelationDestination(SpreadsheetMLBaseImporter importer, HeaderFooterOptions headerFooter) : base(importer) {
			this.headerFooter = headerFooter;
		}
		protected override void AddRelation(string relationPath) {
			// Pairs the relation path with the header/footer options passed at construction.
			Importer.HeaderFooterVmlDrawingRelations.Add(relationPath, headerFooter);
		}
	}
	#endregion

	#region  VmlDrawingHFLockDestination
	public class VmlDrawingHFLockDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly HFPicture hfPicture;
		public VmlDrawingHFLockDestination(SpreadsheetMLBaseImporter importer, HFPicture hfPicture) : base(importer) {
			this.hfPicture = hfPicture;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing aspectratio attribute yields true, so the aspect ratio stays locked by
			// default.
			hfPicture.LockAspectRatio = Importer.GetOnOffValue(reader, "aspectratio", true);
		}
	}
	#endregion
}
