/*
 * Internal contract for setting or resetting one property across many root items inside a root
 * transaction, with merging allowed or not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Diagram.Core.DocumentActions;
using CYMENEX.Diagram.Core.PropertiesProviders;
using CYMENEX.Utils;

namespace CYMENEX.Diagram.Core.Native {
	internal interface ICustomAction {
		/// <summary>
		/// getFinder gives a finder for each root, and getComponent picks the object that owns the
		/// property being set.
		/// </summary>
		void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);

		void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
	}
}
