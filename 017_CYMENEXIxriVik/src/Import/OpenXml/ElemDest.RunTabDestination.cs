/*
 * Inserts one character for a tab element: a tab where the document model allows tab symbols,
 * otherwise a single space.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RunTabDestination
	public class RunTabDestination : LeafElementDestination {
		public RunTabDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			char symbol;
			if (Importer.DocumentModel.DocumentCapabilities.TabSymbolAllowed)
				symbol = '\t';
			else
				symbol = ' ';
			Importer.AppendText(new string(symbol, 1));
		}
	}
	#endregion
}
