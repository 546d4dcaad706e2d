/*
 * Wraps an enumerator and skips each element the predicate rejects; Current, Reset and Dispose
 * pass straight to the wrapped enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils {
	public class FilteredEnumeratorProxy<T> : IEnumerator<T> {
		readonly IEnumerator<T> innerEnumerator;
		readonly Predicate<T> filter;
		public FilteredEnumeratorProxy(IEnumerator<T> innerEnumerator, Predicate<T> filter) {
			this.innerEnumerator = innerEnumerator;
			this.filter = filter;
		}
		public T Current { get { return innerEnumerator.Current;  } }
		object IEnumerator.Current { get { return innerEnumerator.Current; } }
		public void Dispose() {
			this.innerEnumerator.Dispose();
		}
		/// <summary>
		/// Pulls from the inner enumerator until an element passes the filter, and returns false
		/// once the inner one runs out.
		/// </summary>
		public bool MoveNext() {
			do {
				if (!innerEnumerator.MoveNext())
					return false;
			} while (!filter(this.Current));
			return true;
		}
		public void Reset() {
			innerEnumerator.Reset();
		}
	}
}
