/*
 * Holds one conditional-formatting value object and moves it between the XLSB binary record and
 * the model. The object has a threshold type, a number, greater-or-equal flags and optional
 * formula bytes. FromStream reads the fixed fields first and reads a formula only when FormulaSize
 * is non-zero. FromStream14 takes the formula from a preceding FRTHeader and then reads the fixed
 * fields. FromModelCFValueObject stores a lone numeric constant as Value and anything else as
 * formula bytes, and Write or WriteCFVO14 emit the two layouts. Each of the three factories leaves
 * FormulaBytes non-null.
 */
using System;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbCFValueObject : ICFValueObject {
		public ConditionalFormattingValueObjectType ObjectType { get; set; }
		public double Value { get; set; }
		public bool UseGTE { get; set; }
		public bool GTE { get; set; }
		public int FormulaSize { get; set; }
		public byte[] FormulaBytes { get; set; }
		public static XlsbCFValueObject FromStream(XlReader reader) {
			XlsbCFValueObject valueObject = new XlsbCFValueObject();
			valueObject.Read(reader);
			return valueObject;
		}
		public static XlsbCFValueObject FromStream14(XlReader reader) {
			XlsbCFValueObject valueObject = new XlsbCFValueObject();
			// Here the header comes before the fixed fields. Its first formula is flattened with
			// GetCommonFormat, and FormulaSize is then read from the stream by ReadCore rather
			// than derived from these bytes.
			FRTHeader header = FRTHeader.FromStream(reader);
			if(header.FormulasExist)
				valueObject.FormulaBytes = header.Formulas.Elements[0].Formula.GetCommonFormat();
			else
				valueObject.FormulaBytes = EmptyArray<byte>.Instance;
			valueObject.ReadCore(reader);
			return valueObject;
		}
		public static XlsbCFValueObject FromModelCFValueObject(ConditionalFormattingValueObject value, XlsbRPNContext context) {
			XlsbCFValueObject result = new XlsbCFValueObject();
			result.ObjectType = value.ValueType;
			switch(value.ValueType) {
				case ConditionalFormattingValueObjectType.Formula:
					SetFormula(result, value, context);
					break;
				case ConditionalFormattingValueObjectType.Number:
				case ConditionalFormattingValueObjectType.Percent:
				case ConditionalFormattingValueObjectType.Percentile:
					SetValueOrFormula(result, value, context);
					break;
			}
			// Both flags are set together, and only when the model asks for greater-or-equal;
			// otherwise both stay false.
			if(value.IsGreaterOrEqual) {
				result.UseGTE = true;
				result.GTE = true;
			}
			// Other value types, and numeric constants, leave no formula. The empty array with
			// size 0 keeps Write, GetSize and WriteCFVO14 working.
			if(result.FormulaBytes == null) {
				result.FormulaBytes = EmptyArray<byte>.Instance;
				result.FormulaSize = 0;
			}
			return result;
		}
		static void SetValueOrFormula(XlsbCFValueObject result, ConditionalFormattingValueObject value, XlsbRPNContext context) {
			ParsedExpression expression = value.ValueExpression;
			// For example, an expression holding only the numeric token 50 is stored as Value = 50
			// with no formula. An expression such as 50+1 has more tokens and goes through
			// SetFormula.
			if(expression.Count == 1) {
				ParsedThingNumeric thingNumeric = expression[0] as ParsedThingNumeric;
				if(thingNumeric != null) {
					result.Value = thingNumeric.Value;
					return;
				}
			}
			SetFormula(result, value, context);
		}
		static void SetFormula(XlsbCFValueObject result, ConditionalFormattingValueObject value, XlsbRPNContext context) {
			result.SetFormula(value.ValueExpression, context);
		}
		#region Read
		void Read(XlReader reader) {
			this.ReadCore(reader);
			// A zero size means no formula bytes follow the fixed fields.
			if(this.FormulaSize != 0)
				this.FormulaBytes = XlsbFormulaUtils.ReadFormula(reader);
			else
				this.FormulaBytes = EmptyArray<byte>.Instance;
		}
		void ReadCore(XlReader reader) {
			// The fields come in this order: an int32 type code, a double, two int32 flags where
			// only 1 counts as true, then an int32 formula size. WriteCore emits the same order.
			this.ObjectType = XlsbCFHelper.CFValueObjectCodeToType(reader.ReadInt32());
			this.Value = reader.ReadDouble();
			this.UseGTE = reader.ReadInt32() == 1;
			this.GTE = reader.ReadInt32() == 1;
			this.FormulaSize = reader.ReadInt32();
		}
		#endregion
		#region Write
		public void Write(BinaryWriter writer) {
			WriteCore(writer);
			writer.Write(FormulaBytes);
		}
		void WriteCore(BinaryWriter writer) {
			writer.Write(XlsbCFHelper.CFValueObjectTypeToCode(ObjectType));
			writer.Write(Value);
			writer.Write(UseGTE ? 1 : 0);
			writer.Write(GTE ? 1 : 0);
			writer.Write(FormulaSize);
		}
		public void WriteCFVO14(BinaryWriter writer) {
			FRTHeader header = new FRTHeader();
			// FormulaBytes is split as a 4-byte ptg size, the ptg bytes, a 4-byte ancillary size
			// and the ancillary bytes. For example, a size of 3 puts the ptg bytes at offsets 4–6,
			// the ancillary size at offset 7 and the ancillary data from offset 11. FormulaSize is
			// reset to the ptg size before WriteCore writes it.
			if(FormulaBytes.Length != 0) {
				header.FormulasExist = true;
				header.Formulas = new FRTFormulas();
				header.Formulas.Elements.Add(new FRTFormula());
				int size = BitConverter.ToInt32(FormulaBytes, 0);
				FormulaSize = size;
				header.Formulas.Elements[0].Formula.PtgSectionSize = size;
				header.Formulas.Elements[0].Formula.PtgSection = new byte[size];
				Array.Copy(FormulaBytes, 4, header.Formulas.Elements[0].Formula.PtgSection, 0, size);
				int ancillarySize = BitConverter.ToInt32(FormulaBytes, size + 4);
				header.Formulas.Elements[0].Formula.AncillaryDataSize = ancillarySize;
				header.Formulas.Elements[0].Formula.AncillaryData = new byte[ancillarySize];
				Array.Copy(FormulaBytes, size + 8, header.Formulas.Elements[0].Formula.AncillaryData, 0, ancillarySize);
			}
			// The header is written before the fixed fields, the reverse of Write, and the formula
			// bytes are not repeated after them.
			header.Write(writer);
			WriteCore(writer);
		}
		#endregion
		public int GetSize() {
			// This is the byte count of Write's output: 4 for the type code, 8 for the double, 4
			// for each flag and 4 for FormulaSize, plus the formula bytes.
			return 4 + 8 + 4 + 4 + 4 + FormulaBytes.Length;
		}
		public ParsedExpression GetFormula(IContentBuilder contentBuilder) {
			ParsedExpression expression = new ParsedExpression();
			XlsbRPNContext context = (contentBuilder as XlsbContentBuilder).RPNContext;
			// The formula is decoded relative to cell (0,0). That cell is popped in finally, so
			// the context's cell stack stays balanced even if decoding throws. With no formula,
			// the empty expression is converted instead.
			if(FormulaSize > 0) {
				context.WorkbookContext.PushCurrentCell(0, 0);
				try {
					expression = context.BinaryToExpression(FormulaBytes);
				} finally {
					context.WorkbookContext.PopCurrentCell();
				}
			}
			return XlsParsedThingConverter.ToModelExpression(expression, context);
		}
		public void SetFormula(ParsedExpression parsedExpression, XlsRPNContext context) {
			this.FormulaBytes = XlsParsedThingConverter.ToXlsExpression(parsedExpression, context).ResultFormulaBytes;
			// FormulaSize is read from the first 4 bytes of the result, which is the ptg section
			// length, not the total length of FormulaBytes.
			this.FormulaSize = BitConverter.ToInt32(this.FormulaBytes, 0);
		}
	}
}
