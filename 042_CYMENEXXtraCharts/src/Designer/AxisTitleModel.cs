/*
 * Exposes an axis title to the chart designer as a model. Its properties read straight from the
 * wrapped AxisTitle, and most of them write back through SetProperty, passing the property's own
 * name as a string. AxisTitleXModel and AxisTitleYModel add only a narrower Title cast and their
 * own display names, so every editable property lives in AxisTitleModel. Text, WordWrap and
 * MaxLineCount are marked DependentUpon("Visibility"), which ties them to the Visibility setting
 * in the designer options.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System.Drawing;
	using System.ComponentModel;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Design;

	[ModelOf(typeof(AxisTitle))]
	[TypeConverter(typeof(AxisTitleTypeConverter))]
	public class AxisTitleModel : TitleModel {
		/// <summary>
		/// Hides the inherited Title with a cast to AxisTitle. The constructor only accepts an
		/// AxisTitle, and it passes that to the base.
		/// </summary>
		protected AxisTitle Title { get { return (AxisTitle)base.Title; } }

		/// <summary>
		/// A plain stored flag that the property grid does not show. Nothing here links it to
		/// Visibility or to the wrapped title.
		/// </summary>
		[Browsable(false)]
		public bool Visible {
			get;
			set;
		}

		[TypeConverter(typeof(StringAlignmentTypeConvertor)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitle.Alignment")]
		public StringAlignment Alignment {
			get { return Title.Alignment; }
			set { SetProperty("Alignment", value); }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitle.Position")]
		public AxisTitlePosition Position {
			get { return Title.Position; }
			set { SetProperty("Position", value); }
		}

		[
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TitleBase.TextColor")
		]
		public new Color TextColor {
			get { return Title.TextColor; }
			set { SetProperty("TextColor", value); }
		}

		[
		PropertyForOptions(100, "General"),
		DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Title.Text")]
		public new string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}

		[
		PropertyForOptions("Behavior"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitle.Visibility")
		]
		public DefaultBoolean Visibility {
			get { return Title.Visibility; }
			set { SetProperty("Visibility", value); }
		}

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)),
		DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitle.WordWrap"),
		]
		public bool WordWrap {
			get { return Title.WordWrap; }
			set { SetProperty("WordWrap", value); }
		}

		[
		PropertyForOptions,
		LocalizableCategory(DesignerCategories.Behavior),
		DependentUpon("Visibility"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitle.MaxLineCount"),
		]
		public int MaxLineCount {
			get { return Title.MaxLineCount; }
			set { SetProperty("MaxLineCount", value); }
		}

		protected internal AxisTitleModel(AxisTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(AxisTitleX))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitleX")]
	public class AxisTitleXModel : AxisTitleModel {
		/// <summary>
		/// A second layer of hiding: Title is hidden again, this time cast to AxisTitleX, which is
		/// the type the constructor requires.
		/// </summary>
		protected AxisTitleX Title { get { return (AxisTitleX)base.Title; } }
		protected internal AxisTitleXModel(AxisTitleX title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}

	[ModelOf(typeof(AxisTitleY))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisTitleY")]
	public class AxisTitleYModel : AxisTitleModel {
		protected AxisTitleY Title { get { return (AxisTitleY)base.Title; } }
		protected internal AxisTitleYModel(AxisTitleY title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}
}
