/*
 * Reads the id and idx attributes of a connector's start or end element and stores them as a
 * Model.Connection on the NonVisualConnectorProperties passed in by the parent destination. The
 * abstract base parses the attributes. The two subclasses differ only in whether the result
 * becomes Start or End.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ConnectorPartDestination
	public abstract class ConnectorPartDestination : LeafElementDestination {
		readonly CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties;
		protected ConnectorPartDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties)
			: base(importer) {
			this.nonVisualConnectorProperties = nonVisualConnectorProperties;
		}
		#region Properties
		protected CYMENEX.IxriVik.Model.NonVisualConnectorProperties NonVisualConnectorProperties { get { return nonVisualConnectorProperties; } }
		#endregion
		/// <summary>
		/// Both attributes fall back to -1 when absent, and a negative value is also turned into
		/// -1, so -1 is the only negative number passed on; for example idx="-3" gives
		/// SetConnector(id, -1).
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			int id = Importer.GetIntegerValue(reader, "id", -1);
			if (id < 0 || id > int.MaxValue)
				id = -1;
			int idx = Importer.GetIntegerValue(reader, "idx", -1);
			if (idx < 0 || idx > int.MaxValue)
				idx = -1;
			SetConnector(id, idx);
		}
		/// <summary>
		/// Called on each element open with the normalized values; implementations write into the
		/// shared properties object, which WordProcessingShapeDestination later copies onto a
		/// connector.
		/// </summary>
		protected abstract void SetConnector(int id, int idx);
	}
	#endregion
	#region ConnectorStartDestination
	public class ConnectorStartDestination : ConnectorPartDestination {
		public ConnectorStartDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties)
			: base(importer, nonVisualConnectorProperties) {
		}
		protected override void SetConnector(int id, int idx) {
			NonVisualConnectorProperties.Start = new Model.Connection(id, idx);
		}
	}
	#endregion
	#region ConnectorEndDestination
	public class ConnectorEndDestination : ConnectorPartDestination {
		public ConnectorEndDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties)
			: base(importer, nonVisualConnectorProperties) {
		}
		protected override void SetConnector(int id, int idx) {
			NonVisualConnectorProperties.End = new Model.Connection(id, idx);
		}
	}
	#endregion
}
