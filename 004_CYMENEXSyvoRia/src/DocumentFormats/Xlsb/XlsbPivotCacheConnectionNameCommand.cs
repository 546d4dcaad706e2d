/*
 * Reads and writes the record carrying a pivot cache's connection name and copies that name into
 * the cache's source info.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotCacheConnectionNameCommand
	public class XlsbPivotCacheConnectionNameCommand : XlsbCommandBase {
		public XLWideString ConnectionName { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Skips a leading Int32 that WriteCore writes as zero, so the body size is 4 plus the
			// string's size.
			reader.Seek(4, SeekOrigin.Current);
			ConnectionName = XLWideString.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)0);
			ConnectionName.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.ConnectionName = ConnectionName.Value;
			return XlsbCommandReturnCode.None;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override int GetSize() {
			return sizeof(int) + ConnectionName.Size;
		}
	}
	#endregion
}
