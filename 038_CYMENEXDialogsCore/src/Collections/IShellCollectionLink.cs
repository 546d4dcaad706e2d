/*
 * Interfaces for a bindable list link to a shell collection that also exposes batch update events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.Dialogs.Core.Collections
{
	public interface IShellCollectionLinkBase: IBindingList, IDisposable
	{
		/// <summary>
		/// BeginBatchUpdate and EndBatchUpdate bracket a group of changes, so listeners can defer
		/// refreshing until the group ends.
		/// </summary>
		event EventHandler BeginBatchUpdate;
		event EventHandler EndBatchUpdate;
	}

	/// <summary>
	/// Link to Shell collection
	/// </summary>
	public interface IShellCollectionLink<TLink> : IShellCollectionLinkBase, IEnumerable<TLink> where TLink : Items.ShellItemLink
	{
		/// <summary>
		/// The new modifier hides the untyped IList indexer so callers get TLink without a cast.
		/// </summary>
		new TLink this[int index] { get; }
	}
}
