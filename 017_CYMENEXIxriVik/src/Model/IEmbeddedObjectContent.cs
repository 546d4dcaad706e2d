/*
 * Declares embedded content linked to its container, with shape name, type, id, cloning and
 * visitor dispatch.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public interface IEmbeddedObjectContent {
		IEmbeddedObject Container { get; set; }
		string ReferenceShapeName { get; set; }
		string Type { get; set; }
		string Id { get; set; }
		IEmbeddedObjectContent Clone();
		void Accept(IEmbeddedObjectContentVisitor visitor);
	}
}
