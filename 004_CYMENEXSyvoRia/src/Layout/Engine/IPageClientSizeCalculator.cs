/*
 * A single call that yields a page's client area as a Size.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public interface IPageClientSizeCalculator {
		Size CalculatePageClientSize();
	}
}
