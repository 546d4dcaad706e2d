namespace CYMENEX.SyvoRia.Utils {
	/// <summary>
	/// Records shifts and item changes of a collection for undo history.
	/// </summary>
	public interface IShiftableCollectionHistoryRouter<T> {
		void ShiftUp(int index, int count);
		void ShiftDown(int modelItemIndex, int count);
		void ClearItem(int index);
		void SetItem(int index, T item);
	}
}
