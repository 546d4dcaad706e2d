/*
 * Reads grouped item indexes by position and lists the shared items that map to a group item.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public interface IDiscreteGroupingProperties {
		int this[int index] { get; }
		int Count { get; }
		IEnumerable<int> GetSharedItemsReferredToThisGroupItem(int groupItemIndex);
	}
}
