/*
 * Reads a dynamic filter into the current autofilter column: its type, then minimum and maximum
 * values. The record is 21 bytes: a 4-byte type, a flag byte and two 8-byte doubles. Write takes
 * the command's own Type, Applied, NumValue and MaxNumValue.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbDynamicFilterCommand : XlsbCommandBase {
		public DynamicFilterType Type {
			get;
			set;
		}
		public double NumValue {
			get;
			set;
		}
		public double MaxNumValue {
			get;
			set;
		}
		public bool Applied {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			AutoFilterColumn filterColumn = contentBuilder.FilterColumn;
			filterColumn.DynamicFilterType = GetLocalFilterType(reader.ReadInt32());
			// Only bit 0 of the flag byte counts. It is kept in Applied on the command, not on the
			// column.
			Applied = (reader.ReadByte() & 1) != 0;
			filterColumn.DynamicMinValue = reader.ReadDouble();
			filterColumn.DynamicMaxValue = reader.ReadDouble();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(GetFilterTypeToExport(Type));
			writer.Write((byte)(Applied ? 1 : 0));
			writer.Write(NumValue);
			writer.Write(MaxNumValue);
		}
		protected override int GetSize() {
			return 20 + 1;
		}
		/// <summary>
		/// Record codes below 3 map unchanged, and higher codes move down by 5, so 8 becomes 3 and
		/// 13 becomes 8. GetFilterTypeToExport reverses this, turning 3 back into 8.
		/// </summary>
		DynamicFilterType GetLocalFilterType(int type) {
			if(type < 3)
				return (DynamicFilterType)type;
			else
				return (DynamicFilterType)(type - 5);
		}
		int GetFilterTypeToExport(DynamicFilterType type) {
			int res = (int)type;
			if(res < 3)
				return res;
			else
				return res + 5;
		}
	}
}
