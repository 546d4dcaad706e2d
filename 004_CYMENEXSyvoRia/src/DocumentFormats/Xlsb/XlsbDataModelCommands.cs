/*
 * Keeps the workbook's data model block as raw bytes instead of parsing it. The begin record
 * remembers where the block starts and skips its own payload. The end record reads everything from
 * that start up to its current position and stores it on the document's data model.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginDataModelCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2122, typeof(XlsbEndDataModelCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The end command measures the block's byte length from this stored position, three
			// bytes before the current one.
			contentBuilder.DataModelCommandsStreamPosition = reader.Position - 3;
			reader.Seek(Size, System.IO.SeekOrigin.Current);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	public class XlsbEndDataModelCommand : XlsbEndCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			int dataModelContentLength = (int)(reader.Position - contentBuilder.DataModelCommandsStreamPosition);
			// Seeking back and then reading the same length leaves the reader where it was, so
			// parsing continues after the end record.
			reader.Seek(-dataModelContentLength, System.IO.SeekOrigin.Current);
			contentBuilder.DocumentModel.DataModel.DataModelBinaryContent = reader.ReadBytes(dataModelContentLength);
		}
	}
}
