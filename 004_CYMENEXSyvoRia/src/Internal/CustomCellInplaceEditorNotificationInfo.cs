/*
 * Holds clones of an in-place editor's range and expression rather than the editor info's own
 * objects. A null expression stays null, and a null editor info is rejected.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.Internal {
	#region CustomCellInplaceEditorNotificationInfo
	public class CustomCellInplaceEditorNotificationInfo {
		public CustomCellInplaceEditorNotificationInfo(CustomCellInplaceEditorInfo editorInfo) {
			Guard.ArgumentNotNull(editorInfo, "editorInfo");
			this.Range = editorInfo.Range.Clone();
			Expression = editorInfo.Expression?.Clone();
		}
		public CellRangeBase Range { get; internal set; }
		public ParsedExpression Expression { get; internal set; }
	}
	#endregion
}
