/*
 * Wraps an AxisCoordinate chart element for the designer. The AxisValue getter reads the wrapped
 * element directly, while the setter passes the change to the base model's SetProperty under the
 * name "AxisValue". The class is abstract, and its X and Y subclasses add the axis the coordinate
 * refers to.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(AxisCoordinate))]
	public abstract class AxisCoordinateModel : ChartElementModel
	{
		/// <summary>
		/// Casts the base ChartElement, so it holds only when this model was built over an
		/// AxisCoordinate.
		/// </summary>
		protected AxisCoordinate AxisCoordinate
		{
			get
			{
				return (AxisCoordinate)base.ChartElement;
			}
		}

		[TypeConverter(typeof(AxisValueTypeConverter))]
		[PropertyForOptions]
		[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AxisCoordinate.AxisValue")]
		[LocalizableCategory(DesignerCategories.General)]
		public object AxisValue
		{
			get
			{
				return this.AxisCoordinate.AxisValue;
			}
			set
			{
				base.SetProperty("AxisValue", value);
			}
		}

		protected internal AxisCoordinateModel(AxisCoordinate axisCoordinate, CustomModelProvider customModelProvider) : base(axisCoordinate, customModelProvider)
		{
		}
	}
}
