/*
 * Wraps a ConstantLineTitle for the chart designer. Alignment and ShowBelowLine are read from the
 * title and written back through SetProperty with the property name. TextColor is redeclared only
 * to give it this title's display name, and it forwards both ways to the inherited TextColor.
 */
namespace CYMENEX.XtraCharts.Designer {
	using System.Drawing;
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Design;

	[ModelOf(typeof(ConstantLineTitle))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ConstantLineTitle")]
	public class ConstantLineTitleModel : TitleModel {
		/// <summary>
		/// Casts the inherited Title to ConstantLineTitle. The constructor takes only that type and
		/// hands it to the base.
		/// </summary>
		protected ConstantLineTitle Title { get { return (ConstantLineTitle)base.Title; } }

		[PropertyForOptions, DependentUpon("Visible"), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ConstantLineTitle.Alignment")]
		public ConstantLineTitleAlignment Alignment {
			get { return Title.Alignment; }
			set { SetProperty("Alignment", value); }
		}

		/// <summary>
		/// BooleanTypeConverter from CYMENEX.Utils.Design handles how this flag is converted for
		/// the property grid.
		/// </summary>
		[PropertyForOptions, DependentUpon("Visible"), TypeConverter(typeof(CYMENEX.Utils.Design.BooleanTypeConverter)), DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.ConstantLineTitle.ShowBelowLine")]
		public bool ShowBelowLine {
			get { return Title.ShowBelowLine; }
			set { SetProperty("ShowBelowLine", value); }
		}

		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TitleBase.TextColor")]
		public new Color TextColor {
			get { return base.TextColor; }
			set { base.TextColor = value; }
		}

		protected internal ConstantLineTitleModel(ConstantLineTitle title, CustomModelProvider customModelProvider)
			: base(title, customModelProvider) {
		}
	}
}
