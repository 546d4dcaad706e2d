/*
 * Reads and writes one custom filter criterion: a comparison type byte, an operator byte, an
 * 8-byte value slot and, for string comparisons only, a trailing wide string. Execute builds a
 * CustomFilter from the read fields and adds it to the builder's current autofilter column.
 * GetInstance returns a fresh object, so values from one criterion record never carry over into
 * the next.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbCustomFilterCommand : XlsbCommandBase {
		public ComparisonType CompType { get; set; }
		public FilterComparisonOperator Operator { get; set; }
		public VariantValue Value { get; set; }
		public XLWideString Criteria {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return new XlsbCustomFilterCommand();
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			CompType = (ComparisonType)reader.ReadByte();
			Operator = (FilterComparisonOperator)reader.ReadByte();
			// The 8-byte slot is consumed in every case: read as a double, tested as a 64-bit
			// integer for nonzero, or skipped.
			switch(CompType) {
				case ComparisonType.Xnum:
					Value = (VariantValue)reader.ReadDouble();
					break;
				case ComparisonType.BooleanOrError:
					Value = (VariantValue)(reader.ReadInt64() != 0);
					break;
				default:
					reader.Seek(8, SeekOrigin.Current);
					break;
			}
			// The string criterion sits after the 8-byte slot, so the slot has to be consumed
			// first.
			if(CompType == ComparisonType.String)
				Criteria = XLWideString.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			CustomFilter customFilter = new CustomFilter();
			customFilter.FilterOperator = Operator;
			customFilter.NumericValue = Value;
			// Text comes from the string criterion when there is one. Otherwise the numeric or
			// boolean value is formatted, so a boolean true becomes "True".
			if(Criteria != null)
				customFilter.Value = Criteria.Value;
			else
				customFilter.Value = Value.IsNumeric ? Value.NumericValue.ToString() : Value.BooleanValue.ToString();
			contentBuilder.FilterColumn.CustomFilters.Add(customFilter);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			// The type is recomputed from the data rather than taken from an earlier read. Set
			// Criteria gives String, whose slot is eight zero bytes followed by the string.
			// Otherwise a numeric Value gives Xnum, a boolean gives BooleanOrError, and anything
			// else gives Undefined with eight zero bytes.
			CompType = GetComparisonType();
			writer.Write((byte)CompType);
			writer.Write((byte)Operator);
			switch(CompType) {
				case ComparisonType.Xnum:
					writer.Write(Value.NumericValue);
					break;
				case ComparisonType.BooleanOrError:
					writer.Write((long)(Value.BooleanValue ? 1 : 0));
					break;
				default:
					writer.Write((long)0);
					break;
			}
			if(CompType == ComparisonType.String)
				Criteria.Write(writer);
		}
		ComparisonType GetComparisonType() {
			if(Criteria != null)
				return ComparisonType.String;
			else
				switch(Value.Type) {
					case VariantValueType.Numeric:
						return ComparisonType.Xnum;
					case VariantValueType.Boolean:
						return ComparisonType.BooleanOrError;
					default:
						return ComparisonType.Undefined;
				}
		}

		protected override int GetSize() {
			// Type byte, operator byte and 8-byte slot make 10 bytes, plus the string size when
			// Criteria is set.
			int res = 1 + 1 + 8;
			if(Criteria != null)
				res += Criteria.Size;
			return res;
		}
	}
}
