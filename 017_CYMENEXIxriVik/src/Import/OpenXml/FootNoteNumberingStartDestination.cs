/*
 * When the element opens, reads its "val" attribute as an integer and stores it as the note
 * settings' starting number.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootNoteNumberingStartDestination : FootNotePropertiesLeafElementDestination
	{
		public FootNoteNumberingStartDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote) : base(importer, footNote)
		{
		}
		public override void ProcessElementOpen(XmlReader reader)
		{
			// 1 is the fallback passed to the integer read.
			FootNote.StartingNumber = Importer.GetWpSTIntegerValue(reader, "val", 1);
		}
	}
}
