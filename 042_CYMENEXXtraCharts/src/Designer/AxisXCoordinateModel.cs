/*
 * Models an X-axis coordinate and keeps a child model for the axis it refers to. The constructor
 * calls Update, which rebuilds axisModel from the coordinate's current Axis, clears the children,
 * re-adds them through AddChildren and then runs the base Update. The Axis getter returns that
 * cached model, so it reflects the axis as of the last Update, while assignments go through
 * SetProperty.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils.Design;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(AxisXCoordinate))]
	[TypeConverter(typeof(LocalizableExpandableObjectTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisXCoordinate")]
	public class AxisXCoordinateModel : AxisCoordinateModel
	{
		private Axis2DModel axisModel;

		protected new AxisXCoordinate AxisCoordinate
		{
			get
			{
				return (AxisXCoordinate)base.AxisCoordinate;
			}
		}

		[Editor("CYMENEX.XtraCharts.Designer.Native.AxisXModelUITypeEditor,CYMENEX.XtraCharts.Wizard, Culture=neutral", typeof(UITypeEditor))]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisXCoordinate.Axis")]
		[UseAsSimpleProperty]
		[PropertyForOptions]
		[LocalizableCategory(DesignerCategories.General)]
		[TypeConverter(typeof(AxisXCoordinateAxisTypeConverter))]
		public Axis2DModel Axis
		{
			get
			{
				return this.axisModel;
			}
			set
			{
				base.SetProperty("Axis", value);
			}
		}

		protected internal AxisXCoordinateModel(AxisXCoordinate axisCoordinate, CustomModelProvider customModelProvider) : base(axisCoordinate, customModelProvider)
		{
			// Running Update here fills axisModel and Children at construction; otherwise Axis
			// would read null until a later Update.
			this.Update();
		}

		internal override void AddChildren()
		{
			// Skips the axis child when there is no axis model, so Children never gets a null
			// entry.
			if (this.axisModel != null)
			{
				base.Children.Add(this.axisModel);
			}
			base.AddChildren();
		}

		internal override void Update()
		{
			// axisModel is refreshed before the children are cleared and re-added, so AddChildren
			// picks up the new axis model rather than the old one.
			this.axisModel = base.CreateModelItem<Axis2DModel>(this.AxisCoordinate.Axis);
			base.ClearChildren();
			this.AddChildren();
			base.Update();
		}
	}
}
