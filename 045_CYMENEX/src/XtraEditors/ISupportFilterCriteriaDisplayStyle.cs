/*
 * Exposes which filter criteria display style an object uses.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface ISupportFilterCriteriaDisplayStyle {
		FilterCriteriaDisplayStyle DisplayStyle { get; }
	}
}
