/*
 * Owner of cell style bar items, with update batching, a design mode flag, and adding and clearing
 * of items.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Internal {
	public interface ICellStyleBarItemOwner {
		bool IsDesignMode { get; }
		void BeginUpdate();
		void EndUpdate();
		void AddItem(CellStyleBase item);
		void ClearItems();
	}
}
