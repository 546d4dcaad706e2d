/*
 * Reads and writes the four-byte record that opens a volatile dependency block and says whether it
 * holds real-time data or OLAP formulas. Initialize stores that kind on the builder, where the
 * nested topic records check it.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginVolatileDependencyTypeCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(518, typeof(XlsbBeginVolatileDependencyServerCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(517, typeof(XlsbEndCommand)));
			return factory;
		}
		public Model.VolatileDependencyType Type { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only zero means real-time data. Any other value, such as 7, is read as OLAP formulas
			// and is written back as 1.
			if (reader.ReadUInt32() == 0)
				Type = Model.VolatileDependencyType.RealTimeData;
			else
				Type = Model.VolatileDependencyType.OLAPFormulas;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentVolatileDependencyType = Type;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(Type == Model.VolatileDependencyType.RealTimeData ? 0 : 1);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
