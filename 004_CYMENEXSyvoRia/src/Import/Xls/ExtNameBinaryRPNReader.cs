/*
 * Decodes the token bytes of an external-name formula into a ParsedExpression. FromBinary wraps
 * the array in a read-only stream and loops until the stream is exhausted. In each pass
 * ExtNameParsedThingFactory reads a type code and creates a token, and the token's Visit call
 * dispatches back here so the matching overload reads that token's payload. The reader field is
 * the state shared between the loop and the overloads; it is only assigned inside FromBinary, so
 * the Visit methods rely on being reached from there. Each 3D token's pair of sheet indexes is
 * resolved through the context and registered with the workbook context, and the token keeps only
 * the returned index.
 */
using System;
using System.IO;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class ExtNameBinaryRPNReader : ParsedThingVisitor {
		BinaryReader reader;
		readonly IXlsRPNContext context;
		public ExtNameBinaryRPNReader(IXlsRPNContext context) {
			this.context = context;
		}
		protected BinaryReader Reader { get { return reader; } }
		public ParsedExpression FromBinary(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			ParsedExpression result = new ParsedExpression();
			using(MemoryStream stream = new MemoryStream(data, false))
			using(reader = new BinaryReader(stream)) {
				// An empty array yields an empty expression. Every token must consume its whole
				// payload, or the next type code is read from the wrong offset.
				while(stream.Position < stream.Length) {
					IParsedThing thing = ExtNameParsedThingFactory.Instance.CreateParsedThing(reader);
					thing.Visit(this);
					result.Add(thing);
				}
			}
			return result;
		}
		public override void Visit(ParsedThingError thing) {
			byte errorValue = reader.ReadByte();
			thing.Value = ErrorConverter.ErrorCodeToValue(errorValue);
		}
		public override void Visit(ParsedThingRef3dRel thing) {
			int ixals = reader.ReadInt16();
			int ixalsLast = reader.ReadInt16();
			ushort rw = reader.ReadUInt16();
			ushort col = reader.ReadUInt16();
			// Bit 0x4000 of the column word marks a relative column and bit 0x8000 a relative row;
			// the low 14 bits hold the column itself.
			CellOffsetType columnType = Convert.ToBoolean(col & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			CellOffsetType rowType = Convert.ToBoolean(col & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			int rawCol = RawToInt(col, columnType);
			// A relative row uses all 16 bits as a signed value, so 0xFFFF becomes -1; an absolute
			// row stays in the range 0 to 65535.
			int rawRw = rowType == CellOffsetType.Offset ? (short)rw : rw;
			thing.Location = new CellOffset(rawCol, rawRw, columnType, rowType);
			SheetDefinition definition = context.GetSheetDefinition(ixals, ixalsLast);
			thing.SheetDefinitionIndex = context.WorkbookContext.RegisterSheetDefinition(definition);
		}
		public override void Visit(ParsedThingArea3dRel thing) {
			int ixals = reader.ReadInt16();
			int ixalsLast = reader.ReadInt16();
			ushort rwFirst = reader.ReadUInt16();
			ushort rwLast = reader.ReadUInt16();
			ushort col1 = reader.ReadUInt16();
			CellOffsetType colType1 = Convert.ToBoolean(col1 & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			CellOffsetType rowType1 = Convert.ToBoolean(col1 & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			int colFirst = RawToInt(col1, colType1);
			int rowFirst = rowType1 == CellOffsetType.Offset ? (short)rwFirst : rwFirst;
			thing.First = new CellOffset(colFirst, rowFirst, colType1, rowType1);
			ushort col2 = reader.ReadUInt16();
			CellOffsetType colType2 = Convert.ToBoolean(col2 & 0x4000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			CellOffsetType rowType2 = Convert.ToBoolean(col2 & 0x8000) ? CellOffsetType.Offset : CellOffsetType.Absolute;
			int colLast = RawToInt(col2, colType2);
			int rowLast = rowType2 == CellOffsetType.Offset ? (short)rwLast : rwLast;
			thing.Last = new CellOffset(colLast, rowLast, colType2, rowType2);
			SheetDefinition definition = context.GetSheetDefinition(ixals, ixalsLast);
			thing.SheetDefinitionIndex = context.WorkbookContext.RegisterSheetDefinition(definition);
		}
		public override void Visit(ParsedThingErr3d thing) {
			int ixals = reader.ReadInt16();
			int ixalsLast = reader.ReadInt16();
			// These four bytes hold nothing that is kept, but they must be read so the stream
			// stays aligned for the next token.
			int unused = reader.ReadInt32();
			SheetDefinition definition = context.GetSheetDefinition(ixals, ixalsLast);
			thing.SheetDefinitionIndex = context.WorkbookContext.RegisterSheetDefinition(definition);
		}
		public override void Visit(ParsedThingAreaErr3d thing) {
			int ixals = reader.ReadInt16();
			int ixalsLast = reader.ReadInt16();
			int unused1 = reader.ReadInt32();
			int unused2 = reader.ReadInt32();
			SheetDefinition definition = context.GetSheetDefinition(ixals, ixalsLast);
			thing.SheetDefinitionIndex = context.WorkbookContext.RegisterSheetDefinition(definition);
		}
		/// <summary>
		/// Keeps the low 14 bits. For a relative value bit 0x2000 is the sign, so 0x3FFF is
		/// extended with 0xC000 to 0xFFFF and returned as -1; absolute values come back unsigned,
		/// from 0 to 16383.
		/// </summary>
		int RawToInt(int value, CellOffsetType locationType) {
			value &= 0x3fff;
			if(locationType == CellOffsetType.Offset) {
				bool isSigned = (value & 0x2000) != 0;
				if(isSigned)
					return (short)(value | 0xc000);
			}
			return value;
		}
	}
}
