/*
 * Reads the data section of an extended chart from Open XML into the chart model, with one
 * destination object handling each element and the handler tables choosing the destination for
 * each child element. The root destination adds a ChartDataEx for each data element and passes
 * externalData on. Each data entry gains string or numeric dimensions, and each dimension reads a
 * value formula, a name formula and levels of points. Static handlers find their own instance
 * through GetThis, which casts the importer's current destination, so a handler only works while
 * its parent element's destination is on top. Leaf destinations buffer attributes and text and
 * call a callback when their element closes, so the model changes only after a child ends.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ChartDataExDestination (data)
	public class ChartDataExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly ChartEx chart;
		/// <summary>
		/// Maps the externalData and data child elements, both in the chart drawing namespace, to
		/// their static handlers.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			var result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "externalData", OnExternalData);
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "data", OnData);
			return result;
		}
		/// <summary>
		/// Built once per type and shared by all instances; handlers carry no instance and reach it
		/// through GetThis.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Casts the importer's current destination, so it throws InvalidCastException if a
		/// destination of another type is on top.
		/// </summary>
		static ChartDataExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartDataExDestination)importer.PeekDestination();
		}
		public ChartDataExDestination(SpreadsheetMLBaseImporter importer, ChartEx chart)
			: base(importer) {
			this.chart = chart;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Wraps the chart's existing ExternalData object instead of creating one, so a repeated
		/// externalData element writes into the same object again.
		/// </summary>
		static Destination OnExternalData(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ChartExternalDataExDestination(importer, GetThis(importer).chart.ExternalData);
		}
		/// <summary>
		/// Each data element appends a fresh ChartDataEx to chart.Data before its children are
		/// read, so entries keep document order; its id is filled in later by
		/// DataExDestination.ProcessElementOpen.
		/// </summary>
		static Destination OnData(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var chart = GetThis(importer).chart;
			var data = new ChartDataEx(chart);
			chart.Data.AddInternal(data);
			return new DataExDestination(importer, data);
		}
	}
	#endregion
	#region DataExDestination
	public class DataExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly ChartDataEx data;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			var result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "strDim", OnStringDimension);
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "numDim", OnNumericDimension);
			return result;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static DataExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataExDestination)importer.PeekDestination();
		}
		public DataExDestination(SpreadsheetMLBaseImporter importer, ChartDataEx data)
			: base(importer) {
			this.data = data;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The dimension is owned by data.Parent, the chart, not by the data entry, though it is
		/// listed in the entry's Dimensions.
		/// </summary>
		static Destination OnStringDimension(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var data = GetThis(importer).data;
			var dimension = new ChartExStringDimension(data.Parent);
			data.Dimensions.AddInternal(dimension);
			return new DataExStringDimensionDestination(importer, dimension);
		}
		static Destination OnNumericDimension(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var data = GetThis(importer).data;
			var dimension = new ChartExNumericDimension(data.Parent);
			data.Dimensions.AddInternal(dimension);
			return new DataExNumericDimensionDestination(importer, dimension);
		}
		/// <summary>
		/// The id attribute is required to be zero or more; a negative id rejects the whole file
		/// before SetIdCore runs.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			int id = Importer.GetIntegerValue(reader, "id");
			if (id < 0)
				Importer.ThrowInvalidFile();
			data.SetIdCore(id);
		}
	}
	#endregion
	#region ChartExternalDataExDestination
	public class ChartExternalDataExDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ChartExternalDataEx externalData;
		public ChartExternalDataExDestination(SpreadsheetMLBaseImporter importer, ChartExternalDataEx externalData) : base(importer) {
			this.externalData = externalData;
		}
		/// <summary>
		/// When the importer is told to skip external data, this returns before even calling the
		/// base method, leaving the chart's ExternalData unchanged.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			if (Importer.SkipChartExExternalDataImport)
				return;
			base.ProcessElementOpen(reader);
			// An absent or empty id rejects the file; autoUpdate is read as an on/off value that
			// falls back to false.
			string id = Importer.ReadAttribute(reader, "id");
			if (string.IsNullOrEmpty(id))
				Importer.ThrowInvalidFile();
			externalData.SetIdCore(id);
			bool autoUpdate = Importer.GetWpSTOnOffValue(reader, "autoUpdate", false);
			externalData.SetAutoUpdateCore(autoUpdate);
		}
	}
	#endregion
	#region DataExDimensionDestinationBase
	/// <summary>
	/// Shared by string and numeric dimensions: the f, nf and lvl children live in the
	/// SpreadsheetML main namespace, not the chart drawing one, and each subclass supplies the
	/// target through GetDimension.
	/// </summary>
	public abstract class DataExDimensionDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			var result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(SpreadsheetMLMacroEnabledSchemaDefinitions.Spreadsheetml2006main, "f", OnFormula);
			result.Add(SpreadsheetMLMacroEnabledSchemaDefinitions.Spreadsheetml2006main, "nf", OnNameFormula);
			result.Add(SpreadsheetMLMacroEnabledSchemaDefinitions.Spreadsheetml2006main, "lvl", OnDataLevel);
			return result;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static DataExDimensionDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataExDimensionDestinationBase)importer.PeekDestination();
		}
		/// <summary>
		/// The closure runs only when the f element closes; it passes the text through
		/// GetChartExDataReference, honoring the chart's UseDefinedNamesInDataReferences flag, and
		/// stores the result as the dimension's data reference together with the direction read
		/// from dir.
		/// </summary>
		static Destination OnFormula(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var dimension = GetThis(importer).GetDimension();
			Action<string, ChartViewSeriesDirection> action = delegate (string formula, ChartViewSeriesDirection direction) {
				formula = importer.GetChartExDataReference(formula, dimension.Parent.UseDefinedNamesInDataReferences);
				dimension.SetDataReferenceCore(new ChartExDataReference(dimension.Parent.DocumentModel, formula, direction));
			};
			return new ChartExDataReferenceDestination(importer, action);
		}
		/// <summary>
		/// Same path as OnFormula, except the converted formula becomes the dimension's name
		/// reference.
		/// </summary>
		static Destination OnNameFormula(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var dimension = GetThis(importer).GetDimension();
			Action<string, ChartViewSeriesDirection> action = delegate (string formula, ChartViewSeriesDirection direction) {
				formula = importer.GetChartExDataReference(formula, dimension.Parent.UseDefinedNamesInDataReferences);
				dimension.SetNameReferenceCore(new ChartExDataReference(dimension.Parent.DocumentModel, formula, direction));
			};
			return new ChartExDataReferenceDestination(importer, action);
		}
		/// <summary>
		/// Passes IsNumeric on so the level knows whether its points are parsed as numbers and
		/// whether formatCode is read.
		/// </summary>
		static Destination OnDataLevel(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var dimension = GetThis(importer).GetDimension();
			var dataLevel = new ChartExDataLevel(dimension.Parent);
			dimension.DataLevels.AddInternal(dataLevel);
			return new DataExLevelDestination(importer, dataLevel, dimension.IsNumeric);
		}
		protected DataExDimensionDestinationBase(SpreadsheetMLBaseImporter importer) : base(importer) {
		}
		protected abstract ChartExDataDimensionBase GetDimension();
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region DataExStringDimensionDestination
	public class DataExStringDimensionDestination : DataExDimensionDestinationBase {
		readonly ChartExStringDimension dimension;
		/// <summary>
		/// Maps each string dimension type to its attribute text, built lazily on first use; for
		/// example type="colorStr" yields ColorString.
		/// </summary>
		internal static LazyDictionary<ChartExStringDimensionType, string> DimensionTypeTable = new LazyDictionary<ChartExStringDimensionType, string>(CreateDimensionTypeTable);
		static Dictionary<ChartExStringDimensionType, string> CreateDimensionTypeTable() {
			return new Dictionary<ChartExStringDimensionType, string>() {
				{ ChartExStringDimensionType.Category, "cat" },
				{ ChartExStringDimensionType.ColorString, "colorStr" },
				{ ChartExStringDimensionType.EntityId, "entityId" },
			};
		}
		public DataExStringDimensionDestination(SpreadsheetMLBaseImporter importer, ChartExStringDimension dimension) : base(importer) {
			this.dimension = dimension;
		}
		/// <summary>
		/// A type attribute that the lookup leaves null rejects the file; the enum is stored as an
		/// int through the setter shared by all dimensions.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			ChartExStringDimensionType? dimensionType = Importer.GetWpEnumOnOffNullValue<ChartExStringDimensionType>(reader, "type", DimensionTypeTable.Value);
			if (dimensionType is null)
				Importer.ThrowInvalidFile();
			dimension.SetDimensionTypeCore((int)dimensionType.Value);
		}
		protected override ChartExDataDimensionBase GetDimension() { return dimension; }
	}
	#endregion
	#region DataExNumericDimensionDestination
	public class DataExNumericDimensionDestination : DataExDimensionDestinationBase {
		readonly ChartExNumericDimension dimension;
		/// <summary>
		/// Five numeric dimension types; for example type="x" yields XCoordinate and "colorVal"
		/// yields ColorValue.
		/// </summary>
		internal static LazyDictionary<ChartExNumericDimensionType, string> DimensionTypeTable = new LazyDictionary<ChartExNumericDimensionType, string>(CreateDimensionTypeTable);
		static Dictionary<ChartExNumericDimensionType, string> CreateDimensionTypeTable() {
			return new Dictionary<ChartExNumericDimensionType, string>() {
				{ ChartExNumericDimensionType.Value, "val" },
				{ ChartExNumericDimensionType.XCoordinate, "x" },
				{ ChartExNumericDimensionType.YCoordinate, "y" },
				{ ChartExNumericDimensionType.Size, "size" },
				{ ChartExNumericDimensionType.ColorValue, "colorVal" },
			};
		}
		public DataExNumericDimensionDestination(SpreadsheetMLBaseImporter importer, ChartExNumericDimension dimension) : base(importer) {
			this.dimension = dimension;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			ChartExNumericDimensionType? dimensionType = Importer.GetWpEnumOnOffNullValue<ChartExNumericDimensionType>(reader, "type", DimensionTypeTable.Value);
			if (dimensionType is null)
				Importer.ThrowInvalidFile();
			dimension.SetDimensionTypeCore((int)dimensionType.Value);
		}
		protected override ChartExDataDimensionBase GetDimension() { return dimension; }
	}
	#endregion
	#region DataExLevelDestination
	/// <summary>
	/// Holds one level of a dimension and fills its value list from pt children.
	/// </summary>
	public class DataExLevelDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly ChartExDataLevel level;
		readonly bool isNumeric;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			var result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(SpreadsheetMLMacroEnabledSchemaDefinitions.Spreadsheetml2006main, "pt", OnDataPoint);
			return result;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static DataExLevelDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataExLevelDestination)importer.PeekDestination();
		}
		public DataExLevelDestination(SpreadsheetMLBaseImporter importer, ChartExDataLevel level, bool isNumeric)
			: base(importer) {
			this.level = level;
			this.isNumeric = isNumeric;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Only the level is captured by the lambdas; each pt is appended in document order with
		/// its own idx, which is not checked against ptCount or for duplicates.
		/// </summary>
		static Destination OnDataPoint(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			var dataLevel = GetThis(importer);
			var dataLevelLocal = dataLevel.level;
			if (dataLevel.isNumeric)
				return new ChartExNumericValueDestination(importer, (idx, value) => dataLevelLocal.Values.AddInternal(new ChartExDataValue(idx, value)));
			else
				return new ChartExStringValueDestination(importer, (idx, value) => dataLevelLocal.Values.AddInternal(new ChartExDataValue(idx, value)));
		}
		/// <summary>
		/// ptCount must be zero or more; name is read for every level but formatCode only for
		/// numeric ones.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			int pointCount = Importer.GetIntegerValue(reader, "ptCount");
			if (pointCount < 0)
				Importer.ThrowInvalidFile();
			level.SetPointCountCore(pointCount);
			level.SetNameCore(Importer.GetWpSTXStringDecodeXmlChars(reader, "name"));
			if (isNumeric)
				level.SetFormatCodeCore(Importer.GetWpSTXStringDecodeXmlChars(reader, "formatCode"));
		}
	}
	#endregion
	#region ChartExStringValueDestination
	/// <summary>
	/// Reads one string point: idx at open, text in ProcessText, and hands both to the callback at
	/// close.
	/// </summary>
	public class ChartExStringValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<int, string> action;
		int idx;
		string value;
		public ChartExStringValueDestination(SpreadsheetMLBaseImporter importer, Action<int, string> action)
			: base(importer) {
			this.action = action;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			idx = Importer.GetIntegerValue(reader, "idx");
			if (idx < 0)
				Importer.ThrowInvalidFile();
		}
		/// <summary>
		/// Replaces any earlier text, so only the last text node reaches the callback; with no
		/// text, value stays null.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			value = Importer.DecodeXmlChars(reader.Value);
			return true;
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// Called after the base close handling, so the point is added only once the element is
			// complete.
			action(idx, value);
		}
	}
	#endregion
	#region ChartExNumericValueDestination
	/// <summary>
	/// Numeric counterpart of ChartExStringValueDestination; value keeps its default 0 if no text
	/// arrives.
	/// </summary>
	public class ChartExNumericValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<int, double> action;
		int idx;
		double value;
		public ChartExNumericValueDestination(SpreadsheetMLBaseImporter importer, Action<int, double> action)
			: base(importer) {
			this.action = action;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			idx = Importer.GetIntegerValue(reader, "idx");
			if (idx < 0)
				Importer.ThrowInvalidFile();
		}
		public override bool ProcessText(XmlReader reader) {
			string str = reader.Value;
			// Parsed with the invariant culture and Float style: "1.5E3" gives 1500, while "1,5"
			// fails and rejects the file.
			if (!Double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
				Importer.ThrowInvalidFile();
			return true;
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			action(idx, value);
		}
	}
	#endregion
	#region ChartExDataReferenceDestination
	/// <summary>
	/// Reads one f or nf element and reports its formula text and direction to the callback on
	/// close.
	/// </summary>
	public class ChartExDataReferenceDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<string, ChartViewSeriesDirection> action;
		/// <summary>
		/// Direction lookup: dir="col" gives Vertical and dir="row" gives Horizontal.
		/// </summary>
		internal static LazyDictionary<ChartViewSeriesDirection, string> FormulaDirectionTable = new LazyDictionary<ChartViewSeriesDirection, string>(CreateFormulaDirectionTable);
		string formulaBody;
		/// <summary>
		/// Vertical is kept when dir is absent or yields no match.
		/// </summary>
		ChartViewSeriesDirection formulaDirection = ChartViewSeriesDirection.Vertical;
		static Dictionary<ChartViewSeriesDirection, string> CreateFormulaDirectionTable() {
			return new Dictionary<ChartViewSeriesDirection, string> {
				{ ChartViewSeriesDirection.Vertical, "col"},
				{ ChartViewSeriesDirection.Horizontal, "row"}
			};
		}
		public ChartExDataReferenceDestination(SpreadsheetMLBaseImporter importer, Action<string, ChartViewSeriesDirection> action)
			: base(importer) {
			this.action = action;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			ChartViewSeriesDirection? formulaDirectionValue = Importer.GetWpEnumOnOffNullValue<ChartViewSeriesDirection>(reader, "dir", FormulaDirectionTable.Value);
			if (formulaDirectionValue != null)
				this.formulaDirection = formulaDirectionValue.Value;
		}
		public override bool ProcessText(XmlReader reader) {
			// The text is decoded here, but the conversion to a data reference happens in the
			// caller's callback.
			formulaBody = Importer.DecodeXmlChars(reader.Value);
			return true;
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// formulaBody is passed as is, null when the element has no text.
			action(formulaBody, formulaDirection);
		}
	}
	#endregion
	#region ChartExTextDestination
	/// <summary>
	/// Reads a chart text element that must hold exactly one of txData or rich; a second child of
	/// either kind rejects the file.
	/// </summary>
	public class ChartExTextDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<IChartText> setter;
		IChartText chartText;
		OpenXmlStringReference reference;
		readonly IChartEx parent;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			var result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "txData", OnTextData);
			result.Add(ChartExNamespaceDefinitions.WordProcessingChartDrawingNamespace, "rich", OnRichText);
			return result;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ChartExTextDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartExTextDestination)importer.PeekDestination();
		}
		public ChartExTextDestination(SpreadsheetMLBaseImporter importer, IChartEx parent, Action<IChartText> setter)
			: base(importer) {
			this.parent = parent;
			this.setter = setter;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnTextData(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExTextDestination destination = GetThis(importer);
			// Either field being set means a text child was already seen, so a second one is
			// refused.
			if (destination.chartText is not null || destination.reference is not null)
				importer.ThrowInvalidFile();
			// The reference is created before its destination so ChartExTextDataDestination can
			// fill it; turning it into a chart text waits until this element closes.
			destination.reference = new OpenXmlStringReference();
			return new ChartExTextDataDestination(importer, destination.parent, destination.reference);
		}
		static Destination OnRichText(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExTextDestination destination = GetThis(importer);
			if (destination.chartText is not null || destination.reference is not null)
				importer.ThrowInvalidFile();
			// Rich text is stored at once, and its TextProperties are then filled by the child
			// destination.
			var chartText = new ChartRichText(destination.parent);
			destination.chartText = chartText;
			return new TextPropertiesDestination(importer, chartText.TextProperties);
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// A txData reference is converted with ToChartTextRef(parent, false); if neither child
			// appeared, chartText is still null and the file is rejected before the setter is
			// called.
			if (reference is not null)
				chartText = reference.ToChartTextRef(parent, false);
			if (chartText is null)
				Importer.ThrowInvalidFile();
			setter(chartText);
		}
	}
	#endregion
}
