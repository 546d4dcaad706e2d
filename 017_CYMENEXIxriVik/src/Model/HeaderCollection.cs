/*
 * Shared base for section header and footer collections, whose Clear also empties each item's
 * piece table, plus the header collection and event arguments carrying a requested section index.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region HeaderFooterCollectionBase
	public abstract class HeaderFooterCollectionBase<T, U> : List<T, U>
		where T : SectionHeaderFooterBase
		where U : struct, IConvertToInt<U> {
		/// <summary>
		/// Each item's piece table is cleared before base.Clear removes the items, while they are
		/// still reachable through InnerList.
		/// </summary>
		public override void Clear() {
			int count = Count;
			for (int i = 0; i < count; i++)
				this.InnerList[i].PieceTable.Clear();
			base.Clear();
		}
	}
	#endregion

	#region RequestSectionIndexEventArgs
	public class RequestSectionIndexEventArgs : EventArgs {
		SectionIndex sectionIndex = new SectionIndex(int.MaxValue);
		public SectionIndex SectionIndex { get { return sectionIndex; } set { sectionIndex = value; } }
	}
	#endregion

	#region HeaderCollection
	public class HeaderCollection : HeaderFooterCollectionBase<SectionHeader, HeaderIndex> {
		public HeaderCollection() {
		}
	}
	#endregion
}
