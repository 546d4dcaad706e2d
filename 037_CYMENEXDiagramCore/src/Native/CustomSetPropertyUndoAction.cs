/*
 * Callback receiving an item, a property's old and new values, and the action type.
 */
namespace CYMENEX.Diagram.Core.Native {
	public delegate void CustomSetPropertyUndoAction<T>(T item, object oldValue, object newValue, ActionType actionType);
}
