/*
 * A stack that can copy itself while keeping the same top-to-bottom order.
 */
using System.Collections;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Utils {
	public class DxStack<T> : Stack<T> {
		public DxStack() { }
		public DxStack(IEnumerable<T> collection) : base(collection) { }
		public DxStack<T> Clone() {
			int count = Count;
			T[] array = new T[count];
			CopyTo(array, 0);
			DxStack<T> clone = new DxStack<T>();
			// CopyTo puts the top element first, so pushing from the array's end back to its start
			// restores the order.
			for (int i = count - 1; i >= 0; i--)
				clone.Push(array[i]);
			return clone;
		}
	}
}
