/*
 * Reads and writes the record that opens one table column definition. Its factory accepts nested
 * calculated-column formula, totals-row formula and XML column property records, plus the
 * end-of-column record. Initialize makes the column info the builder's active column and appends
 * it to the builder's column list, so the nested commands attach their data to it. The record
 * holds six 32-bit integers followed by six nullable wide strings, and reading and writing keep
 * that same order.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbListColumnCommand
	public class XlsbListColumnCommand : XlsbBeginCommand {
		#region Properties
		public XlsbTableColumnInfo ColumnInfo { get; set; }
		/// <summary>
		/// CaptionName and TotalString wrap plain string properties of ColumnInfo, so a new wrapper
		/// is built on each get and only the string is kept on set.
		/// </summary>
		public XLNullableWideString CaptionName { get { return new XLNullableWideString(ColumnInfo.CaptionName); } set { ColumnInfo.CaptionName = value.Value; } }
		public XLNullableWideString TotalString { get { return new XLNullableWideString(ColumnInfo.TotalString); } set { ColumnInfo.TotalString = value.Value; } }
		#endregion
		public XlsbListColumnCommand() {
			ColumnInfo = new XlsbTableColumnInfo();
		}
		public XlsbListColumnCommand(XlsbTableColumnInfo columnInfo){
			this.ColumnInfo = columnInfo;
		}
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtListCCFmla, typeof(XlsbTableCalculatedColumnFormulaCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtListTrFmla, typeof(XlsbTableTotalRowFormulaCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtBeginListXmlCPr, typeof(XlsbBeginListXMLCPrCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtEndListCol, typeof(XlsbEndCommand)));
			return factory;
		}
		#region Overrides of AbstractXlsbCommand
		public override IXlsbCommand GetInstance() {
			// Initialize stores this object in the builder's list, so each record needs its own
			// info; reusing one would overwrite columns already collected.
			ColumnInfo = new XlsbTableColumnInfo();
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ColumnInfo.IdField = reader.ReadInt32();
			// Unknown function codes become None.
			ColumnInfo.TotalsRowFunctionType = XlTableContext.TotalRowFunctionCodeToType(reader.ReadInt32());
			ColumnInfo.HeaderRowFormatIndex = reader.ReadInt32();
			ColumnInfo.InsertRowFormatIndex = reader.ReadInt32();
			ColumnInfo.TotalRowFormatIndex = reader.ReadInt32();
			ColumnInfo.QsifId = reader.ReadInt32();
			ColumnInfo.Name = XLNullableWideString.FromStream(reader);
			CaptionName = XLNullableWideString.FromStream(reader);
			TotalString = XLNullableWideString.FromStream(reader);
			ColumnInfo.StyleHeader = XLNullableWideString.FromStream(reader);
			ColumnInfo.StyleData = XLNullableWideString.FromStream(reader);
			ColumnInfo.StyleAgg = XLNullableWideString.FromStream(reader);
		}
		/// <summary>
		/// The column must become active here, before nested formula or XML records try to reach it
		/// through ActiveTableColumn.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.ActiveTableColumn = ColumnInfo;
			contentBuilder.TableColumns.Add(ColumnInfo);			
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(ColumnInfo.IdField);
			writer.Write(XlTableContext.TotalRowFunctionTypeToCode(ColumnInfo.TotalsRowFunctionType));
			// Negative format indexes are written as -1 by WriteDifferentialFormatIndex.
			XlTableContext.WriteDifferentialFormatIndex(ColumnInfo.HeaderRowFormatIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(ColumnInfo.InsertRowFormatIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(ColumnInfo.TotalRowFormatIndex, writer);
			writer.Write(ColumnInfo.QsifId);
			ColumnInfo.Name.Write(writer);
			CaptionName.Write(writer);
			TotalString.Write(writer);
			ColumnInfo.StyleHeader.Write(writer);
			ColumnInfo.StyleData.Write(writer);
			ColumnInfo.StyleAgg.Write(writer);
		}
		protected override int GetSize() {
			// 24 bytes cover the six 4-byte integers; the six strings add their own sizes.
			return 24 + ColumnInfo.Name.Size + CaptionName.Size + TotalString.Size + ColumnInfo.StyleHeader.Size + ColumnInfo.StyleData.Size + ColumnInfo.StyleAgg.Size;
		}
		#endregion
	}
	#endregion
}
