/*
 * When the element opens, maps its "val" attribute through the exporter's restart-type table and
 * stores the result as the note settings' numbering restart type.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootNoteNumberingRestartTypeDestination : FootNotePropertiesLeafElementDestination
	{
		public FootNoteNumberingRestartTypeDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote) : base(importer, footNote)
		{
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			// Continuous is the fixed fallback passed to the lookup.
			FootNote.NumberingRestartType = Importer.GetWpEnumValue(reader, "val", WordProcessingMLBaseExporter.noteNumberingRestartTypeTable, NoteNumberingRestartType.Continuous);
		}
	}
}
