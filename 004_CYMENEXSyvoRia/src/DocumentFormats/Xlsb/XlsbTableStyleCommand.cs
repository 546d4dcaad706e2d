/*
 * Handles the record that begins a custom table style definition. Reading decodes a flag byte,
 * skips one reserved byte, and reads the element count and the nullable name. It then makes that
 * style active in the import style sheet, so the code 512 element records that follow register
 * against it. Execute unregisters the style. Writing mirrors the layout, so the size is 6 bytes
 * plus the name.
 */
using System.IO;
using System.Diagnostics;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTableStyleCommand
	public class XlsbTableStyleCommand : XlsbBeginCommand {
		XLNullableWideString name;
		public bool IsPivot { get; set; }
		public bool IsTable { get; set; }
		public int TableStyleElementsCount { get; set; }
		public string TableStyleName { 
			get { return name == null ? string.Empty : name.Value; }
			set {
				if (name == null)
					name = new XLNullableWideString(value);
				else
					name.Value = value;
			}
		}
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(512, typeof(XlsbTableStyleElementCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(511, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only bits 0x02 (pivot) and 0x04 (table) are kept: 0x06 sets both flags and 0x01 sets
			// neither.
			byte flag = reader.ReadByte();
			IsPivot = (flag & 0x02) > 0;
			IsTable = (flag & 0x04) > 0;
			reader.Seek(1, SeekOrigin.Current);
			TableStyleElementsCount = reader.ReadInt32();
			Debug.Assert(TableStyleElementsCount <= 28);
			this.name = XLNullableWideString.FromStream(reader);
			// Activation happens while reading, so the element records read next already find this
			// style active when they register their formats.
			contentBuilder.StyleSheet.SetActiveTableStyle(TableStyleName, IsPivot, IsTable, TableStyleElementsCount);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.StyleSheet.UnregisterActiveTableStyle();
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte flag = 0;
			if (IsPivot)
				flag |= 0x02;
			if (IsTable)
				flag |= 0x04;
			writer.Write(flag);
			// The reserved byte that ReadCore skips.
			writer.Write((byte)0);
			writer.Write(TableStyleElementsCount);
			name.Write(writer);
		}
		protected override int GetSize() {
			return 6 + name.Size;
		}
	}
	#endregion
}
