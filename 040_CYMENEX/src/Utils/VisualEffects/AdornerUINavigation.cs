/*
 * Keeps the selectable adorner elements in a list with a cursor index and moves that cursor
 * cyclically for next/back navigation. An element is added only when Selectable and not already
 * present. Sort orders the list by TabIndex through this class's own IComparer. RemoveElement and
 * Sort both adjust the cursor so that SelectedElement keeps pointing at the same element where
 * possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.Utils.VisualEffects {
	class AdornerUINavigation : IComparer<IAdornerElement> {
		List<IAdornerElementInternal> selectableElements;
		int actualIndexCore;
		public AdornerUINavigation() {
			actualIndexCore = 0;
			selectableElements = new List<IAdornerElementInternal>();
		}
		public void AddElement(IAdornerElementInternal element) {
			if(element == null || !element.Selectable) return;
			if(selectableElements.Contains(element)) return;
			selectableElements.Add(element);
		}
		public void RemoveElement(IAdornerElementInternal element) {
			if(element == null || !element.Selectable) return;
			int removedIndex = selectableElements.IndexOf(element);
			// Removing an element ahead of the cursor shifts the cursor down: in [A,B,C] with C
			// selected (index 2), removing A leaves C at index 1. Removing the selected element
			// sends the cursor back to 0.
			if(element == SelectedElement) Reset();
			else if(removedIndex >= 0 && removedIndex < actualIndexCore) actualIndexCore--;
			selectableElements.Remove(element);
		}
		public void Clear() {
			selectableElements.Clear();
			Reset();
		}
		public bool SelectElement(IAdornerElementInternal element) {
			int newIndex = selectableElements.IndexOf(element);
			if(newIndex == actualIndexCore) return true;
			if(newIndex < 0) return false;
			actualIndexCore = newIndex;
			return true;
		}
		public void Reset() { actualIndexCore = 0; }
		public IAdornerElementInternal SelectedElement {
			get {
				if(selectableElements == null || selectableElements.Count <= 0) return null;
				return selectableElements[actualIndexCore];
			}
		}
		public IAdornerElementInternal Next() {
			if(selectableElements.Count > 1) actualIndexCore = GetNextIndex(actualIndexCore);
			return SelectedElement;
		}
		protected virtual int GetNextIndex(int actualIndex) {
			// Wraps around: with 3 elements, Next from index 2 goes to 0, and Back below goes from
			// 0 to 2.
			return actualIndex == selectableElements.Count - 1 ? 0 : actualIndex + 1;
		}
		public IAdornerElementInternal Back() {
			if(selectableElements.Count > 1) actualIndexCore = GetBackIndex(actualIndexCore);
			return SelectedElement;
		}
		protected virtual int GetBackIndex(int actualIndex) {
			return actualIndex == 0 ? selectableElements.Count - 1 : actualIndex - 1;
		}
		int IComparer<IAdornerElement>.Compare(IAdornerElement x, IAdornerElement y) {
			return CompareCore(x, y);
		}
		protected virtual int CompareCore(IAdornerElement x, IAdornerElement y) {
			if(y == null) return 0;
			if(x == null) return -1;
			return Comparer<int>.Default.Compare(x.TabIndex, y.TabIndex);
		}
		public void Sort() {
			var selectedItem = SelectedElement;
			selectableElements.Sort(this);
			// List.Sort is not stable, so elements with equal TabIndex may swap. The cursor is
			// found again by reference, and falls back to the first element when nothing was
			// selected.
			actualIndexCore = selectableElements.IndexOf(selectedItem);
			if(actualIndexCore < 0) actualIndexCore = 0;
		}
	}
}
