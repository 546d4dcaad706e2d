/*
 * Reads footnote properties at document level. It reuses the shared footnote-properties handler
 * table and adds a handler for nested footnote elements. The child destinations it creates get
 * bottom-of-page placement and decimal numbering as their defaults.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DocumentLevelFootNotePropertiesDestination
	public class DocumentLevelFootNotePropertiesDestination : FootNotePropertiesDestinationBase {
		static readonly ElementHandlerTable handlerTable = CreateHandlerTable();
		#region CreateHandlerTable
		static ElementHandlerTable CreateHandlerTable() {
			// Starting from the base table keeps the common footnote-property elements handled.
			// The static field runs this once, so every instance shares the resulting table.
			ElementHandlerTable handlerTable = FootNotePropertiesDestinationBase.CreateElementHandlerTable();
			handlerTable.Add("footnote", OnFootNote);
			return handlerTable;
		}
		#endregion
		public DocumentLevelFootNotePropertiesDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote) : base(importer, footNote) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected internal override Destination CreatePlacementDestination(WordProcessingMLBaseImporter importer) {
			return new FootNotePlacementDestination(importer, FootNote, NotePosition.BottomOfPage, false);
		}
		protected internal override Destination CreateNumberingFormatDestination(WordProcessingMLBaseImporter importer) {
			return new FootNoteNumberingFormatDestination(importer, FootNote, NumberingFormat.Decimal);
		}
		/// <summary>
		/// The reader is not used here; the importer alone decides which destination takes over the
		/// nested footnote element.
		/// </summary>
		static Destination OnFootNote(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return importer.CreateDocumentLevelFootNoteDestination();
		}
	}
	#endregion
}
