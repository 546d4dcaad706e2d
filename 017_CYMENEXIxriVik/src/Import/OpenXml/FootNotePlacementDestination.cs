/*
 * Maps the "val" attribute through the exporter's placement table to a note position and writes it
 * to the section's note settings, with the constructor's position as the lookup fallback.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootNotePlacementDestination : FootNotePropertiesLeafElementDestination
	{
		private readonly NotePosition defaultPosition;
		/// <summary>
		/// Set by callers that also need the position recorded document-wide.
		/// </summary>
		private readonly bool isDocumentEndNotePosition;

		public FootNotePlacementDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote, NotePosition defaultPosition, bool isDocumentEndNotePosition = false) : base(importer, footNote)
		{
			this.defaultPosition = defaultPosition;
			this.isDocumentEndNotePosition = isDocumentEndNotePosition;
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			NotePosition enumValue = Importer.GetWpEnumValue(reader, "val", WordProcessingMLBaseExporter.footNotePlacementTable, defaultPosition);
			// With the flag set, the same value goes to the document model's end-note position as
			// well as to these settings.
			if (isDocumentEndNotePosition)
				Importer.DocumentModel.DocumentEndNotePosition = enumValue;
			FootNote.Position = enumValue;
		}
	}
}
