/*
 * A handler may set State for Item; State is nullable, so null is a valid value.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomGetCollapseButtonStateEventArgs {
		IDiagramItem Item { get; }

		CollapseButtonState? State { get; set; }
	}
}
