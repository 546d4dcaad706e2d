/*
 * A B+ tree node: entries carry keys, plus values in leaves; an empty child list marks a leaf;
 * Left/Right link same-level siblings. NeedSplit is true at exactly 2×degree entries, and
 * NeedMerge below degree−1.
 */
namespace CYMENEX.SyvoRia.Utils.BPlusTree
{
	#region Node
	public class Node<TK, TV>
	{
		private readonly int degree;

		public Node(int degree)
		{
			this.degree = degree;
			Children = new NodesList<TK, TV>(degree);
			Entries = new EntriesList<TK, TV>(degree);
		}

		public NodesList<TK, TV> Children { get; set; }
		public EntriesList<TK, TV> Entries { get; set; }

		#region Public properties
		public Node<TK, TV> Parent { get; set; }
		public Node<TK, TV> Left { get; set; }
		public Node<TK, TV> Right { get; set; }
		public bool IsLeaf { get { return Children.Count == 0; } }
		public bool NeedSplit { get { return Entries.Count == 2 * degree; } }
		public bool NeedMerge { get { return Entries.Count < degree - 1; } }
		#endregion
	}
	#endregion // Node <TKey, TValue>
}
