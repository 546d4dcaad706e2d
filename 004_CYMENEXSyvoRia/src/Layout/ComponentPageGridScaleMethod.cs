/*
 * Rescales a list of page grid items in place, rewriting each item's Near and Extent and returning
 * the same list. PageGridScaleMethod rounds each scaled extent and carries the rounding remainder
 * into the next item. PageGridScaleCastingToIntMethod truncates each extent on its own with no
 * carry.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Layout {
	public class PageGridScaleMethod : IPageGridScaleMethod {
		public List<PageGridItem> Scale(float scaleFactor, List<PageGridItem> innerList) {
			float remainder = 0;
			// Positions start at the rounded scaled Near of the first item, so the list needs at
			// least one item.
			float extentFloat = innerList[0].Near * scaleFactor; int extentInt = (int)Math.Round(extentFloat); remainder = extentFloat - extentInt;
			int increment;
			int count = innerList.Count;
			int lastItemIndex = count - 1;
			for (int i = 0; i < count; i++) {
				PageGridItem item = innerList[i];
				// Example at scale 0.5 with first Near 10 and extents 3, 3: the start is 5;
				// round(1.5)=2 leaves -0.5; then round((3-0.5)*0.5=1.25)=1 leaves 0.25. The result
				// is Near 5 and 7 with extents 2 and 1.
				float round = (item.Extent + remainder) * scaleFactor;
				increment = (int)Math.Round(round);
				item.Near = extentInt;
				item.Extent = increment;
				innerList[i] = item;
				extentInt += increment; remainder = round - increment;
			}
			// A leftover that rounds to at least one unit is added to the last item's extent.
			increment = (int)Math.Round(remainder);
			if (count > 0 && increment > 0) {
				PageGridItem item = innerList[lastItemIndex];
				item.Extent += increment;
				innerList[lastItemIndex] = item;
			}
			return innerList;
		}
	}
	public class PageGridScaleCastingToIntMethod : IPageGridScaleMethod {
		public List<PageGridItem> Scale(float scaleFactor, List<PageGridItem> innerList) {
			// Each value is truncated toward zero with no carry, so extents 3, 3 at scale 0.5 both
			// become 1.
			float extentFloat = innerList[0].Near * scaleFactor; int extentInt = (int)extentFloat;
			int count = innerList.Count;
			for (int i = 0; i < count; i++) {
				PageGridItem item = innerList[i];
				float round = item.Extent * scaleFactor;
				int increment = (int)round;
				item.Near = extentInt;
				item.Extent = increment;
				innerList[i] = item;
				extentInt += increment;
			}
			return innerList;
		}
	}
}
