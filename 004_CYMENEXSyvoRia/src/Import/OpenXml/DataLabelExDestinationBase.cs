/*
 * Shared base for extended data-label destinations. It supplies the handlers for the
 * number-format, separator and visibility children, and on open it reads the optional pos
 * attribute into the label. Each handler is static and finds its instance through the importer's
 * current destination. It then gives a nested destination either a setter or a sub-object of the
 * stored label.
 */
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataLabelExDestinationBase
	public abstract class DataLabelExDestinationBase : ChartElementDestinationBase {
		readonly DataLabelExBase dataLabel;
		/// <summary>
		/// Derived classes call this while building their static tables, so every label-like
		/// element shares these three children.
		/// </summary>
		protected static void AddDataLabelHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> table) {
			table.Add(Tags.numFmt, OnNumberFormat);
			table.Add(Tags.separator, OnSeparator);
			table.Add(Tags.visibility, OnVisibility);
		}
		/// <summary>
		/// The handlers are static, so the instance comes from the importer's current destination.
		/// The cast assumes that destination derives from this class.
		/// </summary>
		static DataLabelExDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelExDestinationBase)importer.PeekDestination();
		}
		protected DataLabelExDestinationBase(SpreadsheetMLBaseImporter importer, DataLabelExBase dataLabel) : base(importer, dataLabel) {
			this.dataLabel = dataLabel;
		}
		static Destination OnNumberFormat(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartNumberFormatDestination(importer, GetThis(importer).dataLabel.NumberFormat);
		}
		static Destination OnSeparator(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			DataLabelExBase dataLabel = GetThis(importer).dataLabel;
			// The nested destination gets the setter, not the label, so the separator text reaches
			// the model only when that destination calls it.
			return new StringValueTagInnerReaderDestination(importer, dataLabel.SetSeparatorCore);
		}
		static Destination OnVisibility(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DataLabelExVisibilityDestination(importer, GetThis(importer).dataLabel.SetVisibilityCore);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// pos is mapped through the exporter's position table, so import and export share one
			// mapping. A null result leaves the label position unchanged.
			DataLabelPosition? labelPosition = Importer.GetWpEnumOnOffNullValue<DataLabelPosition>(reader, "pos", RelationBasedExporter.DataLabelPositionTable.Value);
			if (labelPosition != null)
				dataLabel.SetLabelPositionCore((int)labelPosition);
		}
	}
	#endregion
}
