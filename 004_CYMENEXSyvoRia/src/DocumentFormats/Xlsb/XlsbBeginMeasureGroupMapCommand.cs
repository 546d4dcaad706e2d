/*
 * Handles one mapping record that links a measure group to a dimension: two 32-bit integers,
 * measure group then dimension, read and written in that order for a fixed size of 8 bytes.
 * Execute appends a PivotCacheDimensionMap with both values to the DimensionMaps collection of the
 * current pivot cache info, which the enclosing maps record creates.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;

	public class XlsbBeginMeasureGroupMapCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(493, typeof(XlsbEndCommand)));
			return factory;
		}

		public int MeasureGroup { get; set; }
		public int Dimension { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.MeasureGroup = reader.ReadInt32();
			this.Dimension = reader.ReadInt32();
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotCacheDimensionMap map = new PivotCacheDimensionMap();
			map.Dimension = this.Dimension;
			map.MeasureGroup = this.MeasureGroup;
			// The values are stored as read, with no range or duplicate check.
			contentBuilder.CurrentPivotCacheInfo.DimensionMaps.Add(map);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.MeasureGroup);
			writer.Write(this.Dimension);
		}

		protected override int GetSize() {
			return 8;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
