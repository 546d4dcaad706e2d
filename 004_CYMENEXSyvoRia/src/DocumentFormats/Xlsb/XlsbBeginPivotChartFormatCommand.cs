/*
 * Parses a 12-byte pivot chart format record and writes it back in the same order: chart index,
 * format index and a series flag, each as an Int32. Initialize appends a new PivotChartFormat to
 * the current pivot table's ChartFormats and makes its PivotArea the builder's current pivot area,
 * so records read later inside this block work against that area. The factory treats record 247 as
 * a nested rule and 482 as the block end.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotChartFormatCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(247, typeof(XlsbBeginPivotRuleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(482, typeof(XlsbEndCommand)));
			return factory;
		}
		public int ChartIndex { get; set; }
		public int FormatIndex { get; set; }
		public bool ApplyToSeries { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			ChartIndex = reader.ReadInt32();
			FormatIndex = reader.ReadInt32();
			// Any positive value counts as true, and zero or a negative value gives false; writing
			// emits only 1 or 0.
			ApplyToSeries = reader.ReadInt32() > 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(ChartIndex);
			writer.Write(FormatIndex);
			writer.Write(ApplyToSeries ? 1 : 0);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotChartFormatsCollection collection = contentBuilder.CurrentPivotTable.ChartFormats;
			PivotChartFormat format = new PivotChartFormat(contentBuilder.DocumentModel);
			collection.Add(format);
			format.SetChartIndexCore(ChartIndex);
			format.SetPivotFormatIdCore(FormatIndex);
			format.SetSeriesFormatCore(ApplyToSeries);
			contentBuilder.CurrentPivotArea = format.PivotArea;
		}
		protected override int GetSize() => 0x0C;
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
