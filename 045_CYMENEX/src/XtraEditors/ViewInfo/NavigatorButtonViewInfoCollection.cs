/*
 * Holds NavigatorButtonViewInfo items in insertion order behind a typed indexer, Add and IndexOf.
 */
using System.Collections;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.ViewInfo {
	[ListBindable(false)]
	public class NavigatorButtonViewInfoCollection : CollectionBase {
		public NavigatorButtonViewInfoCollection() { }
		public NavigatorButtonViewInfo this[int index] { get { return this.List[index] as NavigatorButtonViewInfo; } }
		public void Add(NavigatorButtonViewInfo value) { this.List.Add(value); }
		/// <summary>
		/// Searches InnerList directly, returning -1 when the item is absent.
		/// </summary>
		public int IndexOf(NavigatorButtonViewInfo value) { return InnerList.IndexOf(value); }
    }
}
