/*
 * Reads pivot table field list settings: a flag and a nullable source data name, which Execute
 * copies onto the current pivot table's UISettings. Inside the block, each record 2134 becomes an
 * active-tab entity command, which appends a name and type pair to UISettings.Entities. Record
 * 2073 ends the block.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotTableUISettingsCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2134, typeof(XlsbPivotTableActiveTabTopLevelEntityCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2073, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool RelNeededHidden { get; set; }
		private readonly XLNullableWideString sourceDataName = new XLNullableWideString();
		public string SourceDataName { get { return sourceDataName.Value; } set { sourceDataName.Value = value; } }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The first 4 bytes are skipped on read and written back as zero.
			reader.Seek(4, SeekOrigin.Current);
			// Only bit 0x4 of the flag byte is kept, and the other bits are dropped; writing emits
			// 4 or 0.
			RelNeededHidden = (reader.ReadByte() & 4) > 0;
			sourceDataName.Read(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotTable.UISettings.RelNeededHidden = RelNeededHidden;
			contentBuilder.CurrentPivotTable.UISettings.SourceDataName = SourceDataName;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write((byte)(RelNeededHidden ? 4 : 0));
			sourceDataName.Write(writer);
		}
		/// <summary>
		/// 4 skipped bytes plus 1 flag byte, then the encoded size of the string.
		/// </summary>
		protected override int GetSize() => 5 + sourceDataName.Size;
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbPivotTableActiveTabTopLevelEntityCommand: XlsbCommandBase {
		public FieldListActiveTabTopLevelEntityType Type { get; set; }
		private readonly XLWideString name = new XLWideString();
		public string Name { get { return name.Value; } set { name.Value = value; } }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Same pattern as the settings record: 4 ignored bytes, then the entity type as an
			// Int32, then the name.
			reader.Seek(4, SeekOrigin.Current);
			Type = (FieldListActiveTabTopLevelEntityType)reader.ReadInt32();
			name.Read(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotTable.UISettings.Entities.Add(new FieldListActiveTabTopLevelEntity(Name, Type));
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write((int)Type);
			name.Write(writer);
		}
		/// <summary>
		/// 4 skipped bytes and the 4-byte type, plus the size of the name.
		/// </summary>
		protected override int GetSize() => 8 + name.Size;
	}
}
