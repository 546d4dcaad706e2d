/*
 * Annotation on a table row's properties that records row insertion or deletion, not formatting.
 * Both revision holders come from the caller. On close, the annotation type decides which holder
 * receives new revision info built from this annotation's author and date.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Import.WordML {
	public class AnnotationTableRowProperties : AnnotationElementWithContentElementDestinationBase<AnnotationTableRowProperties> {
		public AnnotationTableRowProperties(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableRowInsertRevisionInfo> tableRowInsertRevisionHolderDestination, IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo> tableRowDeleteRevisionHolderDestination) : base(importer) {
			TableRowInsertRevisionHolderDestination = tableRowInsertRevisionHolderDestination;
			TableRowDeleteRevisionHolderDestination = tableRowDeleteRevisionHolderDestination;
		}
		public IRevisionHolderDestination<ImportTableRowInsertRevisionInfo> TableRowInsertRevisionHolderDestination { get; private set; }
		public IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo> TableRowDeleteRevisionHolderDestination { get; private set; }
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			base.ProcessElementClose(reader);
			// This runs after the base close; Word.Formatting or any other type sets neither
			// holder.
			if (IsInsertAnnotation())
				TableRowInsertRevisionHolderDestination.RevisionInfo = new ImportTableRowInsertRevisionInfo(PieceTable, Author, DateTime);
			if (IsDeleteAnnotation())
				TableRowDeleteRevisionHolderDestination.RevisionInfo = new ImportTableRowDeleteRevisionInfo(PieceTable, Author, DateTime);
		}
		/// <summary>
		/// Content goes to an EmptyDestination, so this class builds no row format-change revision
		/// from it.
		/// </summary>
		protected override Destination CreateContentDestination(WordProcessingMLBaseImporter importer) {
			return new EmptyDestination(importer);
		}
	}
}
