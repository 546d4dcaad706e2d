/*
 * Holds what the RTF reader learns about an embedded object and turns it into either an ActiveX
 * model or an OLE object model. ShouldIgnoreObjectContent decides beforehand whether the content
 * may be kept.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class ObjectInfo {
		public string Type { get; set; }
		public OleObjectContent OleObjectContent { get; set; }
		public OleConnectionType OleObjectConnectionType { get; set; }
		public OleUpdateMode OleObjectUpdateMode { get; set; }
		public bool OleObjectUpdateLocked { get; set; }
		public string OleObjectId { get; set; }
		public bool IsActiveX { get; set; }
		public IActiveXContent ActiveXContent { get; set; }
		public Guid ActiveXGuid { get; set; }
		public string ActiveXName { get; set; }
		/// <summary>
		/// A null or empty Type becomes "Unknown" and is written back to the property, so later
		/// reads see it too. Only the fields of the chosen branch are used.
		/// </summary>
		public IEmbeddedObjectContent CreateContent() {
			if(string.IsNullOrEmpty(Type))
				Type = "Unknown";
			if (IsActiveX) {
				return new ActiveX() {
					ClassId = ActiveXGuid,
					Content = ActiveXContent,
					Name = ActiveXName,
					Type = Type
				};
			} else {
				return new OleObject() {
					Id = OleObjectId,
					Type = Type,
					Content = OleObjectContent,
					ConnectionType = OleObjectConnectionType,
					UpdateMode = OleObjectUpdateMode,
					UpdateLocked = OleObjectUpdateLocked
				};
			}
		}
		/// <summary>
		/// The checks run in order: the capability is disabled, there is no content at all, then,
		/// for OLE only, the connection type disagrees with the content.
		/// </summary>
		public bool ShouldIgnoreObjectContent(DocumentCapabilitiesOptions capabilities) {
			if(!CheckCapabilities(capabilities))
				return true;
			if(!HasContent())
				return true;
			if(!IsActiveX && CheckOleContentAmbiguous())
				return true;
			return false;
		}
		bool CheckCapabilities(DocumentCapabilitiesOptions capabilities) {
			return IsActiveX ? capabilities.ActiveXAllowed : capabilities.OleObjectsAllowed;
		}
		bool HasContent() {
			return OleObjectContent != null || ActiveXContent != null;
		}
		bool CheckOleContentAmbiguous() {
			// Embedded content must come with Embedded, and any other content, null included, must
			// come with Link. For example, a null OLE content marked Embedded counts as ambiguous.
			OleConnectionType expectedType = OleObjectContent is EmbeddedOleObjectContent ? OleConnectionType.Embedded : OleConnectionType.Link;
			if(OleObjectConnectionType != expectedType)
				return true;
			return false;
		}
	}
}
