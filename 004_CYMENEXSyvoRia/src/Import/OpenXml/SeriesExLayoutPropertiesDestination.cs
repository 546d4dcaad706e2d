/*
 * Reads the layout-properties element of a chart-extension series into a SeriesExLayoutProperties
 * object. Child elements are dispatched by name through a static handler table. Each handler takes
 * the active destination from the top of the importer's stack and returns a destination that
 * writes one setting, passing it a delegate or a sub-object of the same properties. Enum-valued
 * children are decoded with string-to-enum tables built lazily from the exporter's own tables by
 * DictionaryUtils.CreateBackTranslationTable. Geography data is kept only as raw XML.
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
using CYMENEX.SyvoRia.Utils;
using SE = CYMENEX.SyvoRia.Model.SeriesEx;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region SeriesExLayoutPropertiesDestination
	public class SeriesExLayoutPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly SeriesExLayoutProperties layoutProperties;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("parentLabelLayout", OnParentLabelLayout);
			result.Add("regionLabelLayout", OnRegionLabelLayout);
			result.Add("visibility", OnVisibility);
			result.Add("aggregation", OnAggregation);
			result.Add("binning", OnBinning);
			result.Add("geography", OnGeography);
			result.Add("statistics", OnStatistics);
			result.Add("subtotals", OnSubtotals);
			return result;
		}
		/// <summary>
		/// This has the same stack assumption as SeriesExDestination: the cast requires this
		/// destination to be on top while its child handlers run.
		/// </summary>
		static SeriesExLayoutPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (SeriesExLayoutPropertiesDestination)importer.PeekDestination();
		}
		public SeriesExLayoutPropertiesDestination(SpreadsheetMLBaseImporter importer, SeriesExLayoutProperties layoutProperties)
			: base(importer) {
			this.layoutProperties = layoutProperties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The property's current value is passed as the default for the val attribute.
		/// </summary>
		static Destination OnParentLabelLayout(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			SeriesExLayoutProperties layoutProperties = GetThis(importer).layoutProperties;
			// The Core setters take an int, so the decoded enum is cast before it is stored.
			Action<ChartExParentLabelLayout> setValueCore = delegate(ChartExParentLabelLayout value) {
				layoutProperties.SetParentLabelLayoutCore((int)value);
			};
			return new EnumValueDestination<ChartExParentLabelLayout>(importer, ParentLabelLayoutTable.Value, setValueCore, "val", layoutProperties.ParentLabelLayout);		
		}
		static Destination OnRegionLabelLayout(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			SeriesExLayoutProperties layoutProperties = GetThis(importer).layoutProperties;
			Action<ChartExRegionLabelLayout> setValueCore = delegate (ChartExRegionLabelLayout value) {
				layoutProperties.SetRegionLabelLayoutCore((int)value);
			};
			return new EnumValueDestination<ChartExRegionLabelLayout>(importer, RegionLabelLayoutTable.Value, setValueCore, "val", layoutProperties.RegionLabelLayout);
		}
		static Destination OnVisibility(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// SeriesExDestination also calls this setter when it opens a box-and-whisker series;
			// layoutPr is a child of that element, so anything written here comes after that
			// mean-marker default.
			return new SeriesExVisibilityDestination(importer, GetThis(importer).layoutProperties.SetElementVisibilityCore);
		}
		/// <summary>
		/// An aggregation element carries no data that is read here. Its presence alone switches
		/// the binning type to Category, and EmptyDestination consumes its content. A binning
		/// element that follows writes to the same HistogramBinning object.
		/// </summary>
		static Destination OnAggregation(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			HistogramBinning binning = GetThis(importer).layoutProperties.Binning;
			binning.SetBinningTypeCore((int)HistogramBinningType.Category);
			return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
		static Destination OnBinning(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new SeriesExBinningDestination(importer, GetThis(importer).layoutProperties.Binning);
		}
		static Destination OnGeography(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartExUnsupportedContent(importer, GetThis(importer).layoutProperties.SetGeoContentCore);
		}
		/// <summary>
		/// Unlike the other enum children, statistics keeps its value in the quartileMethod
		/// attribute rather than val.
		/// </summary>
		static Destination OnStatistics(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			SeriesExLayoutProperties layoutProperties = GetThis(importer).layoutProperties;
			Action<HistogramQuartileMethod> setValueCore = delegate(HistogramQuartileMethod value) {
				layoutProperties.SetQuartileMethodCore((int)value);
			};
			return new EnumValueDestination<HistogramQuartileMethod>(importer, HistogramQuartileMethodTable.Value, setValueCore, "quartileMethod", layoutProperties.QuartileMethod);
		}
		static Destination OnSubtotals(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new SeriesExSubtotalsDestination(importer, GetThis(importer).layoutProperties.Subtotals);
		}
		readonly static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The factory lambdas defer building each table until LazyDictionary asks for it through
		/// Value, so an exporter table is built only when its matching element is met.
		/// </summary>
		internal static LazyDictionary<string, ChartExParentLabelLayout> ParentLabelLayoutTable = new LazyDictionary<string, ChartExParentLabelLayout>(() => DictionaryUtils.CreateBackTranslationTable(RelationBasedExporter.CreateParentLabelLayoutTable()));
		internal static LazyDictionary<string, ChartExRegionLabelLayout> RegionLabelLayoutTable = new LazyDictionary<string, ChartExRegionLabelLayout>(() => DictionaryUtils.CreateBackTranslationTable(RelationBasedExporter.CreateRegionLabelLayoutTable()));
		internal static LazyDictionary<string, HistogramQuartileMethod> HistogramQuartileMethodTable = new LazyDictionary<string, HistogramQuartileMethod>(() => DictionaryUtils.CreateBackTranslationTable(RelationBasedExporter.CreateHistogramQuartileMethodTable()));
	}
	#endregion
}
