/*
 * Drives filtered enumeration for subclasses. The first MoveNext starts at GetFirstIndex, and
 * later calls advance with ChangeCurrentIndex. Each candidate is loaded into Current and returned
 * only if IsValidCurrentItem accepts it. Subclasses supply the index bound, the item filter and
 * the item lookup. VisibleTablesEnumerator yields tables that apply a table style whose name is
 * not the default style name.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;

    public abstract class VisibleWorksheetItemsEnumeratorBase<T> : IEnumerator<T> where T : class {
        private int currentIndex = -1;
        T current;

        protected abstract bool IsValidCurrentItem { get; }
        protected abstract bool IsValidCurrentIndex { get; }
        protected internal int CurrentIndex { get { return currentIndex; } set { currentIndex = value; } }

        #region IEnumerator<T> Members
        public T Current { get { return current; } }
        #endregion

        #region IEnumerator Members
        object System.Collections.IEnumerator.Current { get { return Current; } }

        public void Dispose() {
        }

        protected abstract T GetCurrentItem(int currentIndex);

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
            // A negative index means enumeration has not started, so the first call, and the first
            // call after Reset, both begin at GetFirstIndex.
            if (currentIndex < 0)
                InitCurrentIndex();
            else
                ChangeCurrentIndex();
            while (IsValidCurrentIndex) {
                // Current is set before the filter runs because subclasses read Current inside
                // IsValidCurrentItem.
                current = GetCurrentItem(currentIndex);
                if (IsValidCurrentItem)
                    return true;
                ChangeCurrentIndex();
            }
            // Once the bound is passed, Current becomes null.
            current = null;
            return false;
        }

        public virtual void Reset() {
            current = null;
            currentIndex = -1;
        }
        #endregion
    }

    public class VisibleTablesEnumerator : VisibleWorksheetItemsEnumeratorBase<Table> {
        private readonly List<Table> items;
        public VisibleTablesEnumerator(List<Table> items) {
            this.items = items;
        }
        #region Overrides of VisibleWorksheetItemsEnumeratorBase<Table>
        protected override bool IsValidCurrentIndex {
            get { return CurrentIndex < items.Count; }
        }
        protected override bool IsValidCurrentItem {
            get {
                return Current.ApplyTableStyle &&
                        !TableStyleName.DefaultStyleName.IsEquals(Current.TableInfo.StyleName);
            }
        }
        protected override Table GetCurrentItem(int currentIndex) {
            return items[currentIndex];
        }
        #endregion
    }
}
