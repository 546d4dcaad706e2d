/*
 * Reads and writes one measure-group record of a pivot cache, and on execution appends a
 * PivotCacheMeasureGroup with its name and caption to the current pivot cache info. The record
 * body is one byte followed by two wide strings, name then caption. ReadCore, WriteCore and
 * GetSize must agree on that layout.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginMeasureGroupCommand : XlsbBeginCommand {
		readonly XLWideString name = new XLWideString();
		readonly XLWideString caption = new XLWideString();

		/// <summary>
		/// The factory registers a single record type, 491, mapped to the end command as the child
		/// that closes this record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(491, typeof(XlsbEndCommand)));
			return factory;
		}

		public string Name {
			get { return this.name.Value; }
			set { this.name.Value = value; }
		}
		public string Caption {
			get { return this.caption.Value; }
			set { this.caption.Value = value; }
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The leading byte is skipped without being interpreted; WriteCore emits a zero in its
			// place, so its value is not kept.
			reader.Seek(1, SeekOrigin.Current);
			this.name.Read(reader);
			this.caption.Read(reader);
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheMeasureGroup group = new PivotCacheMeasureGroup();
			group.Caption = this.Caption;
			group.Name = this.Name;
			contentBuilder.CurrentPivotCacheInfo.MeasureGroups.Add(group);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((byte)0);
			this.name.Write(writer);
			this.caption.Write(writer);
		}

		protected override int GetSize() {
			return 1 + this.name.Size + this.caption.Size;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
