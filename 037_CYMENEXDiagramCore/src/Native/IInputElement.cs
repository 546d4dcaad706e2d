/*
 * For each tool kind (pointer, item or connector), an element builds the InputState for a mouse
 * press and picks a cursor; IsPrimaryButton classifies the buttons.
 */
using System;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IInputElement {
		bool IsPrimaryButton(MouseButtonKind button);

		InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs);
		InputState CreateItemToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs, ItemTool tool);
		InputState CreateConnectorToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs, IDiagramConnector connector);
		DiagramCursor GetPointerToolCursor(IDiagramControl diagram, IInputArgs mouse);
		DiagramCursor GetItemToolCursor(IDiagramControl diagram, IInputArgs mouse, ItemTool tool);
		DiagramCursor GetConnectorToolCursor(IDiagramControl diagram, IInputArgs mouse, IDiagramConnector connector);

		/// <summary>
		/// Takes a point in root item coordinates and returns an action to apply to
		/// HitInfoCallbacks.
		/// </summary>
		Action<HitInfoCallbacks> GetHitInfo(Point rootItemPoint);
	}
}
