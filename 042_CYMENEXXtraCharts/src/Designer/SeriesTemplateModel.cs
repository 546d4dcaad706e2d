/*
 * Designer-side models wrap chart elements (a series template and several series views) so their
 * properties can be shown and edited in a property grid. Getters read straight from the wrapped
 * element, while setters pass the property name and new value to SetProperty. Models that hold
 * nested elements keep one child-model field per nested element and refresh those fields in
 * Update. Update then calls ClearChildren and AddChildren to rebuild the Children list, and only
 * then calls base.Update. Derived models narrow the inherited SeriesView with a hiding property
 * and supply their own LocalizationStringId.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using System.Drawing.Design;
using CYMENEX.Data;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Designer {
	/// <summary>
	/// Wraps a SeriesTemplate and keeps child models for its colorizer, its three drill templates
	/// and its data adapter.
	/// </summary>
	[ModelOf(typeof(SeriesTemplate)), HasOptionsControl, TypeConverter(typeof(SeriesTemplateTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate")]
	public class SeriesTemplateModel : SeriesBaseModel {
		/// <summary>
		/// These fields hold cached models. Update replaces them, and the getters below return them
		/// as they are, so they can lag behind the template until Update runs again.
		/// </summary>
		SeriesColorizerModel seriesColorizerModel;
		SeriesTemplateModel seriesDrillTemplateModel;
		SeriesTemplateModel seriesPointDrillTemplateModel;
		SeriesTemplateModel argumentDrillTemplateModel;
		SeriesTemplateAdapterModelBase dataAdapterModel;
		/// <summary>
		/// Casts ChartElement, so an element that is not a SeriesTemplate throws
		/// InvalidCastException here.
		/// </summary>
		internal SeriesTemplate SeriesTemplate {
			get { return (SeriesTemplate)ChartElement; }
		}
		[LocalizableCategory(DesignerCategories.Data), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.SeriesDataMember"), TypeConverter(typeof(DesignerDataMemberTypeConverter))]
		public string SeriesDataMember {
			get { return SeriesTemplate.SeriesDataMember; }
			// The name string passed to SetProperty must match the property name, because that
			// name is the only link between the setter and the value being changed.
			set { SetProperty("SeriesDataMember", value); }
		}
		[Editor(typeof(SeriesColorizerModelPickerEditor), typeof(UITypeEditor)), LocalizableCategory(DesignerCategories.Appearance), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.SeriesColorizer")]
		public SeriesColorizerModel SeriesColorizer {
			get { return seriesColorizerModel; }
			set { SetProperty("SeriesColorizer", value); }
		}
		[LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.SeriesDrillTemplate"), Editor(typeof(DrillDownTemplateModelEditor), typeof(UITypeEditor))]
		public SeriesTemplateModel SeriesDrillTemplate {
			get { return seriesDrillTemplateModel; }
			set { SetProperty("SeriesDrillTemplate", value); }
		}
		[LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.SeriesPointDrillTemplate"), Editor(typeof(DrillDownTemplateModelEditor), typeof(UITypeEditor))]
		public SeriesTemplateModel SeriesPointDrillTemplate {
			get { return seriesPointDrillTemplateModel; }
			set { SetProperty("SeriesPointDrillTemplate", value); }
		}
		[LocalizableCategory(DesignerCategories.Behavior), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.ArgumentDrillTemplate"), Editor(typeof(DrillDownTemplateModelEditor), typeof(UITypeEditor))]
		public SeriesTemplateModel ArgumentDrillTemplate {
			get { return argumentDrillTemplateModel; }
			set { SetProperty("ArgumentDrillTemplate", value); }
		}
		[LocalizableCategory(DesignerCategories.Data), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesTemplate.DataAdapter"), Editor(typeof(SeriesTemplateAdapterModelPickerEditor), typeof(UITypeEditor))]
		public SeriesTemplateAdapterModelBase DataAdapter {
			get { return dataAdapterModel; }
			set { SetProperty("DataAdapter", value); }
		}
		protected internal SeriesTemplateModel(SeriesTemplate series, CustomModelProvider customModelProvider) : base(series, customModelProvider) {
		}
		internal override void Update() {
			// A new colorizer model is built when none exists yet or when it wraps a different
			// object instance than the template's current colorizer. For example, assigning a
			// fresh colorizer to the template discards the old model on the next Update.
			if (seriesColorizerModel == null || !object.ReferenceEquals(seriesColorizerModel.Colorizer, SeriesTemplate.SeriesColorizer))
				seriesColorizerModel = CreateModelItem<SeriesColorizerModel>(SeriesTemplate.SeriesColorizer);
			// Each drill-template model is compared with != against the matching template property
			// and rebuilt only when that comparison finds a mismatch or no model exists.
			if (seriesDrillTemplateModel == null || seriesDrillTemplateModel.SeriesTemplate != SeriesTemplate.SeriesDrillTemplate)
				seriesDrillTemplateModel = CreateModelItem<SeriesTemplateModel>(SeriesTemplate.SeriesDrillTemplate);
			if (seriesPointDrillTemplateModel == null || seriesPointDrillTemplateModel.SeriesTemplate != SeriesTemplate.SeriesPointDrillTemplate)
				seriesPointDrillTemplateModel = CreateModelItem<SeriesTemplateModel>(SeriesTemplate.SeriesPointDrillTemplate);
			if (argumentDrillTemplateModel == null || argumentDrillTemplateModel.SeriesTemplate != SeriesTemplate.ArgumentDrillTemplate)
				argumentDrillTemplateModel = CreateModelItem<SeriesTemplateModel>(SeriesTemplate.ArgumentDrillTemplate);
			// dataAdapterType is null when the template has no data adapter.
			Type dataAdapterType = SeriesTemplate.DataAdapter != null ? SeriesTemplate.DataAdapter.GetType() : null;
			// The adapter model is rebuilt on every Update when the adapter is null or its type
			// comes from the assembly that defines Chart. An adapter type from any other assembly
			// leaves the previous dataAdapterModel unchanged.
			if (dataAdapterType == null || dataAdapterType.Assembly == typeof(Chart).Assembly)
				dataAdapterModel = CreateModelItem<SeriesTemplateAdapterModelBase>(SeriesTemplate.DataAdapter);
			// Children is rebuilt from scratch after the fields are refreshed, so models replaced
			// above do not stay in the list.
			ClearChildren();
			AddChildren();
			base.Update();
		}
		/// <summary>
		/// Adds the colorizer, the three drill templates and the adapter in that order, skipping
		/// any null field, and then adds the base class's children.
		/// </summary>
		internal override void AddChildren() {
			if (seriesColorizerModel != null)
				Children.Add(seriesColorizerModel);
			if (seriesDrillTemplateModel != null)
				Children.Add(seriesDrillTemplateModel);
			if (seriesPointDrillTemplateModel != null)
				Children.Add(seriesPointDrillTemplateModel);
			if (argumentDrillTemplateModel != null)
				Children.Add(argumentDrillTemplateModel);
			if (dataAdapterModel != null)
				Children.Add(dataAdapterModel);
			base.AddChildren();
		}
	}
	/// <summary>
	/// Exposes a stock view's ShowOpenClose setting on top of the shared financial-view properties.
	/// </summary>
	[ModelOf(typeof(StockSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(StockSeriesViewTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnStock", "StockSeriesView")]
	public class StockSeriesViewModel : FinancialSeriesViewBaseModel {
		/// <summary>
		/// Hides the base SeriesView with a cast to StockSeriesView, which throws if the wrapped
		/// view is of another type.
		/// </summary>
		protected new StockSeriesView SeriesView {
			get { return (StockSeriesView)base.SeriesView; }
		}
		internal override Localization.ChartStringId LocalizationStringId {
			get { return Localization.ChartStringId.SvnStock; }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StockSeriesView.ShowOpenClose"), PropertyForOptions]
		public StockType ShowOpenClose {
			get { return SeriesView.ShowOpenClose; }
			set { SetProperty("ShowOpenClose", value); }
		}
		protected internal StockSeriesViewModel(StockSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) {
		}
	}
	/// <summary>
	/// Adds a read-only child model for the candlestick view's reduction options.
	/// </summary>
	[ModelOf(typeof(CandleStickSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(CandleStickSeriesViewTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnCandleStick", "CandleStickSeriesView")]
	public class CandleStickSeriesViewModel : FinancialSeriesViewBaseModel {
		/// <summary>
		/// Stays null until the first Update, so AddChildren adds nothing for it before that.
		/// </summary>
		CandleStickReductionOptionsModel reductionOptionsModel;
		protected new CandleStickSeriesView SeriesView {
			get { return (CandleStickSeriesView)base.SeriesView; }
		}
		internal override Localization.ChartStringId LocalizationStringId {
			get { return Localization.ChartStringId.SvnCandleStick; }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CandleStickSeriesView.ReductionOptions")]
		public CandleStickReductionOptionsModel ReductionOptions {
			get { return reductionOptionsModel; }
		}
		protected internal CandleStickSeriesViewModel(CandleStickSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) {
		}
		internal override void AddChildren() {
			if (reductionOptionsModel != null)
				Children.Add(reductionOptionsModel);
			base.AddChildren();
		}
		internal override void Update() {
			// Unlike the template model's fields, this model is recreated on every Update with no
			// check for whether the options object changed.
			reductionOptionsModel = CreateModelItem<CandleStickReductionOptionsModel>(SeriesView.ReductionOptions);
			// Clearing before AddChildren keeps the replaced options model out of Children.
			ClearChildren();
			AddChildren();
			base.Update();
		}
	}
	/// <summary>
	/// Adds no properties of its own and only narrows SeriesView and supplies its localization id.
	/// </summary>
	[ModelOf(typeof(OverlappedGanttSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(OverlappedGanttSeriesViewTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnOverlappedGantt", "OverlappedGanttSeriesView")]
	public class OverlappedGanttSeriesViewModel : GanttSeriesViewModel {
		protected new OverlappedGanttSeriesView SeriesView {
			get { return (OverlappedGanttSeriesView)base.SeriesView; }
		}
		internal override Localization.ChartStringId LocalizationStringId {
			get { return Localization.ChartStringId.SvnOverlappedGantt; }
		}
		protected internal OverlappedGanttSeriesViewModel(OverlappedGanttSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) {
		}
	}
	/// <summary>
	/// Adds bar spacing and width settings to the Gantt view properties.
	/// </summary>
	[ModelOf(typeof(SideBySideGanttSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(SideBySideGanttSeriesViewTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnSideBySideGantt", "SideBySideGanttSeriesView")]
	public class SideBySideGanttSeriesViewModel : GanttSeriesViewModel {
		protected new SideBySideGanttSeriesView SeriesView {
			get { return (SideBySideGanttSeriesView)base.SeriesView; }
		}
		internal override Localization.ChartStringId LocalizationStringId {
			get { return Localization.ChartStringId.SvnSideBySideGantt; }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideGanttSeriesView.BarDistance")]
		public double BarDistance {
			get { return SeriesView.BarDistance; }
			set { SetProperty("BarDistance", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideGanttSeriesView.BarDistanceFixed")]
		public int BarDistanceFixed {
			get { return SeriesView.BarDistanceFixed; }
			set { SetProperty("BarDistanceFixed", value); }
		}
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideGanttSeriesView.EqualBarWidth"), TypeConverter(typeof(BooleanTypeConverter))]
		public bool EqualBarWidth {
			get { return SeriesView.EqualBarWidth; }
			set { SetProperty("EqualBarWidth", value); }
		}
		protected internal SideBySideGanttSeriesViewModel(SideBySideGanttSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) {
		}
	}
}
