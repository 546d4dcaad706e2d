/*
 * Declares a generic layout iterator with a current item, an end test, an advance step and a
 * comparable-driven reset.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public interface IDocumentLayoutIterator<T> {
		T Current { get; }
		bool IsDone();
		void MoveNext();
		void Reset(IComparable<T> predicate);
	}
}
