/*
 * Imports legacy sheet protection: a 16-bit password verifier followed by sixteen 4-byte
 * protection flags. Execute registers the verifier on the current worksheet's existing credentials
 * and then maps the flags to protection options, all inside one update batch.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbSheetProtectionCommand : XlsbSheetProtectionCommandBase {
		#region Properties
		[CLSCompliant(false), SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
		public ushort PasswordVerifier { get => passwordVerifier; set => passwordVerifier = value; }
		#endregion
		ushort passwordVerifier;
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			passwordVerifier = reader.ReadUInt16();
			ReadProtectionFlags(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(passwordVerifier);
			WriteProtectionFlags(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			var protectionInfo = new ProtectionByPasswordVerifier(passwordVerifier);
			var worksheetProtectionOptions = contentBuilder.CurrentWorksheet.Properties.Protection;
			worksheetProtectionOptions.BeginUpdate();
			var protectionCredentials = worksheetProtectionOptions.Credentials;
			// The verifier is added to the credentials object the worksheet protection already
			// holds. The ISO variant instead replaces that object with a new one.
			protectionCredentials.RegisterPasswordVerifier(protectionInfo);
			ApplyProtectionOptions(worksheetProtectionOptions);
			worksheetProtectionOptions.EndUpdate();
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			// 66 bytes = 2 for the verifier plus 64 for the sixteen 4-byte flag values written by
			// WriteProtectionFlags.
			return 66;
		}
	}
}
