/*
 * Handles the record that begins one named timeline style. Reading skips 4 bytes and reads a
 * wide-string name, and writing emits a zero int before the name, so the size is 4 plus the
 * string's size. Initialize appends a new TimelineStyle with that name to the style sheet. The
 * element records in the nested code 2100 block then attach to the last style in that collection.
 */
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginTimelineStyleCommand : XlsbBeginCommand {
		readonly XLWideString TimelineName = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2100, typeof(XlsbBeginTimelineStyleElementsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2094, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public string TimelineStyleName { get { return TimelineName.Value; } set { TimelineName.Value = value; } }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			TimelineName.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			TimelineName.Write(writer);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			TimelineStyle newTimelineStyle = new TimelineStyle(TimelineStyleName);
			contentBuilder.DocumentModel.StyleSheet.TimelineStyles.Add(newTimelineStyle);
		}
		protected override int GetSize() {
			return 4 + TimelineName.Size;
		}
	}
}
