/*
 * Extends the indicator designer model with two child point models, one for each of the financial
 * indicator's Point1 and Point2. Update builds both point models from the element, clears and
 * refills Children, then defers to the base Update. This AddChildren override adds the points
 * before calling the base AddChildren, so they come first in the child list.
 */
using CYMENEX.Utils;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Native;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer
{
	[ModelOf(typeof(FinancialIndicator))]
	public abstract class FinancialIndicatorModel : IndicatorModel
	{
		FinancialIndicatorPointModel point1Model;
		FinancialIndicatorPointModel point2Model;

		protected new FinancialIndicator Indicator
		{
			get { return (FinancialIndicator)base.Indicator; }
		}
		[
		PropertyForOptions("Behavior"), AllocateToGroup("Point 1"), LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.FinancialIndicator.Point1")
		]
		public FinancialIndicatorPointModel Point1
		{
			get { return point1Model; }
		}
		[
		PropertyForOptions("Behavior"), AllocateToGroup("Point 2"), LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder),"CYMENEX.XtraCharts.FinancialIndicator.Point2")
		]
		public FinancialIndicatorPointModel Point2
		{
			get { return point2Model; }
		}
		protected internal FinancialIndicatorModel(FinancialIndicator indicator, CustomModelProvider customModelProvider) : base(indicator, customModelProvider)
		{
			// The base constructor has already run this override through its own virtual Update
			// call, so this call builds the point models and Children a second time.
			Update();
		}
		internal override void AddChildren()
		{
			if (point1Model != null)
				Children.Add(point1Model);
			if (point2Model != null)
				Children.Add(point2Model);
			// On the first pass, which runs inside the base constructor, the base fields are still
			// null here, and the base null checks skip them.
			base.AddChildren();
		}
		internal override void Update()
		{
			point1Model = CreateModelItem<FinancialIndicatorPointModel>(Indicator.Point1);
			point2Model = CreateModelItem<FinancialIndicatorPointModel>(Indicator.Point2);
			ClearChildren();
			AddChildren();
			base.Update();
		}
	}
}
