/*
 * Designer models for 3D fill styles. FillStyle3DModel exposes a FillMode3D and an Options model
 * that depends on it. The rectangle and polygon 3D subclasses only narrow the FillStyle cast and
 * add display names.
 */
namespace CYMENEX.XtraCharts.Designer {
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	using CYMENEX.XtraCharts.Designer.Native;

	[ModelOf(typeof(FillStyle3D))]
	public abstract class FillStyle3DModel : FillStyleBaseModel {
		protected FillStyle3D FillStyle { get { return (FillStyle3D)base.FillStyle; } }

		[PropertyForOptions, DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FillStyle3D.FillMode")]
		public FillMode3D FillMode {
			// Reads through the FillStyle3D cast, so the value here is a FillMode3D rather than
			// the 2D FillMode.
			get { return FillStyle.FillMode; }
			set { SetProperty("FillMode", value); }
		}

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

		protected internal FillStyle3DModel(FillStyle3D fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}

		/// <summary>
		/// With no options model, an update is reported unless the mode is Empty. With an options
		/// model, an update is reported only when its FillMode3D differs from the current mode, so
		/// Options present and matching gives false. Options null with FillMode3D.Empty also gives
		/// false.
		/// </summary>
		internal override bool NeedUpdate() {
			return (Options == null && FillMode != CYMENEX.XtraCharts.FillMode3D.Empty) ||
				(Options != null && Options.FillMode3D != FillMode);
		}
	}

	[ModelOf(typeof(RectangleFillStyle3D))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RectangleFillStyle3D")]
	public class RectangleFillStyle3DModel : FillStyle3DModel {
		protected RectangleFillStyle3D FillStyle { get { return (RectangleFillStyle3D)base.FillStyle; } }

		protected internal RectangleFillStyle3DModel(RectangleFillStyle3D fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}
	}

	[ModelOf(typeof(PolygonFillStyle3D))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolygonFillStyle3D")]
	public class PolygonFillStyle3DModel : FillStyle3DModel {
		protected PolygonFillStyle3D FillStyle { get { return (PolygonFillStyle3D)base.FillStyle; } }

		protected internal PolygonFillStyle3DModel(PolygonFillStyle3D fillStyle, CustomModelProvider customModelProvider)
			: base(fillStyle, customModelProvider) {
		}
	}
}
