/*
 * Declares a scaling strategy that takes a float factor and a list of grid items and returns a
 * list of grid items.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageGridScaleMethod {
		List<PageGridItem> Scale(float scaleFactor, List<PageGridItem> items);
	}
}
