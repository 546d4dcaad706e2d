/*
 * Designer models for 2D fill styles. FillStyle2DModel holds the editable FillMode and the Options
 * model that depends on it, and the rectangle and polygon subclasses only narrow the FillStyle
 * cast and supply display names. NeedUpdate reports when the Options model no longer matches the
 * selected FillMode.
 */
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;

	[ModelOf(typeof(FillStyle2D))]
	public abstract class FillStyle2DModel : FillStyleBaseModel {
		protected FillStyle2D FillStyle { get { return (FillStyle2D)base.FillStyle; } }

		[PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FillStyle2D.FillMode")]
		public FillMode FillMode {
			get { return FillStyle.FillMode; }
			set { SetProperty("FillMode", value); }
		}

		/// <summary>
		/// Redeclared to place it in the FillOptions group and make it depend on FillMode. Both
		/// accessors forward to the inherited Options.
		/// </summary>
		[
		PropertyForOptions,
		AllocateToGroup("FillOptions"),
		DependentUpon("FillMode"),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FillStyleBase.Options"),
		]
		public new FillOptionsBaseModel Options {
			get { return base.Options; }
			set { base.Options = value; }
		}

		protected internal FillStyle2DModel(FillStyle2D fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}

		/// <summary>
		/// True when an options model is missing for a non-Empty mode, or is present but holds a
		/// different FillMode. For example, Options null with FillMode Empty gives false, and
		/// Options null with any other mode gives true. Options whose FillMode equals the current
		/// FillMode gives false.
		/// </summary>
		internal override bool NeedUpdate() {
			return (Options == null && FillMode != CYMENEX.XtraCharts.FillMode.Empty) ||
				(Options != null && Options.FillMode != FillMode);
		}
	}

	[ModelOf(typeof(RectangleFillStyle))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RectangleFillStyle")]
	public class RectangleFillStyleModel : FillStyle2DModel {
		protected RectangleFillStyle FillStyle { get { return (RectangleFillStyle)base.FillStyle; } }

		protected internal RectangleFillStyleModel(RectangleFillStyle fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}
	}

	[ModelOf(typeof(PolygonFillStyle))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolygonFillStyle")]
	public class PolygonFillStyleModel : FillStyle2DModel {
		protected PolygonFillStyle FillStyle { get { return (PolygonFillStyle)base.FillStyle; } }

		protected internal PolygonFillStyleModel(PolygonFillStyle fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}
	}

}
