/*
 * Designer selection of tile item elements, with selection-change and drop events.
 */
using System;

namespace CYMENEX.XtraEditors {
	public interface ITileItemElementsDesigner {
		object SelectedElement { get; set; }
		event EventHandler SelectedElementChanged;
		event EventHandler ElementDrop;
	}
}
