/*
 * Defines two import destinations for chart XML: one reads an area series element and one reads an
 * invert-solid-fill element. Each has a static handler table that maps child element names to
 * static handlers. Because handlers are static, they get the current instance by casting the
 * importer's top destination, so that destination must already be on top when its children are
 * dispatched.
 */
#region Using Directives

using System.Xml;

using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region AreaChartSeriesDestination
	public class AreaChartSeriesDestination : SeriesBaseDestination {
		/// <summary>
		/// Built once per type and shared by every instance, so handlers must not keep per-series
		/// state here.
		/// </summary>
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly AreaSeries series;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddCommonHandlers(result);
			AddPictureOptionsHandler(result);
			AddDataLabelsAndPointsHandlers(result);
			AddTrendlinesAndErrorBarsHandlers(result);
			AddCatValHandlers(result);
			// Only extLst is added beyond the base-class handler groups.
			result.Add("extLst", OnExtList);
			return result;
		}
		/// <summary>
		/// The cast throws InvalidCastException if another destination type is on top.
		/// </summary>
		static AreaChartSeriesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (AreaChartSeriesDestination)importer.PeekDestination();
		}
		public AreaChartSeriesDestination(SpreadsheetMLBaseImporter importer, AreaSeries series, bool isFirstSeries)
			: base(importer, series, isFirstSeries) {
			this.series = series;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get {
				return handlerTable;
			}
		}
		#region Element handlers
		static Destination OnExtList(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			AreaChartSeriesDestination destination = GetThis(importer);
			// The delegate captures this destination, so a data-label range read inside the
			// extension list is stored in its DataLabelsRange.
			return new ChartSeriesExtListDestination(importer, destination.series, delegate(IOpenXmlChartDataReference value) { destination.DataLabelsRange = value; });
		}
		#endregion
	}
	#endregion
	#region InvertSolidFillFormatDestination
	public class InvertSolidFillFormatDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly ISupportsInvertSolidFillFormat series;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("spPr", OnShapeProperties);
			return result;
		}
		static InvertSolidFillFormatDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (InvertSolidFillFormatDestination)importer.PeekDestination();
		}
		public InvertSolidFillFormatDestination(SpreadsheetMLBaseImporter importer, ISupportsInvertSolidFillFormat series)
			: base(importer) {
			this.series = series;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get {
				return handlerTable;
			}
		}
		#region Element Handlers
		static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ISupportsInvertSolidFillFormat series = GetThis(importer).series;
			// The series' InvertSolidFillFormat object is handed to the shape-properties
			// destination.
			return new ChartShapePropertiesDestination(importer, series.InvertSolidFillFormat);
		}
		#endregion
	}
	#endregion
}
