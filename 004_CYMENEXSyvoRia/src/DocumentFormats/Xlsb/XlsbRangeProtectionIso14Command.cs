/*
 * ISO range-protection record that begins with a future-record header and takes its cell ranges
 * from that header instead of the body. Fields are read, written and sized in the order header,
 * spin count, title/descriptor block, password data.
 */
using System.IO;
using System.Runtime.Versioning;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	[SupportedOSPlatform("windows")]
	public class XlsbRangeProtectionIso14Command : XlsbRangeProtectionIsoCommand {
		#region Properties
		public FRTHeader Header { get; set; }
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Header = FRTHeader.FromStream(reader);
			SpinCount = reader.ReadInt32();
			RangeDescriptor = RangeProtectionTitleSDRel.FromStream(reader);
			PasswordData = IsoPasswordData.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
			writer.Write(SpinCount);
			RangeDescriptor.Write(writer);
			PasswordData.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Only the first element's ranges are used. The base Execute then builds the range
			// with its hashed-password credentials and adds it to the worksheet.
			CellRanges = Header.SquareRanges.Elements[0].Ranges;
			return base.Execute(contentBuilder);
		}
		#region IXlsbCommand members
		protected override int GetSize() {
			return Header.GetSize() + sizeof(int) + RangeDescriptor.GetSize() + PasswordData.GetSize();
		}
		#endregion
	}
}
