/*
 * Mutable event data that lets handlers replace the object dragged from a tree view and limit the
 * allowed drag-drop effects, which start as DragDropEffects.All.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.Utils.Design {
	public class TreeViewGetDragObjectEventArgs : EventArgs {
		
		private object dragObject;
		private DragDropEffects allowEffects;

		public TreeViewGetDragObjectEventArgs(object dragObject) {
			this.dragObject = dragObject;
			this.allowEffects = DragDropEffects.All;
		}

		public object DragObject {
			get { return dragObject; }
			set { dragObject = value; }
		}

		public DragDropEffects AllowEffects {
			get { return allowEffects; }
			set { allowEffects = value; }
		}
	}
}
