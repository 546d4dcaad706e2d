/*
 * Reads one cache dimension record: a flag byte whose low bit marks a measure, then three wide
 * strings in the order name, unique name, display name. Execute turns the record into a
 * PivotCacheDimension appended to the current pivot cache info's Dimensions, which the enclosing
 * dimensions record creates. GetSize counts the flag byte plus the three string sizes.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginPivotCacheDefinitionDimensionCommand : XlsbBeginCommand {
		readonly XLWideString name = new XLWideString();
		readonly XLWideString uniqueName = new XLWideString();
		readonly XLWideString displayName = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(276, typeof(XlsbEndCommand)));
			return factory;
		}

		public string Name {
			get { return this.name.Value; }
			set { this.name.Value = value; }
		}
		public string UniqueName {
			get { return this.uniqueName.Value; }
			set { this.uniqueName.Value = value; }
		}
		public string DisplayName {
			get { return this.displayName.Value; }
			set { this.displayName.Value = value; }
		}
		public bool Measure { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only bit 0x1 decides Measure, so a byte of 3 reads as true and the other bits are
			// dropped.
			this.Measure = (reader.ReadByte() & 1) != 0;
			this.name.Read(reader);
			this.uniqueName.Read(reader);
			this.displayName.Read(reader);
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheDimension dimension = new PivotCacheDimension();
			dimension.Measure = this.Measure;
			dimension.Name = this.Name;
			dimension.UniqueName = this.UniqueName;
			// The display name read from the record is stored as the dimension's Caption.
			dimension.Caption = this.DisplayName;
			contentBuilder.CurrentPivotCacheInfo.Dimensions.Add(dimension);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			// Writes exactly 1 or 0, so other bits of the byte that was read are not written back.
			writer.Write((byte)(this.Measure ? 1 : 0));
			this.name.Write(writer);
			this.uniqueName.Write(writer);
			this.displayName.Write(writer);
		}

		protected override int GetSize() {
			return 1 + this.name.Size + this.uniqueName.Size + this.displayName.Size;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
