/*
 * Copies workbook-protection and file-sharing attributes from a leaf XML element onto the document
 * model's properties when that element opens. Each destination writes its flags with false as the
 * fallback, then replaces the credentials object with one the importer builds from the same
 * element's attributes.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region WorkbookProtectionDestination
	public class WorkbookProtectionDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		public WorkbookProtectionDestination(SpreadsheetMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Re-read from the document model on every access, so each assignment below writes
		/// straight into the model's options object.
		/// </summary>
		public WorkbookProtectionOptions Protection { get { return Importer.DocumentModel.Properties.Protection; } }
		public override void ProcessElementOpen(XmlReader reader) {
			Protection.LockRevisions = Importer.GetWpSTOnOffValue(reader, "lockRevision", false);
			Protection.LockStructure = Importer.GetWpSTOnOffValue(reader, "lockStructure", false);
			Protection.LockWindows = Importer.GetWpSTOnOffValue(reader, "lockWindows", false);
			// The credentials object is assigned whole, replacing whatever the options held
			// before.
			ProtectionCredentials protectionDescriptor = Importer.ReadWorkbookProtection(reader);
			Protection.Credentials = protectionDescriptor;
		}
	}
	#endregion
	#region FileSharingDestination
	public class FileSharingDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		public FileSharingDestination(SpreadsheetMLBaseImporter importer)
			: base(importer) {
		}
		public WorkbookSharingOptions FileSharing { get { return Importer.DocumentModel.Properties.FileSharing; } }
		public override void ProcessElementOpen(XmlReader reader) {
			FileSharing.ReadonlyRecommended = Importer.GetWpSTOnOffValue(reader, "readOnlyRecommended", false);
			FileSharing.UserName = Importer.GetWpSTXStringDecodeXmlChars(reader, "userName");
			// Credentials come from the reservationPassword attribute rather than the
			// workbook-protection reader used above.
			ProtectionCredentials protectionDescriptor = Importer.ReadProtection(reader, "reservationPassword");
			FileSharing.Credentials = protectionDescriptor;
		}
	}
	#endregion
}
