/*
 * Internal contract for editing many items under a TransactionWithContext: it runs a transaction
 * action, and sets or resets one property across the items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Diagram.Core.DocumentActions;
using CYMENEX.Diagram.Core.PropertiesProviders;
using CYMENEX.Utils;

namespace CYMENEX.Diagram.Core.Native {
	internal interface IMultipleItemsActions {
		void ExecuteTransactionAction(TransactionWithContext transactionWithContext, Action<ITransaction> transactionAction);
		/// <summary>
		/// getRootFinder gives a finder for each root item, and getComponent picks the object
		/// holding the property; SetPropertyValues also takes the new values.
		/// </summary>
		void ResetPropertyValues<TRoot, T>(TransactionWithContext transactionWithContext, IEnumerable<TRoot> items, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getRootFinder, Func<TRoot, T> getComponent);
		void SetPropertyValues<TRoot, T>(TransactionWithContext transactionWithContext, IEnumerable<TRoot> items, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getRootFinder, Func<TRoot, T> getComponent);
	}
}
