/*
 * Builds the importer's revision author list from the group's characters: each ';' ends a name,
 * adds the buffered text to RevisionAuthors and clears the buffer.
 */
using System.Text;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class DestinationRevisionAuthorTable : DestinationBase {
		readonly StringBuilder author = new StringBuilder();
		public DestinationRevisionAuthorTable(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected override void ProcessCharCore(char ch) {
			// Text after the last ';' is never added.
			if (ch == ';') {
				Importer.RevisionAuthors.Add(author.ToString());
				author.Clear();
			}
			else
				author.Append(ch);
		}
		protected override DestinationBase CreateClone() {
			return new DestinationRevisionAuthorTable(Importer);
		}
	}
}
