/*
 * Reads and writes one sort condition, and Execute adds it to the builder's current sort state.
 * The record holds a flag byte (bit 0 descending, bits 1 to 4 the sort-on kind) and a reserved
 * byte. These are followed by the range, an 8-byte slot whose layout depends on the sort-on kind,
 * and a nullable custom list string. The factory registers only the end record 533.
 */
using System;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbSortCondCommand : XlsbBeginCommand {
		/// <summary>
		/// Backing store for CustomList. Its Read, Write and Size give the string's wire form.
		/// </summary>
		readonly XLNullableWideString customList = new XLNullableWideString();

		public bool DescendingOrder {
			get; set;
		}
		public XlFilterFormatType SortOn {
			get; set;
		}
		public UncheckedRfx Range {
			get; set;
		}
		public string CustomList {
			get { return customList.Value; }
			set { customList.Value = value; }
		}
		public XlsbIcon Icon { get; set; } = new XlsbIcon();
		public int FormatIndex { get; set; } = -1;

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(533, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			// The same instance is reused, so FormatIndex is reset. Otherwise a value-based
			// condition would keep the format index of an earlier color or font condition.
			FormatIndex = -1;
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte data = reader.ReadByte();
			DescendingOrder = (data & 0x1) > 0;
			// Example: flags 0x05 give DescendingOrder true and a sort-on value of (0x05 >> 1) &
			// 0xF = 2.
			SortOn = (XlFilterFormatType)(byte)((data >> 1) & 0xF);
			// Skips the reserved byte, which WriteCore writes as zero.
			reader.Seek(0x1, SeekOrigin.Current);
			Range = UncheckedRfx.FromStream(reader);
			ReadConditionDataValue(reader);
			customList.Read(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			SortState sortState = contentBuilder.CurrentSortState;
			CellRange cellRange = Range.ToCellRange(sortState.Sheet);
			SortCondition sortCondition = new SortCondition(sortState.Sheet, cellRange);
			// EndUpdate sits in finally so the update is closed even if a setter throws. The
			// condition is added to the sort state only after that.
			sortCondition.BeginUpdate();
			try {
				sortCondition.Descending = DescendingOrder;
				sortCondition.CustomList = CustomList;
				// The direct cast relies on SortBy and XlFilterFormatType sharing numeric values.
				sortCondition.SortBy = (SortBy)SortOn;
				if(SortOn == XlFilterFormatType.CellIcon) {
					sortCondition.IconSet = Icon.SetType;
					sortCondition.IconId = Icon.Id;
				}
				// -1 means no format. A read index looks up the style sheet's differential format
				// table.
				if(FormatIndex > -1)
					sortCondition.DifferentialFormatIndex = contentBuilder.StyleSheet.DifferentialFormatTable[FormatIndex];
			}
			finally {
				sortCondition.EndUpdate();
			}
			sortState.SortConditions.AddCore(sortCondition);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte data = 0;
			if(DescendingOrder)
				data |= 0x1;
			data |= (byte)((byte)SortOn << 1);
			writer.Write(data);
			writer.Write((byte)0);
			Range.Write(writer);
			WriteConditionDataValue(writer);
			customList.Write(writer);
		}
		protected override int GetSize() {
			// 16 bytes of range, the 8-byte slot, the flag and reserved bytes, plus the custom
			// list.
			return 16 + 8 + 2 + customList.Size;
		}
		/// <summary>
		/// Writes the same slot layout ReadConditionDataValue reads, padding with zeros so the slot
		/// is always 8 bytes. Icon sorts get the set code and id, font or color sorts get the
		/// format index and four zero bytes, and every other kind gets eight zero bytes.
		/// </summary>
		void WriteConditionDataValue(BinaryWriter writer) {
			if(SortOn == XlFilterFormatType.CellIcon) {
				writer.Write(XlsbIcon.ParseLocalToExport(Icon.SetType));
				writer.Write(Icon.Id);
			}
			else if(SortOn == XlFilterFormatType.CellFont || SortOn == XlFilterFormatType.CellColor) {
				writer.Write(FormatIndex);
				writer.Write(0);
			}
			else
				writer.Write(new byte[8]);
		}
		void ReadConditionDataValue(XlReader reader) {
			if(SortOn == XlFilterFormatType.CellIcon) {
				Icon.SetType = XlsbIcon.ParseImportedToLocal(reader.ReadInt32());
				Icon.Id = reader.ReadInt32();
			}
			else if(SortOn == XlFilterFormatType.CellFont || SortOn == XlFilterFormatType.CellColor) {
				FormatIndex = reader.ReadInt32();
				reader.Seek(4, SeekOrigin.Current);
			}
			else
				reader.Seek(8, SeekOrigin.Current);
		}
	}
}
