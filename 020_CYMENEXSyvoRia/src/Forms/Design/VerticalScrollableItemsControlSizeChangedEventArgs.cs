/*
 * Immutable event data carrying a single height value that is set in the constructor.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System;

	public class VerticalScrollableItemsControlSizeChangedEventArgs : EventArgs {
		readonly int height;
		public int Height { get { return height; } }
		public VerticalScrollableItemsControlSizeChangedEventArgs(int height) {
			this.height = height;
		}
	}
}
