/*
 * Reads and writes the binary records for formulas that cover a cell range (array and shared
 * formulas) and for a formula's string result. XlsCommandRangeBase handles the range header shared
 * by both formula records. Each formula subclass then reads its own flags and passes the remaining
 * bytes to the content builder's RPN context to parse the formula. ApplySheetContent hands the
 * parsed record to the formula builder, if one is present. For writing, SetParsedExpression must
 * supply the formula bytes first.
 */
using System;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls {
	public abstract class XlsCommandRangeBase : XlsCommandBase {
		#region Fields
		CellRangeInfo range = new CellRangeInfo();
		#endregion
		#region Properties
		/// <summary>
		/// A null assignment is replaced with a new empty range, so Range never returns null.
		/// </summary>
		public CellRangeInfo Range { get { return range; } set { if (value == null) value = new CellRangeInfo() ; range = value; } }
		#endregion
		/// <summary>
		/// Layout is two 16-bit rows then two 8-bit columns, six bytes in all; the second row and
		/// second byte column become the range's last cell, matching what WriteCore emits.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			int firstRow, rowsCount, firstColumn, columnsCount;
			firstRow = reader.ReadUInt16();
			rowsCount = reader.ReadUInt16();
			firstColumn = reader.ReadByte();
			columnsCount = reader.ReadByte();
			range = new CellRangeInfo(new CellPosition(firstColumn, firstRow), new CellPosition(columnsCount, rowsCount));
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((ushort)range.First.Row);
			writer.Write((ushort)range.Last.Row);
			writer.Write((byte)range.First.Column);
			writer.Write((byte)range.Last.Column);
		}
	}
	public class XlsCommandArrayFormula : XlsCommandRangeBase, IXlsArrayFormulaData, IXlsRangeFormulaData {
		/// <summary>
		/// Six range bytes, two flag bytes and four chain-info bytes.
		/// </summary>
		const int fixedPartSize = 12;
		#region Fields
		ParsedExpression parsedExpression = new ParsedExpression();
		/// <summary>
		/// Only SetParsedExpression assigns this, and GetSize and WriteCore read it, so set it
		/// before writing.
		/// </summary>
		byte[] formulaBytes;
		#endregion
		#region Properties
		public bool AlwaysCalc { get; set; }
		public ParsedExpression ParsedExpression { get { return parsedExpression; } }
		public int NextCellOnChainRow { get; set; }
		public int NextCellOnChainColumn { get; set; }
		public bool IsStartOfChain { get; set; }
		public bool IsEndOfChain { get; set; }
		public bool IsArrayFormulaNext { get; set; }
		#endregion
		public void SetParsedExpression(ParsedExpression parsedExpression, byte[] formulaBytes) {
			this.parsedExpression = parsedExpression;
			this.formulaBytes = formulaBytes;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			base.ReadCore(reader, contentBuilder);
			ushort value = reader.ReadUInt16();
			AlwaysCalc = (value & 0x0001) != 0;
			uint chInfo = reader.ReadUInt32();
			// A zero top byte means no chain data, and the chain properties keep their previous
			// values. Each flag is stored inverted, so a cleared bit means true.
			if (chInfo >> 24 != 0) {
				NextCellOnChainRow = (int)chInfo & 0xffff;
				NextCellOnChainColumn = ((int)(chInfo >> 16)) & 0xff;
				IsStartOfChain = (chInfo >> 24 & 0x01) == 0;
				IsEndOfChain = (chInfo >> 25 & 0x01) == 0;
				IsArrayFormulaNext = (chInfo >> 26 & 0x01) == 0;
			}
			// Size is the whole record length, so the formula occupies whatever follows the 12
			// fixed bytes.
			int rawFormulaParsingFormulaSize = this.Size - fixedPartSize;
			parsedExpression = contentBuilder.RPNContext.ReadFormula(reader, rawFormulaParsingFormulaSize);
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			if (contentBuilder.FormulaBuilder != null) contentBuilder.FormulaBuilder.Build((IXlsArrayFormulaData)this);
		}
		protected override void WriteCore(BinaryWriter writer) {
			base.WriteCore(writer);
			ushort grbit = 0;
			if (AlwaysCalc) grbit |= 0x0001;
			writer.Write(grbit);
			uint chInfo = 0;
			// Example: column 3, row 5, only IsStartOfChain true: 0xff clears bit 0 to 0xfe,
			// shifted becomes 0xfe03, then 0xfe030005. Reading this back gives top byte 0xfe with
			// bit 24 clear, so IsStartOfChain is true.
			if (NextCellOnChainColumn != -1 && NextCellOnChainRow != -1) {
				chInfo = 0xff;  
				if (IsStartOfChain) chInfo &= ~(uint)0x1;
				if (IsEndOfChain) chInfo &= ~(uint)0x2;
				if (IsArrayFormulaNext) chInfo &= ~(uint)0x4;
				chInfo = chInfo << 8;
				chInfo |= (uint)NextCellOnChainColumn;
				chInfo = chInfo << 16;
				chInfo |= (uint)NextCellOnChainRow;
			}
			writer.Write(chInfo);
			writer.Write(formulaBytes);
		}
		protected override Int16 GetSize() {
			return (short)(fixedPartSize + formulaBytes.Length);
		}
		public override IXlsCommand GetInstance() {
			return new XlsCommandArrayFormula();
		}
	}
	public class XlsCommandSharedFormula : XlsCommandRangeBase, IXlsSharedFormulaData, IXlsRangeFormulaData {
		/// <summary>
		/// Six range bytes, one skipped byte and the use-count byte.
		/// </summary>
		const int fixedPartSize = 8;
		#region Fields
		ParsedExpression parsedExpression = new ParsedExpression();
		int useCount;
		byte[] formulaBytes;
		#endregion
		#region Properties
		public int UseCount {
			get { return useCount; }
			set {
				// The value must fit the single byte it is written to, 0 to 255.
				ValueChecker.CheckValue(value, 0x00, 0xff ,"UseCount");
				useCount = value;
			}
		}
		public ParsedExpression ParsedExpression { get { return parsedExpression; } }
		#endregion
		public void SetParsedExpression(ParsedExpression parsedExpression, byte[] formulaBytes) {
			this.parsedExpression = parsedExpression;
			this.formulaBytes = formulaBytes;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			base.ReadCore(reader, contentBuilder);
			// This byte is read and discarded; WriteCore writes zero in its place.
			reader.ReadByte();
			UseCount = reader.ReadByte();
			int rawFormulaParsingFormulaSize = this.Size - fixedPartSize;
			parsedExpression = contentBuilder.RPNContext.ReadFormula(reader, rawFormulaParsingFormulaSize);
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			if (contentBuilder.FormulaBuilder != null) contentBuilder.FormulaBuilder.Build((IXlsSharedFormulaData)this);
		}
		protected override void WriteCore(BinaryWriter writer) {
			base.WriteCore(writer);
			writer.Write((byte)0);
			writer.Write((byte)UseCount);
			writer.Write(formulaBytes);
		}
		protected override Int16 GetSize() {
			return (short)(fixedPartSize + formulaBytes.Length);
		}
		public override IXlsCommand GetInstance() {
			return new XlsCommandSharedFormula();
		}
	}
	public class XlsCommandString : XlsCommandDataCollectorBase {
		#region Fields
		readonly XLUnicodeString value = new XLUnicodeString();
		#endregion
		protected override void ReadData(XlReader reader, XlsContentBuilder contentBuilder) {
			value.ReadData(reader);
			// The string may arrive in pieces, so the builder receives it only once value reports
			// it complete.
			if (value.Complete && contentBuilder.FormulaBuilder != null) {
				contentBuilder.FormulaBuilder.Build(value.Value);
			}
		}
		protected override bool GetCompleted() {
			return value.Complete;
		}
		public override IXlsCommand GetInstance() {
			return new XlsCommandString();
		}
	}
}
