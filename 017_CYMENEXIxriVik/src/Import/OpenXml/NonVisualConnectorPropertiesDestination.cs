/*
 * Parses the connector non-visual properties element by sending its three child elements to nested
 * destinations that all write into one NonVisualConnectorProperties object. The locks go to its
 * Locks, and the start and end connection elements set its Start and End. The object comes from
 * the caller, so results land where that caller later reads them.
 */
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region NonVisualConnectorPropertiesDestination
	public class NonVisualConnectorPropertiesDestination : ElementDestination {
		/// <summary>
		/// Built once and shared by every instance; it maps child element names to the static
		/// factory methods below.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cxnSpLocks", new ElementHandler(OnConnectorLocking));
			result.Add("stCxn", new ElementHandler(OnStartConnection));
			result.Add("endCxn", new ElementHandler(OnEndConnection));
			return result;
		}
		public NonVisualConnectorPropertiesDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.NonVisualConnectorProperties nonVisualConnectorProperties)
			: base(importer) {
			this.nonVisualConnectorProperties = nonVisualConnectorProperties;
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected CYMENEX.IxriVik.Model.NonVisualConnectorProperties NonVisualConnectorProperties { get { return nonVisualConnectorProperties; } }
		#endregion
		/// <summary>
		/// The handlers are static, so they recover the owning instance from the top of the
		/// importer's destination stack; the cast assumes this destination is on top while its
		/// child elements are dispatched.
		/// </summary>
		static NonVisualConnectorPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (NonVisualConnectorPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnConnectorLocking(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingLockingDestination(importer, GetThis(importer).NonVisualConnectorProperties.Locks);
		}
		static Destination OnStartConnection(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ConnectorStartDestination(importer, GetThis(importer).NonVisualConnectorProperties);
		}
		static Destination OnEndConnection(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ConnectorEndDestination(importer, GetThis(importer).NonVisualConnectorProperties);
		}
	}
	#endregion
}
