/*
 * Opens the list of tuple cache queries. It only reads and writes the declared 32-bit count and
 * creates no collection. Each child query record (237) adds itself, until the end record (236)
 * closes the list.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using System.Linq;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.Office.Utils;

	public class XlsbBeginTupleCacheQueriesCommand : XlsbBeginCommand {
		
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(237, typeof(XlsbBeginTupleCacheQueryCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(236, typeof(XlsbEndCommand)));
			return factory;
		}

		/// <summary>
		/// Nothing here uses the count to size a collection; it is only kept so it can be written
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
