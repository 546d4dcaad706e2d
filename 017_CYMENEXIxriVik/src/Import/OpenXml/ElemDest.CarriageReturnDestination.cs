/*
 * Turns a carriage-return element into a space, a new paragraph or a line-break character, chosen
 * by the importer's LineBreakSubstitute option.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using Field = CYMENEX.IxriVik.Model.FieldInfo;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CarriageReturnDestination
	public class CarriageReturnDestination : LeafElementDestination {
		public CarriageReturnDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			switch(Importer.InnerOptions.LineBreakSubstitute) {
				case LineBreakSubstitute.Space:
					Importer.AppendText(new string(' ', 1));
					break;
				case LineBreakSubstitute.Paragraph:
					Importer.AppendParagraph();
					break;
				// Any other option value inserts a single vertical-tab character (U+000B) as the
				// line break.
				default:
					Importer.AppendText(new string('\u000B', 1));
					break;
			}
		}
	}
	#endregion
}
