/*
 * Finds which hit-testable elements of a container lie under a point. The base class passes in the
 * container's top-level elements, and each concrete controller chooses how to walk them. The tree
 * map walk gathers every hit element at every depth, while the sunburst walk follows one branch
 * and returns the chain from a top-level element down to the hit one.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public abstract class HitTestController {
        readonly IHitTestableElementsContainer container;
        public HitTestController(IHitTestableElementsContainer container) {
            this.container = container;
        }
        public IHitTestableElement[] HitTest(Point point) { return HitTestCore(point, container.HitTestableElements).ToArray(); }
        protected abstract IEnumerable<IHitTestableElement> HitTestCore(Point point, IEnumerable<IHitTestableElement> hitTestableElements);
    }
    public class TreeMapHitTestController : HitTestController {
        public TreeMapHitTestController(IHitTestableElementsContainer container) : base(container) { }
        /// <summary>
        /// Children are visited only under a hit element. Elements that are not hit-test visible
        /// are left out of the result, but their children are still searched. In the result, a
        /// parent comes before its descendants.
        /// </summary>
        List<IHitTestableElement> HitTestTreeMap(Point point, IEnumerable<IHitTestableElement> hitTestableElements) {
            List<IHitTestableElement> result = new List<IHitTestableElement>();
            foreach (IHitTestableElement element in hitTestableElements) {
                if (element.HitTest(point, out bool _)) {
                    if (element.IsHitTestVisible) {
                        result.Add(element);
                    }
                    var hits = HitTestTreeMap(point, element.Children);
                    result.AddRange(hits);
                }
            }
            return result;
        }
        protected override IEnumerable<IHitTestableElement> HitTestCore(Point point, IEnumerable<IHitTestableElement> hitTestableElements) {
            return HitTestTreeMap(point, hitTestableElements);
        }
    }
    public class SunburstHitTestController : HitTestController {
        public SunburstHitTestController(IHitTestableElementsContainer container) : base(container) { }
        /// <summary>
        /// result is shared by every recursive call and collects the path. A directly hit element
        /// ends the scan as a one-element array. An element reporting the point inside its child
        /// area also ends the scan of its siblings, whether or not a child was hit.
        /// </summary>
        IEnumerable<IHitTestableElement> HitTestSunburst(Point hitPoint, IEnumerable<IHitTestableElement> elements, List<IHitTestableElement> result) {
            foreach (IHitTestableElement element in elements) {
                if (element.HitTest(hitPoint, out bool intoChildAreaRect))
                    return new IHitTestableElement[] { element };
                if (intoChildAreaRect) {
                    IEnumerable<IHitTestableElement> children = HitTestSunburst(hitPoint, element.Children, result);
                    if (children.Any()) {
                        // Only the deepest level finds result empty and adds the hit child; outer
                        // levels just prepend themselves. Example: top-level R, child C, hit
                        // grandchild G gives [G] at C's level, then [C, G], then [R, C, G].
                        if (result.Count == 0)
                            result.Add(children.First());
                        result.Insert(0, element);
                    }
                    return result;
                }
            }
            return result;
        }
        protected override IEnumerable<IHitTestableElement> HitTestCore(Point point, IEnumerable<IHitTestableElement> hitTestableElements) {
            List<IHitTestableElement> result = new List<IHitTestableElement>();
            return HitTestSunburst(point, hitTestableElements, result);
        }
    }
}
