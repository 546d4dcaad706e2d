/*
 * Reads the "val" attribute of a footnote numbering format element and maps it through the
 * exporter's page numbering format table onto the section's note settings.
 */
using System.Xml;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootNoteNumberingFormatDestination : FootNotePropertiesLeafElementDestination
	{
		/// <summary>
		/// Fallback passed to the table lookup, supplied by the caller so that different note kinds
		/// can have different defaults.
		/// </summary>
		private readonly NumberingFormat defaultNumberingFormat;

		public FootNoteNumberingFormatDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote, NumberingFormat defaultNumberingFormat) : base(importer, footNote)
		{
			this.defaultNumberingFormat = defaultNumberingFormat;
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			FootNote.NumberingFormat = Importer.GetWpEnumValue(reader, "val", WordProcessingMLBaseExporter.pageNumberingFormatTable, defaultNumberingFormat);
		}
	}
}
