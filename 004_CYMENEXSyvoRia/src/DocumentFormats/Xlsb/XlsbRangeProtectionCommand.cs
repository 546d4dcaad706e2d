/*
 * Reads a protected-range record (a 16-bit password verifier, a set of cell ranges, and a
 * descriptor carrying a title and an optional security descriptor) and adds a matching protected
 * range to the current worksheet. The title is made unique against the builder's
 * UniqueProtectedRangeNames set, and the verifier becomes the range's credentials. On Windows, the
 * binary security descriptor is converted to SDDL text.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.Data.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	[SupportedOSPlatform("windows")]
	public class XlsbRangeProtectionCommand : XlsbCommandBase {
		[CLSCompliant(false)]
		public UInt16 PasswordVerifier { get; set; }
		public UncheckedSqRfx CellRanges { get; set; }
		public RangeProtectionTitleSDRel RangeDescriptor { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.PasswordVerifier = reader.ReadUInt16();
			this.CellRanges = UncheckedSqRfx.FromStream(reader);
			this.RangeDescriptor = RangeProtectionTitleSDRel.FromStream(reader);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.PasswordVerifier);
			this.CellRanges.Write(writer);
			this.RangeDescriptor.Write(writer);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			CellRangeBase range = this.CellRanges.ToCellRangeBase(contentBuilder.CurrentWorksheet);
			// Ranges that cannot be resolved on the current sheet are skipped without adding
			// anything.
			if (range == null)
				return XlsbCommandReturnCode.None;
			ModelProtectedRange protectedRange = new ModelProtectedRange(GetUniqueName(contentBuilder, this.RangeDescriptor.Title.Value), range);
			ProtectionCredentials credentials = new ProtectionCredentials();
			credentials.RegisterPasswordVerifier(new ProtectionByPasswordVerifier(PasswordVerifier));
			protectedRange.Credentials = credentials;
			// The conversion uses Windows security APIs, so elsewhere the range gets no security
			// descriptor.
			if (PlatformHelpers.IsWindows && this.RangeDescriptor.SecurityDescriptor != null) {
				RangeSecurity rangeSecurity = new RangeSecurity();
				rangeSecurity.SetSecurityDescriptorBinaryForm(this.RangeDescriptor.SecurityDescriptor);
				protectedRange.SecurityDescriptor = rangeSecurity.GetSecurityDescriptorSddlForm(System.Security.AccessControl.AccessControlSections.All);
			}
			contentBuilder.CurrentWorksheet.ProtectedRanges.Add(protectedRange);
			return XlsbCommandReturnCode.None;
		}
		protected override int GetSize() {
			// Two bytes for the verifier plus the sizes reported by the range list and the
			// descriptor.
			return 2 + this.CellRanges.GetSize() + this.RangeDescriptor.GetSize();
		}
		string GetUniqueName(XlsbContentBuilder contentBuilder, string name) {
			int i = 1;
			string candidate = name;
			// Suffixes start at 1: if "Data" is taken it tries "Data_1", then "Data_2". The chosen
			// name is recorded so later ranges avoid it.
			while (contentBuilder.UniqueProtectedRangeNames.Contains(candidate)) {
				candidate = string.Format("{0}_{1}", name, i);
				i++;
			}
			contentBuilder.UniqueProtectedRangeNames.Add(candidate);
			return candidate;
		}
	}
}
