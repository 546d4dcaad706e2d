/*
 * Supplies a vertical borders calculator for each page to the shared page-set borders building,
 * passing the sheet and the preliminary layout's vertical border breaks.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class PageSetVerticalBordersBuilder : PageSetBordersBuilderBase {
		protected override PageBordersCalculatorBase GetPageBordersCalculator(Page page, PageSetBuilderContext context) {
			Worksheet sheet = context.PreliminaryLayout.Sheet;
			return new VerticalBordersCalculator(sheet, page, verticalBreaks : context.PreliminaryLayout.VerticalBorderBreaks);
		}
	}
}
