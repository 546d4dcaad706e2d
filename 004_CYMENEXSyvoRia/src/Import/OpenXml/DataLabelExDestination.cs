/*
 * Reads one extended chart data-label element into a DataLabelEx. Its handler table sends child
 * elements to the common chart-element and data-label handlers. Opening the element stores the
 * label's required non-negative idx attribute.
 */
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataLabelExDestination
	public class DataLabelExDestination : DataLabelExDestinationBase {
		readonly DataLabelEx dataLabel;
		/// <summary>
		/// Called once to fill the static handlerTable. It combines the generic chart-element
		/// handlers with the data-label ones, so this element accepts the same children as the
		/// other label destinations.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			ChartElementDestinationBase.AddChartElementHandlers(result);
			DataLabelExDestinationBase.AddDataLabelHandlers(result);
			return result;
		}
		public DataLabelExDestination(SpreadsheetMLBaseImporter importer, DataLabelEx dataLabel)
			: base(importer, dataLabel) {
			this.dataLabel = dataLabel;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// A negative idx, such as -1, is rejected through ThrowInvalidFile.
			int index = Importer.GetWpSTIntegerValue(reader, "idx");
			if (index < 0) Importer.ThrowInvalidFile();
			dataLabel.SetIdxCore(index);
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
