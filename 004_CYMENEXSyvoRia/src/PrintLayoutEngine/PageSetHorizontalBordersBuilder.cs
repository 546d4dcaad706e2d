/*
 * Supplies a horizontal borders calculator for each page to the shared page-set borders building,
 * using the preliminary layout's sheet.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class PageSetHorizontalBordersBuilder : PageSetBordersBuilderBase {
		protected override PageBordersCalculatorBase GetPageBordersCalculator(Page page, PageSetBuilderContext context) {
			Worksheet sheet = context.PreliminaryLayout.Sheet;
			return new HorizontalBordersCalculator(sheet, page);
		}
	}
}
