/*
 * Declares a calculator that returns a page's client area as an integer Size.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageClientSizeCalculator {
		Size CalculatePageClientSize();
	}
}
