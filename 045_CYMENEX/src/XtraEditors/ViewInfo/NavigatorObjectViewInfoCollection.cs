/*
 * Holds NavigatorObjectViewInfo items in insertion order with a typed indexer and Add, hidden from
 * list data binding by ListBindable(false).
 */
using System.Collections;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.ViewInfo {
	
	[ListBindable(false)]
	public class NavigatorObjectViewInfoCollection : CollectionBase {
		public NavigatorObjectViewInfoCollection() { }
		public NavigatorObjectViewInfo this[int index] { get { return this.List[index] as NavigatorObjectViewInfo; } }
		public void Add(NavigatorObjectViewInfo value) { this.List.Add(value); }
	}
}
