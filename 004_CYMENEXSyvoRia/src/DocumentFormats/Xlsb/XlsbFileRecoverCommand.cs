/*
 * Reads and writes a one-byte record of five recovery flags at bits 0x01 to 0x10. Execute changes
 * nothing in the model, so the flags live only in the command's properties.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbFileRecoverCommand
	public class XlsbFileRecoverCommand : XlsbCommandBase {
		public bool IsAutoRecover { get; set; }
		public bool IsSavedDuringRecovery { get; set; }
		public bool IsCreatedViaMinimalSave { get; set; }
		public bool IsOpenedViaDataRecovery { get; set; }
		public bool IsOpenedViaSafeLoad { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}		
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {			
			// Bits above 0x10 are ignored on read and are not written back.
			byte temp = reader.ReadByte();
			IsAutoRecover = (temp & 0x01) != 0;
			IsSavedDuringRecovery = (temp & 0x02) != 0;
			IsCreatedViaMinimalSave = (temp & 0x04) != 0;
			IsOpenedViaDataRecovery = (temp & 0x08) != 0;
			IsOpenedViaSafeLoad = (temp & 0x10) != 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			byte data = 0;
			// Each flag adds a distinct power of two, so the sum equals a bitwise OR; auto-recover
			// plus minimal save gives 0x05.
			if (IsAutoRecover) data += 0x01;
			if (IsSavedDuringRecovery) data += 0x02;
			if (IsCreatedViaMinimalSave) data += 0x04;
			if (IsOpenedViaDataRecovery) data += 0x08;
			if (IsOpenedViaSafeLoad) data += 0x10;

			writer.Write(data);
		}
		protected override int GetSize() {
			return 1;
		}		
	}
	#endregion
}
