/*
 * Begins a drag from a start position and button, and returns the next input state.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public delegate InputState StartDragHandler(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind changedButton);
}
