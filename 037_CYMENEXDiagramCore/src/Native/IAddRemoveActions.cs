/*
 * Inserts or removes an item at an index in a list found through an IItemFinder, inside a given
 * transaction.
 */
using System.Collections.Generic;
using CYMENEX.Diagram.Core.PropertiesProviders;
using CYMENEX.Utils;

namespace CYMENEX.Diagram.Core.Native {
	public interface IAddRemoveActions {
		void RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index);
		void InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index);
	}
}
