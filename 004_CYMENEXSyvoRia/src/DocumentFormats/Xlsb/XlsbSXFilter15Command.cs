/*
 * Reads and writes a one-byte whole-day flag: any nonzero byte reads as true, and writing emits 1
 * or 0. Initialize applies the flag to the autofilter of the builder's current pivot filter, so
 * the filter record must already have set that filter.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbSXFilter15Command
	public class XlsbSXFilter15Command : XlsbCommandBase {
		public bool UseWholeDay { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			UseWholeDay = reader.ReadByte() > 0;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotFilter.AutoFilter.SetUseWholeDayCore(UseWholeDay);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((byte)(UseWholeDay ? 1 : 0));
		}
		protected override int GetSize() {
			return 1;
		}
	}
	#endregion
}
