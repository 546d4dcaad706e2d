/*
 * Maps the children of a chart style element onto the parts of one ChartExStyle during
 * SpreadsheetML import. ChartStyleDestination holds a static table from child element name to
 * handler. Each handler recovers the active destination from the importer's stack, picks the
 * matching part of the style and returns a new destination that fills that part in. Nearly every
 * part is read by ChartStyleEntryDestination, while the marker layout element goes to
 * ChartStyleMarkerLayoutDestionation, which reads size and symbol attributes. When the element
 * itself opens, its id attribute is validated and stored on the style.
 */
using System.Xml;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartStyleDestination
	/// <summary>
	/// Destination for the style root element; it writes into the ChartExStyle passed by the caller
	/// and never replaces it, so every handler mutates that same object.
	/// </summary>
	public class ChartStyleDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Built once per type and shared by all instances, because the handlers are static and
		/// reach their instance through GetThis rather than capturing it.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> table = CreateElementHandlerTable();
		readonly ChartExStyle style;

		/// <summary>
		/// Registers 31 element names, and any child name missing here gets no handler from this
		/// destination. The axis entries resolve under style.Axis and the data point entries under
		/// style.DataPoint rather than directly on the style.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("axisTitle", OnAxisTitle);
			result.Add("categoryAxis", OnCategoryAxis);
			result.Add("chartArea", OnChartArea);
			result.Add("dataLabel", OnDataLabel);
			result.Add("dataLabelCallout", OnDataLabelCallout);
			result.Add("dataPoint", OnDataPoint);
			result.Add("dataPoint3D", OnDataPoint3D);
			result.Add("dataPointLine", OnDataPointLine);
			result.Add("dataPointMarker", OnDataPointMarker);
			result.Add("dataPointMarkerLayout", OnDataPointMarkerLayout);
			result.Add("dataPointWireframe", OnDataPointWireframe);
			result.Add("dataTable", OnDataTable);
			result.Add("downBar", OnDownBar);
			result.Add("dropLine", OnDropLine);
			result.Add("errorBar", OnErrorBar);
			result.Add("floor", OnFloor);
			result.Add("gridlineMajor", OnGridlineMajor);
			result.Add("gridlineMinor", OnGridlineMinor);
			result.Add("hiLoLine", OnHiLoLine);
			result.Add("leaderLine", OnLeaderline);
			result.Add("legend", OnLegend);
			result.Add("plotArea", OnPlotArea);
			result.Add("plotArea3D", OnPlotArea3D);
			result.Add("seriesAxis", OnSeriesAxis);
			result.Add("seriesLine", OnSeriesLine);
			result.Add("title", OnTitle);
			result.Add("trendline", OnTrendline);
			result.Add("trendlineLabel", OnTrendlineLabel);
			result.Add("upBar", OnUpBar);
			result.Add("valueAxis", OnValueAxis);
			result.Add("wall", OnWall);
			return result;
		}
		/// <summary>
		/// Handlers receive only the importer, so the owning destination is recovered from the top
		/// of its stack; the cast throws InvalidCastException if anything other than a
		/// ChartStyleDestination is there.
		/// </summary>
		static ChartStyleDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartStyleDestination)importer.PeekDestination();
		}
		public ChartStyleDestination(SpreadsheetMLBaseImporter importer, ChartExStyle style) : base(importer) {
			this.style = style;
		}
		/// <summary>
		/// Returns the shared static table, so every instance dispatches the same element names.
		/// </summary>
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return ChartStyleDestination.table; } }
		#region DestinationMethods
		static Destination OnAxisTitle(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.AxisTitle);
		} 
		static Destination OnCategoryAxis(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Axis.Category);
		}
		static Destination OnChartArea(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.ChartArea);
		}
		static Destination OnDataLabel(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataLabel);
		}
		static Destination OnDataLabelCallout(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataLabelCallout);
		}
		static Destination OnDataPoint(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataPoint.Point);
		}
		static Destination OnDataPoint3D(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataPoint.Point3D);
		}
		static Destination OnDataPointLine(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataPoint.Line);
		}
		/// <summary>
		/// dataPointMarker and dataPointMarkerLayout both target style.DataPoint.Marker: this
		/// handler fills the marker's Style entry, while the layout handler below sets Size and
		/// Symbol on the marker itself.
		/// </summary>
		static Destination OnDataPointMarker(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataPoint.Marker.Style);
		}
		static Destination OnDataPointMarkerLayout(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleMarkerLayoutDestionation(importer, GetThis(importer).style.DataPoint.Marker);
		}
		static Destination OnDataPointWireframe(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataPoint.Wireframe);
		}
		static Destination OnDataTable(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DataTable);
		}
		static Destination OnDownBar(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DownBar);
		}
		static Destination OnDropLine(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.DropLine);
		}
		static Destination OnErrorBar(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.ErrorBar);
		}
		static Destination OnFloor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Floor);
		}
		static Destination OnGridlineMajor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.GridlineMajor);
		}
		static Destination OnGridlineMinor(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.GridlineMinor);
		}
		/// <summary>
		/// The element name hiLoLine maps to the HighLowLine property.
		/// </summary>
		static Destination OnHiLoLine(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.HighLowLine);
		}
		static Destination OnLeaderline(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.LeaderLine);
		}
		static Destination OnLegend(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Legend);
		}
		static Destination OnPlotArea(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.PlotArea);
		}
		static Destination OnPlotArea3D(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.PlotArea3D);
		}
		static Destination OnSeriesAxis(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Axis.Series);
		}
		static Destination OnSeriesLine(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.SeriesLine);
		}
		static Destination OnTitle(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Title);
		}
		static Destination OnTrendline(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Trendline);
		}
		static Destination OnTrendlineLabel(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.TrendlineLabel);
		}
		static Destination OnUpBar(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.UpBar);
		}
		static Destination OnValueAxis(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Axis.Value);
		}
		static Destination OnWall(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartStyleEntryDestination(importer, GetThis(importer).style.Wall);
		}
		#endregion DestinationMethods
		/// <summary>
		/// Runs the base open handling first, then reads the id attribute with 0 passed as the
		/// default. For example, id="3" stores 3, a missing id stores 0, and id="-1" is passed to
		/// ThrowInvalidFile.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			int id = Importer.GetWpSTIntegerValue(reader, "id", 0);
			if (id < 0)
				Importer.ThrowInvalidFile();
			style.Id = id;
		}
	}
	#endregion
	
	#region ChartStyleMarkerLayoutDestionation
	/// <summary>
	/// Sets Size and Symbol on a marker from the attributes of a single element; the marker is the
	/// caller's object, so the changes land directly in the style that owns it.
	/// </summary>
	public class ChartStyleMarkerLayoutDestionation : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly IChartStyleMarker marker;
		public ChartStyleMarkerLayoutDestionation(SpreadsheetMLBaseImporter importer, IChartStyleMarker marker) : base(importer) {
			this.marker = marker;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The current marker.Size is the default, so when the attribute is absent the range
			// check applies to the size already on the marker. Accepted values run from 2 to 72
			// inclusive: 2 and 72 pass, while 1 and 73 go to ThrowInvalidFile.
			int size = Importer.GetWpSTIntegerValue(reader, "size", marker.Size);
			if (size < 2 || size > 72)
				Importer.ThrowInvalidFile();
			marker.Size = size;
			// The symbol text is looked up in the marker style table shared with
			// ChartMarkerDestination, and the existing marker.Symbol is passed as the default.
			marker.Symbol = Importer.GetWpEnumValue(reader, "symbol", ChartMarkerDestination.MarkerStyleTable.Value, marker.Symbol);
		}
	}
	#endregion
}
