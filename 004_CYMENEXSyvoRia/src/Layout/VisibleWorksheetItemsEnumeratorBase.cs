/*
 * Base enumerator that advances an index over an item source and yields only the items a subclass
 * accepts. Subclasses supply the bounds test, the item lookup and the acceptance test.
 */
namespace CYMENEX.SyvoRia.Layout {
	using System.Collections;
	using System.Collections.Generic;
	public abstract class VisibleWorksheetItemsEnumeratorBase<T> : IEnumerator<T> where T : class {
		/// <summary>
		/// -1 marks an enumerator that has not started. MoveNext uses it to take the first index
		/// from GetFirstIndex, and Reset restores it.
		/// </summary>
		int currentIndex = -1;
		T current;
		protected internal int CurrentIndex { 
			get { return currentIndex; } 
			set { currentIndex = value; } 
		}			
		public T Current { get { return current; } }
		protected abstract bool IsValidCurrentItem { get; }
		protected abstract bool IsValidCurrentIndex { get; }
		protected abstract T GetCurrentItem(int currentIndex);
		object IEnumerator.Current { get { return Current; } }
		public void Dispose() {
		}
		protected virtual void InitCurrentIndex() {
			currentIndex = GetFirstIndex();
		}
		protected virtual int GetFirstIndex() {
			return 0;
		}
		protected virtual void ChangeCurrentIndex() {
			currentIndex++;
		}
		public bool MoveNext() {
			if (currentIndex < 0)
				InitCurrentIndex();
			else
				ChangeCurrentIndex();
			while (IsValidCurrentIndex) {
				// current is assigned before IsValidCurrentItem runs because subclasses test the
				// candidate through Current.
				current = GetCurrentItem(currentIndex);
				if (IsValidCurrentItem)
					return true;
				ChangeCurrentIndex();
			}
			current = default(T);
			return false;
		}
		public virtual void Reset() {
			current = default(T);
			currentIndex = -1;
		}
	}
}
