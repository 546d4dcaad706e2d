/*
 * Opens one pivot format entry by reading a 16-bit apply flag and a 32-bit differential-format id.
 * Initialize adds a new PivotFormat to the builder's current pivot table and makes that format's
 * PivotArea the builder's current pivot area. The factory maps nested records with id 247 to a
 * pivot rule command, and record 304 ends the block.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginPivotFormatCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(247, typeof(XlsbBeginPivotRuleCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(304, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool Apply { get; set; }
		public int DxfId { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Any positive 16-bit value counts as true, and zero or negative counts as false;
			// WriteCore always writes 1 or 0.
			Apply = reader.ReadInt16() > 0;
			DxfId = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((Int16)(Apply ? 1 : 0));
			writer.Write(DxfId);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The stored DxfId is converted through the importer's style sheet before it reaches
			// the model, so the style sheet must already be loaded.
			PivotFormat format = new PivotFormat(contentBuilder.DocumentModel, contentBuilder.Importer.StyleSheet.GetDifferentialFormatIndex(DxfId));
			contentBuilder.CurrentPivotTable.Formats.Add(format);
			format.SetFormatActionCore(Apply ? 1 : 0);
			// After this call, the shared builder state CurrentPivotArea points at this format's
			// area.
			contentBuilder.CurrentPivotArea = format.PivotArea;
		}
		/// <summary>
		/// The 6 bytes are the 2-byte flag plus the 4-byte id.
		/// </summary>
		protected override int GetSize() {
			return 6;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
