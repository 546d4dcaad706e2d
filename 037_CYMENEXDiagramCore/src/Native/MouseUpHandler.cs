/*
 * Callback for a mouse button release, given the diagram and the button arguments.
 */
namespace CYMENEX.Diagram.Core.Native {
	public delegate void MouseUpHandler(IDiagramControl diagram, IMouseButtonArgs mouseArgs);
}
