/*
 * Immutable event data for a change in an extended tree node collection: the action, the affected
 * element and an optional index. Index throws while it is still -1, so read it only for actions
 * that supply one, such as Insert and RemoveAt.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.Utils.Design.Internal {
	public class ExtendedTreeNodeCollectionChangedEventArgs<T> : EventArgs {
		public ExtendedTreeNodeCollectionChangedEventArgs(TreeNodeExtensionCollectionAction action, T element, int index = -1) {
			this.action = action;
			this.element = element;
			this.index = index;
		}
		public TreeNodeExtensionCollectionAction Action { get { return action; } }
		public T Element { get { return element; } }
		public int Index {
			get {
				if(index == -1) throw new InvalidOperationException("Property index is not initialized!");
				return index;
			}
		}
		readonly TreeNodeExtensionCollectionAction action;
		readonly T element;
		readonly int index = -1;
	}
}
