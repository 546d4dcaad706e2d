/*
 * Extends the range-protection record with a future-record header. The cell ranges come from that
 * header's square ranges instead of the record body. Reading, writing and sizing all keep the
 * order header, 2-byte password verifier, then title and descriptor block.
 */
using System;
using System.IO;
using System.Runtime.Versioning;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "CYMENEX.SyvoRia.Import.Xlsb.XlsbContentBuilder.ShowMessage(System.String)")]
	[SupportedOSPlatform("windows")]
	public class XlsbRangeProtection14Command : XlsbRangeProtectionCommand {
		#region Properties
		public FRTHeader Header { get; set; }
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Header = FRTHeader.FromStream(reader);
			PasswordVerifier = reader.ReadUInt16();
			RangeDescriptor = RangeProtectionTitleSDRel.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
			writer.Write(PasswordVerifier);
			RangeDescriptor.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// Execute must run after ReadCore so Header is filled. Only the first square-range
			// element is used, and the base Execute then builds the protected range from
			// CellRanges.
			CellRanges = Header.SquareRanges.Elements[0].Ranges;
			return base.Execute(contentBuilder);
		}
		#region IXlsbCommand members
		protected override int GetSize() {
			// The 2 is the ushort verifier that WriteCore writes between the header and the
			// descriptor.
			return Header.GetSize() + 2 + RangeDescriptor.GetSize();
		}
		#endregion
	}
}
