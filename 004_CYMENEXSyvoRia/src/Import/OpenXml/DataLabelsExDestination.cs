/*
 * Reads the extended chart data-labels container into a DataLabelsEx. Besides the shared
 * chart-element and data-label children, it handles per-point label elements. Each of these
 * creates a DataLabelEx, adds it to Labels and parses it with its own destination. It also handles
 * hidden-label elements, whose idx values go into HiddenLabels. When the container closes, the
 * labels object is marked as applied.
 */
using System;
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataLabelsExDestination
	public class DataLabelsExDestination : DataLabelExDestinationBase {
		readonly DataLabelsEx dataLabels;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			ChartElementDestinationBase.AddChartElementHandlers(result);
			DataLabelExDestinationBase.AddDataLabelHandlers(result);
			result.Add(Tags.dataLabel, OnDataLabel);
			result.Add(Tags.dataLabelHidden, OnDataLabelHidden);
			return result;
		}
		static DataLabelsExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelsExDestination)importer.PeekDestination();
		}
		public DataLabelsExDestination(SpreadsheetMLBaseImporter importer, DataLabelsEx dataLabels)
			: base(importer, dataLabels) {
			this.dataLabels = dataLabels;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnDataLabel(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DataLabelExDestination(importer, CreateNewDataLabel(importer));
		}
		/// <summary>
		/// The label is owned by the collection's parent. It is added before its own element is
		/// parsed, so it is already stored when its idx and children are read.
		/// </summary>
		static DataLabelEx CreateNewDataLabel(SpreadsheetMLBaseImporter importer) {
			DataLabelExCollection collection = GetThis(importer).dataLabels.Labels;
			DataLabelEx result = new DataLabelEx(collection.Parent);
			collection.AddCore(result);
			return result;
		}
		static Destination OnDataLabelHidden(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExIdxUndoableCollection collection = GetThis(importer).dataLabels.HiddenLabels;
			// A negative idx is rejected. Int32.MinValue, passed below as the fallback, is
			// negative, so it would be rejected here too.
			Action<int> onValueDelegate = delegate(int idx) {
				if (idx < 0)
					importer.ThrowInvalidFile();
				collection.AddCore(idx);
			};
			return new IntegerValueDestination(importer, onValueDelegate, "idx", Int32.MinValue);
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// SetApplyCore(true) runs after the base close processing, once all child elements of the
		/// container have been handled.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			dataLabels.SetApplyCore(true);
		}
	}
	#endregion
}
