/*
 * Makes the R-tree's CondenseTree step callable within the assembly as CondenseNode.
 */
using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public class RTree2DWithCondenseRR : RTree2D<RelativeReferenceValue>
	{
		internal void CondenseNode(Node node)
		{
			CondenseTree(node);
		}
	}
}
