/*
 * Legend that, when asked for view data, passes itself, the legend items, the appearance provider
 * and the available bounds to ColorListLegendViewData.Create. Cloning starts from a fresh
 * ColorListLegend.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.TreeMap;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {
	public class ColorListLegend : LegendBase {
		protected internal override LegendViewDataBase CreateViewData(IList<ILegendItem> legendItems, IAppearanceProvider appearanceProvider, Rectangle availableBounds) {
			return ColorListLegendViewData.Create(this, legendItems, appearanceProvider, availableBounds);
		}
		protected internal override LegendBase CreateObjectForClone() {
			return new ColorListLegend();
		}
	}
}
