/*
 * Imports ISO sheet protection: a 4-byte spin count, the sixteen protection flags and the hashed
 * password data, read and written in that order. Execute replaces the worksheet's credentials with
 * a new set that holds the hash, salt, spin count and algorithm. It then applies the options
 * derived from the flags, inside one update batch.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbSheetProtectionIsoCommand : XlsbSheetProtectionCommandBase {
		#region Properties
		public int SpinCount { get => spinCount; set => spinCount = value; }
		public IsoPasswordData PasswordData { get => passwordData; set => passwordData = value; }
		#endregion
		int spinCount;
		IsoPasswordData passwordData;
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			spinCount = reader.ReadInt32();
			ReadProtectionFlags(reader);
			passwordData = IsoPasswordData.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(spinCount);
			WriteProtectionFlags(writer);
			passwordData.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			var worksheetProtectionOptions = contentBuilder.CurrentWorksheet.Properties.Protection;
			worksheetProtectionOptions.BeginUpdate();
			var protectionCredentials = new ProtectionCredentials();
			// The algorithm name is looked up in the shared translation table, with
			// HashAlgorithmType.None as the fallback value.
			var algorightmType = RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetEnumValue(passwordData.AlgorithmName.Value, HashAlgorithmType.None);
			var cryptographicInfo = new CryptographicProtectionInfo(passwordData.RgbHash.Data, passwordData.RgbSalt.Data, spinCount, algorightmType);
			protectionCredentials.RegisterCryptographicProtection(cryptographicInfo);
			worksheetProtectionOptions.Credentials = protectionCredentials;
			ApplyProtectionOptions(worksheetProtectionOptions);
			worksheetProtectionOptions.EndUpdate();
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			// 68 bytes = 4 for the spin count plus 64 for the sixteen 4-byte flags. The password
			// data adds its own variable size.
			return 68 + passwordData.GetSize();
		}
	}
}
