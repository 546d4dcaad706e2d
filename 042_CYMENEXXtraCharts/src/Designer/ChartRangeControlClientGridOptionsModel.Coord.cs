/*
 * Wraps chart interaction and range-control grid options in designer models that show them as
 * property-grid entries. Each getter reads straight from the wrapped options object. Each setter
 * hands the new value to SetProperty under the property's own name instead of writing the field.
 * The selection and zooming models also hold a child model for a mouse action. Update creates that
 * child and then rebuilds the Children list, so the child exists only after Update has run.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraCharts.Designer {
	#region XYSelectionOptionsModel
	/// <summary>
	/// The attributes tie this model to XYSelectionOptions and give it an expandable, localizable
	/// display name in the designer.
	/// </summary>
	[
	ModelOf(typeof(XYSelectionOptions)),
	TypeConverter(typeof(LocalizableExpandableObjectTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYSelectionOptions")
	]
	public class XYSelectionOptionsModel : SelectionOptionsModel {
		/// <summary>
		/// Stays null until Update runs, and is replaced by a fresh model on every later Update
		/// call.
		/// </summary>
		ChartMouseActionModel rectangleSelectionMouseActionModel;

		/// <summary>
		/// Narrows the base ChartElement to the concrete options type; an element of another type
		/// would throw InvalidCastException here.
		/// </summary>
		XYSelectionOptions SelectionOptions { 
			get { return (XYSelectionOptions)ChartElement; }
		}
		/// <summary>
		/// Read-only in the designer: there is no setter, so the mouse action is edited through the
		/// nested model's own properties.
		/// </summary>
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.XYSelectionOptions.RectangleSelectionMouseAction")
		]
		public ChartMouseActionModel RectangleSelectionMouseAction {
			get { return rectangleSelectionMouseActionModel; }
		}

		/// <summary>
		/// Adds no state of its own; the mouse-action child is built later, in Update.
		/// </summary>
		protected internal XYSelectionOptionsModel(XYSelectionOptions selectionOptions, 
			CustomModelProvider customModelProvider)
			: base(selectionOptions, customModelProvider) {
		}
		#region Model
		/// <summary>
		/// Adds this model's child ahead of whatever the base class adds, so it comes first in the
		/// children order.
		/// </summary>
		internal override void AddChildren() {
			// The guard covers calls made before Update has assigned the field, when it is still
			// null.
			if(rectangleSelectionMouseActionModel != null)
				Children.Add(rectangleSelectionMouseActionModel);
			base.AddChildren();
		}
		/// <summary>
		/// The steps run in a fixed order: create the child model, clear the list, refill it, then
		/// let the base update itself.
		/// </summary>
		internal override void Update() {
			// Built from the current RectangleSelectionMouseAction, so a replaced action object on
			// the options gets a new model.
			rectangleSelectionMouseActionModel = CreateModelItem<ChartMouseActionModel>(SelectionOptions.RectangleSelectionMouseAction);
			// Clearing first means repeated Update calls rebuild the list rather than add the same
			// kind of child again.
			ClearChildren();
			AddChildren();
			base.Update();
		}
		#endregion
	}
	#endregion
	#region ScrollingOptions2DModel
	/// <summary>
	/// Adds scroll-bar and touch-device switches to the shared scrolling options model.
	/// </summary>
	[
	ModelOf(typeof(ScrollingOptions2D)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScrollingOptions2D")
	]
	public class ScrollingOptions2DModel : ScrollingOptionsModel {
		/// <summary>
		/// Casts the base options to the 2D type, so the two bool properties below can be read
		/// without a cast at each use.
		/// </summary>
		protected ScrollingOptions2D ScrollingOptions { 
			get { return (ScrollingOptions2D)base.ScrollingOptions; }
		}
		[
		PropertyForOptions,
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScrollingOptions2D.UseScrollBars")
		]
		public bool UseScrollBars {
			// Shown through BooleanTypeConverter, so the grid offers a two-value choice.
			get { return ScrollingOptions.UseScrollBars; }
			// The string passed is this property's own name, and the getter reads the value back
			// from the options object afterwards.
			set { SetProperty("UseScrollBars", value); }
		}
		[
		PropertyForOptions,
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ScrollingOptions2D.UseTouchDevice")
		]
		public bool UseTouchDevice {
			get { return ScrollingOptions.UseTouchDevice; }
			set { SetProperty("UseTouchDevice", value); }
		}
		protected internal ScrollingOptions2DModel(ScrollingOptions2D scrollingOptions,
			CustomModelProvider customModelProvider)
			: base(scrollingOptions, customModelProvider) {
		}
	}

	#endregion
	#region ZoomingOptions2DModel
	/// <summary>
	/// Uses the same child-model pattern as XYSelectionOptionsModel, for the zoom-to-rectangle
	/// mouse action.
	/// </summary>
	[
	ModelOf(typeof(ZoomingOptions2D)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ZoomingOptions2D")
	]
	public class ZoomingOptions2DModel : ZoomingOptionsModel {
		/// <summary>
		/// Null until the first Update; AddChildren skips it while it is null.
		/// </summary>
		ChartMouseActionModel zoomToRectangleMouseActionModel;

		protected ZoomingOptions2D ZoomingOptions { 
			get { return (ZoomingOptions2D)base.ZoomingOptions; }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ZoomingOptions2D.AxisXMaxZoomPercent")
		]
		public double AxisXMaxZoomPercent {
			// The value is read and written unchanged here, with no range check in this model.
			get { return ZoomingOptions.AxisXMaxZoomPercent; }
			set { SetProperty("AxisXMaxZoomPercent", value); }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ZoomingOptions2D.AxisYMaxZoomPercent")
		]
		public double AxisYMaxZoomPercent {
			get { return ZoomingOptions.AxisYMaxZoomPercent; }
			set { SetProperty("AxisYMaxZoomPercent", value); }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ZoomingOptions2D.ZoomToRectangleMouseAction")
		]
		public ChartMouseActionModel ZoomToRectangleMouseAction {
			get { return zoomToRectangleMouseActionModel; }
		}
		protected internal ZoomingOptions2DModel(ZoomingOptions2D scrollingOptions,
			CustomModelProvider customModelProvider)
			: base(scrollingOptions, customModelProvider) {
		}
		#region Model
		/// <summary>
		/// Puts the zoom mouse-action child before the base class's children.
		/// </summary>
		internal override void AddChildren() {
			if(zoomToRectangleMouseActionModel != null)
				Children.Add(zoomToRectangleMouseActionModel);
			base.AddChildren();
		}
		/// <summary>
		/// Has the same order as the selection model: create the child, clear, re-add, then run the
		/// base update.
		/// </summary>
		internal override void Update() {
			zoomToRectangleMouseActionModel = CreateModelItem<ChartMouseActionModel>(ZoomingOptions.ZoomToRectangleMouseAction);
			ClearChildren();
			AddChildren();
			base.Update();
		}
		#endregion
	}
	#endregion
	#region ChartRangeControlClientDateTimeGridOptionsModel
	/// <summary>
	/// Date-time form of the range-control grid options; the time-span and numeric models below
	/// share its base class.
	/// </summary>
	[
	ModelOf(typeof(ChartRangeControlClientDateTimeGridOptions)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientDateTimeGridOptions")
	]
	public class ChartRangeControlClientDateTimeGridOptionsModel : ChartRangeControlClientGridOptionsModel {
		/// <summary>
		/// Redeclares the base accessor with the date-time type, so GridAlignment and SnapAlignment
		/// can be read without casting.
		/// </summary>
		protected ChartRangeControlClientDateTimeGridOptions RangeControlClientGridOptions { 
			get { return (ChartRangeControlClientDateTimeGridOptions)base.RangeControlClientGridOptions; }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientDateTimeGridOptions.GridAlignment")
		]
		public DateTimeGridAlignment GridAlignment {
			// Grid and snap alignment are separate values, and each is set through its own
			// SetProperty name.
			get { return RangeControlClientGridOptions.GridAlignment; }
			set { SetProperty("GridAlignment", value); }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientDateTimeGridOptions.SnapAlignment")
		]
		public DateTimeGridAlignment SnapAlignment {
			get { return RangeControlClientGridOptions.SnapAlignment; }
			set { SetProperty("SnapAlignment", value); }
		}
		protected internal ChartRangeControlClientDateTimeGridOptionsModel(ChartRangeControlClientDateTimeGridOptions rangeControlClientGridOptions,
			CustomModelProvider customModelProvider) 
			: base(rangeControlClientGridOptions, customModelProvider) {
		}
	}
	#endregion
	#region ChartRangeControlClientTimeSpanGridOptionsModel
	/// <summary>
	/// Mirrors the date-time model, but uses TimeSpanGridAlignment for both alignment properties.
	/// </summary>
	[
	ModelOf(typeof(ChartRangeControlClientTimeSpanGridOptions)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientTimeSpanGridOptions")
	]
	public class ChartRangeControlClientTimeSpanGridOptionsModel : ChartRangeControlClientGridOptionsModel {
		/// <summary>
		/// Casts to the time-span options type; the constructor only accepts that type.
		/// </summary>
		protected ChartRangeControlClientTimeSpanGridOptions RangeControlClientGridOptions { 
			get { return (ChartRangeControlClientTimeSpanGridOptions)base.RangeControlClientGridOptions; }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientTimeSpanGridOptions.GridAlignment")
		]
		public TimeSpanGridAlignment GridAlignment {
			get { return RangeControlClientGridOptions.GridAlignment; }
			set { SetProperty("GridAlignment", value); }
		}
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientTimeSpanGridOptions.SnapAlignment")
		]
		public TimeSpanGridAlignment SnapAlignment {
			get { return RangeControlClientGridOptions.SnapAlignment; }
			set { SetProperty("SnapAlignment", value); }
		}
		protected internal ChartRangeControlClientTimeSpanGridOptionsModel(ChartRangeControlClientTimeSpanGridOptions rangeControlClientGridOptions,
			CustomModelProvider customModelProvider) 
			: base(rangeControlClientGridOptions, customModelProvider) {
		}
	}
	#endregion
	#region ChartRangeControlClientNumericGridOptionsModel
	/// <summary>
	/// Adds no properties of its own, so the designer shows only what the base grid options model
	/// exposes.
	/// </summary>
	[
	ModelOf(typeof(ChartRangeControlClientNumericGridOptions)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartRangeControlClientNumericGridOptions")
	]
	public class ChartRangeControlClientNumericGridOptionsModel : ChartRangeControlClientGridOptionsModel {
		/// <summary>
		/// Typed view of the options, with no other member in this class reading it.
		/// </summary>
		protected ChartRangeControlClientNumericGridOptions RangeControlClientGridOptions { 
			get { return (ChartRangeControlClientNumericGridOptions)base.RangeControlClientGridOptions; }
		}
		protected internal ChartRangeControlClientNumericGridOptionsModel(ChartRangeControlClientNumericGridOptions rangeControlClientGridOptions,
			CustomModelProvider customModelProvider) 
			: base(rangeControlClientGridOptions, customModelProvider) {
		}
	}
	#endregion
}
