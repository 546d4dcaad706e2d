/*
 * Reads the attributes of auto-filter child elements and query-table extension elements from a
 * SpreadsheetML worksheet, and writes them into the filter model. Each destination receives its
 * target when it is constructed: an AutoFilterColumn, a filter collection or a QueryTable. It does
 * all its work in ProcessElementOpen, reading the attributes of the element the reader is on. Most
 * handlers set properties on the column; the custom-filter and filter-value handlers append
 * entries to a collection instead. Enumeration attributes are converted to enum values through
 * lookup tables held by RelationBasedExporter.
 */
using System;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.CustomXmlSerializer;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Utils.UI;
using CYMENEX.Utils.Internal;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.Localization;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region LeafAutoFilterColumnDestinationBase (abstract class)
	/// <summary>
	/// Shared base for the handlers that change a single AutoFilterColumn. The Guard check rejects
	/// a null column when the handler is built, so subclasses can use the property without checking
	/// it again.
	/// </summary>
	public abstract class LeafAutoFilterColumnDestinationBase : LeafElementDestination<SpreadsheetMLBaseImporter> {
		#region Fields
		readonly AutoFilterColumn autoFilterColumn;
		#endregion
		protected LeafAutoFilterColumnDestinationBase(SpreadsheetMLBaseImporter importer, AutoFilterColumn autoFilterColumn)
			: base(importer) {
			Guard.ArgumentNotNull(autoFilterColumn, "autoFilterColumn");
			this.autoFilterColumn = autoFilterColumn;
		}
		#region Properties
		protected internal AutoFilterColumn AutoFilterColumn { get { return autoFilterColumn; } }
		#endregion
	}
	#endregion
	#region ColorFilterDestination
	public class ColorFilterDestination : LeafAutoFilterColumnDestinationBase {
		#region Fields
		readonly FilterColumnDestination filterColumnDestination;
		#endregion
		public ColorFilterDestination(SpreadsheetMLBaseImporter importer, FilterColumnDestination filterColumnDestination)
			: base(importer, filterColumnDestination.AutoFilterColumn) {
			this.filterColumnDestination = filterColumnDestination;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// int.MinValue is the fallback when dxfId is absent. The file's index is translated
			// through the style sheet, and the result is stored on the parent column destination
			// rather than on the column itself.
			int differentialFormatIndex = Importer.GetIntegerValue(reader, "dxfId", int.MinValue);
			filterColumnDestination.DifferentialFormatIndex = Importer.StyleSheet.GetDifferentialFormatIndex(differentialFormatIndex);
			// The cellColor attribute defaults to true, so the column filters by cell fill unless
			// the attribute turns it off.
			AutoFilterColumn.FilterByCellFill = Importer.GetOnOffValue(reader, "cellColor", true);
		}
	}
	#endregion
	#region CustomFilterDestination
	public class CustomFilterDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		#region Fields
		readonly CustomFilterCollection customFilters;
		#endregion
		public CustomFilterDestination(SpreadsheetMLBaseImporter importer, CustomFilterCollection customFilters)
			: base(importer) {
			Guard.ArgumentNotNull(customFilters, "customFilters");
			this.customFilters = customFilters;
		}
		#region Properties
		protected internal CustomFilterCollection CustomFilters { get { return customFilters; } }
		#endregion
		public override void ProcessElementOpen(XmlReader reader) {
			// Each customFilter element adds one new CustomFilter to the collection. When the
			// operator attribute is missing, the operator falls back to Equal.
			CustomFilter filter = new CustomFilter();
			filter.FilterOperator = Importer.GetWpEnumValue<FilterComparisonOperator>(reader, "operator",
				RelationBasedExporter.FilterComparisonOperatorTable.Value, FilterComparisonOperator.Equal);
			string val = Importer.ReadAttribute(reader, "val");
			// A missing or empty val leaves the filter's Value at its default.
			if (!string.IsNullOrEmpty(val))
				filter.Value = val;
			// Derives the filter's numeric value from its text, using the document's data context.
			filter.UpdateNumericValue(Importer.DocumentModel.DataContext, false);
			CustomFilters.Add(filter);
		}
	}
	#endregion
	#region DynamicFilterDestination
	public class DynamicFilterDestination : LeafAutoFilterColumnDestinationBase {
		public DynamicFilterDestination(SpreadsheetMLBaseImporter importer, AutoFilterColumn autoFilterColumn)
			: base(importer, autoFilterColumn) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string type = Importer.ReadAttribute(reader, "type");
			// A dynamic filter without a type stops the import as an invalid file. A type that is
			// present but not found in the table maps to DynamicFilterType.Null.
			if (string.IsNullOrEmpty(type))
				Importer.ThrowInvalidFile("Has no dymamic filter type");
			AutoFilterColumn.DynamicFilterType = Importer.GetWpEnumValueCore<DynamicFilterType>(type, RelationBasedExporter.DynamicFilterTypeTable.Value, DynamicFilterType.Null);
			// -1 is stored when val or maxVal is absent.
			AutoFilterColumn.DynamicMinValue = Importer.GetWpSTFloatValue(reader, "val", -1);
			AutoFilterColumn.DynamicMaxValue = Importer.GetWpSTFloatValue(reader, "maxVal", -1);
		}
	}
	#endregion
	#region FilterDestination
	public class FilterDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		#region Fields
		readonly FilterCollection filters;
		#endregion
		public FilterDestination(SpreadsheetMLBaseImporter importer, FilterCollection filters)
			: base(importer) {
			Guard.ArgumentNotNull(filters, "filters");
			this.filters = filters;
		}
		#region Properties
		protected internal FilterCollection Filters { get { return filters; } }
		#endregion
		public override void ProcessElementOpen(XmlReader reader) {
			string val = Importer.ReadAttribute(reader, "val");
			// A missing or empty val adds nothing, so the collection never gets a blank entry.
			if (string.IsNullOrEmpty(val))
				return;
			Filters.AddWithoutHistoryAndNotifications(val);
		}
	}
	#endregion
	#region IconFilterDestination
	public class IconFilterDestination : LeafAutoFilterColumnDestinationBase {
		public IconFilterDestination(SpreadsheetMLBaseImporter importer, AutoFilterColumn autoFilterColumn)
			: base(importer, autoFilterColumn) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string iconSetType = Importer.ReadAttribute(reader, "iconSet");
			// Without an iconSet attribute the column keeps its current icon set. Unrecognised
			// text maps to Arrows3.
			if (!string.IsNullOrEmpty(iconSetType))
				AutoFilterColumn.IconSetType = Importer.GetWpEnumValueCore<IconSetType>(iconSetType, RelationBasedExporter.IconSetTypeTable.Value, IconSetType.Arrows3);
			// iconId becomes -1 when the attribute is absent.
			AutoFilterColumn.IconId = Importer.GetWpSTIntegerValue(reader, "iconId", -1);
		}
	}
	#endregion
	#region ExtensionQueryTableDestination
	public class ExtensionQueryTableDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly QueryTable queryTable;
		public ExtensionQueryTableDestination(SpreadsheetMLBaseImporter importer, QueryTable queryTable)
			: base(importer) {
			this.queryTable = queryTable;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// Both flags default to false when the attributes are missing.
			queryTable.Clipped = Importer.GetOnOffValue(reader, "clipped", false);
			queryTable.DrillThrough = Importer.GetOnOffValue(reader, "drillThrough", false);
			queryTable.SourceDataName = Importer.GetWpSTStringDecodeXmlChars(reader, "sourceDataName");
		}
	}
	#endregion
	#region Top10Destination
	public class Top10Destination : LeafAutoFilterColumnDestinationBase {
		public Top10Destination(SpreadsheetMLBaseImporter importer, AutoFilterColumn autoFilterColumn)
			: base(importer, autoFilterColumn) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// top defaults to true, so the filter keeps the highest values unless top is turned
			// off.
			AutoFilterColumn.FilterByTopOrder = Importer.GetWpSTOnOffValue(reader, "top", true);
			bool percent = Importer.GetWpSTOnOffValue(reader, "percent", false);
			// For example, percent="1" with val="10" gives a Percent filter with a value of 10.
			// Without percent, the same val means ten items.
			AutoFilterColumn.Top10FilterType = percent ? Top10FilterType.Percent : Top10FilterType.Items;
			float topOrBottomDoubleValue = Importer.GetWpSTFloatValue(reader, "val", Single.MinValue);
			// Single.MinValue marks a missing val, and a missing val aborts the import. Any other
			// value, negative ones included, is accepted.
			if (topOrBottomDoubleValue == Single.MinValue)
				Importer.ThrowInvalidFile("Has no top10 value");
			AutoFilterColumn.TopOrBottomDoubleValue = topOrBottomDoubleValue;
			// filterVal falls back to -1 when it is absent.
			AutoFilterColumn.FilterDoubleValue = Importer.GetWpSTFloatValue(reader, "filterVal", -1);
		}
	}
	#endregion
}
