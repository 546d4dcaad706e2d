/*
 * Turns pointer events into highlight and selection changes on the tree map. A mouse move
 * hit-tests the location, the extractor picks the elements to light, and UpdateHighlightedElement
 * compares that set with the elements already lit. Leaving the control clears all highlighting.
 * The extractor picked by the constructor fixes the highlighting rule for the controller's
 * lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraTreeMap.Native {
	public class InteractionController {
		readonly InnerHierarchicalControlBase treeMap;
		/// <summary>
		/// Defaults to true; the sunburst constructor turns it off only for
		/// SunburstHighlightMode.None.
		/// </summary>
		readonly bool enableHighlighting = true;
		readonly List<IInteractiveElement> highlightedElements = new List<IInteractiveElement>();
		readonly HighlightElementsExtractor highlightElementsExtractor;
		InteractionController(InnerHierarchicalControlBase treeMap) {
			this.treeMap = treeMap;
		}
		public InteractionController(InnerHierarchicalControlBase treeMap, SunburstHighlightMode highlightingMode) : this(treeMap){
			enableHighlighting = highlightingMode != SunburstHighlightMode.None;
			highlightElementsExtractor = new SunBurstHighlightElementsExtractor(highlightingMode);
		}
		public InteractionController(InnerHierarchicalControlBase treeMap, bool enableHighlighting) : this(treeMap) {
			this.enableHighlighting = enableHighlighting;
			highlightElementsExtractor = new HighlightElementsExtractor();
		}
		protected internal void UpdateHighlightedElement(IEnumerable<IHitTestableElement> items) {
			// Starts by assuming every lit element must be unlit, then removes from this list each
			// element that is still in the new set. Only the dropped elements lose IsHighlighted,
			// and null unlights them all.
			List<IInteractiveElement> deleteElements = new List<IInteractiveElement>(this.highlightedElements);
			if (items != null)
				foreach (IHitTestableElement e in items) {
					IInteractiveElement iElement = e as IInteractiveElement;
					if (iElement == null)
						continue;
					if (highlightedElements.Contains(iElement))
						deleteElements.Remove(iElement);
					else {
						iElement.IsHighlighted = true;
						highlightedElements.Add(iElement);
					}
				}
			foreach (IInteractiveElement iElement in deleteElements) {
				iElement.IsHighlighted = false;
				highlightedElements.Remove(iElement);
			}
			treeMap.UpdateHighlighting();
		}
		public void OnMouseLeave(EventArgs e) {
			if (!enableHighlighting)
				return;
			UpdateHighlightedElement(null);
		}
		public void OnMouseMove(PortableMouseEventArgs e) {
			if (!enableHighlighting)
				return;
			IHitTestableElement[] elements = treeMap.HitTestController.HitTest(e.Location);
			IEnumerable<IHitTestableElement> newHighlightItem = highlightElementsExtractor.GetElementsForHighlight(elements);
			UpdateHighlightedElement(newHighlightItem);
		}
		public void OnMouseClick(PortableMouseEventArgs e, PortableKeys modifierKeys) {
			// Clicks are not gated by enableHighlighting. A miss passes null, which
			// UpdateSelection turns into a Clear.
			IInteractiveElement iElement = treeMap.HitTestController.HitTest(e.Location).LastOrDefault() as IInteractiveElement;
			treeMap.SelectionController.UpdateSelection(iElement, modifierKeys);
		}
	}
}
