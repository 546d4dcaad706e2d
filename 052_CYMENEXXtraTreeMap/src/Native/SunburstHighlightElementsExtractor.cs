/*
 * Chooses the sunburst highlight by mode, after the base class has already returned null for an
 * empty hit. PathFromRoot lights the whole hit path, WholeGroup lights the last element and its
 * descendants, and Single lights the last element alone. Any other mode returns null, which
 * unlights everything.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraTreeMap.Native {
	public class SunBurstHighlightElementsExtractor: HighlightElementsExtractor {
		readonly SunburstHighlightMode highlightingMode;
		public SunBurstHighlightElementsExtractor(SunburstHighlightMode highlightingMode) {
			this.highlightingMode = highlightingMode;
		}
		protected override IEnumerable<IHitTestableElement> GetElementsForHighlightCore(IHitTestableElement[] elements) {
			switch(highlightingMode) {
				case SunburstHighlightMode.PathFromRoot: return elements;
				case SunburstHighlightMode.WholeGroup: return GetHighlightingElementWithChildren(elements[elements.Length - 1]);
				case SunburstHighlightMode.Single:  return new List<IHitTestableElement>() { elements[elements.Length - 1] };
				default: return null;
			}
		}
	}
}
