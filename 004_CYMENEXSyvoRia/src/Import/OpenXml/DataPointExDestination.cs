/*
 * Reads one extended chart data point into a DataPointEx. Opening the element stores its required
 * non-negative idx. The only child registered, spPr, is read into the point's shape properties by
 * a chart shape-properties destination.
 */
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataPointExDestination
	public class DataPointExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly DataPointEx dataPoint;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(Tags.spPr, OnShapeProperties);
			return result;
		}
		/// <summary>
		/// Static handlers reach this instance through the importer's current destination, so the
		/// cast holds only while this destination is current.
		/// </summary>
		static DataPointExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataPointExDestination)importer.PeekDestination();
		}
		public DataPointExDestination(SpreadsheetMLBaseImporter importer, DataPointEx dataPoint)
			: base(importer) {
			this.dataPoint = dataPoint;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartShapePropertiesDestination(importer, GetThis(importer).dataPoint.ShapeProperties);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// This reads idx with GetIntegerValue, unlike the label and format-override
			// destinations, which use GetWpSTIntegerValue. A negative result such as -1 goes to
			// ThrowInvalidFile.
			int index = Importer.GetIntegerValue(reader, "idx");
			if (index < 0) Importer.ThrowInvalidFile();
			dataPoint.SetIdxCore(index);
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
