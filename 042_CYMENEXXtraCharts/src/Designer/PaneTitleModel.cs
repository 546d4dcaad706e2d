/*
 * Presents a pane title in the chart designer, both as a node in the chart tree and through an
 * options control. Visibility, Alignment and TextColor read the wrapped PaneTitle and write
 * through SetProperty, Text forwards to the inherited member, and Margins is read-only. The four
 * options entries carry PropertyForOptions(-1, "General", n), with n running from 0 to 3.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System.Text;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.Utils;
	using System.Drawing;
	using CYMENEX.Drawing;
	using CYMENEX.Utils.Design;
	using CYMENEX.XtraCharts.Designer.Localization;
	using CYMENEX.Utils.Serializing;
	using System.Drawing.Design;

	[ModelOf(typeof(PaneTitle))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PaneTitle")]
	[HasOptionsControl]
	public class PaneTitleModel : TitleModel, ISupportModelVisibility {
		/// <summary>
		/// Returns true, matching the HasOptionsControl attribute on the class.
		/// </summary>
		internal override bool HasOptionsControl { get { return true; } }
		protected PaneTitle Title { get { return (PaneTitle)base.Title; } }

		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_PaneTitle); } }

		[Browsable(false)]
		public bool Visible {
			get;
			set;
		}

		[LocalizableCategory(DesignerCategories.Behavior), PropertyForOptions(-1, "General", 0), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PaneTitle.Visibility")]
		public DefaultBoolean Visibility {
			get { return Title.Visibility; }
			set { SetProperty("Visibility", value); }
		}

		[
		LocalizableCategory(DesignerCategories.Layout), DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PaneTitle.Margins")
		]
		public RectangleIndents Margins { get { return Title.Margins; } }

		[PropertyForOptions(-1, "General", 1), LocalizableCategory(DesignerCategories.General), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Title.Text"), DependentUpon("Visibility")]
		public new string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}
		
		[
		PropertyForOptions(-1, "General", 2),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(StringAlignmentTypeConvertor)),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PaneTitle.Alignment"),
		DependentUpon("Visibility")
		]
		public StringAlignment Alignment {
			get { return Title.Alignment; }
			set { SetProperty("Alignment", value); }
		}

		[
		PropertyForOptions(-1, "General", 3),
		LocalizableCategory(DesignerCategories.General),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TitleBase.TextColor"),
		DependentUpon("Visibility")]
		public new Color TextColor {
			get { return Title.TextColor; }
			set { SetProperty("TextColor", value); }
		}

		protected internal PaneTitleModel(PaneTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}

		/// <summary>
		/// Only False counts as hidden, so Default and True both read as visible. Writing through
		/// the interface always stores True or False, which replaces a Default value with an
		/// explicit one.
		/// </summary>
		bool ISupportModelVisibility.Visible {
			get { return Visibility != DefaultBoolean.False; }
			set { Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
		}

		/// <summary>
		/// Unlike the series and chart title models, this returns a pane-title-specific tree
		/// element built from this model and its parent collection.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreePaneTitleElement(this, parentCollection);
		}
	}
}
