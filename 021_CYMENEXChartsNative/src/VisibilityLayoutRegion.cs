/*
 * Holds a region's size together with the elements placed in it and the elements to remove. The
 * lists are stored by reference, so callers and the region share them, and the shorter constructor
 * starts with an empty removal list.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class VisibilityLayoutRegion {
        readonly List<ISupportVisibilityControlElement> elements;
        readonly List<ISupportVisibilityControlElement> elementsToRemove;
        readonly GRealSize2D size;

        public List<ISupportVisibilityControlElement> Elements { get { return elements; } }
        public List<ISupportVisibilityControlElement> ElementsToRemove { get { return elementsToRemove; } }
        public GRealSize2D Size { get { return size; } }

        public VisibilityLayoutRegion(GRealSize2D size, List<ISupportVisibilityControlElement> elements) : this(size, elements, new List<ISupportVisibilityControlElement>()) {
        }
        public VisibilityLayoutRegion(GRealSize2D size, List<ISupportVisibilityControlElement> elements, List<ISupportVisibilityControlElement> elementsToRemove) {
            this.size = size;
            this.elements = elements;
            this.elementsToRemove = elementsToRemove;
        }
    }
}
