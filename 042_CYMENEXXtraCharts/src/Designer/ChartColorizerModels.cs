/*
 * Designer models that wrap chart colorizers. Each model narrows the colorizer it holds through a
 * chain of casts. Getters read settings straight from the colorizer, while setters go through
 * SetProperty with the property name as a string. Collections such as keys and range stops are
 * returned by reference with no setter. The palette-based colorizers share a base that supplies
 * the palette name and legend visibility and exposes the colorizer as an IPaletteProvider. The
 * series key-color colorizer model derives from the series colorizer model instead, so it repeats
 * the palette name and implements both interfaces itself.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Designer.Native;
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.Utils;
	[
	ModelOf(typeof(ColorObjectColorizer)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ColorObjectColorizer"),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.ColorObjectColorizerTypeConverter))
	]
	public class ColorObjectColorizerModel : ChartColorizerBaseModel {
		/// <summary>
		/// Hides the base Colorizer with a narrower type. The cast throws if the model wraps any
		/// other colorizer.
		/// </summary>
		protected ColorObjectColorizer Colorizer { get { return (ColorObjectColorizer)base.Colorizer; } }
		protected internal ColorObjectColorizerModel(ColorObjectColorizer colorizer, CustomModelProvider customModelProvider)
			: base(colorizer, customModelProvider) {
		}
		/// <summary>
		/// The display text is whatever the colorizer's own ToString returns.
		/// </summary>
		public override string ToString() {
			return Colorizer.ToString();
		}
	}
	[
	ModelOf(typeof(ChartPaletteColorizerBase))
	]
	public abstract class ChartPaletteColorizerBaseModel : ChartColorizerBaseModel, IPaletteColorizerModel {
		/// <summary>
		/// Narrows the base colorizer once. Derived models cast again from this property.
		/// </summary>
		protected ChartPaletteColorizerBase Colorizer { get { return (ChartPaletteColorizerBase)base.Colorizer; } }
		/// <summary>
		/// The editor is named by an assembly-qualified string, so its type is loaded by name at
		/// runtime rather than referenced at compile time. The setter does not write to the
		/// colorizer directly; it hands the name "PaletteName" and the value to SetProperty.
		/// </summary>
		[
		Editor("CYMENEX.XtraCharts.Design.ColorizerPaletteTypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)),
		TypeConverter(typeof(CYMENEX.XtraCharts.Designer.Native.DesignerPaletteNameConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartPaletteColorizerBase.PaletteName")
		]
		public string PaletteName { get { return Colorizer.PaletteName; } set { SetProperty("PaletteName", value); } }
		/// <summary>
		/// The value lives on the colorizer, and changes go through SetProperty like the other
		/// settable properties.
		/// </summary>
		[
		PropertyForOptions("Behavior"),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ChartPaletteColorizerBase.ShowInLegend")
		]
		public bool ShowInLegend { get { return Colorizer.ShowInLegend; } set { SetProperty("ShowInLegend", value); } }
		protected internal ChartPaletteColorizerBaseModel(ChartPaletteColorizerBase colorizer,
			CustomModelProvider customModelProvider) : base(colorizer, customModelProvider) {
		}
		#region IPaletteColorizerModel implementation
		/// <summary>
		/// An explicit implementation: the palette provider is reachable only through the
		/// interface, since the Colorizer property is protected.
		/// </summary>
		IPaletteProvider IPaletteColorizerModel.Colorizer { get { return Colorizer; } }
		#endregion
	}
	[
	ModelOf(typeof(KeyColorColorizer)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KeyColorColorizer"),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.KeyColorColorizerTypeConverter))
	]
	public class KeyColorColorizerModel : ChartPaletteColorizerBaseModel, IKeyColorColorizerModel {
		/// <summary>
		/// Casts from the palette base's Colorizer, so the chain runs from the wrapped colorizer to
		/// ChartPaletteColorizerBase and then to KeyColorColorizer.
		/// </summary>
		protected KeyColorColorizer Colorizer { get { return (KeyColorColorizer)base.Colorizer; } }
		[
		PropertyForOptions,
		Editor(typeof(KeyColorColorizerLegendItemModelPatternEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KeyColorColorizer.LegendItemPattern")
		]
		public string LegendItemPattern { get { return Colorizer.LegendItemPattern; } set { SetProperty("LegendItemPattern", value); } }
		/// <summary>
		/// Read-only: edits to keys change the colorizer's own KeyCollection in place, without
		/// passing through SetProperty.
		/// </summary>
		[
		Editor(typeof(KeyCollectionModelTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KeyColorColorizer.Keys")
		]
		public KeyCollection Keys { get { return Colorizer.Keys; } }
		protected internal KeyColorColorizerModel(KeyColorColorizer colorizer, CustomModelProvider customModelProvider)
			: base(colorizer, customModelProvider) {
		}
		#region IKeyColorColorizerModel implementation
		/// <summary>
		/// Gives code that holds only IKeyColorColorizerModel access to the parent model and the
		/// command manager.
		/// </summary>
		ChartElementModel IKeyColorColorizerModel.Parent { get { return this.Parent; } }
		CommandManager IKeyColorColorizerModel.CommandManager { get { return CommandManager; } }
		#endregion
		public override string ToString() {
			return Colorizer.ToString();
		}
	}
	[
	ModelOf(typeof(RangeColorizer)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeColorizer"),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.RangeColorizerTypeConverter))
	]
	public class RangeColorizerModel : ChartPaletteColorizerBaseModel {
		protected RangeColorizer Colorizer { get { return (RangeColorizer)base.Colorizer; } }
		/// <summary>
		/// The same read-only pattern as Keys: the colorizer's DoubleCollection is returned as is.
		/// </summary>
		[
		PropertyForOptions,
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeColorizer.RangeStops")
		]
		public DoubleCollection RangeStops { get { return Colorizer.RangeStops; } }
		[
		PropertyForOptions,
		Editor(typeof(RangeColorizerLegendItemModelPatternEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RangeColorizer.LegendItemPattern")
		]
		public string LegendItemPattern { get { return Colorizer.LegendItemPattern; } set { SetProperty("LegendItemPattern", value); } }
		protected internal RangeColorizerModel(RangeColorizer colorizer, CustomModelProvider customModelProvider)
			: base(colorizer, customModelProvider) {
		}
		public override string ToString() {
			return Colorizer.ToString();
		}
	}
	/// <summary>
	/// Derives from SeriesColorizerModel, not the palette base, so it declares PaletteName itself
	/// and has no ShowInLegend.
	/// </summary>
	[
	ModelOf(typeof(SeriesKeyColorColorizer)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesKeyColorColorizer"),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.SeriesKeyColorColorizerTypeConverter))
	]
	public class SeriesKeyColorColorizerModel : SeriesColorizerModel, IPaletteColorizerModel, IKeyColorColorizerModel {
		protected SeriesKeyColorColorizer Colorizer { get { return (SeriesKeyColorColorizer)base.Colorizer; } }
		[
		Editor("CYMENEX.XtraCharts.Design.ColorizerPaletteTypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)),
		TypeConverter(typeof(CYMENEX.XtraCharts.Designer.Native.DesignerPaletteNameConverter)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesKeyColorColorizer.PaletteName")
		]
		public string PaletteName { get { return Colorizer.PaletteName; } set { SetProperty("PaletteName", value); } }
		[
		Editor(typeof(KeyCollectionModelTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.KeyColorColorizer.Keys")
		]
		public KeyCollection Keys { get { return Colorizer.Keys; } }
		protected internal SeriesKeyColorColorizerModel(SeriesKeyColorColorizer colorizer, CustomModelProvider customModelProvider)
			: base(colorizer, customModelProvider) {
		}
		#region IPaletteColorizerModel implementation
		/// <summary>
		/// Exposes the colorizer as a palette provider, as the palette base model does.
		/// </summary>
		IPaletteProvider IPaletteColorizerModel.Colorizer { get { return Colorizer; } }
		#endregion
		#region IKeyColorColorizerModel implementation
		/// <summary>
		/// The same parent and command-manager exposure as KeyColorColorizerModel, so key editors
		/// work with either model.
		/// </summary>
		ChartElementModel IKeyColorColorizerModel.Parent { get { return this.Parent; } }
		CommandManager IKeyColorColorizerModel.CommandManager { get { return CommandManager; } }
		#endregion
		public override string ToString() {
			return Colorizer.ToString();
		}
	}
	[
	ModelOf(typeof(SeriesDataSourceColorizer)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesDataSourceColorizer"),
	TypeConverter(typeof(CYMENEX.XtraCharts.Design.SeriesDataSourceColorizerTypeConverter))
	]
	public class SeriesDataSourceColorizerModel : SeriesColorizerModel {
		protected SeriesDataSourceColorizer Colorizer { get { return (SeriesDataSourceColorizer)base.Colorizer; } }
		/// <summary>
		/// DataSource is typed as object, so the model passes whatever value it is given on to
		/// SetProperty.
		/// </summary>
		[
		Editor(typeof(CYMENEX.XtraCharts.Design.ColorizerDataSourceEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesDataSourceColorizer.DataSource")
		]
		public object DataSource { get { return Colorizer.DataSource; } set { SetProperty("DataSource", value); } }
		/// <summary>
		/// Both member-name properties use the same data-member editor.
		/// </summary>
		[
		Editor(typeof(SeriesColorizerDataMemberModelEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesDataSourceColorizer.SeriesKeyMember")
		]
		public string SeriesKeyMember { get { return Colorizer.SeriesKeyMember; } set { SetProperty("SeriesKeyMember", value); } }
		[
		Editor(typeof(SeriesColorizerDataMemberModelEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesDataSourceColorizer.SeriesColorMember")
		]
		public string SeriesColorMember { get { return Colorizer.SeriesColorMember; } set { SetProperty("SeriesColorMember", value); } }
		protected internal SeriesDataSourceColorizerModel(SeriesDataSourceColorizer colorizer, CustomModelProvider customModelProvider)
			: base(colorizer, customModelProvider) {
		}
		public override string ToString() {
			return Colorizer.ToString();
		}
	}
}
