/*
 * Reads a leaf XML element that carries a drawing element id and an idx attribute, and records
 * them on a connection shape as its start or end connection.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class ConnectionShapeConnectionDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ConnectionShape connectionShape;
		readonly bool isStart;
		public ConnectionShapeConnectionDestination(SpreadsheetMLBaseImporter importer, ConnectionShape connectionShape, bool isStart) : base(importer) {
			this.connectionShape = connectionShape;
			this.isStart = isStart;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string id = reader.GetAttribute("id");
			string idx = reader.GetAttribute("idx");
			int drawingElementId;
			// Both attributes must be present and parse as integers. On failure ThrowInvalidFile
			// is called, and the return leaves the shape untouched if that call comes back.
			if(string.IsNullOrEmpty(id) || !int.TryParse(id, out drawingElementId)) {
				Importer.ThrowInvalidFile("Invalid DrawingElementId");
				return;
			}
			int idxValue;
			if(string.IsNullOrEmpty(idx) || !int.TryParse(idx, out idxValue)) {
				Importer.ThrowInvalidFile("Invalid idx");
				return;
			}
			// Both values are passed on unchanged, and no range check is made here on either of
			// them.
			if(isStart)
				connectionShape.StartConnectCore(drawingElementId, idxValue);
			else
				connectionShape.EndConnectCore(drawingElementId, idxValue);
		}
	}
}
