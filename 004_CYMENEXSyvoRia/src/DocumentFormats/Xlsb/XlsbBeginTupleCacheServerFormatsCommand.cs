/*
 * Opens the list of server formats in a tuple cache; the record carries only a 32-bit count. Each
 * child record (659) is an XlsbTupleCacheServerFormatCommand that appends one format, and 658
 * closes the list.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using System.Linq;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginTupleCacheServerFormatsCommand : XlsbBeginCommand {

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(659, typeof(XlsbTupleCacheServerFormatCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(658, typeof(XlsbEndCommand)));
			return factory;
		}

		/// <summary>
		/// The count does not presize the ServerFormats collection; it is only stored and written
		/// back.
		/// </summary>
		public int Count { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.Count);
		}

		protected override int GetSize() {
			return 4;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
