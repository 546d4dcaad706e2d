/*
 * Designer-side wrapper models for chart axis objects. Each class takes one axis instance and a
 * CustomModelProvider in its constructor and passes both up to a base model. Selected axis
 * settings are then shown in the property grid with localized names and categories. The classes
 * form parallel branches for standard 2D, swift plot, 3D, secondary, Gantt and polar axes, and
 * each level redeclares a protected Axis property that casts the shared base.Axis to its own
 * narrower type. Reads go straight to the wrapped axis, while the StickToEdge setters go through
 * the inherited SetProperty. ToString substitutes a fixed caption only when the base returns null.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Localization;
using CYMENEX.XtraCharts.Native;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer {
	/// <summary>
	/// The ModelOf argument names the chart type this model wraps, matching the constructor's
	/// parameter type; every class below repeats that pairing for its own axis type.
	/// </summary>
	[ModelOf(typeof(AxisXBase))]
	public abstract class AxisXBaseModel : AxisModel {
		/// <summary>
		/// Hides the inherited Axis with a cast. The constructor only accepts an AxisXBase, so the
		/// cast holds for instances built through it. Deeper classes hide this again with narrower
		/// casts of the same object.
		/// </summary>
		protected AxisXBase Axis { get { return (AxisXBase)base.Axis; } }
		/// <summary>
		/// Hands the wrapped axis's own QualitativeScaleOptions to the base class through this
		/// override. AxisX3DModel does the same for 3D axes, while none of the Y-side models
		/// override it.
		/// </summary>
		protected override QualitativeScaleOptions UserQualitativeScaleOptions { get { return Axis.QualitativeScaleOptions; } }
		protected internal override string ChartTreeImageKey { get { return "AxisX"; } }
		/// <summary>
		/// The getter reads the live value from the wrapped axis. The setter does not write to the
		/// axis here; it hands the property name and the new value to the inherited SetProperty.
		/// </summary>
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisXBase.StickToEdge"),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter))]
		public bool StickToEdge { get { return Axis.StickToEdge; } set { SetProperty("StickToEdge", value); } }
		/// <summary>
		/// Read-only: it returns the inherited QualitativeScaleOptionsModel and shows it in the
		/// Behavior category under a localized display name, with no setter on this property.
		/// </summary>
		[LocalizableCategory(DesignerCategories.Behavior)]
		[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisXBase.QualitativeScaleOptions")]
		public QualitativeScaleOptionsModel QualitativeScaleOptions { get { return QualitativeScaleOptionsModel; } }

		protected internal AxisXBaseModel(AxisXBase axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// Keeps the base caption when there is one and uses "Axis X" only when base.ToString()
		/// returns null. An empty string is not null, so it passes through unchanged.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Axis X";
		}
	}

	[ModelOf(typeof(AxisX))]
	[TypeConverter(typeof(AxisXTypeConverter))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisX")]
	public class AxisXModel : AxisXBaseModel {
		protected AxisX Axis { get { return (AxisX)base.Axis; } }
		/// <summary>
		/// An automatic property kept on the model itself, hidden from the property grid, and never
		/// read from or written to the wrapped AxisX in this class.
		/// </summary>
		[Browsable(false)]
		public string Name { get; set; }
		protected internal AxisXModel(AxisX axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}

	/// <summary>
	/// Y-side counterpart of AxisXBaseModel. It uses the same cast-and-fallback pattern but exposes
	/// no StickToEdge or qualitative scale settings.
	/// </summary>
	[ModelOf(typeof(AxisYBase))]
	public abstract class AxisYBaseModel : AxisModel {
		protected AxisYBase Axis { get { return (AxisYBase)base.Axis; } }
		protected internal override string ChartTreeImageKey { get { return "AxisY"; } }

		protected internal AxisYBaseModel(AxisYBase axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// "Axis Y" is used only when the base caption is null.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Axis Y";
		}
	}

	[ModelOf(typeof(AxisY))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisY")]
	public class AxisYModel : AxisYBaseModel {
		protected AxisY Axis { get { return (AxisY)base.Axis; } }
		/// <summary>
		/// Same hidden, model-only Name as in AxisXModel.
		/// </summary>
		[Browsable(false)]
		public string Name { get; set; }
		protected internal AxisYModel(AxisY axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}
	/// <summary>
	/// Swift plot axes use a separate branch rooted in Axis2DModel rather than AxisModel. The X and
	/// Y bases below each add their own tree image key.
	/// </summary>
	[ModelOf(typeof(SwiftPlotDiagramAxis))]
	public abstract class SwiftPlotDiagramAxisModel : Axis2DModel {
		protected SwiftPlotDiagramAxis Axis { get { return (SwiftPlotDiagramAxis)base.Axis; } }
		protected internal SwiftPlotDiagramAxisModel(SwiftPlotDiagramAxis axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}

	[ModelOf(typeof(SwiftPlotDiagramAxisXBase))]
	public abstract class SwiftPlotDiagramAxisXBaseModel : SwiftPlotDiagramAxisModel {
		protected SwiftPlotDiagramAxisXBase Axis { get { return (SwiftPlotDiagramAxisXBase)base.Axis; } }

		protected internal override string ChartTreeImageKey { get { return "AxisX"; } }
		/// <summary>
		/// Same pattern as AxisXBaseModel.StickToEdge: it reads directly from the axis and writes
		/// through SetProperty by name, but uses its own localized display-name key.
		/// </summary>
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramAxisXBase.StickToEdge"),
		LocalizableCategory(DesignerCategories.Behavior),
		TypeConverter(typeof(BooleanTypeConverter))]
		public bool StickToEdge { get { return Axis.StickToEdge; } set { SetProperty("StickToEdge", value); } }

		protected internal SwiftPlotDiagramAxisXBaseModel(SwiftPlotDiagramAxisXBase axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}

	[ModelOf(typeof(SwiftPlotDiagramAxisYBase))]
	public abstract class SwiftPlotDiagramAxisYBaseModel : SwiftPlotDiagramAxisModel {
		protected SwiftPlotDiagramAxisYBase Axis { get { return (SwiftPlotDiagramAxisYBase)base.Axis; } }
		protected internal override string ChartTreeImageKey { get { return "AxisY"; } }

		protected internal SwiftPlotDiagramAxisYBaseModel(SwiftPlotDiagramAxisYBase axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}

	[ModelOf(typeof(SwiftPlotDiagramAxisX))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramAxisX")]
	public class SwiftPlotDiagramAxisXModel : SwiftPlotDiagramAxisXBaseModel {
		protected SwiftPlotDiagramAxisX Axis { get { return (SwiftPlotDiagramAxisX)base.Axis; } }

		/// <summary>
		/// Unlike the other axis models, Name is protected here, so only this class and its
		/// subclasses can reach it. It is still hidden from browsing and not tied to the axis.
		/// </summary>
		[Browsable(false)]
		protected string Name { get; set; }

		protected internal SwiftPlotDiagramAxisXModel(SwiftPlotDiagramAxisX axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// Falls back to "Axis X" only on a null base caption.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Axis X";
		}
	}

	[ModelOf(typeof(SwiftPlotDiagramAxisY))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramAxisY")]
	public class SwiftPlotDiagramAxisYModel : SwiftPlotDiagramAxisYBaseModel {
		protected SwiftPlotDiagramAxisY Axis { get { return (SwiftPlotDiagramAxisY)base.Axis; } }

		/// <summary>
		/// Hidden, model-only Name, public as in the standard axis models.
		/// </summary>
		[Browsable(false)]
		public string Name { get; set; }

		protected internal SwiftPlotDiagramAxisYModel(SwiftPlotDiagramAxisY axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// Falls back to "Axis Y" only on a null base caption.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Axis Y";
		}
	}

	/// <summary>
	/// Secondary swift plot X axis. It inherits StickToEdge from SwiftPlotDiagramAxisXBaseModel and
	/// attaches its own type converter at class level.
	/// </summary>
	[ModelOf(typeof(SwiftPlotDiagramSecondaryAxisX))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramSecondaryAxisX")]
	[TypeConverter(typeof(SwiftPlotDiagramSecondaryAxisXTypeConverter))]
	public class SwiftPlotDiagramSecondaryAxisXModel : SwiftPlotDiagramAxisXBaseModel {
		protected SwiftPlotDiagramSecondaryAxisX Axis { get { return (SwiftPlotDiagramSecondaryAxisX)base.Axis; } }

		protected internal SwiftPlotDiagramSecondaryAxisXModel(SwiftPlotDiagramSecondaryAxisX axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// Builds a plain ChartTreeElement for this model under the given parent collection. The
		/// same override appears in each of the four secondary axis models here.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
		/// <summary>
		/// "Secondary Axis X" is used only when the base caption is null.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Secondary Axis X";
		}
	}

	[ModelOf(typeof(SwiftPlotDiagramSecondaryAxisY))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SwiftPlotDiagramSecondaryAxisY")]
	[TypeConverter(typeof(SwiftPlotDiagramSecondaryAxisYTypeConverter))]
	public class SwiftPlotDiagramSecondaryAxisYModel : SwiftPlotDiagramAxisYBaseModel {
		protected SwiftPlotDiagramSecondaryAxisY Axis { get { return (SwiftPlotDiagramSecondaryAxisY)base.Axis; } }

		protected internal SwiftPlotDiagramSecondaryAxisYModel(SwiftPlotDiagramSecondaryAxisY axis,
			CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// Same tree element construction as the secondary swift plot X axis.
		/// </summary>
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
		public override string ToString() {
			return base.ToString() ?? "Secondary Axis Y";
		}
	}
	/// <summary>
	/// 3D X axis model built on Axis3DModel. Because it sits outside the AxisXBaseModel branch, it
	/// repeats that class's qualitative scale override and property itself.
	/// </summary>
	[ModelOf(typeof(AxisX3D))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisX3D")]
	public class AxisX3DModel : Axis3DModel {
		protected AxisX3D Axis { get { return (AxisX3D)base.Axis; } }
		protected override QualitativeScaleOptions UserQualitativeScaleOptions { get { return Axis.QualitativeScaleOptions; } }

		protected internal override string ChartTreeImageKey {
			get {
				return "AxisX";
			}
		}

		/// <summary>
		/// Read-only, as in AxisXBaseModel: it returns the inherited QualitativeScaleOptionsModel
		/// under a 3D-specific localized name.
		/// </summary>
		[LocalizableCategory(DesignerCategories.Behavior)]
		[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisX3D.QualitativeScaleOptions")]
		public QualitativeScaleOptionsModel QualitativeScaleOptions { get { return QualitativeScaleOptionsModel; } }

		protected internal AxisX3DModel(AxisX3D axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		public override string ToString() {
			return base.ToString() ?? "Axis X 3D";
		}
	}

	/// <summary>
	/// 3D Y axis model. Unlike AxisX3DModel, it has no qualitative scale override.
	/// </summary>
	[ModelOf(typeof(AxisY3D))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisY3D")]
	public class AxisY3DModel : Axis3DModel {
		protected AxisY3D Axis { get { return (AxisY3D)base.Axis; } }

		protected internal override string ChartTreeImageKey {
			get {
				return "AxisY";
			}
		}

		protected internal AxisY3DModel(AxisY3D axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		public override string ToString() {
			return base.ToString() ?? "Axis Y 3D";
		}
	}
	/// <summary>
	/// Secondary 2D X axis. It inherits StickToEdge and QualitativeScaleOptions from AxisXBaseModel
	/// and adds a tree element and its own fallback caption.
	/// </summary>
	[ModelOf(typeof(SecondaryAxisX))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SecondaryAxisX")]
	[TypeConverter(typeof(SecondaryAxisXTypeConverter))]
	public class SecondaryAxisXModel : AxisXBaseModel {
		protected SecondaryAxisX Axis { get { return (SecondaryAxisX)base.Axis; } }

		protected internal SecondaryAxisXModel(SecondaryAxisX axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
		public override string ToString() {
			return base.ToString() ?? "Secondary Axis X";
		}
	}

	/// <summary>
	/// Secondary 2D Y axis, built on AxisYBaseModel, so it exposes none of the X-only settings.
	/// </summary>
	[ModelOf(typeof(SecondaryAxisY))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SecondaryAxisY")]
	[TypeConverter(typeof(SecondaryAxisYTypeConverter))]
	public class SecondaryAxisYModel : AxisYBaseModel {
		protected SecondaryAxisY Axis { get { return (SecondaryAxisY)base.Axis; } }

		protected internal SecondaryAxisYModel(SecondaryAxisY axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeElement(this, parentCollection);
		}
		public override string ToString() {
			return base.ToString() ?? "Secondary Axis Y";
		}
	}

	/// <summary>
	/// Derives from AxisXModel, so its constructor passes the GanttAxisX up as an AxisX. It
	/// inherits the hidden Name and the "Axis X" fallback from AxisXBaseModel.
	/// </summary>
	[ModelOf(typeof(GanttAxisX))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.GanttAxisX")]
	public class GanttAxisXModel : AxisXModel {
		protected GanttAxisX Axis { get { return (GanttAxisX)base.Axis; } }

		protected internal GanttAxisXModel(GanttAxisX axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
	}
	/// <summary>
	/// Polar X axis model built on RadarAxisXModel. It adds four browsing-hidden members that this
	/// class does not link to the wrapped PolarAxisX.
	/// </summary>
	[ModelOf(typeof(PolarAxisX))]
	[DXDisplayNameAttribute(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.PolarAxisX")]
	public class PolarAxisXModel : RadarAxisXModel {
		protected PolarAxisX Axis { get { return (PolarAxisX)base.Axis; } }

		/// <summary>
		/// Logarithmic and LogarithmicBase are automatic properties that only hold what is assigned
		/// to the model. They start as false and 0.
		/// </summary>
		[Browsable(false)]
		public bool Logarithmic { get; set; }

		[Browsable(false)]
		public double LogarithmicBase { get; set; }

		/// <summary>
		/// Always returns null and has no setter, so this class supplies no visual range model.
		/// </summary>
		[Browsable(false)]
		public VisualRangeModel VisualRange {
			get { return null; }
		}

		/// <summary>
		/// Like VisualRange, it always returns null.
		/// </summary>
		[Browsable(false)]
		public WholeRangeModel WholeRange {
			get { return null; }
		}

		protected internal PolarAxisXModel(PolarAxisX axis, CustomModelProvider customModelProvider) : base(axis, customModelProvider) { }
		/// <summary>
		/// "Polar Axis X" is used only when the base caption is null.
		/// </summary>
		public override string ToString() {
			return base.ToString() ?? "Polar Axis X";
		}
	}
}
