/*
 * Reads and writes one subtopic string of a real-time-data topic and appends it to the enclosing
 * topic's subtopic list. The topic record later uses the list's first entry to pick the
 * application.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbVolatileDependencySubtopicCommand : XlsbCommandBase {
		readonly XLWideString subtopic = new XLWideString();
		public string Subtopic { get { return subtopic.Value; } set { subtopic.Value = value; } }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			subtopic.Read(reader);
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			subtopic.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Subtopics are appended in record order, so the first subtopic record decides the
			// application.
			contentBuilder.CurrentRtdTopicSubtopics.Add(Subtopic);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			return subtopic.Size;
		}
	}
}
