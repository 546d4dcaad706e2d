/*
 * Payloads for custom in-place cell editors: one carries the added editor's info object, and the
 * other carries the list of removed indexes. Each argument is Guard-checked before it is stored.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	public class CustomCellInplaceEditorAddEventArgs : EventArgs {
		public CustomCellInplaceEditorAddEventArgs(CustomCellInplaceEditorInfo editorInfo) {
			Guard.ArgumentNotNull(editorInfo, "editorInfo");
			this.EditorInfo = editorInfo;
		}
		#region Properties
		public CustomCellInplaceEditorInfo EditorInfo { get; }
		#endregion
	}
	public class CustomCellInplaceEditorRemoveEventArgs : EventArgs {
		/// <summary>
		/// The list is kept by reference, so later changes the sender makes to it are visible to
		/// handlers.
		/// </summary>
		public CustomCellInplaceEditorRemoveEventArgs(List<int> removedIndexes) {
			Guard.ArgumentNotNull(removedIndexes, "removedIndexes");
			this.RemovedIndexes = removedIndexes;
		}
		#region Properties
		public List<int> RemovedIndexes { get; }
		#endregion
	}
}
