/*
 * Reads one query table column record: a flag word, field id, table column id, and a name that is
 * present only when flag bit 0x10 is set. Initialize appends a matching QueryTableField to the
 * current query table's refresh properties, so those properties must already exist when this runs.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbQueryTableColumnCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(458, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			// Name is cleared because ReadCore reads it only when the flag says so. Without this,
			// a reused instance would keep the previous column's name.
			Name = null;
			return this;
		}
		public bool DataBound { get; set; }
		public bool FillFormulas { get; set; }
		public bool ContainsRowNumbers { get; set; }
		public bool Clipped { get; set; }
		public int FieldId { get; set; }
		public int TableColumnId { get; set; }
		private readonly XLWideString name = new XLWideString();
		public string Name { get { return name.Value; } set { name.Value = value; } }
		bool NameExists => !String.IsNullOrEmpty(Name);
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			int flags = reader.ReadInt32();
			// This bit is inverted: set means not data bound, so flags 0x0 gives DataBound true.
			DataBound = (flags & 0x0001) <= 0;
			FillFormulas = (flags & 0x0002) > 0;
			ContainsRowNumbers = (flags & 0x0004) > 0;
			Clipped = (flags & 0x0008) > 0;
			bool nameExists = (flags & 0x0010) > 0;
			FieldId = reader.ReadInt32();
			TableColumnId = reader.ReadInt32();
			if(nameExists)
				name.Read(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentQueryTable.RefreshProperties.Columns.Add(new QueryTableField(Name, FieldId) {
				Clipped = Clipped,
				FillFormulas = FillFormulas,
				ContainsRowNumbers = ContainsRowNumbers,
				DataBound = DataBound,
				TableColumnId = TableColumnId
			});
		}
		protected override void WriteCore(BinaryWriter writer) {
			int flags = 0;
			if(!DataBound)
				flags |= 0x0001;
			if(FillFormulas)
				flags |= 0x0002;
			if(ContainsRowNumbers)
				flags |= 0x0004;
			if(Clipped)
				flags |= 0x0008;
			// A null or empty name sets no bit and writes no string, so it reads back as absent.
			if(NameExists)
				flags |= 0x0010;
			writer.Write(flags);
			writer.Write(FieldId);
			writer.Write(TableColumnId);
			if(NameExists)
				name.Write(writer);
		}
		protected override int GetSize() {
			int result = 12;
			if(NameExists)
				result += name.Size;
			return result;
		}
	}
}
