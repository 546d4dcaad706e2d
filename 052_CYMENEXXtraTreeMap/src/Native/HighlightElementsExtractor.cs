/*
 * Collects the elements to highlight from a hit-test path. By default it takes the last element of
 * the path and every element beneath it, gathered depth-first.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraTreeMap.Native {
	public class HighlightElementsExtractor {
		/// <summary>
		/// Adds each element before recursing into its children, so the result lists each parent
		/// ahead of its descendants.
		/// </summary>
		void FillAllChildren(IEnumerable<IHitTestableElement> elements, List<IHitTestableElement> result) {
			foreach(IHitTestableElement element in elements) {
				result.Add(element);
				if(element.Children.Any())
					FillAllChildren(element.Children, result);
			}
		}
		protected IEnumerable<IHitTestableElement> GetHighlightingElementWithChildren(IHitTestableElement element) {
			List<IHitTestableElement> result = new List<IHitTestableElement> {
				element
			};
			FillAllChildren(element.Children, result);
			return result;
		}
		protected virtual IEnumerable<IHitTestableElement> GetElementsForHighlightCore(IHitTestableElement[] elements) {
			// Takes the last element of the hit-test path.
			return GetHighlightingElementWithChildren(elements[elements.Length - 1]);
		}
		public IEnumerable<IHitTestableElement> GetElementsForHighlight(IHitTestableElement[] elements) {
			// An empty hit-test result gives null, which UpdateHighlightedElement treats as
			// nothing to highlight.
			return elements.Length == 0 ? null : GetElementsForHighlightCore(elements);
		}
	}
}
