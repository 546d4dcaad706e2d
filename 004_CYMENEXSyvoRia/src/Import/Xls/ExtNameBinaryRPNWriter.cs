/*
 * Encodes a ParsedExpression back into the byte layout that ExtNameBinaryRPNReader decodes.
 * GetBinary writes each token's one-byte type code, taken from ExtNameParsedThingFactory, then
 * calls Visit so the matching overload appends the payload through the writer field, which is only
 * assigned during GetBinary. 3D tokens map their stored sheet-definition index back to a first and
 * last sheet index through the contexts.
 */
using System.IO;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class ExtNameBinaryRPNWriter : ParsedThingVisitor {
		BinaryWriter writer;
		readonly IXlsRPNContext context;
		public ExtNameBinaryRPNWriter(IXlsRPNContext context) {
			this.context = context;
		}
		public byte[] GetBinary(ParsedExpression expression) {
			using(MemoryStream stream = new MemoryStream())
			using(writer = new BinaryWriter(stream)) {
				for(int n = 0; n < expression.Count; n++) {
					IParsedThing thing = expression[n];
					int code = ExtNameParsedThingFactory.Instance.GetTypeCodeByType(thing.GetType());
					writer.Write((byte)code);
					thing.Visit(this);
				}
				return stream.ToArray();
			}
		}
		public override void Visit(ParsedThingError thing) {
			writer.Write((byte)ErrorConverter.ValueToErrorCode(thing.Value));
		}
		public override void Visit(ParsedThingRef3dRel thing) {
			WriteSheetScope(thing.SheetDefinitionIndex);
			CellOffset offset = thing.Location;
			ushort rw = (ushort)offset.Row;
			// The column is cut to 14 bits so the flag bits stay free; a relative column of -1
			// becomes 0x3FFF, which the reader sign-extends back to -1.
			ushort col = (ushort)((ushort)offset.Column & 0x3fff);
			if(offset.ColumnType == CellOffsetType.Offset)
				col |= 0x4000;
			if(offset.RowType == CellOffsetType.Offset)
				col |= 0x8000;
			writer.Write(rw);
			writer.Write(col);
		}
		public override void Visit(ParsedThingArea3dRel thing) {
			WriteSheetScope(thing.SheetDefinitionIndex);
			CellOffset first = thing.First;
			CellOffset last = thing.Last;
			writer.Write((ushort)first.Row);
			writer.Write((ushort)last.Row);
			ushort col = (ushort)((ushort)first.Column & 0x3fff);
			if(first.ColumnType == CellOffsetType.Offset)
				col |= 0x4000;
			if(first.RowType == CellOffsetType.Offset)
				col |= 0x8000;
			writer.Write(col);
			col = (ushort)((ushort)last.Column & 0x3fff);
			if(last.ColumnType == CellOffsetType.Offset)
				col |= 0x4000;
			if(last.RowType == CellOffsetType.Offset)
				col |= 0x8000;
			writer.Write(col);
		}
		public override void Visit(ParsedThingErr3d thing) {
			WriteSheetScope(thing.SheetDefinitionIndex);
			// Zero fill matches the four bytes the reader skips for this token.
			writer.Write((int)0);
		}
		public override void Visit(ParsedThingAreaErr3d thing) {
			WriteSheetScope(thing.SheetDefinitionIndex);
			writer.Write((int)0);
			writer.Write((int)0);
		}
		/// <summary>
		/// Looks up the registered definition, converts it to a sheet scope and writes both ends as
		/// 16-bit values, the reverse of the reader's lookup.
		/// </summary>
		void WriteSheetScope(int sheetDefinitionIndex) {
			SheetDefinition definition = context.WorkbookContext.GetSheetDefinition(sheetDefinitionIndex);
			SheetScope sheetScope = context.GetSheetScope(definition);
			writer.Write((short)sheetScope.FirstSheetIndex);
			writer.Write((short)sheetScope.LastSheetIndex);
		}
	}
}
