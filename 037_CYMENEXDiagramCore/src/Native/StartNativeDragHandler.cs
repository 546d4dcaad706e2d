/*
 * Starts a platform drag and returns an Action, where StartDragHandler returns an InputState.
 */
using System;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public delegate Action StartNativeDragHandler(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind changedButton);
}
