/*
 * Reads the token stream of a BIFF2 formula into a ParsedExpression, using BIFF2 byte layouts in
 * its Visit overrides. FromBinary strips the one-byte length prefix and hands the rest to the
 * inherited Process; the Visit overrides then read each token's payload from Reader. A byte count
 * that disagrees with the stream shifts every later token. Jump-style tokens (if, choose, goto and
 * the mem tokens) queue their target positions through AddOffsetReader, and array and mem-area
 * tokens are queued in PtgsWithExtra. Three-dimensional and external-name tokens throw
 * InvalidOperationException.
 */
using System;
using System.Diagnostics;
using System.Text;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the BIFF2 reader <see cref="CYMENEX.SyvoRia.Import.Xls.BinaryRPNReaderXls"/>.</para>
	/// </summary>
	public class BinaryRPNReaderXlsBiff2 : BinaryRPNReaderXls {
		/// <summary>
		/// Kept for the whole reader lifetime; string constants are decoded with the encoding from
		/// its Options.
		/// </summary>
		private readonly XlsContentBuilder contentBuilder;
		
		/// <summary>
		/// The same context object passed to the base constructor, kept here with its BIFF2 type.
		/// </summary>
		internal XlsBiff2RPNContext RPNContext { get; }
		
		public BinaryRPNReaderXlsBiff2(XlsContentBuilder contentBuilder, XlsBiff2RPNContext context) : base(context) {
			this.contentBuilder = contentBuilder;
			RPNContext = context;
			// This visitor shares this reader and is given the builder's ActualEncoding; its
			// mem-area override reads the range list of tokens queued in PtgsWithExtra.
			ExtraReadingVisitor = new ExtraReadingXlsBiff2Visitor(this, contentBuilder.ActualEncoding);
		}
		/// <summary>
		/// The first byte is the token-stream length, so a stream holds at most 255 bytes. A zero
		/// length returns an empty expression and leaves Expression unchanged. Example: {3, a, b,
		/// c} processes three bytes starting at index 1. Expression is replaced before Process so
		/// tokens from an earlier call don't carry over.
		/// </summary>
		public override ParsedExpression FromBinary(byte[] formulaData) {
			Guard.ArgumentNotNull(formulaData, "data");
			if(formulaData.Length < 1)
				throw new ArgumentException("Data length less than 1");
			int dataLength = formulaData[0];
			if(dataLength == 0)
				return new ParsedExpression();
			Expression = new ParsedExpression();
			Process(formulaData, 1, dataLength);
			return Expression;
		}
		/// <summary>
		/// Defined names and conditional formats use the name factory; every other formula uses the
		/// common factory.
		/// </summary>
		protected override IParsedThingFactory GetParsedThingFactory() {
			return Context.WorkbookContext.DefinedNameProcessing || Context.WorkbookContext.ConditionalFormatProcessing ? ParsedThingFactories.Biff2NameFactory : ParsedThingFactories.Biff2CommonFactory;
		}
		/// <summary>
		/// Skips the one-byte payload and marks the expression as containing a volatile function.
		/// </summary>
		public override void Visit(ParsedThingAttrSemi thing) {
			Reader.ReadByte();
			thing.AddProperty(FormulaProperties.HasVolatileFunction);
		}
		/// <summary>
		/// This attribute token and the two after it carry one byte each, which is skipped.
		/// </summary>
		public override void Visit(ParsedThingAttrSum thing) {
			Reader.ReadByte();
		}
		public override void Visit(ParsedThingAttrBaxcel thing) {
			Reader.ReadByte();
		}
		public override void Visit(ParsedThingAttrBaxcelVolatile thing) {
			Reader.ReadByte();
		}
		/// <summary>
		/// The offset byte counts from the position just after it: reading 10 with Reader then at
		/// 25 gives a target of 35. The target is handled later by the queued offset reader, not
		/// here.
		/// </summary>
		public override void Visit(ParsedThingAttrIf thing) {
			BinaryDataReaderBase xlReader = Reader;
			long offsetPosition = xlReader.ReadByte() + xlReader.Position;
			Debug.Assert((offsetPosition <= xlReader.StreamLength));
			AttrIfOffsetPositionReader offsetReader = new AttrIfOffsetPositionReader(thing, offsetPosition);
			AddOffsetReader(offsetReader);
		}
		/// <summary>
		/// Layout: a count byte, then count + 1 offset bytes, the first of which is skipped; every
		/// offset counts from the position right after the count byte. Example: count 2, that
		/// position 40, offsets 4 and 9 give targets 44 and 49.
		/// </summary>
		public override void Visit(ParsedThingAttrChoose thing) {
			int offsetsCount = Reader.ReadByte();
			long firstOffsetPosition = Reader.Position;
			Reader.ReadByte();
			for(int i = 0; i < offsetsCount; i++) {
				long offsetPosition = Reader.ReadByte() + firstOffsetPosition;
				AttrChooseOffsetPositionReader offsetReader = new AttrChooseOffsetPositionReader(thing, offsetPosition);
				AddOffsetReader(offsetReader);
			}
		}
		/// <summary>
		/// Same layout as the if attribute: one offset byte counted from the position after it,
		/// queued as a goto target.
		/// </summary>
		void ReadAttrGoto(ParsedThingAttrGoto thing) {
			BinaryDataReaderBase xlReader = Reader;
			long offsetPosition = xlReader.ReadByte() + xlReader.Position;
			Debug.Assert((offsetPosition <= xlReader.StreamLength));
			AttrGotoOffsetPositionReader offsetReader = new AttrGotoOffsetPositionReader(thing, offsetPosition);
			AddOffsetReader(offsetReader);
		}
		public override void Visit(ParsedThingAttrGoto thing) {
			ReadAttrGoto(thing);
		}
		/// <summary>
		/// Layout: a 16-bit word, then a column byte. The word's low 14 bits are the row (0 to
		/// 16383); bit 14 set makes the column relative, bit 15 set the row. Example: 0xC005 with
		/// column byte 3 gives row 5, column 3, both relative.
		/// </summary>
		protected override void ReadRefBase(ParsedThingRef thing) {
			int data = Reader.ReadUInt16();
			int row = data & 0x3FFF;
			PositionType columnPositionType = Convert.ToBoolean(data & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			PositionType rowPositionType = Convert.ToBoolean(data & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			int column = Reader.ReadByte();
			thing.Position = new CYMENEX.SyvoRia.Model.CellPosition(column, row, columnPositionType, rowPositionType);
		}
		/// <summary>
		/// Consumes the three bytes of an error reference; nothing is stored.
		/// </summary>
		public override void Visit(ParsedThingRefErr thing) {
			Reader.ReadUInt16();
			Reader.ReadByte();
		}
		/// <summary>
		/// Same three-byte layout as ReadRefBase, but it yields a CellOffset. Bit 14 sets
		/// rowOffsetType and bit 15 sets columnOffsetType. The word and columnOffsetType go to
		/// RawToInt. The byte is read as signed when rowOffsetType is Backward (0xFE gives -2),
		/// otherwise as 0 to 255.
		/// </summary>
		protected override void ReadRefRel(ParsedThingRefRel thing) {
			BinaryDataReaderBase xlReader = Reader;
			int data = xlReader.ReadUInt16();
			int columnByte = xlReader.ReadByte();
			CellOffsetType rowOffsetType = Convert.ToBoolean(data & 0x4000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			CellOffsetType columnOffsetType = Convert.ToBoolean(data & 0x8000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			int raw = RawToInt(data, columnOffsetType);
			int offset = rowOffsetType == CellOffsetType.Backward ? (sbyte)columnByte : columnByte;
			thing.Location = new CellOffset(offset, raw, rowOffsetType, columnOffsetType);
		}
		/// <summary>
		/// 3-D reference tokens are rejected by this reader.
		/// </summary>
		public override void Visit(ParsedThingRef3d thing) {
			throw new InvalidOperationException();
		}
		public override void Visit(ParsedThingRef3dRel thing) {
			throw new InvalidOperationException();
		}
		public override void Visit(ParsedThingErr3d thing) {
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Layout: two 16-bit words, one for each corner, then two bytes. Each word keeps its low
		/// 14 bits, and bits 14 and 15 choose relative or absolute. The first byte goes into
		/// TopLeft and the second into BottomRight.
		/// </summary>
		protected override void ReadAreaBase(ParsedThingArea thing) {
			BinaryDataReaderBase xlReader = Reader;
			int data = xlReader.ReadUInt16();
			int leftColumn = data & 0x3FFF;
			PositionType leftPositionType = Convert.ToBoolean(data & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			PositionType topPositionType = Convert.ToBoolean(data & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			data = xlReader.ReadUInt16();
			int rightColumn = data & 0x3FFF;
			PositionType rightPositionType = Convert.ToBoolean(data & 0x4000) ? PositionType.Relative : PositionType.Absolute;
			PositionType bottomPositionType = Convert.ToBoolean(data & 0x8000) ? PositionType.Relative : PositionType.Absolute;
			int topRow = xlReader.ReadByte();
			thing.TopLeft = new CYMENEX.SyvoRia.Model.CellPosition(topRow, leftColumn, leftPositionType, topPositionType);
			topRow = xlReader.ReadByte();
			thing.BottomRight = new CYMENEX.SyvoRia.Model.CellPosition(topRow, rightColumn, rightPositionType, bottomPositionType);
		}
		/// <summary>
		/// Skips the six bytes of an error area; nothing is stored.
		/// </summary>
		public override void Visit(ParsedThingAreaErr thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadBytes(6);
		}
		/// <summary>
		/// Both words are read first, then one byte for each corner. Each corner is decoded as in
		/// ReadRefRel, and its byte is signed when that corner's bit 14 is set.
		/// </summary>
		protected override void ReadAreaRel(ParsedThingAreaN thing) {
			BinaryDataReaderBase xlReader = Reader;
			int firstData = xlReader.ReadUInt16();
			int lastData = xlReader.ReadUInt16();
			int firstRow = xlReader.ReadByte();
			CellOffsetType rowFirstOffsetType = Convert.ToBoolean(firstData & 0x4000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			CellOffsetType columnFirstOffsetType = Convert.ToBoolean(firstData & 0x8000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			int rawFirst = RawToInt(firstData, columnFirstOffsetType);
			int offsetFirst = rowFirstOffsetType == CellOffsetType.Backward ? (sbyte)firstRow : firstRow;
			thing.First = new CellOffset(offsetFirst, rawFirst, rowFirstOffsetType, columnFirstOffsetType);
			firstRow = xlReader.ReadByte();
			rowFirstOffsetType = Convert.ToBoolean(lastData & 0x4000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			columnFirstOffsetType = Convert.ToBoolean(lastData & 0x8000) ? CellOffsetType.Backward : CellOffsetType.Forward;
			rawFirst = RawToInt(lastData, columnFirstOffsetType);
			offsetFirst = rowFirstOffsetType == CellOffsetType.Backward ? (sbyte)firstRow : firstRow;
			thing.Last = new CellOffset(offsetFirst, rawFirst, rowFirstOffsetType, columnFirstOffsetType);
		}
		/// <summary>
		/// 3-D area tokens are rejected here as well.
		/// </summary>
		public override void Visit(ParsedThingArea3d thing) {
			throw new InvalidOperationException();
		}
		public override void Visit(ParsedThingArea3dRel thing) {
			throw new InvalidOperationException();
		}
		public override void Visit(ParsedThingAreaErr3d thing) {
			throw new InvalidOperationException();
		}
		/// <summary>
		/// The 16-bit value indexes the context's defined names; the five bytes after it are
		/// skipped.
		/// </summary>
		public override void Visit(ParsedThingName thing) {
			BinaryDataReaderBase xlReader = Reader;
			int name = xlReader.ReadUInt16();
			thing.DefinedName = Context.GetDefinedName(name);
			xlReader.ReadBytes(5);
		}
		/// <summary>
		/// External-name tokens are rejected by this reader.
		/// </summary>
		public override void Visit(ParsedThingNameX thing) {
			throw new InvalidOperationException();
		}
		/// <summary>
		/// A length byte, then that many bytes decoded with the options' encoding, so a constant
		/// holds at most 255 bytes.
		/// </summary>
		public override void Visit(ParsedThingStringValue thing) {
			int length = Reader.ReadByte();
			byte[] byteText = Reader.ReadBytes(length);
			thing.Value = contentBuilder.Options.ActualEncoding.GetString(byteText, 0, length);
		}
		/// <summary>
		/// The six-byte payload is skipped, and the token is queued in PtgsWithExtra so that its
		/// extra data is read after the token stream.
		/// </summary>
		public override void Visit(ParsedThingArray thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadBytes(6);
			PtgsWithExtra.Add(thing);
		}
		/// <summary>
		/// One offset byte, counted from the position after it. A target past StreamLength trips
		/// the debug assertion. The queued offset reader handles the target later.
		/// </summary>
		protected override void RegisterMemThing(ParsedThingMemBase thing) {
			BinaryDataReaderBase xlReader = Reader;
			long offsetPosition = xlReader.ReadByte() + xlReader.Position;
			Debug.Assert((offsetPosition <= xlReader.StreamLength));
			MemThingOffsetPositionReader offsetReader = new MemThingOffsetPositionReader(thing, offsetPosition);
			AddOffsetReader(offsetReader);
		}
		/// <summary>
		/// Three bytes are skipped before the offset byte. The token is also queued in
		/// PtgsWithExtra, where ExtraReadingXlsBiff2Visitor reads its range list.
		/// </summary>
		public override void Visit(ParsedThingMemArea thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadBytes(3);
			RegisterMemThing(thing);
			PtgsWithExtra.Add(thing);
		}
		/// <summary>
		/// Layout: an error-code byte, two skipped bytes, then the offset byte.
		/// </summary>
		public override void Visit(ParsedThingMemErr thing) {
			BinaryDataReaderBase xlReader = Reader;
			thing.ErrorValue = xlReader.ReadByte();
			xlReader.ReadBytes(2);
			RegisterMemThing(thing);
		}
		public override void Visit(ParsedThingMemNoMem thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadBytes(3);
			RegisterMemThing(thing);
		}
		/// <summary>
		/// Only a one-byte function code is read; no parameter count is read.
		/// </summary>
		public override void Visit(ParsedThingFunc thing) {
			thing.FuncCode = Reader.ReadByte();
		}
		/// <summary>
		/// The count byte comes before the function-code byte.
		/// </summary>
		public override void Visit(ParsedThingFuncVar thing) {
			thing.ParamCount = Reader.ReadByte();
			thing.FuncCode = Reader.ReadByte();
		}
		/// <summary>
		/// Same layout as the variable-argument token; XlsBiff2FormulaPtgVisitor replaces this
		/// token with a ParsedThingFuncVar.
		/// </summary>
		public override void Visit(ParsedThingFuncCE thing) {
			thing.ParamCount = Reader.ReadByte();
			thing.FuncCode = Reader.ReadByte();
		}
		/// <summary>
		/// Layout: a 16-bit row, then a column byte, stored as CellPosition(column, row).
		/// </summary>
		public override void Visit(ParsedThingExp thing) {
			BinaryDataReaderBase xlReader = Reader;
			int row = xlReader.ReadUInt16();
			int column = xlReader.ReadByte();
			thing.Position = new CYMENEX.SyvoRia.Model.CellPosition(column, row);
		}
		/// <summary>
		/// Same row-then-column layout as the Exp token.
		/// </summary>
		public override void Visit(ParsedThingDataTable thing) {
			BinaryDataReaderBase xlReader = Reader;
			int row = xlReader.ReadUInt16();
			int column = xlReader.ReadByte();
			thing.Position = new CYMENEX.SyvoRia.Model.CellPosition(column, row);
		}
		/// <summary>
		/// Seven bytes in all: four are skipped, then the 16-bit sheet index is read, then one byte
		/// is skipped.
		/// </summary>
		public override void Visit(ParsedThingSheet thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadUInt32();
			thing.SheetIndex = xlReader.ReadUInt16();
			xlReader.ReadByte();
		}
		/// <summary>
		/// Consumes the three-byte payload without storing anything.
		/// </summary>
		public override void Visit(ParsedThingEndSheet thing) {
			BinaryDataReaderBase xlReader = Reader;
			xlReader.ReadBytes(3);
		}
	}
}
