/*
 * Designer models for chart border kinds. Each subclass hides the inherited Border property with a
 * cast to its own border type, so reading Border throws InvalidCastException if the wrapped border
 * is some other type. Inside and outside rectangular borders share the abstract
 * RectangularBorderModel, while CustomBorderModel derives straight from BorderBaseModel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;
namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(RectangularBorder)),
	]
	public abstract class RectangularBorderModel : BorderBaseModel {
		protected new RectangularBorder Border { get { return (RectangularBorder)base.Border; } }
		/// <summary>
		/// Takes any BorderBase so that subclasses can pass their specific border types; only the
		/// Border getter enforces the RectangularBorder type.
		/// </summary>
		protected internal RectangularBorderModel(BorderBase border, CustomModelProvider customModelProvider) : base(border, customModelProvider) {
		}
	}
	[
	ModelOf(typeof(InsideRectangularBorder)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.InsideRectangularBorder"),
	]
	public class InsideRectangularBorderModel : RectangularBorderModel {
		protected new InsideRectangularBorder Border { get { return (InsideRectangularBorder)base.Border; } }
		protected internal InsideRectangularBorderModel(InsideRectangularBorder border, CustomModelProvider customModelProvider) : base(border, customModelProvider) {
		}
	}
	[
	ModelOf(typeof(OutsideRectangularBorder)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.OutsideRectangularBorder"),
	]
	public class OutsideRectangularBorderModel : RectangularBorderModel {
		protected new OutsideRectangularBorder Border { get { return (OutsideRectangularBorder)base.Border; } }
		protected internal OutsideRectangularBorderModel(OutsideRectangularBorder border, CustomModelProvider customModelProvider) : base(border, customModelProvider) {
		}
	}
	[
	ModelOf(typeof(CustomBorder)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.CustomBorder"),
	]
	public class CustomBorderModel : BorderBaseModel {
		/// <summary>
		/// Hides BorderBaseModel.Border directly, since this model sits outside the rectangular
		/// branch.
		/// </summary>
		protected new CustomBorder Border { get { return (CustomBorder)base.Border; } }
		protected internal CustomBorderModel(CustomBorder border, CustomModelProvider customModelProvider) : base(border, customModelProvider) {
		}
	}
}
