/*
 * Gives a handler an item and its collection of editable property descriptors.
 */
using System.ComponentModel;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomGetEditableItemPropertiesEventArgs {
		IDiagramItem Item { get; }
		PropertyDescriptorCollection Properties { get; }
	}
}
