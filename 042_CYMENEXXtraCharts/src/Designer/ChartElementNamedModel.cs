/*
 * Designer model for a named chart element. It narrows the wrapped element to ChartElementNamed
 * and shows that element's Name both as the chart tree caption and as an editable property whose
 * writes go through SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(ChartElementNamed))]
	public abstract class ChartElementNamedModel : ChartElementModel
	{
		protected ChartElementNamed ChartElementNamed
		{
			// The cast throws InvalidCastException if the wrapped element is not a
			// ChartElementNamed.
			get { return (ChartElementNamed)ChartElement; }
		}
		protected internal override string ChartTreeText
		{
			get { return ChartElementNamed.Name; }
		}

		[
		LocalizableCategory(DesignerCategories.Misc),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.ChartElementNamed.Name")
		]
		public string Name
		{
			get {return ChartElementNamed.Name;}
			set {SetProperty("Name",value);}
		}
		protected internal ChartElementNamedModel(ChartElementNamed chartElementNamed, CustomModelProvider customModelProvider) : base(chartElementNamed, customModelProvider)
		{
		}
	}
}
