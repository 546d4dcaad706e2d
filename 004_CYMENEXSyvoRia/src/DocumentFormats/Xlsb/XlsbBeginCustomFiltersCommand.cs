/*
 * Opens a custom-filter block inside the current autofilter column and sets whether its criteria
 * are joined with AND. Nested 174 records add the single criteria, and 173 ends the block.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginCustomFiltersCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(174, typeof(XlsbCustomFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(173, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool AndRelation {
			get;
			set;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only bit 0 of the 4-byte field counts, so both 1 and 3 give AND and 2 gives OR.
			contentBuilder.FilterColumn.CustomFilters.CriterionAnd = (reader.ReadInt32() & 0x1) != 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// Writes the command's own AndRelation as 1 or 0, not the column's flag.
			writer.Write(AndRelation ? 1 : 0);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
