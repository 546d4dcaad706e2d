/*
 * Reads SpreadsheetML metadata-type and chart-axis elements into model objects using a set of
 * destination objects. Destinations that have child elements keep a static handler table that maps
 * child element names to static factory methods. Each factory gets its owning instance from the
 * importer with PeekDestination, picks or creates the model object for the child, and returns a
 * new destination for it. Leaf destinations read attributes in ProcessElementOpen. Axis import
 * rejects a negative id and an axis with no scaling child, and falls back to automatic text when a
 * title or units label has no text.
 */
using System;
using System.Globalization;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Export.OpenXml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region MetadataTypeDestination
	/// <summary>
	/// Copies the attributes of one metadataType element onto the MetadataType that the parent
	/// handler has already added to its collection. Every on/off flag falls back to false when its
	/// attribute is absent.
	/// </summary>
	public class MetadataTypeDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly MetadataType metadataType;
		public MetadataTypeDestination(SpreadsheetMLBaseImporter importer, MetadataType metadataType)
			: base(importer) {
			this.metadataType = metadataType;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			this.metadataType.Name = Importer.GetWpSTXString(reader, "name");
			this.metadataType.MinSupportedVersion = Importer.GetWpSTIntegerValue(reader, "minSupportedVersion");
			this.metadataType.CopyFromToGhostRow = Importer.GetWpSTOnOffValue(reader, "ghostRow", false);
			this.metadataType.CopyFromToGhostColumn = Importer.GetWpSTOnOffValue(reader, "ghostCol", false);
			this.metadataType.SurvivesValueEditing = Importer.GetWpSTOnOffValue(reader, "edit", false);
			this.metadataType.SurvivesValueDeletion = Importer.GetWpSTOnOffValue(reader, "delete", false);
			this.metadataType.CopiedToOtherCell = Importer.GetWpSTOnOffValue(reader, "copy", false);
			this.metadataType.PopulatedByPasteAll = Importer.GetWpSTOnOffValue(reader, "pasteAll", false);
			this.metadataType.PopulatedByPasteFormulas = Importer.GetWpSTOnOffValue(reader, "pasteFormulas", false);
			this.metadataType.PopulatedByPasteValues = Importer.GetWpSTOnOffValue(reader, "pasteValues", false);
			this.metadataType.PopulatedByPasteFormats = Importer.GetWpSTOnOffValue(reader, "pasteFormats", false);
			this.metadataType.PopulatedByPasteComments = Importer.GetWpSTOnOffValue(reader, "pasteComments", false);
			this.metadataType.PopulatedByPasteDataValidation = Importer.GetWpSTOnOffValue(reader, "pasteDataValidation", false);
			this.metadataType.PopulatedByPasteBorders = Importer.GetWpSTOnOffValue(reader, "pasteBorders", false);
			this.metadataType.PopulatedByPasteColWidths = Importer.GetWpSTOnOffValue(reader, "pasteColWidths", false);
			this.metadataType.PopulatedByPasteNumberFormats = Importer.GetWpSTOnOffValue(reader, "pasteNumberFormats", false);
			this.metadataType.SurvivesCellMerge = Importer.GetWpSTOnOffValue(reader, "merge", false);
			this.metadataType.CopiedToFirstOnSplit = Importer.GetWpSTOnOffValue(reader, "splitFirst", false);
			this.metadataType.CopiedToAllOnSplit = Importer.GetWpSTOnOffValue(reader, "splitAll", false);
			this.metadataType.SurvivesRowColumnShifting = Importer.GetWpSTOnOffValue(reader, "rowColShift", false);
			this.metadataType.SurvivesClearAll = Importer.GetWpSTOnOffValue(reader, "clearAll", false);
			this.metadataType.SurvivesClearFormats = Importer.GetWpSTOnOffValue(reader, "clearFormats", false);
			this.metadataType.SurvivesClearContents = Importer.GetWpSTOnOffValue(reader, "clearContents", false);
			this.metadataType.SurvivesClearComments = Importer.GetWpSTOnOffValue(reader, "clearComments", false);
			this.metadataType.PropagatedByFormulaAssignment = Importer.GetWpSTOnOffValue(reader, "assign", false);
			this.metadataType.RemovedUponDataTypeCoercion = Importer.GetWpSTOnOffValue(reader, "coerce", false);
			this.metadataType.NotifiedOnCellChanged = Importer.GetWpSTOnOffValue(reader, "adjust", false);
			this.metadataType.CellMetadata = Importer.GetWpSTOnOffValue(reader, "cellMeta", false);
		}
	}
	#endregion
	#region MetadataTypesDestination
	public class MetadataTypesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;
		/// <summary>
		/// The new MetadataType is added before its attributes are read, so the collection follows
		/// document order. A repeated element adds a second entry instead of replacing the first.
		/// </summary>
		static Destination OnMetadataType(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			MetadataTypes metadataTypes = GetThis(importer).metadataTypes;
			MetadataType newMetadataType = new MetadataType();
			metadataTypes.Add(newMetadataType);
			return new MetadataTypeDestination(importer, newMetadataType);
		}
		/// <summary>
		/// Handlers are static and shared by every instance, so the owning instance comes from the
		/// importer's current destination. The cast assumes the handler runs while this destination
		/// is the current one.
		/// </summary>
		static MetadataTypesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return ((MetadataTypesDestination)importer.PeekDestination());
		}
		#endregion
		readonly MetadataTypes metadataTypes;
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public MetadataTypesDestination(SpreadsheetMLBaseImporter importer, MetadataTypes metadataTypes)
			: base(importer) {
			this.metadataTypes = metadataTypes;
		}
		/// <summary>
		/// Builds the handler table once for all instances. The only child element name it maps is
		/// metadataType.
		/// </summary>
		static MetadataTypesDestination() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> localTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			localTable.Add("metadataType", new ElementHandler<SpreadsheetMLBaseImporter>(OnMetadataType));
			handlerTable = localTable;
		}
	}
	#endregion
	#region ChartAxisScalingExDestinationBase (abstract class)
	/// <summary>
	/// Shared base for the category and value scaling destinations. Both write into the one
	/// ScalingOptionsEx owned by the axis.
	/// </summary>
	public abstract class ChartAxisScalingExDestinationBase : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ScalingOptionsEx scaling;
		protected ChartAxisScalingExDestinationBase(SpreadsheetMLBaseImporter importer, ScalingOptionsEx scaling)
			: base(importer) {
			this.scaling = scaling;
		}
		protected ScalingOptionsEx Scaling { get { return scaling; } }
		/// <summary>
		/// setValue is called only when the attribute parses as an invariant-culture float. An
		/// absent, empty or "auto" value leaves the model untouched, and any other unparsable text
		/// throws invalid-file. For example, "1.5e2" passes 150 to setValue, "auto" does nothing,
		/// and "1,5" throws, because NumberStyles.Float accepts no group separators.
		/// </summary>
		protected void ReadScalingValue(System.Xml.XmlReader reader, string attr, Action<double> setValue) {
			string strValue = Importer.ReadAttribute(reader, attr);
			bool auto = String.IsNullOrEmpty(strValue) || strValue == "auto";
			double value;
			if (Double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				setValue(value);
			else
				if (!auto)
					Importer.ThrowInvalidFile();
		}
	}
	#endregion
	#region ChartCategoryAxisScalingExDestination
	public class ChartCategoryAxisScalingExDestination : ChartAxisScalingExDestinationBase {
		public ChartCategoryAxisScalingExDestination(SpreadsheetMLBaseImporter importer, ScalingOptionsEx scaling)
			: base(importer, scaling) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// A negative gap width is dropped silently. FixedGapWidth is set only when a width was
			// actually stored, so the flag never marks a value that was not applied.
			ReadScalingValue(reader, "gapWidth", delegate(double gapWidth) {
				if (gapWidth >= 0) {
					Scaling.SetGapWidthCore(gapWidth);
					Scaling.FixedGapWidth = true;
				}
			});
		}
	}
	#endregion
	#region ChartValueAxisScalingExDestination
	public class ChartValueAxisScalingExDestination : ChartAxisScalingExDestinationBase {
		public ChartValueAxisScalingExDestination(SpreadsheetMLBaseImporter importer, ScalingOptionsEx scaling)
			: base(importer, scaling) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// Min is read before max so the max check can compare against a min fixed on this
			// element.
			ReadScalingValue(reader, "min", delegate(double min) {
				Scaling.Min = min;
				Scaling.FixedMin = true;
			});
			ReadScalingValue(reader, "max", delegate(double max) {
				// Max is kept only if no min is fixed or max is not below min. For example,
				// min="10" with max="5" drops the max and leaves FixedMax unchanged, while
				// max="10" is accepted.
				if (!Scaling.FixedMin || max >= Scaling.Min) {
					Scaling.Max = max;
					Scaling.FixedMax = true;
                }
			});
			// Zero or negative unit values are ignored, so the current units stay in effect.
			ReadScalingValue(reader, "minorUnit", delegate(double minorUnit) {
				if (minorUnit > 0)
					Scaling.SetMinorUnitCore(minorUnit);
			});
			ReadScalingValue(reader, "majorUnit", delegate(double majorUnit) {
				if (majorUnit > 0)
					Scaling.SetMajorUnitCore(majorUnit);
			});
		}
	}
	#endregion
	#region ChartAxisUnitsExDestination
	/// <summary>
	/// Handles an axis units element. It reads the unit type from an attribute and passes a
	/// unitsLabel child on to a text-element destination for the same AxisUnitsEx.
	/// </summary>
	public class ChartAxisUnitsExDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("unitsLabel", OnUnitsLabel);
			return result;
		}
		static ChartAxisUnitsExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartAxisUnitsExDestination)importer.PeekDestination();
		}
		#endregion
		readonly AxisUnitsEx units;
		public ChartAxisUnitsExDestination(SpreadsheetMLBaseImporter importer, AxisUnitsEx units)
			: base(importer) {
			this.units = units;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnUnitsLabel(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ChartAxisUnitsLabelExDestination(importer, GetThis(importer).units);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The unit name is looked up in the same table the exporter uses, so import and export
			// agree on names. The current UnitType is passed as the fallback value.
			AxisUnitType unitType = Importer.GetWpEnumValue<AxisUnitType>(reader, "unit", RelationBasedExporter.UnitTypeTable.Value, units.UnitType);
			units.SetUnitTypeCore((int)unitType);
		}
	}
	#endregion
	#region ChartAxisUnitsLabelExDestination
	/// <summary>
	/// A units label has no handlers of its own. It reuses the generic chart-element handlers and
	/// the tx handler, and treats the AxisUnitsEx as the text element.
	/// </summary>
	public class ChartAxisUnitsLabelExDestination : ChartTextElementDestinationBase {
		#region Static
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddChartElementHandlers(result);
			AddChartTextElementHandlers(result);
			return result;
		}
		#endregion
		public ChartAxisUnitsLabelExDestination(SpreadsheetMLBaseImporter importer, AxisUnitsEx units)
			: base(importer, units) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region ChartTextElementDestinationBase
	/// <summary>
	/// Base for chart elements that carry text. It adds the tx child handler and makes sure the
	/// element ends up with some text once it closes.
	/// </summary>
	public abstract class ChartTextElementDestinationBase : ChartElementDestinationBase {
		readonly ChartExTextElement element;
		#region Static
		protected static void AddChartTextElementHandlers(ElementHandlerTable<SpreadsheetMLBaseImporter> table) {
			table.Add("tx", OnChartText);
		}
		static ChartTextElementDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartTextElementDestinationBase)importer.PeekDestination();
		}
		#endregion
		protected ChartTextElementDestinationBase(SpreadsheetMLBaseImporter importer, ChartExTextElement element)
			: base(importer, element) {
            this.element = element;
		}
		/// <summary>
		/// The text destination is given the element's parent and the element's SetTextCore as a
		/// callback, so parsed text is written straight into this element.
		/// </summary>
		static Destination OnChartText(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			ChartExTextElement element = GetThis(importer).element;
			return new ChartExTextDestination(importer, element.Parent, element.SetTextCore);
		}
		/// <summary>
		/// If no tx child set any text, the text becomes automatic before the base close runs. A
		/// title with no text therefore shows automatic text rather than none.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			if (element.Text.TextType == ChartTextType.None)
				element.Text = ChartText.Auto;
			base.ProcessElementClose(reader);
		}
	}
	#endregion
	#region ChartAxisTitleExDestination
	/// <summary>
	/// Axis titles share the same handler set as units labels and write to the axis's own Title
	/// object.
	/// </summary>
	public class ChartAxisTitleExDestination : ChartTextElementDestinationBase {
		#region Static
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddChartElementHandlers(result);
			AddChartTextElementHandlers(result);
			return result;
		}
		#endregion
		public ChartAxisTitleExDestination(SpreadsheetMLBaseImporter importer, AxisTitleEx title)
			: base(importer, title) {
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region ChartAxisExDestination
	/// <summary>
	/// Handles one axis element. Child handlers fill the axis's scaling, title, units, gridlines,
	/// tick marks, tick labels and number format, and the scaling child also decides the axis type.
	/// </summary>
	public class ChartAxisExDestination : ChartElementDestinationBase {
		#region Static
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			AddChartElementHandlers(result);
			result.Add("catScaling", OnCategoryAxisScaling);
			result.Add("valScaling", OnValueAxisScaling);
			result.Add("title", OnTitle);
			result.Add("units", OnUnits);
			result.Add("majorGridlines", OnMajorGridlines);
			result.Add("minorGridlines", OnMinorGridlines);
			result.Add("majorTickMarks", OnMajorTickMarks);
			result.Add("minorTickMarks", OnMinorTickMarks);
			result.Add("tickLabels", OnTickLabels);
			result.Add("numFmt", OnNumberFormat);
			return result;
		}
		static ChartAxisExDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return ((ChartAxisExDestination)importer.PeekDestination());
		}
		#endregion
		readonly AxisEx axis;
        public ChartAxisExDestination(SpreadsheetMLBaseImporter importer, AxisEx axis) : base(importer, axis) {
			this.axis = axis;
		}
		/// <summary>
		/// Stays null until a catScaling or valScaling child is handled. ProcessElementClose uses
		/// it to check that the axis declared a kind.
		/// </summary>
		AxisExType? AxisType { get; set; }
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// catScaling marks the axis as an argument axis. If both scaling children appear, the
		/// later one decides the type, and both write into the same Scaling object.
		/// </summary>
		static Destination OnCategoryAxisScaling(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			ChartAxisExDestination dest = GetThis(importer);
			dest.AxisType = AxisExType.Argument;
			return new ChartCategoryAxisScalingExDestination(importer, dest.axis.Scaling);
		}
		static Destination OnValueAxisScaling(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			ChartAxisExDestination dest = GetThis(importer);
			dest.AxisType = AxisExType.Value;
			return new ChartValueAxisScalingExDestination(importer, dest.axis.Scaling);
		}
		static Destination OnTitle(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ChartAxisTitleExDestination(importer, GetThis(importer).axis.Title);
		}
		static Destination OnUnits(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ChartAxisUnitsExDestination(importer, GetThis(importer).axis.Units);
		}
		/// <summary>
		/// The presence of a gridlines element alone turns those gridlines on. Its content then
		/// goes to the matching gridlines object.
		/// </summary>
		static Destination OnMajorGridlines(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			AxisEx axis = GetThis(importer).axis;
			axis.SetShowMajorGridlinesCore(true);
			return new GridLinesDestination(importer, axis.MajorGridlines);
		}
		static Destination OnMinorGridlines(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			AxisEx axis = GetThis(importer).axis;
			axis.SetShowMinorGridlinesCore(true);
			return new GridLinesDestination(importer, axis.MinorGridlines);
		}
		/// <summary>
		/// The type attribute is mapped through the tick-mark table shared with the other axis
		/// importer and falls back to Cross. The delegate writes the result back to this axis.
		/// </summary>
		static Destination OnMajorTickMarks(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			AxisEx axis = GetThis(importer).axis;
			return new EnumValueDestination<TickMark>(importer, ChartAxisDestinationBase.TickMarkTable.Value,
				delegate(TickMark value) { axis.MajorTickMarks = value; }, "type", TickMark.Cross);
		}
		static Destination OnMinorTickMarks(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			AxisEx axis = GetThis(importer).axis;
			return new EnumValueDestination<TickMark>(importer, ChartAxisDestinationBase.TickMarkTable.Value,
				delegate(TickMark value) { axis.MinorTickMarks = value; }, "type", TickMark.Cross);
		}
		/// <summary>
		/// The presence of a tickLabels element alone turns tick labels on. Its content is skipped.
		/// </summary>
		static Destination OnTickLabels(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			GetThis(importer).axis.SetShowTickLabelsCore(true);
			return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
		static Destination OnNumberFormat(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new ChartNumberFormatDestination(importer, GetThis(importer).axis.NumberFormat);
		}
		/// <summary>
		/// id is required to be non-negative, and a negative value makes the whole file invalid.
		/// hidden falls back to false when absent.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			int id = Importer.GetIntegerValue(reader, "id");
			if (id < 0)
				Importer.ThrowInvalidFile();
			axis.SetIdCore(id);
			bool hidden = Importer.GetWpSTOnOffValue(reader, "hidden", false);
			axis.SetHiddenCore(hidden);
		}
		/// <summary>
		/// The axis type must be set before the base close runs. An axis with no scaling child has
		/// no type, so the file is rejected here.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			if(AxisType != null)
				axis.SetAxisTypeCore((int)AxisType.Value);
			else
				Importer.ThrowInvalidFile();
			base.ProcessElementClose(reader);
		}
	}
	#endregion
}
