/*
 * Says whether an input element is the item itself or its selection adorner.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum ItemInputElementKind {
		Item,
		SelectionAdorner
	}
}
