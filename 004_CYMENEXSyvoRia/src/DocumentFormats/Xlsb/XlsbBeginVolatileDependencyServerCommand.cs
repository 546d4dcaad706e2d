/*
 * Reads and writes the record that names a real-time-data server inside a volatile dependency
 * block, and passes that name to the content builder. The nested topic records then attach their
 * topics to it. Its factory admits topic records (520) and the closing record (519).
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginVolatileDependencyServerCommand : XlsbBeginCommand {
		readonly XLWideString serverIdOrConnection = new XLWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(520, typeof(XlsbBeginVolatileDependencyTopicCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(519, typeof(XlsbEndCommand)));
			return factory;
		}
		public string ServerIdOrConnection {
			get { return serverIdOrConnection.Value; }
			set {
				serverIdOrConnection.Value = value;
			}
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			serverIdOrConnection.Read(reader);
		}
		/// <summary>
		/// This must run before the nested topic's Execute, which passes CurrentRtdApplicationId to
		/// PrepareApplication.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentRtdApplicationId = ServerIdOrConnection;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			serverIdOrConnection.Write(writer);
		}
		protected override int GetSize() {
			return serverIdOrConnection.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
