/*
 * Object that reports its type and id and can create an instance of itself.
 */
using System;

namespace CYMENEX.Diagram.Core.Native.Serialization {
	public interface ICustomSerializableObject {
		Type ObjectType { get; }
		string ObjectId { get; }
		object Create();
	}
}
