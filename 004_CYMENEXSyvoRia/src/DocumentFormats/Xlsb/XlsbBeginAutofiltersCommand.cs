/*
 * Handles the record that opens an autofilter block. It reads the bounds and sets up the content
 * builder's active autofilter from them. Column records (163), sort state records (530) and the
 * end record (162) are registered as nested content.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginAutofiltersCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(163, typeof(XlsbBeginAutofilterColumnCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(530, typeof(XlsbSortStateCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(162, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public UncheckedRfx Bounds {
			get;
			set;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Bounds = UncheckedRfx.FromStream(reader);
		}
		/// <summary>
		/// Creates the active autofilter that later column records index into, so it has to run
		/// before them. When the bounds give a null range, the filter gets no range and no columns.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			AutoFilterBase activeAutoFilter = contentBuilder.InitializeActiveAutoFilter();
			CellRange bounds = Bounds.ToCellRange(contentBuilder.CurrentWorksheet);
			if(bounds != null) {
				activeAutoFilter.SetRange(bounds);
				activeAutoFilter.CreateFilterColumnsForRange(bounds);
			}
			// The worksheet's FilterMode is cleared only for a sheet-level autofilter.
			if(activeAutoFilter is SheetAutoFilter)
				contentBuilder.CurrentWorksheet.Properties.FilterMode = false;
		}
		protected override void WriteCore(BinaryWriter writer) {
			Bounds.Write(writer);
		}
		protected override int GetSize() {
			// The bounds are the only payload, written and read as 16 bytes.
			return 16;
		}
	}
}
