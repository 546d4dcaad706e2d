/*
 * Reads one chart-extension series element into a SeriesEx. ProcessElementOpen checks and applies
 * the element's attributes, and child elements are dispatched by name through a static handler
 * table. Each handler finds the active SeriesExDestination on top of the importer's destination
 * stack and returns a child destination bound to part of the same series, such as its data points,
 * labels or layout properties. Value colors and their positions are kept only as raw XML. Negative
 * indexes or ids, and a layout that cannot be resolved, end the import through ThrowInvalidFile.
 */
using System;
using System.Xml;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using SE = CYMENEX.SyvoRia.Model.SeriesEx;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region SeriesExDestination
	public class SeriesExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly SeriesEx series;
		/// <summary>
		/// Built once into the static handlerTable and shared by every instance, because the
		/// handlers hold no instance state and reach the series through GetThis.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("tx", OnText);
			result.Add("spPr", OnShapeProperties);
			result.Add("valueColors", OnValueColors);
			result.Add("valueColorPositions", OnValueColorPositions);
			result.Add("dataPt", OnDataPoint);
			result.Add("dataLabels", OnDataLabels);
			result.Add("dataId", OnDataId);
			result.Add("layoutPr", OnLayoutProperties);
			result.Add("axisId", OnAxisId);
			return result;
		}
		/// <summary>
		/// Relies on this destination being on top of the stack when a child handler runs; the cast
		/// throws otherwise.
		/// </summary>
		static SeriesExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (SeriesExDestination)importer.PeekDestination();
		}
		public SeriesExDestination(SpreadsheetMLBaseImporter importer, SeriesEx series)
			: base(importer) {
			this.series = series;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnText(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var series = GetThis(importer).series;
			return new ChartExTextDestination(importer, series.Parent, series.SetTextCore);
		}
		static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartShapePropertiesDestination(importer, GetThis(importer).series.ShapeProperties);
		}
		static Destination OnValueColors(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartExUnsupportedContent(importer, GetThis(importer).series.SetValueColorsContentCore);
		}
		static Destination OnValueColorPositions(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartExUnsupportedContent(importer, GetThis(importer).series.SetValueColorPositionsContentCore);
		}
		static Destination OnDataPoint(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DataPointExDestination(importer, CreateNewDataPoint(importer));
		}
		/// <summary>
		/// The new point is attached to the collection before its contents are read, so points end
		/// up in document order and the child destination fills an object that is already in place.
		/// </summary>
		static DataPointEx CreateNewDataPoint(SpreadsheetMLBaseImporter importer) {
			DataPointExCollection collection = GetThis(importer).series.DataPoints;
			DataPointEx result = new DataPointEx(collection.Parent);
			collection.AddCore(result);
			return result;
		}
		static Destination OnDataLabels(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DataLabelsExDestination(importer, GetThis(importer).series.DataLabels);
		}
		static Destination OnDataId(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			SeriesEx series = GetThis(importer).series;
			// int.MinValue is the default passed below; being negative, it would be rejected here
			// like any other negative id if it reaches this delegate.
			Action<int> setValueCore = delegate(int value) {
				if (value < 0)
					importer.ThrowInvalidFile();
				series.SetDataIdCore(value);
			};
			return new IntegerValueDestination(importer, setValueCore, "val", int.MinValue);
		}
		static Destination OnLayoutProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new SeriesExLayoutPropertiesDestination(importer, GetThis(importer).series.LayoutProperties);
		}
		static Destination OnAxisId(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExIdxUndoableCollection idxCollection = GetThis(importer).series.AxisIdx;
			// Each axisId element appends one index, so a series can reference several axes, kept
			// in document order.
			Action<int> setValueCore = delegate(int idx) {
				if (idx < 0)
					importer.ThrowInvalidFile();
				idxCollection.AddCore(idx);
			};
			return new IntegerValueDestination(importer, setValueCore, "val", int.MinValue);
		}

		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// layoutId is required: if no layout value comes back from the lookup against the
			// exporter's layout table, the file is rejected.
			SeriesExLayout? layout = Importer.GetWpEnumOnOffNullValue(reader, "layoutId", RelationBasedExporter.SeriesExLayoutTable.Value);
			if(!layout.HasValue)
				Importer.ThrowInvalidFile();
			series.SetLayoutCore((int)layout.Value);
			// Layout is set before this check because the check reads it back; box-and-whisker series
			// start with the mean marker visible.
			if(series.Layout == SeriesExLayout.BoxWhisker)
				series.LayoutProperties.SetElementVisibilityCore((int)ChartExVisibility.MeanMarker);
			bool hidden = Importer.GetOnOffValue(reader, "hidden", false);
			series.SetHiddenCore(hidden);
			// ownerIdx and formatIdx are optional; when present they must be non-negative, and
			// when absent the series keeps its existing values.
			int? ownerIdx = Importer.GetIntegerNullableValue(reader, "ownerIdx");;
			if(ownerIdx != null) {
				if(ownerIdx < 0)
					Importer.ThrowInvalidFile();
				series.SetOwnerIdxCore(ownerIdx.Value);
			}
			// A missing or empty uniqueId leaves UniqueIdx unchanged.
			string uniqueId = Importer.ReadAttribute(reader, "uniqueId");
			if(!String.IsNullOrEmpty(uniqueId))
				series.UniqueIdx = uniqueId;
			int? formatIdx = Importer.GetIntegerNullableValue(reader, "formatIdx");;
			if(formatIdx != null) {
				if(formatIdx < 0)
					Importer.ThrowInvalidFile();
				series.SetFormatIdxCore(formatIdx.Value);
			}
		}
		/// <summary>
		/// Although declared after the methods, it is the class's only static field, so its
		/// initializer runs before any handler can be looked up.
		/// </summary>
		readonly static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
