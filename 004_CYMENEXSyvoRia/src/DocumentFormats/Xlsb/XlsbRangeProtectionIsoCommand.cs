/*
 * Imports an ISO-style protected range from an XLSB record. The spin count, cell ranges,
 * title/security-descriptor block and password hash data are read in that order. Execute turns
 * them into a protected range on the current worksheet that carries cryptographic credentials. The
 * title is made unique through a name set shared on the content builder, and a binary security
 * descriptor, when one is present on Windows, is stored as SDDL text. WriteCore and GetSize follow
 * the same field order as ReadCore.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Security.AccessControl;

using CYMENEX.Data.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	[SupportedOSPlatform("windows")]
	public class XlsbRangeProtectionIsoCommand : XlsbCommandBase {
		#region Properties
		public int SpinCount { get; set; }
		public IsoPasswordData PasswordData { get; set; }
		public UncheckedSqRfx CellRanges { get; set; }
		public RangeProtectionTitleSDRel RangeDescriptor { get; set; }
		#endregion
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			SpinCount = reader.ReadInt32();
			CellRanges = UncheckedSqRfx.FromStream(reader);
			RangeDescriptor = RangeProtectionTitleSDRel.FromStream(reader);
			PasswordData = IsoPasswordData.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(SpinCount);
			CellRanges.Write(writer);
			RangeDescriptor.Write(writer);
			PasswordData.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// If the ranges cannot be resolved against the current worksheet, the record is
			// skipped and no range is added.
			var cellRanges = CellRanges.ToCellRangeBase(contentBuilder.CurrentWorksheet);
			if(cellRanges == null)
				return XlsbCommandReturnCode.None;
			var protectedRange = new ModelProtectedRange(GetUniqueName(contentBuilder, RangeDescriptor.Title.Value), cellRanges);
			var protectionCredentials = new ProtectionCredentials();
			// The algorithm name string is looked up in the shared translation table, with
			// HashAlgorithmType.None passed as the fallback value.
			var algorightmType = RelationBasedImporter.HashAlgorithmTypeTranslationTable.GetEnumValue(PasswordData.AlgorithmName.Value, HashAlgorithmType.None);
			var cryptographicInfo = new CryptographicProtectionInfo(PasswordData.RgbHash.Data, PasswordData.RgbSalt.Data, SpinCount, algorightmType);
			protectionCredentials.RegisterCryptographicProtection(cryptographicInfo);
			protectedRange.Credentials = protectionCredentials;
			// The conversion uses Windows access-control types, so it runs only on Windows and
			// only when a descriptor was read. In every other case SecurityDescriptor is left
			// unassigned.
			if(PlatformHelpers.IsWindows)
				if(RangeDescriptor.SecurityDescriptor != null) {
					var rangeSecurity = new RangeSecurity();
					rangeSecurity.SetSecurityDescriptorBinaryForm(RangeDescriptor.SecurityDescriptor);
					protectedRange.SecurityDescriptor = rangeSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.All);
				}
			contentBuilder.CurrentWorksheet.ProtectedRanges.Add(protectedRange);
			return XlsbCommandReturnCode.None;
		}
		#region IXlsbCommand members
		protected override int GetSize() {
			return sizeof(int) + CellRanges.GetSize() + RangeDescriptor.GetSize() + PasswordData.GetSize();
		}
		#endregion
		/// <summary>
		/// Appends _1, _2, ... to the name until the result is not in the builder's shared set,
		/// then adds the result so later ranges cannot take it. Example: with Area and Area_1
		/// already taken, the loop tries Area_1 and then Area_2, and returns Area_2.
		/// </summary>
		string GetUniqueName(XlsbContentBuilder contentBuilder, string name) {
			int nextNumber = 1;
			var result = name;
			while(contentBuilder.UniqueProtectedRangeNames.Contains(result)) {
				result = string.Format("{0}_{1}", name, nextNumber);
				nextNumber++;
			}
			contentBuilder.UniqueProtectedRangeNames.Add(result);
			return result;
		}
	}
}
