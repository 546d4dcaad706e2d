/*
 * Defines the element types of an extended chart model: a formula-backed data reference, a color
 * map built from data point fills, data values that write themselves into history, and child
 * elements (legend, plot area, data labels, data points, format overrides). Most property setters
 * follow one pattern: skip a no-op change, build a history item holding old and new values, add it
 * to the document model's history and execute it. The item then calls a Set...Core method that
 * stores the value and invalidates the parent chart. ChartPresenter lazily builds a chart
 * controller from a document service and caches one rendered image. ChartUpdater reruns the
 * chart's data update when document content or number formats change.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region ChartExDataReference (ChartEx-specific)

	/// <summary>
	/// Holds formula text inside a FormulaData that this reference owns, together with a series
	/// direction; its ISupportsInvalidate implementation is empty.
	/// </summary>
	public class ChartExDataReference : ISupportsInvalidate {
		/// <summary>
		/// A null source gives null; otherwise the clone is rebuilt from the formula text against
		/// targetModel, so it gets its own FormulaData in that model.
		/// </summary>
		public static ChartExDataReference MakeClone(ChartExDataReference source, DocumentModel targetModel) {
			if (source == null)
				return null;
			return new ChartExDataReference(targetModel, source.FormulaBody, source.FormulaDirection);
		}
		/// <summary>
		/// Two nulls are equal and one null is unequal; otherwise it compares model identity,
		/// formula text and direction, with string == comparing the text ordinally, so "A1" and
		/// "$A$1" count as different.
		/// </summary>
		public static bool Equals(ChartExDataReference first, ChartExDataReference second) {
			if (first == null && second == null)
				return true;
			if (first != null && second != null)
				return first.DocumentModel == second.DocumentModel && first.FormulaBody == second.FormulaBody && first.FormulaDirection == second.FormulaDirection;
			return false;
		}
		/// <summary>
		/// The FormulaData gets this reference as its Parent before the formula body is assigned.
		/// </summary>
		public ChartExDataReference(DocumentModel documentModel, string formulaBody, ChartViewSeriesDirection formulaDirection) {
			this.DocumentModel = documentModel;
			this.FormulaData = new FormulaData(documentModel);
			this.FormulaData.Parent = this;
			this.FormulaData.FormulaBody = formulaBody;
			this.FormulaDirection = formulaDirection;
		}
		public DocumentModel DocumentModel { get; }
		protected internal FormulaData FormulaData { get; }
		public string FormulaBody { get { return this.FormulaData.FormulaBody; } }
		public ChartViewSeriesDirection FormulaDirection { get; }

		/// <summary>
		/// Invalidation requests through ISupportsInvalidate have no effect on this reference.
		/// </summary>
		void ISupportsInvalidate.Invalidate() {
		}
		/// <summary>
		/// Parses the formula again with "=" prefixed under import/export settings, and restores
		/// workbook settings in finally even if parsing throws; if the evaluated result is a cell
		/// range, each of its areas is added as a separate entry, and a non-range result adds
		/// nothing.
		/// </summary>
		protected internal void ObtainReferencedRanges(FormulaReferencedRanges target) {
			ParsedExpression refExpression = null;
			WorkbookDataContext context = DocumentModel.DataContext;
			context.SetImportExportSettings();
			try {
				refExpression = context.ParseExpression("=" + FormulaBody, OperandDataType.Default, false);
			} finally {
				context.SetWorkbookDefinedSettings();
			}
			if (refExpression != null) {
				VariantValue refEvaluateResult = refExpression.Evaluate(context);
				if (refEvaluateResult.IsCellRange) {
					foreach (CellRange area in refEvaluateResult.CellRangeValue.GetAreasEnumerable()) {
						FormulaReferencedRange val = new FormulaReferencedRange(area, 0, 0, true);
						target.Add(val);
					}
				}
			}
		}
		/// <summary>
		/// Unlike ObtainReferencedRanges, this evaluates the FormulaData's existing Expression
		/// under the current context settings and returns the whole range; it returns null when
		/// there is no expression or the result is not a range.
		/// </summary>
		internal CellRangeBase GetReferencedRange() {
			ParsedExpression refExpression = FormulaData.Expression;
			if (refExpression != null) {
				VariantValue value = refExpression.Evaluate(this.DocumentModel.DataContext);
				if (value.IsCellRange)
					return value.CellRangeValue;
			}
			return null;
		}
	}
	#endregion

	#region ColorExDataReference (ChartEx-specific)

	/// <summary>
	/// Maps data point index to an ARGB integer in the inherited ColorMap.
	/// </summary>
	public class ColorExDataReference : ColorDataReferenceBase {
		public ColorExDataReference() {
		}
		/// <summary>
		/// A null collection throws, and the parent must implement IChartBase for the cast to
		/// succeed; each point is resolved through a single color builder that the loop reuses.
		/// </summary>
		public ColorExDataReference(DataPointExCollection dataPoints) {
			Guard.ArgumentNotNull(dataPoints, "dataPoints");
			BlackAndWhiteMode = ((IChartBase)dataPoints.Parent).BlackAndWhiteMode;
			ModelChart.ChartAppearanceColorBuilder colorBuilder = CreateColorBuilder(dataPoints.DocumentModel);
			foreach (DataPointEx point in dataPoints)
				SetColorMap(point.ShapeProperties, point.Idx, colorBuilder);
		}
		/// <summary>
		/// The builder resolves fills against a transparent background.
		/// </summary>
		protected ModelChart.ChartAppearanceColorBuilder CreateColorBuilder(CYMENEX.Office.IDocumentModel documentModel) {
			DrawingColor background = DrawingColor.Create(documentModel, CYMENEX.Utils.DXColor.Transparent);
			return new ModelChart.ChartAppearanceColorBuilder(background, false);
		}
		/// <summary>
		/// Points whose fill type is None are skipped and get no map entry; a later point with the
		/// same idx overwrites the earlier color, and black-and-white mode stores the grayscale
		/// form.
		/// </summary>
		protected void SetColorMap(ShapeProperties shapeProperties, int idx, ModelChart.ChartAppearanceColorBuilder colorBuilder) {
			if (shapeProperties.Fill.FillType == DrawingFillType.None)
				return;
			shapeProperties.Fill.Visit(colorBuilder);
			System.Drawing.Color color = colorBuilder.ResultColor;
			if (BlackAndWhiteMode)
				color = ConvertToGrayScale(color);
			ColorMap[idx] = color.ToArgb();
		}
		/// <summary>
		/// Only the color maps are compared, not BlackAndWhiteMode. Equal counts plus every key of
		/// other present here with the same value means the maps are identical; otherColor holds
		/// this instance's value.
		/// </summary>
		public override bool Equals(IDataReference value) {
			ColorExDataReference other = value as ColorExDataReference;
			if (other == null)
				return false;
			if (ColorMap.Count != other.ColorMap.Count)
				return false;
			int otherColor;
			foreach (KeyValuePair<int, int> entry in other.ColorMap) {
				if (!ColorMap.TryGetValue(entry.Key, out otherColor))
					return false;
				if (otherColor != entry.Value)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Copies the already-resolved ARGB entries into a reference built by the parameterless
		/// constructor.
		/// </summary>
		public override IDataReference CloneTo(DocumentModel documentModel) {
			ColorExDataReference newColorReference = new ColorExDataReference();
			foreach (KeyValuePair<int, int> entry in ColorMap)
				newColorReference.ColorMap[entry.Key] = entry.Value;
			return newColorReference;
		}
	}
	#endregion

	#region ChartExDataValue

	/// <summary>
	/// An immutable index/value pair; the double or string passes into a VariantValue, and
	/// IsNumeric reads from it.
	/// </summary>
	public class ChartExDataValue {
		public ChartExDataValue(int idx, double value) {
			Idx = idx;
			Value = value;
		}
		public ChartExDataValue(int idx, string value) {
			Idx = idx;
			Value = value;
		}
		public int Idx { get; }
		public VariantValue Value { get; }
		public bool IsNumeric { get { return Value.IsNumeric; } }
	}
	/// <summary>
	/// Items are immutable, so a copy is the same instance. With SupportsHistoryObjects false,
	/// items are written inline through SerializeItem, while the other collections here read back
	/// an object id and resolve it.
	/// </summary>
	public class ChartExDataValueCollection : ChartExUndoableCollection<ChartExDataValue> {
		public ChartExDataValueCollection(IChartEx parent) : base(parent) { }
		protected override ChartExDataValue CreateCopyOf(ChartExDataValue source) { return source; }
		protected override bool SupportsHistoryObjects { get { return false; } }
		/// <summary>
		/// Format: index, numeric flag, then a double or the inline text; DeserializeItem must read
		/// in the same order.
		/// </summary>
		protected override void SerializeItem(IHistoryWriter writer, ChartExDataValue item) {
			writer.Write(item.Idx);
			writer.Write(item.IsNumeric);
			if (item.IsNumeric)
				writer.Write(item.Value.NumericValue);
			else
				writer.Write(item.Value.InlineTextValue);
		}
		public override ChartExDataValue DeserializeItem(IHistoryReader reader) {
			int idx = reader.ReadInt32();
			bool isNumeric = reader.ReadBoolean();
			if (isNumeric)
				return new ChartExDataValue(idx, reader.ReadDouble());
			return new ChartExDataValue(idx, reader.ReadString());
		}
	}
	#endregion

	#region ChartExChild

	/// <summary>
	/// The parent is required; DocumentModel is reached by casting the parent to IChartBase on each
	/// access.
	/// </summary>
	public abstract class ChartExChild {
		protected ChartExChild(IChartEx parent) {
			Guard.ArgumentNotNull(parent, "parent");
			Parent = parent;
		}
		public IChartEx Parent { get; }
		protected internal DocumentModel DocumentModel { get { return ((IChartBase)Parent).DocumentModel; } }
	}

	#endregion

	#region ChartExElement

	/// <summary>
	/// Owns shape and text properties whose Parent is the chart, not this element.
	/// </summary>
	public abstract class ChartExElement : ChartExChild, ISupportsCopyFrom<ChartExElement>, ISpreadsheetChildObject {
		protected ChartExElement(IChartEx parent)
			: base(parent) {
			ShapeProperties shapeProperties = new ShapeProperties(DocumentModel);
			shapeProperties.Parent = parent;
			ShapeProperties = shapeProperties;
			this.TextProperties = new TextProperties(this.DocumentModel) { Parent = parent };
		}
		public ShapeProperties ShapeProperties { get; }
		public TextProperties TextProperties { get; }
		/// <summary>
		/// Copies contents into the existing property objects, so references held to
		/// ShapeProperties and TextProperties stay valid.
		/// </summary>
		public void CopyFrom(ChartExElement other) {
			Guard.ArgumentNotNull(other, "other");
			ShapeProperties.CopyFrom(other.ShapeProperties);
			TextProperties.CopyFrom(other.TextProperties);
		}
		#region ISpreadsheetChildObject implementation
		object ISpreadsheetChildObject.Parent { get { return Parent; } }
		#endregion
		public virtual void ResetToStyle() {
			ShapeProperties.ResetToStyle();
			TextProperties.ResetToStyle();
		}
	}
	#endregion

	#region ChartPresenter

	/// <summary>
	/// Keeps a controller, the model chart bound to it, and one cached image with the dpi scale it
	/// was rendered at; the cached image is owned and disposed here.
	/// </summary>
	internal class ChartPresenter : IDisposable {
		readonly IChartBase chart;
		CYMENEX.Charts.Model.IController controller;
		CYMENEX.Charts.Model.ChartBase modelChart;
		CYMENEX.Office.Utils.OfficeImage cachedImage = null;
		float dpiScale = 1F;

		public ChartPresenter(IChartBase chart) {
			Guard.ArgumentNotNull(chart, "chart");
			this.chart = chart;
		}
		DocumentModel DocumentModel { get { return chart.DocumentModel; } }
		/// <summary>
		/// On first access the controller comes from the document's factory service and is null if
		/// there is no service or factory. A model chart is then created; if the chart returns
		/// none, ResetController detaches it, and the next access tries CreateModelChart again.
		/// </summary>
		public CYMENEX.Charts.Model.IController Controller {
			get {
				if (controller == null) {
					CYMENEX.SyvoRia.Services.IChartControllerFactoryService service = DocumentModel.GetService<CYMENEX.SyvoRia.Services.IChartControllerFactoryService>();
					controller = service?.CreateFactory(chart)?.CreateController();
				}
				if (modelChart == null && controller != null) {
					modelChart = chart.CreateModelChart();
					if (modelChart != null)
						controller.ChartModel = modelChart;
					else
						ResetController();
				}
				return controller;
			}
		}
		/// <summary>
		/// ResetController runs first to detach the model and drop the image, and then the
		/// controller is disposed if it implements IDisposable.
		/// </summary>
		public void Dispose() {
			ResetController();
			if (controller != null) {
				IDisposable controllerDispoasble = controller as IDisposable;
				if (controllerDispoasble != null)
					controllerDispoasble.Dispose();
				controller = null;
			}
		}
		/// <summary>
		/// Keeps the controller instance but clears the model chart, so the next Controller access
		/// rebuilds it from current chart data; the cached image is dropped even when there is no
		/// controller.
		/// </summary>
		public void ResetController() {
			if (controller != null) {
				modelChart = null;
				controller.ChartModel = null;
			}
			ResetCachedImage();
		}
		public void ResetCachedImage() {
			if (cachedImage != null) {
				cachedImage.Dispose();
				cachedImage = null;
			}
		}
		/// <summary>
		/// A change in size or scale discards both the image and the model chart: an image cached
		/// at 400x300 and scale 1.0, then requested at scale 1.5, is re-rendered. Returns null when
		/// no factory or controller is available.
		/// </summary>
		public CYMENEX.Office.Utils.OfficeImage GetCachedImage(System.Drawing.Size size, float dpiScale = 1f, object dpiProvider = null) {
			if(cachedImage != null && (!cachedImage.SizeInPixels.Equals(size) || this.dpiScale != dpiScale)) // a cached image rendered at another dpi scale can't be reused and must be cleared in order to generate the chart with the right dpiScale
				ResetController();
			if (cachedImage == null) {
				CYMENEX.SyvoRia.Services.IChartControllerFactoryService service = DocumentModel.GetService<CYMENEX.SyvoRia.Services.IChartControllerFactoryService>();
				CYMENEX.Charts.Model.ModelControllerFactoryBase factory = service?.CreateFactory(chart);
				if (factory == null || Controller == null)
					return null;
				// The bitmap has the requested pixel size, and the model bounds cover all of it.
				CYMENEX.Drawing.DXImage m_image = new CYMENEX.Drawing.DXBitmap(size.Width, size.Height);
				using (CYMENEX.Drawing.Internal.IDXGraphics graphics = m_image.CreateGraphics()) {
					CYMENEX.Charts.Model.ModelRect modelBounds = new CYMENEX.Charts.Model.ModelRect(0, 0, size.Width, size.Height);
					// Scale 1 uses the three-argument context; any other scale also passes
					// dpiProvider.
					CYMENEX.Charts.Model.IChartRenderContext context = (dpiScale == 1f)
						? factory.CreateRenderContext(modelBounds, graphics, modelBounds)
						: factory.CreateRenderContext(modelBounds, graphics, modelBounds, dpiProvider);
					Controller.RenderChart(context);
				}
				// 3D charts are flipped vertically after rendering.
				if (chart.Is3DChart)
					m_image.FlipVertical();
				this.cachedImage = CYMENEX.Office.Utils.OfficeImage.CreateImage(m_image);
				// The scale is recorded only after a successful render, so the next call compares
				// against the scale of the image actually cached.
				this.dpiScale = dpiScale;
			}
			return cachedImage;
		}
	}
	#endregion

	#region ChartUpdater

	/// <summary>
	/// Both document events go to one handler; the subscribed flag makes repeated Subcribe or
	/// Unsubscribe calls harmless, so UpdateData runs once per event.
	/// </summary>
	class ChartUpdater {
		readonly IChartBase chart;
		bool subscribed = false;
		public ChartUpdater(IChartBase chart) {
			this.chart = chart;
		}
		public void Subcribe() {
			if (!subscribed) {
				subscribed = true;
				chart.DocumentModel.ContentVersionChanged += DocumentModel_ContentVersionChanged;
				chart.DocumentModel.NumberFormatChanged += DocumentModel_ContentVersionChanged;
			}
		}
		public void Unsubscribe() {
			if (subscribed) {
				subscribed = false;
				chart.DocumentModel.ContentVersionChanged -= DocumentModel_ContentVersionChanged;
				chart.DocumentModel.NumberFormatChanged -= DocumentModel_ContentVersionChanged;
			}
		}
		void DocumentModel_ContentVersionChanged(object sender, EventArgs e) {
			chart.UpdateData();
		}
	}
	#endregion

	#region ChartExPositionedElement

	/// <summary>
	/// Starts with the given side position, centered alignment and no overlay.
	/// </summary>
	public abstract class ChartExPositionedElement : ChartExElement, ISupportsCopyFrom<ChartExPositionedElement> {
		bool overlay;
		SidePosition position;
		PositionAlign alignment;
		protected ChartExPositionedElement(IChartEx parent, SidePosition position)
			: base(parent) {
			this.position = position;
			this.alignment = PositionAlign.Center;
			this.overlay = false;
		}
		/// <summary>
		/// Setting the current value adds nothing to history; otherwise the item is added first and
		/// then executed, which calls SetOverlayCore.
		/// </summary>
		public bool Overlay {
			get { return overlay; }
			set {
				if (overlay == value)
					return;
				ActionBooleanHistoryItem historyItem = new ActionBooleanHistoryItem(DocumentModel, overlay, value, SetOverlayCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		/// <summary>
		/// Stores the value directly and invalidates the chart, with no history item of its own.
		/// </summary>
		protected internal void SetOverlayCore(bool value) {
			this.overlay = value;
			Parent.Invalidate();
		}
		public SidePosition Position {
			get { return position; }
			set {
				if (position == value)
					return;
				// The enum goes through ActionIntHistoryItem as an int and is cast back in
				// SetPositionCore.
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, (int)position, (int)value, SetPositionCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetPositionCore(int value) {
			this.position = (SidePosition)value;
			Parent.Invalidate();
		}
		public PositionAlign Alignment {
			get { return alignment; }
			set {
				if (alignment == value)
					return;
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, (int)alignment, (int)value, SetAlignmentCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetAlignmentCore(int value) {
			this.alignment = (PositionAlign)value;
			Parent.Invalidate();
		}
		/// <summary>
		/// Copies through the public setters, so each differing property adds its own history item;
		/// base.CopyFrom throws on a null other.
		/// </summary>
		public void CopyFrom(ChartExPositionedElement other) {
			base.CopyFrom(other);
			this.Overlay = other.Overlay;
			this.Position = other.Position;
			this.Alignment = other.Alignment;
		}
	}
	#endregion

	#region ChartExTextElement

	/// <summary>
	/// The text is never null: it starts as ChartText.Empty, and Visible is false while its type is
	/// None.
	/// </summary>
	public abstract class ChartExTextElement : ChartExElement, ISupportsCopyFrom<ChartExTextElement>, IChartTextOwnerEx, IChartTextOwner {
		IChartText text;
		protected ChartExTextElement(IChartEx parent)
			: base(parent) {
			this.text = ChartText.Empty;
		}
		#region IChartTextOwner Members
		IChartBase IChartTextOwner.Parent { get { return Parent; } }
		#endregion
		public bool Visible { get { return this.text.TextType != ChartTextType.None; } }
		/// <summary>
		/// Null becomes Empty. The equality check runs on the value as given, and an Auto value
		/// then goes through ReplaceAutoText before the history item is built.
		/// </summary>
		public IChartText Text {
			get { return text; }
			set {
				if (value == null)
					value = ChartText.Empty;
				if (text.Equals(value))
					return;
				if (value.TextType == ChartTextType.Auto)
					value = ReplaceAutoText(value);
				History.ChartTextPropertyChangedHistoryItem historyItem = new History.ChartTextPropertyChangedHistoryItem(DocumentModel, this, text, value);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		/// <summary>
		/// Stores the text and invalidates the chart without recording history.
		/// </summary>
		public void SetTextCore(IChartText value) {
			this.text = value;
			Parent.Invalidate();
		}
		/// <summary>
		/// The source text is cloned for this element's parent chart before it goes through the
		/// Text setter.
		/// </summary>
		public void CopyFrom(ChartExTextElement other) {
			base.CopyFrom(other);
			this.Text = other.Text.CloneTo(Parent);
		}
		/// <summary>
		/// Returns the value unchanged here; derived elements can substitute their own text.
		/// </summary>
		protected virtual IChartText ReplaceAutoText(IChartText value) {
			return value;
		}
	}
	#endregion

	#region FormatOverride

	/// <summary>
	/// Pairs an index with its own shape properties parented to the chart.
	/// </summary>
	public class FormatOverride : ChartExChild, ISupportsCopyFrom<FormatOverride> {
		int idx;
		public FormatOverride(IChartEx parent)
			: base(parent) {
			ShapeProperties shapeProperties = new ShapeProperties(DocumentModel);
			shapeProperties.Parent = parent;
			ShapeProperties = shapeProperties;
		}
		public int Idx {
			get { return idx; }
			set {
				if (idx == value)
					return;
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, idx, value, SetIdxCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetIdxCore(int value) {
			this.idx = value;
			Parent.Invalidate();
		}
		public ShapeProperties ShapeProperties { get; }
		/// <summary>
		/// Idx goes through its setter, so a change is recorded in history, and the shape
		/// properties are copied in place.
		/// </summary>
		public void CopyFrom(FormatOverride other) {
			Guard.ArgumentNotNull(other, "other");
			Idx = other.Idx;
			ShapeProperties.CopyFrom(other.ShapeProperties);
		}
	}
	/// <summary>
	/// Copies become new FormatOverride objects under this collection's parent. Deserializing reads
	/// an int id and resolves it through the reader, and gives null if the object is not a
	/// FormatOverride.
	/// </summary>
	public class FormatOverrideCollection : ChartExUndoableCollection<FormatOverride> {
		public FormatOverrideCollection(IChartEx parent) : base(parent) { }
		protected override FormatOverride CreateCopyOf(FormatOverride source) {
			FormatOverride target = new FormatOverride(Parent);
			target.CopyFrom(source);
			return target;
		}
		public override FormatOverride DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as FormatOverride;
		}
	}
	#endregion

	#region LegendEx

	/// <summary>
	/// Defaults to the right side; Visible starts false.
	/// </summary>
	public class LegendEx : ChartExPositionedElement, ISupportsCopyFrom<LegendEx> {
		bool visible;
		public LegendEx(IChartEx parent)
			: base(parent, SidePosition.Right) {
		}
		public bool Visible {
			get { return visible; }
			set {
				if (visible == value)
					return;
				ActionBooleanHistoryItem historyItem = new ActionBooleanHistoryItem(DocumentModel, visible, value, SetVisibleCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetVisibleCore(bool value) {
			visible = value;
			Parent.Invalidate();
		}
		public void CopyFrom(LegendEx other) {
			base.CopyFrom(other);
			this.Visible = other.Visible;
		}
	}
	#endregion

	#region PlotAreaEx
	/// <summary>
	/// Holds two independent shape property sets, one for the area and one for the plot surface.
	/// </summary>
	public class PlotAreaEx : ChartExChild, ISupportsCopyFrom<PlotAreaEx> {
		public PlotAreaEx(IChartEx parent)
			: base(parent) {
			ShapeProperties shapeProperties = new ShapeProperties(DocumentModel);
			shapeProperties.Parent = parent;
			ShapeProperties = shapeProperties;

			ShapeProperties plotSurfaceProperties = new ShapeProperties(DocumentModel);
			plotSurfaceProperties.Parent = parent;
			PlotSurfaceProperties = plotSurfaceProperties;
		}
		public ShapeProperties ShapeProperties { get; }
		public ShapeProperties PlotSurfaceProperties { get; }
		public void CopyFrom(PlotAreaEx other) {
			Guard.ArgumentNotNull(other, "other");
			ShapeProperties.CopyFrom(other.ShapeProperties);
			PlotSurfaceProperties.CopyFrom(other.PlotSurfaceProperties);
		}
		public void ResetToStyle() {
			ShapeProperties.ResetToStyle();
			PlotSurfaceProperties.ResetToStyle();
		}
	}
	#endregion

	#region DataLabelExBase
	/// <summary>
	/// Defaults: default position, Auto visibility and an empty separator.
	/// </summary>
	public abstract class DataLabelExBase : ChartExElement, ISupportsCopyFrom<DataLabelExBase> {
		DataLabelPosition labelPosition = DataLabelPosition.Default;
		DataLabelVisibility labelVisibility = DataLabelVisibility.Auto;
		string separator = String.Empty;

		protected DataLabelExBase(IChartEx parent)
			: base(parent) {
			this.NumberFormat = new NumberFormatOptions(parent);
		}
		public DataLabelPosition LabelPosition {
			get { return labelPosition; }
			set {
				if (labelPosition == value)
					return;
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, (int)labelPosition, (int)value, SetLabelPositionCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetLabelPositionCore(int value) {
			this.labelPosition = (DataLabelPosition)value;
			Parent.Invalidate();
		}
		public NumberFormatOptions NumberFormat { get; }
		/// <summary>
		/// When the value is not Auto, the ShowSeries flag is cleared from the field after the
		/// history item has executed, even if the value equaled the current one.
		/// </summary>
		public DataLabelVisibility LabelVisibility {
			get { return labelVisibility; }
			set {
				if (labelVisibility != value) {
					ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, (int)labelVisibility, (int)value, SetVisibilityCore);
					DocumentModel.History.Add(historyItem);
					historyItem.Execute();
				}
				if (value != DataLabelVisibility.Auto)
					labelVisibility &= ~DataLabelVisibility.ShowSeries;
			}
		}
		protected internal void SetVisibilityCore(int value) {
			this.labelVisibility = (DataLabelVisibility)value;
			Parent.Invalidate();
		}
		/// <summary>
		/// Null and empty both become empty; ActualSeparator then falls back to ", ".
		/// </summary>
		public string Separator {
			get { return separator; }
			set {
				if (String.IsNullOrEmpty(value))
					value = String.Empty;
				if (separator == value)
					return;
				ActionStringHistoryItem historyItem = new ActionStringHistoryItem(DocumentModel, separator, value, SetSeparatorCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetSeparatorCore(string value) {
			this.separator = value;
			Parent.Invalidate();
		}
		public string ActualSeparator { get { return String.IsNullOrEmpty(separator) ? ", " : separator; } }
		/// <summary>
		/// NumberFormat is copied in place, and the other properties go through their setters.
		/// </summary>
		public void CopyFrom(DataLabelExBase other) {
			base.CopyFrom(other);
			this.LabelPosition = other.LabelPosition;
			this.LabelVisibility = other.LabelVisibility;
			this.NumberFormat.CopyFrom(other.NumberFormat);
			this.Separator = other.Separator;
		}
	}
	#endregion

	#region DataLabelEx
	/// <summary>
	/// Idx ties this label to one data point index.
	/// </summary>
	public class DataLabelEx : DataLabelExBase, ISupportsCopyFrom<DataLabelEx> {
		int idx;

		public DataLabelEx(IChartEx parent)
			: base(parent) {
		}
		public int Idx {
			get { return idx; }
			set {
				if (idx == value)
					return;
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, idx, value, SetIdxCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetIdxCore(int value) {
			this.idx = value;
			Parent.Invalidate();
		}
		public void CopyFrom(DataLabelEx other) {
			base.CopyFrom(other);
			Idx = other.Idx;
		}
	}
	/// <summary>
	/// Copies become new DataLabelEx objects under this collection's parent, and deserializing
	/// resolves an object id through the reader.
	/// </summary>
	public class DataLabelExCollection : ChartExUndoableCollection<DataLabelEx> {
		public DataLabelExCollection(IChartEx parent) : base(parent) { }
		protected override DataLabelEx CreateCopyOf(DataLabelEx source) {
			DataLabelEx target = new DataLabelEx(Parent);
			target.CopyFrom(source);
			return target;
		}

		public override DataLabelEx DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as DataLabelEx;
		}
	}
	#endregion

	#region DataLabelsEx
	/// <summary>
	/// Holds an Apply flag, per-index label overrides in Labels, and index entries in HiddenLabels.
	/// </summary>
	public class DataLabelsEx : DataLabelExBase, ISupportsCopyFrom<DataLabelsEx> {
		bool apply;
		public DataLabelsEx(IChartEx parent)
			: base(parent) {
			Labels = new DataLabelExCollection(parent);
			HiddenLabels = new ChartExIdxUndoableCollection(parent);
		}
		public bool Apply {
			get { return apply; }
			set {
				if (apply == value)
					return;
				ActionBooleanHistoryItem historyItem = new ActionBooleanHistoryItem(DocumentModel, apply, value, SetApplyCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetApplyCore(bool value) {
			this.apply = value;
			Parent.Invalidate();
		}
		public DataLabelExCollection Labels { get; }
		public ChartExIdxUndoableCollection HiddenLabels { get; }
		public void CopyFrom(DataLabelsEx other) {
			base.CopyFrom(other);
			Apply = other.Apply;
			Labels.CopyFrom(other.Labels);
			HiddenLabels.CopyFrom(other.HiddenLabels);
		}
		/// <summary>
		/// Resets this element's own properties and then each label in Labels; HiddenLabels is not
		/// changed.
		/// </summary>
		public override void ResetToStyle() {
			base.ResetToStyle();
			Labels.ForEach(x => x.ResetToStyle());
		}
	}
	#endregion

	#region DataPointEx
	/// <summary>
	/// Pairs a data point index with its shape properties.
	/// </summary>
	public class DataPointEx : ChartExChild, ISupportsCopyFrom<DataPointEx>, ISpreadsheetChildObject {
		int idx;
		public DataPointEx(IChartEx parent)
			: base(parent) {
			ShapeProperties shapeProperties = new ShapeProperties(DocumentModel);
			shapeProperties.Parent = parent;
			ShapeProperties = shapeProperties;
		}
		public int Idx {
			get { return idx; }
			set {
				if (idx == value)
					return;
				ActionIntHistoryItem historyItem = new ActionIntHistoryItem(DocumentModel, idx, value, SetIdxCore);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetIdxCore(int value) {
			this.idx = value;
			Parent.Invalidate();
		}
		public ShapeProperties ShapeProperties { get; }
		public void CopyFrom(DataPointEx other) {
			Guard.ArgumentNotNull(other, "other");
			this.Idx = other.Idx;
			this.ShapeProperties.CopyFrom(other.ShapeProperties);
		}
		#region ISpreadsheetChildObject implementation
		object ISpreadsheetChildObject.Parent { get { return Parent; } }
		#endregion
	}
	/// <summary>
	/// Copies become new DataPointEx objects under this collection's parent, and deserializing
	/// resolves an object id, giving null for other types.
	/// </summary>
	public class DataPointExCollection : ChartExUndoableCollection<DataPointEx> {
		public DataPointExCollection(IChartEx parent) : base(parent) { }
		protected override DataPointEx CreateCopyOf(DataPointEx source) {
			DataPointEx target = new DataPointEx(Parent);
			target.CopyFrom(source);
			return target;
		}

		public override DataPointEx DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as DataPointEx;
		}
	}
	#endregion
}
