/*
 * Designer model for a chart indicator. Each scalar property reads from the wrapped Indicator and
 * writes through SetProperty by name, while line style, animation and crosshair text options are
 * exposed as child models built in Update. Update builds those models, looks up the legend model,
 * clears and refills Children, then calls the base Update; the constructor runs it once. Update
 * and AddChildren are virtual, so a derived model's overrides run even when called from this
 * constructor, and the derived fields may still be unset at that point.
 */
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(Indicator)), HasOptionsControlAttribute]
	[TypeConverter(typeof(IndicatorTypeConverter))]
	public abstract class IndicatorModel : ChartElementNamedModel, ISupportModelVisibility
	{
		/// <summary>
		/// Child models are reassigned on every Update; the null checks in AddChildren skip any
		/// that are missing.
		/// </summary>
		LineStyleModel lineStyleModel;
		/// <summary>
		/// The legend model is obtained with FindExistingModel rather than created, and it is never
		/// added to Children.
		/// </summary>
		LegendModel legendModel;
		IndicatorAnimationBaseModel animationModel;
		TextOptionsModel crosshairTextOptionsModel;
		
		internal override bool HasOptionsControl
		{
			get { return true; }
		}
		protected Indicator Indicator
		{
			get { return (Indicator)ChartElementNamed; }
		}
		protected internal override string ChartTreeImageKey
		{
			get { return "Indicator"; }
		}
		protected internal override string ChartTreeText
		{
			// Falls back to IndicatorName when Name is null or empty. For example, Name "" shows
			// IndicatorName as the tree caption.
			get
			{
				if (!string.IsNullOrEmpty(Indicator.Name))
					return Indicator.Name;
				return Indicator.IndicatorName;
			}
		}
		[
		PropertyForOptions("Behavior"), LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.Visible")
		]
		public bool Visible
		{
			get { return Indicator.Visible; }
			set { SetProperty("Visible", value); }
		}
		/// <summary>
		/// Re-declared with new so it can carry its own attributes (the Misc options group). Get
		/// and set still delegate to the inherited Name, so writes take the same SetProperty path.
		/// </summary>
		[
		PropertyForOptions("Misc"), LocalizableCategory(DesignerCategories.Misc),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.Name")
		]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}
		[
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.LegendText")
		]
		public string LegendText
		{
			get { return Indicator.LegendText; }
			set { SetProperty("LegendText", value); }
		}
		[
		LocalizableCategory(DesignerCategories.Appearance),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.Color")
		]
		public Color Color
		{
			get { return Indicator.Color; }
			set { SetProperty("Color", value); }
		}
		[
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.CheckedInLegend")
		]
		public bool CheckedInLegend
		{
			get { return Indicator.CheckedInLegend; }
			set { SetProperty("CheckedInLegend", value); }
		}
		[
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter)),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.CheckableInLegend")
		]
		public bool CheckableInLegend
		{
			get { return Indicator.CheckableInLegend; }
			set { SetProperty("CheckableInLegend", value); }
		}
		[
		 PropertyForOptions("Behavior"), LocalizableCategory(DesignerCategories.Behavior),
		 TypeConverter(typeof(BooleanTypeConverter)),
		 DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.ShowInLegend")
		 ]
		public bool ShowInLegend
		{
			get { return Indicator.ShowInLegend; }
			set { SetProperty("ShowInLegend", value); }
		}
		[
		LocalizableCategory(DesignerCategories.Appearance),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.Indicator.LineStyle")
		]
		public LineStyleModel LineStyle
		{
			// Read-only, because lineStyleModel is assigned only in Update.
			get { return lineStyleModel; }
		}
		[LocalizableCategory(DesignerCategories.Behavior), TypeConverter(typeof(LegendTargetModelTypeConverter))]
		[Editor(typeof(LegendModelEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.Legend")]
		public LegendModel Legend
		{
			// The getter returns the legendModel cached by the last Update, while the setter goes
			// through SetProperty; the field changes only when Update runs again.
			get { return legendModel; }
			set { SetProperty("Legend", value); }
		}

		[
		Editor(typeof(IndicatorAnimationModelPickerEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.Animation"),
		LocalizableCategory(DesignerCategories.Appearance)
		]
		public IndicatorAnimationBaseModel Animation
		{
			get { return animationModel; }
			// As with Legend, the getter shows a new value only after Update reassigns
			// animationModel.
			set { SetProperty("Animation", value); }
		}
		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.CrosshairEnabled"),
		LocalizableCategory(DesignerCategories.Behavior)
		]
		public DefaultBoolean CrosshairEnabled
		{
			get { return Indicator.CrosshairEnabled; }
			set { SetProperty("CrosshairEnabled", value); }
		}
		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.CrosshairLabelVisibility"),
		LocalizableCategory(DesignerCategories.Behavior)
		]
		public DefaultBoolean CrosshairLabelVisibility {
			get { return Indicator.CrosshairLabelVisibility; }
			set { SetProperty("CrosshairLabelVisibility", value); }
		}
		[
		Editor(typeof(IndicatorModelPatternEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.CrosshairLabelPattern"),
		LocalizableCategory(DesignerCategories.Behavior)
		]
		public string CrosshairLabelPattern
		{
			get { return Indicator.CrosshairLabelPattern; }
			set { SetProperty("CrosshairLabelPattern", value); }
		}
		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.CrosshairContentShowMode"),
		LocalizableCategory(DesignerCategories.Behavior)
		]
		public CrosshairContentShowMode CrosshairContentShowMode
		{
			get { return Indicator.CrosshairContentShowMode; }
			set { SetProperty("CrosshairContentShowMode", value); }
		}
		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Indicator.CrosshairEmptyValueLegendText"),
		LocalizableCategory(DesignerCategories.Behavior)
		]
		public string CrosshairEmptyValueLegendText {
			get { return Indicator.CrosshairEmptyValueLegendText; }
			set { SetProperty("CrosshairEmptyValueLegendText", value); }
		}
		
		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesBase.CrosshairTextOptions"),
		LocalizableCategory(DesignerCategories.Appearance)
		]
		public TextOptionsModel CrosshairTextOptions
		{
			get { return crosshairTextOptionsModel; }
		}
		protected internal IndicatorModel(Indicator indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider)
		{
			// This is a virtual call. In a derived model such as FinancialIndicatorModel, its
			// Update override runs here before the derived constructor body.
			Update();
		}
		internal override void AddChildren()
		{
			// Children are added in this order: line style, animation, crosshair text options,
			// then whatever the base adds. A derived override that adds its own children before
			// calling this method puts them first.
			if (lineStyleModel != null)
				Children.Add(lineStyleModel);
			if (animationModel != null)
				Children.Add(animationModel);
			if (crosshairTextOptionsModel != null)
				Children.Add(crosshairTextOptionsModel);
			base.AddChildren();
		}
		internal override void Update()
		{
			// The legend is looked up first but kept out of Children. The three models below are
			// rebuilt from the indicator's current sub-objects each time.
			legendModel = FindExistingModel<LegendModel>(Indicator.Legend);
			lineStyleModel = CreateModelItem<LineStyleModel>(Indicator.LineStyle);
			animationModel = CreateModelItem<IndicatorAnimationBaseModel>(Indicator.Animation);
			crosshairTextOptionsModel = CreateModelItem<TextOptionsModel>(Indicator.CrosshairTextOptions);
			// ClearChildren runs before AddChildren, so each Update starts the child list over.
			// Because AddChildren is virtual, a derived override sets the final order.
			ClearChildren();
			AddChildren();
			base.Update();
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection)
		{
			// Returns a new plain ChartTreeElement for this model under the given parent
			// collection on every call; nothing is cached.
			return new ChartTreeElement(this, parentCollection);
		}
	}
}
