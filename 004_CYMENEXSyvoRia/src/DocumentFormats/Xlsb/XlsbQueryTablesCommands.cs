/*
 * Handles query table records on import and export. The extended-properties record sets the
 * clipped and drill-through flags and the connection name on the content builder's current query
 * table. Deleted names arrive as a begin record that resets the query table's deleted-name list,
 * followed by one nested record per name that appends to it. The begin record must therefore be
 * initialized before any name record.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.Collections.Generic;
	using System.IO;
	using Import.Xlsb;
	using CYMENEX.Office.Utils;
	using Model;

	public class XlsbQueryTableExtendedPropertiesCommand : XlsbCommandBase {
		readonly XLWideString connectionName = new XLWideString();


		public bool Clipped { get; set; }
		public bool DrillThrough { get; set; }

		public string ConnectionName { get { return connectionName.Value; } set { connectionName.Value = value; } }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The first four bytes are skipped on read, and WriteCore writes zero in their place.
			reader.Seek(4, SeekOrigin.Current);

			// Bit 0 is Clipped and bit 1 is DrillThrough. For example, a flag byte of 0x03 sets
			// both, and 0x02 sets only DrillThrough.
			byte flag = reader.ReadByte();
			this.Clipped = (flag & 0x01) > 0;
			this.DrillThrough = (flag & 0x02) > 0;

			this.connectionName.Read(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			QueryTable queryTable = contentBuilder.CurrentQueryTable;

			queryTable.Clipped = Clipped;
			queryTable.DrillThrough = DrillThrough;
			queryTable.SourceDataName = ConnectionName;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)0);

			byte flag = 0;
			if(Clipped)
				flag |= 0x01;
			if(DrillThrough)
				flag |= 0x02;
			writer.Write(flag);

			this.connectionName.Write(writer);
		}
		protected override int GetSize() {
			// Four skipped bytes, one flag byte and the length of the encoded connection name.
			return 4 + 1 + this.connectionName.Size;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbBeginQueryTableDeletedNamesCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginQueryTableDeletedName, typeof(XlsbQueryTableDeletedNameCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndQueryTableDeletedNames, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}

		public int NamesCount { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The count is kept only so WriteCore can write it back. Initialize does not use it to
			// size the list.
			this.NamesCount = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			QueryTable currentQueryTable = contentBuilder.CurrentQueryTable;

			// A new list replaces any earlier one, so names from a previous group are not carried
			// over.
			currentQueryTable.RefreshProperties.DeletedNames = new List<string>();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.NamesCount);
		}

		protected override int GetSize() {
			return 4;
		}
	}

	public class XlsbQueryTableDeletedNameCommand : XlsbBeginCommand {
		readonly XLWideString name = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndQueryTableDeletedName, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}

		public string Name { get { return name.Value; } set { name.Value = value; } }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.name.Read(reader);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			QueryTable currentQueryTable = contentBuilder.CurrentQueryTable;

			// Relies on the list created by the enclosing deleted-names command. Names are
			// appended in record order.
			currentQueryTable.RefreshProperties.DeletedNames.Add(this.Name);
		}

		protected override void WriteCore(BinaryWriter writer) {
			this.name.Write(writer);
		}

		protected override int GetSize() {
			return this.name.Size;
		}
	}
}
