/*
 * Arrow connector placement: left, right or center.
 */
namespace CYMENEX.Diagram.Core.Shapes {
	public enum ArrowConnectorKind {
		Left,
		Right,
		Center
	}
}
