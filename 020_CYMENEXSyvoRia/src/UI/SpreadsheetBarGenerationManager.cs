/*
 * Adjusts ribbon generation for the spreadsheet control. A creator whose ribbon page group type is
 * one of four gallery-only groups gets no bar item group, because null is returned. Every other
 * creator falls through to the base behaviour. The status-bar manager only forwards its
 * constructor arguments.
 */
using CYMENEX.XtraBars.Commands.Design;
using CYMENEX.XtraBars.Commands.Internal;
using System;
using System.ComponentModel;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.XtraBars.Commands;
namespace CYMENEX.SyvoRia.UI {
	#region SpreadsheetBarGenerationManager
	public class SpreadsheetBarGenerationManager : BarGenerationManager<SpreadsheetControl, SpreadsheetCommandId> {
		public SpreadsheetBarGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<SpreadsheetControl, SpreadsheetCommandId> barController)
			: base(creator, container, barController) {
		}
		protected override Component CreateBarItemGroup(ControlCommandBarCreator creator) {
			// Returning null means these groups get no bar item group from this method.
			if(IsGroupWithSingleGallery(creator.SupportedRibbonPageGroupType))
				return null; 
			return base.CreateBarItemGroup(creator);
		}
		bool IsGroupWithSingleGallery(Type groupType) {
			// Exact type equality is used, so types derived from these groups are not matched and
			// go to the base method.
			return groupType == typeof(TableStylesRibbonPageGroup) ||
				groupType == typeof(ChartsDesignStylesRibbonPageGroup) ||
				groupType == typeof(ChartsDesignLayoutsRibbonPageGroup) ||
				groupType == typeof(PivotTableDesignPivotTableStylesRibbonPageGroup);
		}
	}
	#endregion
	#region SpreadsheetStatusBarGenerationManager
	public class SpreadsheetStatusBarGenerationManager : StatusBarGenerationManager<SpreadsheetControl, SpreadsheetCommandId> {
		public SpreadsheetStatusBarGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<SpreadsheetControl, SpreadsheetCommandId> barController)
			: base(creator, container, barController) {
		}
	}
	#endregion
}
