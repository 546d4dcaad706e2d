/*
 * A plain list of bounding boxes that adds no members to List.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Collections.Generic;

	public class BoundingBoxCollection : List<IBoundingBox> {
	}
}
