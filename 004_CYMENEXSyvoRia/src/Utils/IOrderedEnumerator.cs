/*
 * Declares an ordered, shiftable enumerator that exposes the current value order and a
 * reverse-order flag.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils {
	public interface IOrderedEnumerator<T> : IEnumerator<T>, IShiftableEnumerator {
		int CurrentValueOrder { get; }
		bool IsReverseOrder { get; }
	}
}
