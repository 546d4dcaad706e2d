/*
 * Annotations attached to run properties. The plain one turns its content into a run-property
 * change revision. The paragraph-mark variant does the same for the paragraph mark's run
 * properties and also records insert and delete revisions on the importer's current position.
 */
using System;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
	public class AnnotationRunProperties : AnnotationElementWithContentElementDestinationBase<AnnotationRunProperties> {
		public AnnotationRunProperties(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationRunPropertiesContent(importer, this);
		}
	}
	public class AnnotationParagraphMarkRunProperties : AnnotationRunProperties {
		public AnnotationParagraphMarkRunProperties(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new AnnotationParagraphMarkRunPropertiesContent(importer, this);
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			// This runs after the base close, when Type, Author and DateTime have been read. At
			// most one branch applies because Type equals at most one string; a Word.Formatting
			// annotation sets neither revision.
			if (IsInsertAnnotation())
				Importer.Position.ParagraphMarkRevisions.InsertRevision = new InsertRevision(PieceTable, Author, DateTime);
			if (IsDeleteAnnotation())
				Importer.Position.ParagraphMarkRevisions.DeleteRevision = new DeleteRevision(PieceTable, Author, DateTime);
		}
	}
}
