/*
 * Exposes an item type, its serializable property descriptors, and which serialization scenario
 * applies.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomGetSerializableItemPropertiesEventArgs {
		Type ItemType { get; }
		PropertyDescriptorCollection Properties { get; }
		SerializationKind SerializationKind { get; }
	}
}
