/*
 * How routing treats crossing a node: prohibited, ignored, or intersected.
 */
namespace CYMENEX.Diagram.Core.Routing {
	internal enum IntersectNodeAction {
		Prohibited,
		Ignore,
		Intersect
	}
}
