/*
 * Holds an underline's anchor box and anchor side, which defaults to Left. It also provides lists
 * of underline boxes that shift every member by the same offset.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Collections.Generic;
	using CYMENEX.IxriVik;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Layout.Export;
	#region UnderlineAnchor
	public class UnderlineAnchor {
		Box anchorBox;
		public Box AnchorBox { get { return anchorBox; } set { anchorBox = value; } }
		UnderlineAnchorType anchorType = UnderlineAnchorType.Left;
		public UnderlineAnchorType AnchorType { get { return anchorType; } set { anchorType = value; } }
	}
	#endregion
	#region UnderlineBoxCollectionBase (abstract class)
	public abstract class UnderlineBoxCollectionBase<T> : List<T> where T : UnderlineBox {
		#region MoveVertically
		public void MoveVertically(int deltaY) {
			// Count is read once before the loop, because the loop changes the members and not the
			// list.
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveVertically(deltaY);
		}
		#endregion
		#region MoveHorizontally
		public void MoveHorizontally(int deltaX) {
			int count = Count;
			for (int i = 0; i < count; i++)
				this[i].MoveHorizontally(deltaX);
		}
		#endregion
	}
	#endregion
	#region UnderlineBoxCollection
	public class UnderlineBoxCollection : UnderlineBoxCollectionBase<UnderlineBox> {
	}
	#endregion
}
