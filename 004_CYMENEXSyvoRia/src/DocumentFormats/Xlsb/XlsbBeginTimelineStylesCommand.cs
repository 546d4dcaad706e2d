/*
 * Handles the record that opens the timeline styles collection and carries the default timeline
 * style name. Reading skips 4 bytes and reads a wide string, and writing emits zero and then the
 * string, so the size is 4 plus the string's size. Initialize stores the name as the collection's
 * default. Nested code 2093 records begin individual styles and code 2099 closes the collection.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginTimelineStylesCommand
	public class XlsbBeginTimelineStylesCommand : XlsbBeginCommand {
		readonly XLWideString defaultTimeline = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(2093, typeof(XlsbBeginTimelineStyleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(2099, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public string DefaultTimelineStyleName { get { return defaultTimeline.Value; } set { defaultTimeline.Value = value; } }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			defaultTimeline.Read(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			defaultTimeline.Write(writer);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.StyleSheet.TimelineStyles.DefaultTimelineStyleName = DefaultTimelineStyleName;
		}
		protected override int GetSize() {
			return 4 + defaultTimeline.Size;
		}
	}
	#endregion
}
