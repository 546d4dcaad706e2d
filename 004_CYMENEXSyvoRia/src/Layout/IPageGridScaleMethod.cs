/*
 * Scales a list of page grid items by a factor and returns the resulting list.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    public interface IPageGridScaleMethod {
        List<PageGridItem> Scale(float scaleFactor, List<PageGridItem> items);
    }
}
