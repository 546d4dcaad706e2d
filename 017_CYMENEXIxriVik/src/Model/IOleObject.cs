/*
 * Extends embedded content with OLE settings: connection type, draw aspect, update mode, update
 * lock, link type and read-only OleObjectContent.
 */
using CYMENEX.Office;
using CYMENEX.Office.Doc.Model.Numbering;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	#region IOleObject

	public interface IOleObject : IEmbeddedObjectContent {
		OleConnectionType ConnectionType { get; set; }
		OleObjectDrawAspect DrawAspect { get; set; }
		OleUpdateMode UpdateMode { get; set; }
		bool UpdateLocked { get; set; }
		OleObjectContent Content { get; }
		OleLinkType LinkType { get; set; }
	}
	#endregion
}
