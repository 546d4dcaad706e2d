/*
 * Appends a run break as one character looked up from the type attribute, and for line breaks also
 * records the clear setting on a run.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Data.Native;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class RunBreakDestination : LeafElementDestination {
		public RunBreakDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// Without a recognised type the default U+000B is used, so a plain break becomes a
			// line break.
			char runBreakType = Importer.GetWpEnumValue<char>(reader, "type", WordProcessingMLBaseExporter.runBreaksTable, '\u000B');
			Importer.AppendText(new string(runBreakType, 1));
			if (runBreakType == '\u000B') {
				LineBreakType lineBreakType = Importer.GetWpEnumValue<LineBreakType>(reader, "clear", WordProcessingMLBaseExporter.runLineBreaksTypeTable,
					LineBreakType.None);
				// Count - 2 is taken after the append: with 5 runs it picks run 3, the second to
				// last.
				TextRunBase run = Importer.PieceTable.Runs[new RunIndex(Importer.PieceTable.Runs.Count - 2)];
				run.SetLineBreakType(lineBreakType);
			}
		}
	}
}
