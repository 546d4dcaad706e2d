/*
 * Reads and writes the record that opens one autofilter column inside an autofilter block, and
 * lists the nested record types that may follow it. On read it picks the column by its id from the
 * builder's active autofilter and stores it, with a format index of 0, on the shared content
 * builder. It then opens a batch update on the column, and nested filter records fill the column
 * through the builder. Execute must come after ReadCore, because it ends that update and applies
 * the format index, which a nested color filter may have replaced.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginAutofilterColumnCommand : XlsbBeginCommand {
		/// <summary>
		/// Maps nested record ids to command types; id 164 maps to the end command, which closes
		/// this column's block.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(165, typeof(XlsbBeginFiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(168, typeof(XlsbColorFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(169, typeof(XlsbIconFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(170, typeof(XlsbTop10FilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(171, typeof(XlsbDynamicFilterCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(172, typeof(XlsbBeginCustomFiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(164, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public AutoFilterColumn Column {
			get;
			set;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			int columnId = reader.ReadInt32();
			AutoFilterColumn filterColumn = contentBuilder.ActiveAutoFilter.FilterColumns[columnId];
			short data = reader.ReadInt16();
			contentBuilder.FilterColumn = filterColumn;
			// Reset here so that a column without a color filter gets index 0 and not the value
			// left by an earlier column.
			contentBuilder.FilterColumnDxfIndex = 0;
			filterColumn.BeginUpdate();
			// A set bit 0 hides the button, so a flags value of 1 gives ShowFilterButton false;
			// WriteCore sets the same bit when the button is hidden.
			filterColumn.ShowFilterButton = (data & 1) == 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Column.ColumnId);
			short data = 0;
			if(!Column.ShowFilterButton)
				data |= 1;
			writer.Write(data);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			AutoFilterColumn filterColumn = contentBuilder.FilterColumn;
			filterColumn.EndUpdate();
			filterColumn.AssignFormatIndex(contentBuilder.FilterColumnDxfIndex);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			// 4-byte column id plus 2-byte flags.
			return 6;
		}
	}
}
