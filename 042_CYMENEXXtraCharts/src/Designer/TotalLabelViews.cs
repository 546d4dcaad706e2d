/*
 * Wraps a chart's total label in a designer model that the property grid and chart tree can show.
 * Scalar properties read straight from the wrapped TotalLabel and send writes to SetProperty by
 * property name. Shadow, border and fill are exposed as child model objects. Update builds those
 * child models and then rebuilds the Children list from them, so these three properties stay null
 * until Update has run. PieTotalLabelModel is the concrete model for pie total labels.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Drawing;
using CYMENEX.XtraCharts.Designer.Native;
using StringAlignment = System.Drawing.StringAlignment;
using CYMENEX.XtraCharts.Designer.Localization;

namespace CYMENEX.XtraCharts.Designer {
	#region Base Total Label model class
	[ModelOf(typeof(CYMENEX.XtraCharts.TotalLabel))]
	public abstract class TotalLabelModel : ChartElementModel, ISupportModelVisibility {
		#region ModelProperties
		/// <summary>
		/// Cached child models for the label's shadow, border and fill, replaced on every Update;
		/// each stays null until the first Update.
		/// </summary>
		ShadowModel shadowModel;
		RectangularBorderModel borderModel;
		RectangleFillStyleModel fillStyleModel;

		/// <summary>
		/// Uses an `as` cast, so it is null when Element is not a TotalLabel, and every getter
		/// below would then throw NullReferenceException.
		/// </summary>
		TotalLabel TotalLabel { get { return Element as TotalLabel; } }
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_TotalLabel); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.TextColor"), LocalizableCategory(DesignerCategories.Appearance), PropertyForOptions(1, "Appearance", DesignerModelPropertyImportanceLevel.Average)]
		public Color TextColor { get { return TotalLabel.TextColor; } set { SetProperty("TextColor", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.BackColor"), LocalizableCategory(DesignerCategories.Appearance), PropertyForOptions(0, "Appearance", DesignerModelPropertyImportanceLevel.Average)]
		public Color BackColor { get { return TotalLabel.BackColor; } set { SetProperty("BackColor", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.DXFont"), LocalizableCategory(DesignerCategories.Appearance)]
		public DXFont DXFont { get { return TotalLabel.DXFont; } set { SetProperty("DXFont", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.Shadow"), LocalizableCategory(DesignerCategories.Appearance)]
		public ShadowModel Shadow { get { return shadowModel; } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.Border"), LocalizableCategory(DesignerCategories.Appearance), PropertyForOptions, AllocateToGroup("Border", 1)]
		public RectangularBorderModel Border { get { return borderModel; } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.FillStyle"), LocalizableCategory(DesignerCategories.Appearance)]
		public RectangleFillStyleModel FillStyle { get { return fillStyleModel; } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.EnableAntialiasing"), LocalizableCategory(DesignerCategories.Appearance)]
		public DefaultBoolean EnableAntialiasing { get { return TotalLabel.EnableAntialiasing; } set { SetProperty("EnableAntialiasing", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.MaxWidth"), LocalizableCategory(DesignerCategories.Behavior)]
		public int MaxWidth { get { return TotalLabel.MaxWidth; } set { SetProperty("MaxWidth", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.MaxLineCount"), LocalizableCategory(DesignerCategories.Behavior)]
		public int MaxLineCount { get { return TotalLabel.MaxLineCount; } set { SetProperty("MaxLineCount", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.TextAlignment"), LocalizableCategory(DesignerCategories.Behavior), TypeConverter(typeof(StringAlignmentTypeConvertor))]
		public StringAlignment TextAlignment { get { return TotalLabel.TextAlignment; } set { SetProperty("TextAlignment", value); } }
		/// <summary>
		/// Editing has two paths: a UITypeEditor for the property grid and a PatternControl hosted
		/// through PatternControlAdapter.
		/// </summary>
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.TextPattern"), LocalizableCategory(DesignerCategories.Behavior), Editor(typeof(TotalLabelModelTextPatternEditor), typeof(UITypeEditor)), UseEditor(typeof(PatternControl), typeof(PatternControlAdapter)), PropertyForOptions]
		public string TextPattern { get { return TotalLabel.TextPattern; } set { SetProperty("TextPattern", value); } }
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TotalLabel.Visible"), LocalizableCategory(DesignerCategories.Behavior), PropertyForOptions, TypeConverter(typeof(BooleanTypeConverter))]
		public bool Visible { get { return TotalLabel.Visible; } set { SetProperty("Visible", value); } }
		#endregion

		public TotalLabelModel(object element, CustomModelProvider customModelProvider) : base(element, customModelProvider) { }

		/// <summary>
		/// The order matters: the child models are rebuilt first, and then Children is cleared and
		/// refilled from them. Refilling before rebuilding would keep the previous models in the
		/// tree. base.Update runs last.
		/// </summary>
		internal override void Update() {
			shadowModel = CreateModelItem<ShadowModel>(TotalLabel.Shadow);
			borderModel = CreateModelItem<RectangularBorderModel>(TotalLabel.Border);
			fillStyleModel = CreateModelItem<RectangleFillStyleModel>(TotalLabel.FillStyle);
			ClearChildren();
			AddChildren();
			base.Update();
		}

		/// <summary>
		/// Adds only the child models that exist, in the fixed order shadow, border, fill, ahead of
		/// whatever the base class adds.
		/// </summary>
		internal override void AddChildren() {
			if(shadowModel != null)
				Children.Add(shadowModel);
			if(borderModel != null)
				Children.Add(borderModel);
			if(fillStyleModel != null)
				Children.Add(fillStyleModel);
			base.AddChildren();
		}
		/// <summary>
		/// Ignores parentCollection and always returns a plain tree element for this model.
		/// </summary>
		internal override Native.ChartTreeElement GetTreeElement(Native.ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this);
		}
	}
	#endregion	
	#region Pie Total Label model class
	[TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
	[ModelOf(typeof(PieTotalLabel))]
	[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PieTotalLabel")]
	public class PieTotalLabelModel : TotalLabelModel {
		/// <summary>
		/// Adds no members; it only binds PieTotalLabel to a concrete, non-abstract model type.
		/// </summary>
		public PieTotalLabelModel(object element, CustomModelProvider customModelProvider) : base(element, customModelProvider) { }
	}
	#endregion
}
