/*
 * Collapse button states; IDiagramCustomGetCollapseButtonStateEventArgs holds one as a nullable
 * value.
 */
namespace CYMENEX.Diagram.Core.Native {

	public enum CollapseButtonState {
		Expand,
		Collapse,
		Hidden
	}
}
